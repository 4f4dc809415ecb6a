/*
 * Base of the scenes that show help windows (objects tagged helpWindow): the A action closes the
 * help windows open.
 */
using UnityEngine;

public class SceneWithHelpWindow : SceneWithBack
{
    public void Update()
    {
        if (!PlayerBindings.Instance.bindings.A.WasPressed)
        {
            return;
        }
        foreach (GameObject helpWindow in GameObject.FindGameObjectsWithTag("helpWindow"))
        {
            helpWindow.SetActive(false);
            Debug.Log("Help window closed: " + helpWindow.name);
        }
    }
}
