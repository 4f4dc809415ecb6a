/*
 * A short message box: showInfo shows a text for a few seconds, showInfoDuring for the given
 * delay, then the box hides itself. While shown it counts as an open popup (tag infoContainer).
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoContainer : MonoBehaviour
{
    public const float DEFAULT_DURATION = 3f;
    public Text infoText;

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void showInfo(string info)
    {
        showInfoDuring(info, DEFAULT_DURATION);
    }

    public void showInfoDuring(string info, float delay)
    {
        Debug.Log("Info: " + info);
        infoText.text = info;
        gameObject.SetActive(true);
        CancelInvoke("hide");
        Invoke("hide", delay);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }
}
