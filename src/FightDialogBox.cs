/*
 * Shows a localized dialog and activates the shared raycast overlay linked to it. The dialog
 * closes, and hides the overlay, on a gamepad A press or an overlay click. The close callback and
 * then the optional delegate run half a second after it hides, or at once when the next dialog is
 * shown before then.
 */
using Facebook.Unity;
using System;
using UnityEngine;
using UnityEngine.UI;
using InControl;

public class FightDialogBox : MonoBehaviour {

	public Text dialogText;

	Action callbackOnClose;

	public Action delegateAction;

	// Use this for initialization
	void Start () {
        
       
    }

	// Update is called once per frame
	void Update () {
        
        
    }

    void LateUpdate()
    {
        // A presses are ignored whenever RaycastDetector, given this box, reports a focused popup.
        if (RaycastDetector.isAnyPopupWithFocusOpened(this.gameObject))
        {
            return;
        }

        if (PlayerBindings.Instance.bindings.A.WasPressed)
        {
            this.close();
        }
    }

    public void showDialog(string tag, Action closeAction, Action delegateAction)
    {
		if (this.IsInvoking("callOnDelegateActions"))
		{
			this.CancelInvoke("callOnDelegateActions");
			this.callOnDelegateActions();
		}
		this.dialogText.text = Strings.Get(tag);
		this.gameObject.SetActive(true);
		callbackOnClose = closeAction;

		this.delegateAction = delegateAction;
		
		FightDialogBoxRaycast fightDialogRaycast = FightModel.Instance.fightMain.fightDialogBoxRaycast;
		fightDialogRaycast.linkedDialogBox = this;
		fightDialogRaycast.gameObject.SetActive(true);
	}

     public void close()
     {
		// An already hidden box returns at once, so an A press plus an overlay click schedule the
		// callbacks only once per showing.
		if (!this.gameObject.activeSelf)
		{
			return;
		}
		this.gameObject.SetActive(false);
		FightModel.Instance.fightMain.fightDialogBoxRaycast.gameObject.SetActive(false);
		// callOnDelegateActions is called by name through Invoke, 0.5 seconds later.
		this.Invoke("callOnDelegateActions", 0.5f);
	}

	public void callOnDelegateActions()
	{
		// Called with no null check, so showDialog needs a non-null closeAction. delegateAction is
		// optional.
		callbackOnClose();
		if (this.delegateAction != null)
		{
			this.delegateAction();
		}
	}
}
