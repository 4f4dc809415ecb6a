/*
 * Switch of a room. Each entry of openingList names a room by its position and, with its open*
 * flags set, the sides of that room whose openings the switch flips (see ToggleSwitchManager).
 */
using System.Collections.Generic;

public class ToggleSwitch {
	public List<Room> openingList = new List<Room>();
}
