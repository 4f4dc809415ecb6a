/*
 * A gold gambling button. LoadButtonForPrice fixes its category, theme and gold price, and
 * LateUpdate keeps it clickable only while the player holds at least that much gold. bet rolls an
 * item through GamblingUtils, takes the gold, adds the item to the inventory and opens the shop's
 * result modal with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamblingButton : CustomButton
{
	public Text priceText;
	private int category;
	private int price;
	/// <summary>
	/// Stays at theme 1, which has price multiplier 1, until LoadButtonForPrice runs.
	/// </summary>
	private int theme=1;


    public void LateUpdate(){
        base.LateUpdate();
		
		GetComponent<Button>().interactable = PlayerModel.Instance.player.gold >= price;
	}

	public void LoadButtonForPrice(int category, int theme){
		this.category = category;
		this.theme = theme;
		this.price = GamblingUtils.getPriceForCategoryAndTheme(category,theme);
        Debug.Log("price : " + this.price + " for cat : " + this.category + " and theme " + this.theme);
        this.priceText.text = this.price.ToString();
		GetComponent<Button>().interactable = PlayerModel.Instance.player.gold >= price;
	}

	public void bet(){

		// Repeats the interactable check, so a call made while the player lacks the gold changes
		// nothing.
		if( PlayerModel.Instance.player.gold < price){
			return;
		}

		Debug.Log("bet "+price+" to get cat = "+category);

		int itemId = GamblingUtils.bet(category,theme,false);

		PlayerModel.Instance.player.gold = PlayerModel.Instance.player.gold - price;

		InventoryService.AddItem(itemId);

		Item item = GameModel.Instance.getItem(itemId);

		Debug.Log("item from gambling : "+item.name);

		PlayerModel.Instance.shopMain.gamblingResultModal.item = item;
		PlayerModel.Instance.shopMain.gamblingResultModal.refreshItem();

		PlayerModel.Instance.shopMain.gamblingResultModal.gameObject.SetActive(true);
		
	}
}
