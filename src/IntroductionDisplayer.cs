/*
 * Shows an intro panel with localized text and an optional background, revealed by an animated
 * mask. The first press of A, or a call to NextOrHide, finishes the reveal at once; the next one
 * asks the exploration controller to hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using InControl;

public class IntroductionDisplayer : SoundPlayer {

	//GameObject access
	//Texte access
	public string textLoaded ;
	public int currentStep;
	public string finalText;

	public Image background;
	public Text introductionTextLabel;
	public GameObject mask;
	
	void Start () {
		base.Start();
		mask.GetComponent<Animator>().enabled = true;
	}
	
	void Update () {
	}

	void LateUpdate() {
		if(finalText == null || introductionTextLabel == null || introductionTextLabel.text == null) {
			return;
		}
		if(PlayerBindings.Instance.bindings.A.WasPressed) {
			NextOrHide();
		}
	}

	public void LoadIntroductionText (string introKey, string image) {
		introductionTextLabel.text = Strings.Get (introKey);
		textLoaded = Strings.Get (introKey);
		finalText = textLoaded;
		Sprite sprite = Resources.Load<Sprite>("sprites/exploration/intro/" + image);
		if(sprite != null) {
			background.sprite =  sprite;
		}
		gameObject.SetActive (true);
	}
	
	public void NextOrHide () {
		// A mask still above y 0 means the reveal is running. The animator is stopped so it cannot
		// move the mask back after it is snapped into place.
		if(mask.GetComponent<RectTransform>().anchoredPosition.y > 0) {
			mask.GetComponent<Animator>().enabled = false;
			mask.GetComponent<RectTransform>().anchoredPosition = new Vector2(mask.GetComponent<RectTransform>().anchoredPosition.x, 0);
			mask.GetComponent<RectTransform>().sizeDelta = new Vector2(1500, 600);
			return ;
		}
		PlayerModel.Instance.exploMain.hideIntroductionText();
	}

	
}
