/*
 * Shows one manor floor as a selectable menu entry. loadFloor loads the theme's floor, door and
 * treasure-room sprites. It then compares the manor's completion percentage with the floor's
 * threshold and calls lockFloor, or unlockFloor, followed by setAsCurrentFloor for the floor just
 * reached. Confirming the entry through validateAction asks the manor screen to launch that floor.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManorFloorLevel : ButtonMenuSelectable
{
    public Image floorImage;
    public Text floorText;
    public GameObject lockContainer;
    public Image closedDoor;
    public Image openedDoor;
    public Image treasureRoomImage1;
    public Image treasureRoomImage3;
    public Image treasureRoomImage5;
    public Image treasureImage;
    public Button enterButton;

    public int theme = 1;
    private int floor = 1;
    // Use this for initialization
    void Start ()
    {
		base.Start();

	}

	// Update is called once per frame
	void Update ()
	{
	}

    void LateUpdate()
    {
		base.LateUpdate();

		// With a gamepad, an unlocked floor shows its enter button only while highlighted.
		// Otherwise the button stays as lockFloor or unlockFloor left it.
		if(!isLocked && DevUtils.hasAGamePad() && enterButton != null) {
			enterButton.gameObject.SetActive(isSelected);
		}
    }

    public void loadFloor(int floor, int pourcentAchieved)
    {
        this.floor = floor;

        floorImage.sprite = Resources.Load<Sprite>("sprites/campaign/manor/floors/theme_"+theme+"/Floor" + floor);
		closedDoor.sprite = Resources.Load<Sprite>("sprites/campaign/manor/floors/theme_" + theme + "/door_closed"); 
		openedDoor.sprite = Resources.Load<Sprite>("sprites/campaign/manor/floors/theme_" + theme + "/door_open");

		if(treasureRoomImage1 != null) {
			treasureRoomImage1.gameObject.SetActive(false);
			treasureRoomImage3.gameObject.SetActive(false);
			treasureRoomImage5.gameObject.SetActive(false);
			// Floors 1–2 show the first treasure-room image, floors 3–4 the third and floor 5 and
			// up the fifth. Only the first image is null-checked, so all three must be assigned
			// together.
			if (floor <= 2)
	        {
	            treasureRoomImage1.gameObject.SetActive(true);
				treasureRoomImage1.sprite = Resources.Load<Sprite>("sprites/campaign/manor/floors/theme_" + theme + "/TreasureRoom1");
			}
	        else if (floor <= 4)
	        {
	            treasureRoomImage3.gameObject.SetActive(true);
				treasureRoomImage3.sprite = Resources.Load<Sprite>("sprites/campaign/manor/floors/theme_" + theme + "/TreasureRoom3");
			}
	        else
	        {
	            treasureRoomImage5.gameObject.SetActive(true);
				treasureRoomImage5.sprite = Resources.Load<Sprite>("sprites/campaign/manor/floors/theme_" + theme + "/TreasureRoom5");
			}
		}
		if(floorText != null) {
			floorText.text = Strings.Get("FLOOR") + " " + floor;
		}
        
        // Each floor needs 20 percent more than the one below: floor 1 needs 0 and floor 3 needs
        // 40. With 40 achieved, floors 1–3 unlock, floor 3 also becomes current, and floors 4–5
        // lock.
        if (pourcentAchieved < (floor - 1) * 20 && floor != 0)
        {
            lockFloor();
            return;
        }
        unlockFloor();
        if (pourcentAchieved == (floor - 1) * 20)
        {
            setAsCurrentFloor();
        }
    }

    public void lockFloor()
    {
        isLocked = true;
        lockContainer.SetActive(true);
        closedDoor.gameObject.SetActive(true);
        openedDoor.gameObject.SetActive(false);
        if(enterButton != null) {
			enterButton.gameObject.SetActive(false); 
		}
		treasureImage.sprite = Resources.Load<Sprite>("sprites/campaign/manor/treasure_closed");
    }

    public void unlockFloor()
    {
        isLocked = false;

        lockContainer.SetActive(false);
        closedDoor.gameObject.SetActive(false);
        openedDoor.gameObject.SetActive(true);
		if(enterButton != null) {
			enterButton.gameObject.SetActive(true);
		}
		treasureImage.sprite = Resources.Load<Sprite>("sprites/campaign/manor/treasure_open");
    }

    /// <summary>
    /// Leaves isLocked and the enter button as unlockFloor set them and only swaps the treasure
    /// back to closed.
    /// </summary>
    public void setAsCurrentFloor()
    {
        lockContainer.SetActive(false);
        closedDoor.gameObject.SetActive(false);
        openedDoor.gameObject.SetActive(true);
		treasureImage.sprite = Resources.Load<Sprite>("sprites/campaign/manor/treasure_closed");
    }

	public override void validateAction() {
		loadLevel();
	}

    public void loadLevel()
    {
        PlayerModel.Instance.manorMain.launchLevel(this.floor);
    }
}
