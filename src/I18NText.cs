/*
 * Shows the English text of a Strings key in the Text it sits on; reloadText shows the current key.
 */
using UnityEngine;
using UnityEngine.UI;

public class I18NText : MonoBehaviour {
	public string key;

	void Start() {
		reloadText();
	}

	public void reloadText() {
		GetComponent<Text>().text = Strings.Get(key);
	}
}
