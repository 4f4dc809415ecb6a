/*
 * Gamepad menu over the ButtonMenuSelectable elements below it: refreshSelectedElement marks the
 * element at currentSelectedItem as selected; after the elements changed, a selection past the
 * last one goes back to the first.
 */
using UnityEngine;

public class MenuWithSelectableElements : MonoBehaviour
{
    public int currentSelectedItem;

    public void refreshSelectedElement()
    {
        ButtonMenuSelectable[] elements = this.GetComponentsInChildren<ButtonMenuSelectable>();
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].isSelected = (i == this.currentSelectedItem);
        }
    }

    public void ReloadNumberOfElements()
    {
        if (this.currentSelectedItem >= this.GetComponentsInChildren<ButtonMenuSelectable>().Length)
        {
            this.currentSelectedItem = 0;
        }
    }
}
