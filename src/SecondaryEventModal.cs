/*
 * Modal of a room's secondary event: loadForSecondaryEvent shows its name, description and image;
 * inspect (its inspect button) marks the room cleaned, which is what the ALL_ES_INSPECTED bonus
 * challenge counts, and closes it; its close button leaves it uninspected.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecondaryEventModal : MonoBehaviour
{
    public Text nameText;
    public Text descriptionText;
    public Image eventImage;

    public void loadForSecondaryEvent(SecondaryEvent secondaryEvent)
    {
        nameText.text = Strings.Get(secondaryEvent.name);
        descriptionText.text = Strings.Get(secondaryEvent.description);
        eventImage.sprite = Resources.Load<Sprite>(secondaryEvent.getSecondaryEventImagePath());
    }

    public void showWithAnimation()
    {
        gameObject.SetActive(true);
        GetComponent<Animator>().SetTrigger("show");
        Debug.Log("Secondary event: " + nameText.text);
    }

    public void inspect()
    {
        DungeonService.setRoomAsCleaned(DungeonModel.Instance.currentRoomIndex);
        PlayerModel.Instance.exploMain.getCurrentCell().fillWithToken();
        gameObject.SetActive(false);
        Debug.Log("Secondary event inspected: " + nameText.text);
    }
}
