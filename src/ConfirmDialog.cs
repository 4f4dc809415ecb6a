/*
 * A yes/no question: load shows the text of a Strings key; the OK button runs the action given and
 * hides the dialog, the cancel button only hides it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmDialog : MonoBehaviour
{
    public Text questionText;
    Action okAction;

    public void load(string key, Action onOk)
    {
        questionText.text = Strings.Get(key);
        Debug.Log("Confirm: " + questionText.text);
        okAction = onOk;
        gameObject.SetActive(true);
    }

    public void ok()
    {
        gameObject.SetActive(false);
        okAction();
    }

    public void cancel()
    {
        gameObject.SetActive(false);
    }
}
