/*
 * A grid of the shop (inventory, buy panel, gambling buttons) that the gamepad cursor can be in.
 * Only the active grid shows its selected element: the item at selectedIndex among its children
 * is marked selected.
 */
using UnityEngine;

public class GridWithSelectableElements : MonoBehaviour {

	public bool isActive;
	private int selectedIndex;

	/// <summary>
	/// After the children changed, a selection past the last one goes back to the first.
	/// </summary>
	public void reloadNumberOfElements(){
		if (selectedIndex >= transform.childCount) {
			selectedIndex = 0;
		}
	}

	public void refreshSelectedElement(){
		for (int i = 0; i < transform.childCount; i++) {
			ItemObject itemObject = transform.GetChild(i).GetComponent<ItemObject>();
			if (itemObject != null) {
				itemObject.isSelected = isActive && i == selectedIndex;
			}
		}
	}
}
