/*
 * A dungeon as read from a quest file: its rooms (a room's position in roomList is its index
 * everywhere else), its theme (music, room images) and the treasure its treasure room pays.
 */
using System.Collections.Generic;
using UnityEngine;

public class Dungeon {
	public List<Room> roomList;
	public int theme;
	public Treasure treasure;

	/// <summary>
	/// Portal pairs are tinted by their id: 1 blue, 2 red, 3 green, 4 yellow, 5 blue again...
	/// </summary>
	private static Color[] portalColors = { Color.yellow, Color.blue, Color.red, Color.green };

	public Room getEntranceRoom() {
		return roomList.Find(room => room.isEntrance);
	}

	public Room getOtherPortalRoom(Room portalRoom) {
		return roomList.Find(room => room != portalRoom && room.getPortalId() == portalRoom.getPortalId());
	}

	public Color getPortalColor(int portalId) {
		return portalColors[portalId % portalColors.Length];
	}
}
