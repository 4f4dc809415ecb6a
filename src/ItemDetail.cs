/*
 * A panel describing one item: its name, level and price. Each shop item has its own, except on
 * mobile where every item shares the inventory's panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDetail : MonoBehaviour {

	public Text detailText;

	public void loadItem(Item item){
		detailText.text = Strings.Get(item.name) + " - lvl " + item.lvl_req + " - " + item.price;
		gameObject.SetActive(true);
	}
}
