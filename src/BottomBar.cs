/*
 * The bottom bar of the menus: shows how many blueprints (item GamblingUtils.BLUE_PRINT_ID) the
 * player holds. loadBlueprints is called again whenever that count changes.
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
