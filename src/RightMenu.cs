/*
 * Right menu of the menus prefab. It holds the character information window (FighterDetail);
 * IsCharacterWindowOpen tells the exploration screen that this window blocks map clicks.
 */
using UnityEngine;

public class RightMenu : MonoBehaviour
{
    public GameObject characterInformationWindow;

    public GameObject GetCharacterInformationWindow()
    {
        return characterInformationWindow;
    }

    public bool IsCharacterWindowOpen()
    {
        return characterInformationWindow.activeSelf;
    }
}
