/*
 * A popup that shows a gambled item. The bet code sets item, calls refreshItem to load its sprite
 * and localized name, then activates the object. dismissModal hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamblingResultModal : InfoContainer {

	public GameObject title;

	public GameObject itemImage;
	public GameObject itemName;

	public Item item;

	public bool refreshed; 

	// Use this for initialization
	void Start () {
		base.Start();

		transform.localScale = transform.localScale + Vector3.forward;

		title.GetComponent<Text>().text = Strings.Get("GAMBLING_RESULT");
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
	
	}

	/// <summary>
	/// Sets refreshed even when item is null; in that case the previous image and name stay.
	/// Enchanted items get blue name text, all others dark yellow.
	/// </summary>
	public void refreshItem(){
		refreshed = true;
		if (this.item != null)
		{
			itemImage.GetComponent<Image>().sprite = Resources.Load<Sprite>(item.getSpriteName());
			itemName.GetComponent<Text>().text = Strings.Get(item.name);
			if (!item.isEnchanted)
			{
				itemName.GetComponent<TextWithColorTheme>().themeColor = TextThemeColor.DARK_YELLOW_TEXT;
			}
			else
			{
				itemName.GetComponent<TextWithColorTheme>().themeColor = TextThemeColor.BLUE_TEXT;
			}
		}
	}

	public void dismissModal(){
		this.gameObject.SetActive(false);
	}
}
