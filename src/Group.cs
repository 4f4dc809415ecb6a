/*
 * A monster group met in a room: its name (a Strings key) and its monsters, fought as warriors. A
 * group may open with a dialog; once that dialog has been read, groupIfDialogFinished is fought
 * instead. Beating a group with hasHeroicKey gives the heroic key of a heroic dungeon.
 */
using System.Collections.Generic;

public class Group {
	public string name;
	public List<Warrior> monsterList = new List<Warrior>();
	public Dialog dialog;
	public Group groupIfDialogFinished;
	public bool hasHeroicKey;
}
