/*
 * Shows a dialog's lines one by one; the next button or A shows the next line. After the last line
 * the modal closes, records the dialog as viewed in the player's save and runs endDialogAction once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogModal : MonoBehaviour {
	public Text dialogText;
	public Action endDialogAction;
	Dialog dialog;
	int currentLine;

	public void loadDialog(Dialog dialogToShow, InfoContainer infoContainer) {
		Debug.Log("Dialog shown: " + dialogToShow.getDialogId());
		// The dialog covers the screen: a message still shown would stay on top of it.
		infoContainer.gameObject.SetActive(false);
		dialog = dialogToShow;
		currentLine = 0;
		gameObject.SetActive(true);
		showLine();
	}

	void Update() {
		if (dialog != null && PlayerBindings.Instance.bindings.A.WasPressed) {
			next();
		}
	}

	public void next() {
		currentLine++;
		if (currentLine < dialog.lines.Count) {
			showLine();
		} else {
			close();
		}
	}

	void showLine() {
		dialogText.text = Strings.Get(dialog.lines[currentLine]);
		Debug.Log("Dialog line: " + dialogText.text);
	}

	void close() {
		gameObject.SetActive(false);
		if (!PlayerModel.Instance.hasAlreadyReadDialog(dialog)) {
			PlayerModel.Instance.player.dialogAlreadyViewed.Add(dialog.getDialogId());
		}
		PlayerModel.Instance.player.Save();
		Debug.Log("Dialog closed: " + dialog.getDialogId());
		dialog = null;
		Action action = endDialogAction;
		endDialogAction = null;
		if (action != null) {
			action();
		}
	}
}
