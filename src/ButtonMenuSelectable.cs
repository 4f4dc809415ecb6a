/*
 * Base of a button of a menu that the gamepad moves through (a manor floor, a talent slot): it can be
 * locked, the menu marks it selected, and validateAction is what choosing it does. There is nothing to
 * do at Start and LateUpdate without a gamepad; the subclasses call them first from their own.
 */
using UnityEngine;

public abstract class ButtonMenuSelectable : MonoBehaviour {
	public bool isLocked;
	public bool isSelected;

	public void Start() {
	}

	public void LateUpdate() {
	}

	public abstract void validateAction();
}
