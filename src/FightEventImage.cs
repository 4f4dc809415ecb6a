/*
 * Shows an event banner. The event type's key gives the localized name, the key plus _DESC gives
 * the description, and the banner sprite loads from sprites/fight/events/ followed by the key; the
 * object is then activated.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightEventImage : MonoBehaviour {
	public Text eventName;
	public Text eventDescription;

	public void LoadForEventType(FightEventType type)
	{
		string key = FightEventTypeUtils.getFightEventTypeKey(type);
		
		this.eventName.text = Strings.Get(key);
		this.eventDescription.text = Strings.Get(key + "_DESC");
		this.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/fight/events/" + key);

		this.gameObject.SetActive(true);
	}
}
