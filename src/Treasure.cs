/*
 * What the treasure room of a dungeon pays when it is opened: gold and the items whose ids it lists.
 */
using System.Collections.Generic;

public class Treasure {
	public int gold;
	public List<int> itemList = new List<int>();

	public int numberOfItems {
		get { return itemList.Count; }
	}
}
