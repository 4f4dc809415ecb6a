/*
 * The blueprint version of the gambling button. Its price is counted in inventory items with id
 * GamblingUtils.BLUE_PRINT_ID rather than in gold, and betBlueprint rolls from the blueprint rate
 * tables. Clickability is recomputed every LateUpdate from the current blueprint count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class GamblingButtonBlueprint : CustomButton
{
	public Text priceText;
	private int category;
	private int price;
	private int theme = 1;

	
    public void LateUpdate(){
        base.LateUpdate();

		GetComponent<Button>().interactable = (InventoryService.GetNumberOfItem(GamblingUtils.BLUE_PRINT_ID) >= price);
	}

	/// <summary>
	/// Categories 0 to 2 cost 3, 5 or 10 blueprints times the theme multiplier. For example,
	/// category 2 in theme 2 costs 10 × 1.5 = 15.
	/// </summary>
	public void LoadButtonForPrice(int category, int theme){
		this.category = category;
		this.theme = theme;
		this.price = GamblingUtils.getPriceBlueprintForCategoryAndTheme(category,theme);
		Debug.Log("blueprint price : " + this.price + " for cat : " + this.category + " and theme " + this.theme);
		this.priceText.text = this.price.ToString();
		GetComponent<Button>().interactable = (InventoryService.GetNumberOfItem(GamblingUtils.BLUE_PRINT_ID) >= price);
	}

	public void betBlueprint(){

		if (InventoryService.GetNumberOfItem(GamblingUtils.BLUE_PRINT_ID) < price)
		{
			return;
		}

		Debug.Log("bet blueprint "+price+" to get cat = "+category);

		int itemId = GamblingUtils.bet(category, theme,true);
		
		// The spent blueprints are removed, then the bottom bar reloads so its blueprint count
		// matches the inventory.
		InventoryService.RemoveNumberOfItem(GamblingUtils.BLUE_PRINT_ID, price);

		PlayerModel.Instance.menusInstance.bottomBar.loadBlueprints();

		InventoryService.AddItem(itemId);

		Item item = GameModel.Instance.getItem(itemId);

		Debug.Log("item from blueprint gambling : " + item.name);

		PlayerModel.Instance.shopMain.gamblingResultModal.item = item;

		PlayerModel.Instance.shopMain.gamblingResultModal.refreshItem();

		PlayerModel.Instance.shopMain.gamblingResultModal.gameObject.SetActive(true);
		
	}
}
