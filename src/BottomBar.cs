/*
 * The bottom bar of the menus: shows how many blueprints (item GamblingUtils.BLUE_PRINT_ID) the
 * player holds, loaded on start and again after a blueprint gamble.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottomBar : MonoBehaviour {

	public Text blueprintText;

	void Start () {
		loadBlueprints();
	}

	public void loadBlueprints(){
		blueprintText.text = InventoryService.GetNumberOfItem(GamblingUtils.BLUE_PRINT_ID).ToString();
	}
}
