/*
 * Bubble showing the text of a room's sign. It opens on every visit of a sign room; its button
 * (or the next move) closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignModal : MonoBehaviour
{
    public Text signText;

    public void loadSignText(SignPanel signPanel)
    {
        signText.text = Strings.Get(signPanel.text);
        gameObject.SetActive(true);
        Debug.Log("Sign: " + signText.text);
    }
}
