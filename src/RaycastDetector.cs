/*
 * Tells whether a window that takes the focus is open, so the scene behind it ignores input: help
 * windows are tagged "helpWindow", info containers "infoContainer"; a popup with focus is either.
 * The object given is left out (a popup asking about the others).
 */
using UnityEngine;

public class RaycastDetector {

	public static bool isAnyHelpOpen() {
		return isAnyOpen("helpWindow", null);
	}

	public static bool hasAnyInfoContainerOpen(GameObject except) {
		return isAnyOpen("infoContainer", except);
	}

	public static bool isAnyPopupWithFocusOpened() {
		return isAnyPopupWithFocusOpened(null);
	}

	public static bool isAnyPopupWithFocusOpened(GameObject except) {
		return isAnyOpen("helpWindow", except) || hasAnyInfoContainerOpen(except);
	}

	static bool isAnyOpen(string tag, GameObject except) {
		foreach (GameObject window in GameObject.FindGameObjectsWithTag(tag)) {
			if (window != except) {
				return true;
			}
		}
		return false;
	}
}
