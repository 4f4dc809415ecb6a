/*
 * The shop's rules. The stock is every item flagged for the shop whose level lies between the
 * current theme's minimum and the player's item level for the current quest. Buying costs the
 * item's price; selling pays its sell price (half the price) for an item of the inventory.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ShopService {

	public static List<Item> GetItemInShop(){
		Player player = PlayerModel.Instance.player;
		int minLevel = GamblingUtils.getLevelMinForTheme(player.getCurrentTheme());
		int maxLevel = player.getItemLevel(player.currentQuestNumber);
		return GameModel.Instance.getAllItems().Where(item => item.isAvailableInShop() && item.lvl_req >= minLevel && item.lvl_req <= maxLevel).ToList();
	}

	public static bool canPlayerBuyItem(Item item){
		return PlayerModel.Instance.player.gold >= item.price;
	}

	public static void buyItem(Item item){
		PlayerModel.Instance.player.gold -= item.price;
		Debug.Log("bought " + item.name + " for " + item.price + " gold, gold : " + PlayerModel.Instance.player.gold);
		InventoryService.AddItem(item.item_id);
	}

	public static bool canPlayerSellItem(Item item){
		return InventoryService.GetNumberOfItem(item.item_id) > 0;
	}

	public static void sellItem(Item item){
		PlayerModel.Instance.player.gold += item.getSellPrice();
		Debug.Log("sold " + item.name + " for " + item.getSellPrice() + " gold, gold : " + PlayerModel.Instance.player.gold);
		InventoryService.RemoveNumberOfItem(item.item_id, 1);
	}
}
