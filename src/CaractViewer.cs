/*
 * A stat widget: the stat's icon and its value, with a plus sign for a bonus when asked.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaractViewer : ObjectInOverlay
{
    public Image caractImage;
    public Text valueText;
    public GameObject hover;

    public void loadWithCaract(int value, string caract, bool withSign, GameObject hover)
    {
        this.caractImage.sprite = Resources.Load<Sprite>("sprites/caracts/" + caract);
        this.valueText.text = (withSign && value > 0 ? "+" : "") + value + " " + Strings.Get(caract);
        this.hover = hover;
    }
}
