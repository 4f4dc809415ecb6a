/*
 * The player's inventory: the ids of the items the player holds, one entry per item, kept in the
 * player's save. Every change is saved.
 */
using System.Collections.Generic;

public class InventoryService {

	public static List<int> GetInventory(){
		return PlayerModel.Instance.player.inventory;
	}

	public static void AddItem(int itemId){
		GetInventory().Add(itemId);
		PlayerModel.Instance.player.Save();
	}

	public static int GetNumberOfItem(int itemId){
		return GetInventory().FindAll(id => id == itemId).Count;
	}

	/// <summary>
	/// Removes up to number entries of that item.
	/// </summary>
	public static void RemoveNumberOfItem(int itemId, int number){
		for (int i = 0; i < number; i++) {
			GetInventory().Remove(itemId);
		}
		PlayerModel.Instance.player.Save();
	}
}
