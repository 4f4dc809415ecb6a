/*
 * Shown when no warrior is left alive. beginShading starts darkening the screen: the shade's alpha
 * rises each frame until opaque, then the window's text and leave button appear.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverWindow : MonoBehaviour
{
    public Image shade;
    public GameObject content;
    private bool isShading;

    public void beginShading()
    {
        Debug.Log("Game over: the screen darkens");
        shade.color = new Color(0, 0, 0, 0);
        content.SetActive(false);
        isShading = true;
    }

    void Update()
    {
        if (!isShading)
        {
            return;
        }
        shade.color = new Color(0, 0, 0, Mathf.Min(1f, shade.color.a + Time.deltaTime));
        if (shade.color.a >= 1f)
        {
            isShading = false;
            content.SetActive(true);
            Debug.Log("Game over window shown");
        }
    }
}
