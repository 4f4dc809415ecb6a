/*
 * Base of the scenes left with the B action (Escape): back to the campaign map, unless the scene
 * turns it off or a popup with focus is open.
 */
using UnityEngine;

public class SceneWithBack : MonoBehaviour
{
    public const string BACK_SCENE = "CampaignScene";
    public bool isBackEnabled = true;

    public void LateUpdate()
    {
        if (isBackEnabled && PlayerBindings.Instance.bindings.B.WasPressed && !RaycastDetector.isAnyPopupWithFocusOpened())
        {
            SceneTransition.LoadScene(BACK_SCENE);
        }
    }
}
