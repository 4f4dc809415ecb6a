/*
 * An item shown in the shop, in the buy panel (SHOP_BUY) or in the sell inventory (SHOP_SELL).
 * Clicking it buys or sells it through the shop; pointing at it shows its detail panel. It is
 * highlighted while the gamepad cursor is on it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemObject : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {

	public bool isSelected;
	public Item item;
	public ItemDetail itemDetail;
	public ItemInScene itemInSceneType;

	public Text nameText;

	void LateUpdate () {
		GetComponent<Image>().color = isSelected ? Color.yellow : Color.white;
	}

	/// <summary>
	/// Also names the object after its item, so that it can be found by name.
	/// </summary>
	public void refreshImage(){
		name = item.name;
		GetComponent<Image>().sprite = Resources.Load<Sprite>(item.getSpriteName());
		nameText.text = Strings.Get(item.name);
	}

	public void OnPointerClick(PointerEventData eventData){
		if (itemInSceneType == ItemInScene.SHOP_BUY) {
			PlayerModel.Instance.shopMain.buySelectedItem(item);
		} else {
			PlayerModel.Instance.shopMain.confirmBeforeSellingItem(item);
		}
	}

	public void OnPointerEnter(PointerEventData eventData){
		itemDetail.loadItem(item);
	}

	public void OnPointerExit(PointerEventData eventData){
		itemDetail.gameObject.SetActive(false);
	}
}
