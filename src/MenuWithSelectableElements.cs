/*
 * Gamepad menu over the ButtonMenuSelectable elements below it: the move action steps
 * currentSelectedItem through them, and refreshSelectedElement marks the element at that index as
 * selected.
 */
using UnityEngine;

public class MenuWithSelectableElements : MonoBehaviour
{
    public int currentSelectedItem;
    int numberOfElements;

    void Update()
    {
        if (!DevUtils.hasAGamePad())
        {
            return;
        }

        this.ReloadNumberOfElements();
        var move = PlayerBindings.Instance.bindings.move;
        int step = (move.Right.WasPressed || move.Down.WasPressed) ? 1 : (move.Left.WasPressed || move.Up.WasPressed) ? -1 : 0;
        if (step != 0 && this.numberOfElements > 0)
        {
            this.currentSelectedItem = (this.currentSelectedItem + step + this.numberOfElements) % this.numberOfElements;
        }
    }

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
        this.numberOfElements = this.GetComponentsInChildren<ButtonMenuSelectable>().Length;
    }
}
