/*
 * The inventory panel: one prefabs/ItemObject per item the player holds, laid out in rows of
 * NB_COL. initialized sets the panel, which kinds of item it lists and what clicking them does;
 * reload rebuilds it from the inventory.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryContainer : MonoBehaviour {

	private const float CELL_SIZE = 60;

	public GridWithSelectableElements gridWithSelectableElements;
	public ItemDetail mobileGlobalItemDetail;
	public int NB_COL;

	private GameObject panel;
	private bool withPotions;
	private bool withResources;
	private ItemInScene itemInSceneType;

	public void initialized(GameObject panel, bool withPotions, bool withResources, ItemInScene itemInSceneType){
		this.panel = panel;
		this.withPotions = withPotions;
		this.withResources = withResources;
		this.itemInSceneType = itemInSceneType;
		reload();
	}

	public void reload(){
		foreach (Transform child in panel.transform) {
			Destroy(child.gameObject);
		}

		List<string> names = new List<string>();
		int i = 0;
		foreach (int itemId in InventoryService.GetInventory()) {
			Item item = GameModel.Instance.getItem(itemId);
			if ((item.type == 1 && !withPotions) || (item.type == 3 && !withResources)) {
				continue;
			}
			GameObject itemObject_go = (GameObject) Instantiate(Resources.Load("prefabs/ItemObject"));
			ItemObject itemObject = itemObject_go.GetComponent<ItemObject>();
			itemObject.item = item;
			itemObject.itemInSceneType = itemInSceneType;
			itemObject.refreshImage();
			itemObject_go.name = "Inventory " + item.name;
			if (DevUtils.isMobile()) {
				itemObject.itemDetail = mobileGlobalItemDetail;
			}
			itemObject_go.transform.SetParent(panel.transform);
			itemObject_go.transform.localScale = new Vector3(1, 1, 1);
			itemObject_go.transform.localPosition = new Vector3((i % NB_COL) * CELL_SIZE, -(i / NB_COL) * CELL_SIZE, 0);
			names.Add(item.name);
			i++;
		}
		Debug.Log("inventory : " + string.Join(", ", names));
	}
}
