/*
 * Fills the campaign's quest detail panel and starts the chosen quest. loadForQuest parses the
 * quest definition into selectedQuest and sets progress, heroic availability and the title. It
 * then hands off to the loader for plain dungeons, manors or the endless tower, which toggles the
 * matching containers. launchQuest and launchQuestHeroic check build limits, free-build theme
 * ownership and progress, show any unseen dialog once, then set the dungeon model and load the
 * scene. The launch methods depend on loadForQuest having set selectedQuest first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

public class QuestDetailWindow : MonoBehaviour
{
    //dungeon
	public Text dungeonNameText;
	public Image dungeonType;
	public Text pourcentAchievedText;
	public Slider pourcentAchievedSlider;

	public Image treasureImage;
	public Text goldText;
	public Text nbOfItemText;
	public GameObject treasureContent;
	public Text treasureAlreadyOpen;

	public GameObject dungeonInformationsContainer;

	//bonus
	public List<I18NText> bonusChallengeList;

	//Manor
    public GameObject manorInformationsContainer;
    public List<ManorFloorLevel> manorFloorLevelList;

    public Button launchQuestButton;
    public Text launchQuestText;
	public Image launchQuestImage;
	public Button launchQuestHeroicButton;
	public Image lockHeroicButton;
	public Text launchQuestHeroicText;
	public Image launchQuestHeroicImage;

	public GameObject campaignButtons;

	public GameObject infiniteDungeonInformationsContainer;
    public Text floorAchievedText;

    public GameObject heroicDungonLocked;

    public InfoContainer infoContainer;

	public GameObject windowForDungeon;
	public GameObject windowForManor;

	public GameObject thankForTestingDemo;
	public GameObject thankForTestingDemoInEvent;

	public int currentQuestTheme = 1;
	Quest selectedQuest;

	// Use this for initialization
	void Start ()
	{
		if(DevUtils.isMobile()) {
			adaptCampaignButtonsForMobile();
		} else {
			setCampaignButtonsDefaultPosition(); 
		}
	}

	// Update is called once per frame
	void Update ()
	{
        // The launch buttons are disabled every frame while any help overlay is open, so a click
        // cannot start a quest behind it.
        bool anyHelpOpen = RaycastDetector.isAnyHelpOpen();
        launchQuestButton.interactable = !anyHelpOpen;
        launchQuestHeroicButton.interactable = !anyHelpOpen;


		// In demo builds, holding Ctrl and pressing R opens the end-of-demo panel by hand.
		if(DevUtils.IS_DEMO) {
			if(Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) {
				if(Input.GetKeyDown(KeyCode.R)) {
					thankForTestingDemo.SetActive(true);
				}
			}
		}
	}

	public void adaptCampaignButtonsForMobile() {
		// Mobile gets its own animator controller, and the buttons are scaled up to 1.4 and
		// lowered to -10 instead of the default 5.
		campaignButtons.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("animations/campaign/campaign_buttons_mobile");
		campaignButtons.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -10, -5);
		campaignButtons.GetComponent<RectTransform>().localScale = new Vector3(1.4f,1.4f,1f);
	}

	public void setCampaignButtonsDefaultPosition() {
		campaignButtons.GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("animations/campaign/campaign_buttons");
		campaignButtons.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 5, -5);
		campaignButtons.GetComponent<RectTransform>().localScale = new Vector3(1f,1f,1f);
	}

	public void loadForQuest(Quest quest) {
		// selectedQuest is a new object parsed from the quest's JSON file. The passed quest still
		// supplies theme, name and progress, while the launch methods work from selectedQuest.
		string dungeonJSON = JSONLoader.OpenFile("jsons/quests/quest-" + quest.number + string.Empty);
		selectedQuest = LitJson.JsonMapper.ToObject<Quest> (dungeonJSON);

		currentQuestTheme = quest.dungeon.theme; 

		int pourcentAchieved = PlayerService.getPourcentAchievedForQuest(quest.number);
		// Heroic mode unlocks at 100 percent. At 99 the button is greyed, its icon hidden and the
		// lock shown, and launchQuestHeroic checks the same threshold again.
		if(pourcentAchieved < 100) {
			launchQuestHeroicButton.GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,0.7f);
			launchQuestHeroicText.GetComponent<TextWithColorTheme>().themeColor = TextThemeColor.GREY;
			launchQuestHeroicImage.gameObject.SetActive(false);
			lockHeroicButton.gameObject.SetActive(true);
		} else {
			launchQuestHeroicButton.GetComponent<Image>().color = new Color(1,1,1,1);
			launchQuestHeroicText.GetComponent<TextWithColorTheme>().themeColor = TextThemeColor.CRIT;
			launchQuestHeroicImage.gameObject.SetActive(true);
			lockHeroicButton.gameObject.SetActive(false);
		}


		dungeonType.sprite = FlagObject.getSpriteForQuestFinished(PlayerService.getQuestFinishedInformation(quest.number));
		// The slider runs from 0 to 1, so 75 percent becomes 0.75, while the text shows the raw
		// number.
		pourcentAchievedSlider.value = pourcentAchieved/100f;
		pourcentAchievedText.text = pourcentAchieved + "%";

		if(!quest.isInfiniteDungeon) {
			dungeonNameText.text = Strings.Get("QUEST_" + quest.number + "_NAME");
		} else {
			dungeonNameText.text = Strings.Get("INFINITE_MODE");
		}
		campaignButtons.GetComponent<Animator>().SetTrigger("selected");

		// One branch runs. Plain dungeons get the dungeon window and the PLUNDER label, while
		// manor and endless tower both use the manor window with ENTER.
		if(!quest.isManor && !quest.isInfiniteDungeon) {
			loadDungeonInfo(quest);
			windowForDungeon.gameObject.SetActive(true);
			windowForManor.gameObject.SetActive(false);
			launchQuestText.GetComponent<I18NText>().key = "PLUNDER";
		} else if(quest.isManor) {
			loadManorInfo(quest);
			windowForDungeon.gameObject.SetActive(false);
			windowForManor.gameObject.SetActive(true);
			launchQuestText.GetComponent<I18NText>().key = "ENTER";
		} else if(quest.isInfiniteDungeon) {
			loadInfiniteDungeonInfo(quest);
			windowForDungeon.gameObject.SetActive(false);
			windowForManor.gameObject.SetActive(true);
			launchQuestText.GetComponent<I18NText>().key = "ENTER";
		}

		launchQuestImage.sprite = Resources.Load<Sprite>("sprites/campaign/manor/floors/theme_" + currentQuestTheme+"/door_open");

		// The label key was changed in the branch above, so reloadText is called afterwards for
		// the label to follow it.
		launchQuestText.GetComponent<I18NText>().reloadText();
	}


	public void loadDungeonInfo(Quest quest) {
        launchQuestHeroicButton.gameObject.SetActive(true);
		dungeonInformationsContainer.SetActive(true);
		manorInformationsContainer.SetActive(false);
        infiniteDungeonInformationsContainer.SetActive(false);

		// A finished dungeon's treasure counts as already opened, so the gold and item counts are
		// hidden. An unfinished one without treasure data shows zeros.
		if(PlayerService.hasFinishQuest(quest.number)) {
			//open
			treasureImage.sprite = Resources.Load<Sprite>("sprites/campaign/manor/treasure_open");
			treasureContent.SetActive(false);
			treasureAlreadyOpen.gameObject.SetActive(true);
		} else {
			treasureImage.sprite = Resources.Load<Sprite>("sprites/campaign/manor/treasure_closed");
			treasureContent.SetActive(true);
			treasureAlreadyOpen.gameObject.SetActive(false);

			if(quest.dungeon.treasure == null) {
				Debug.Log("treasure null");
				goldText.text = "0";
				nbOfItemText.text = "0";
			} else {
				goldText.text = string.Empty + quest.getGoldWin();
				nbOfItemText.text = string.Empty+quest.dungeon.treasure.numberOfItems;
			}
		}

		// Challenge labels are filled in order, so bonusChallengeList needs at least as many
		// entries as the quest has challenges. Extra labels keep their previous key.
		int i = 0;
		foreach(BonusChallenge bonusChallenge in quest.bonusChallengeList) {
			bonusChallengeList.ElementAt(i).key = "CHALLENGE_" + ((int)bonusChallenge); 
			bonusChallengeList.ElementAt(i).reloadText();
			i++;
		}
	}


    public void loadManorInfo(Quest quest) {
		launchQuestHeroicButton.gameObject.SetActive(false);

		dungeonInformationsContainer.SetActive(false);
		manorInformationsContainer.SetActive(true);
        infiniteDungeonInformationsContainer.SetActive(false);

		QuestFinished questFinished = PlayerService.getQuestFinishedInformation(quest.number);
		// A manor with no record counts as 0 percent, which unlocks only floor 1 and makes it the
		// current floor.
		int pourcentAchieved = 0;
        if (questFinished != null)
        {
            pourcentAchieved = questFinished.pourcentAchieved;
        }

        Debug.Log("pourcent finish = " + pourcentAchieved);
        // Floors 1 to 5 map to list entries 0 to 4, so manorFloorLevelList needs five entries.
        for (int i = 1; i < 6; i++)
        {
            ManorFloorLevel currentFloorLevel = manorFloorLevelList.ElementAt(i - 1);
			currentFloorLevel.theme = quest.dungeon.theme;
            currentFloorLevel.loadFloor(i, pourcentAchieved);
        }
    }

    public void loadInfiniteDungeonInfo(Quest quest) {
		launchQuestHeroicButton.gameObject.SetActive(false);
		dungeonInformationsContainer.SetActive(false);
		manorInformationsContainer.SetActive(false);

		infiniteDungeonInformationsContainer.SetActive(true);
		floorAchievedText.text = Strings.Get("FLOOR") + " " + PlayerModel.Instance.player.floorAchieved;
    }

    public void launchQuest() {
		// Build-type limits come first. Event demos and other limited builds stop past a
		// quest-number limit with their own panel, before any purchase or dialog check.
		if(DevUtils.IS_DEMO_EVENT && selectedQuest.number > DevUtils.getQuestLimitForBuildType()) {
			thankForTestingDemoInEvent.SetActive(true);
			return;
		}
		if((DevUtils.IS_DEMO || DevUtils.IS_BETA || DevUtils.IsOnHackedAndroidVersion()) && 
			selectedQuest.number > DevUtils.getQuestLimitForBuildType()) {
			thankForTestingDemo.SetActive(true);
			return;
		}

		// In the free build, quests after number 3 need the theme of the quest at position number
		// - 1 to be unlocked. Otherwise a purchase prompt opens with BuyTheme as its action.
		if(DevUtils.IS_F2P && selectedQuest.number > 3) {

			Quest prevQuest = GameModel.Instance.GetQuestList().ElementAt(selectedQuest.number-1);
			if(!PlayerModel.Instance.player.themeUnlockedList.Contains(prevQuest.dungeon.theme)) {

				PlayerModel.Instance.campaignMain.doYouWantToBuyExtension.load("BUY_EXTENSION_TO_CONTINUE", BuyTheme);
				return;
			}
		}
        launchQuest(false);
    }

	public void launchQuestHeroic() {
		int pourcentAchieved = PlayerService.getPourcentAchievedForQuest(selectedQuest.number);
		if(pourcentAchieved < 100) {
			heroicDungonLocked.SetActive(true);
			return;
		}
		launchQuest(true);
	}

    public void launchQuest(bool isHeroic)
    {
		GameObject dialogModal = PlayerModel.Instance.campaignMain.dialogModal;
        // While a dialog is open, further launch clicks do nothing.
        if (dialogModal.activeSelf) {
            return;
        }

        // A quest's own dialog plays only once: its id is recorded and saved when it opens, and
        // launchQuestAfterDialog runs when it ends. The manor intro below works the same way under
        // a fixed id.
        if (selectedQuest.dialog != null && !PlayerModel.Instance.player.dialogAlreadyViewed.Contains(selectedQuest.dialog.getDialogId()))
        {
            dialogModal.SetActive(true);
			dialogModal.GetComponent<DialogModal>().endDialogAction = launchQuestAfterDialog;
			dialogModal.GetComponent<DialogModal>().loadDialog(selectedQuest.dialog, infoContainer);
            PlayerModel.Instance.player.dialogAlreadyViewed.Add(selectedQuest.dialog.getDialogId());
            PlayerModel.Instance.player.Save();
            return;
        }

        if (selectedQuest.isManor && !PlayerModel.Instance.player.dialogAlreadyViewed.Contains("MANOR_DIALOG")) {
            dialogModal.SetActive(true);
			dialogModal.GetComponent<DialogModal>().endDialogAction = launchQuestAfterDialog;
			dialogModal.GetComponent<DialogModal>().loadDialog(OutOfExplorationDialogs.getDialogForManor(), infoContainer);
            PlayerModel.Instance.player.dialogAlreadyViewed.Add("MANOR_DIALOG");
            PlayerModel.Instance.player.Save();
            return;
        }


        launchQuestAfterDialog(isHeroic);
    }

    void launchQuestAfterDialog()
    {
        launchQuestAfterDialog(false);
    }

    void launchQuestAfterDialog(bool isHeroic)
    {
        // The quest kind is read from the game's quest list at selectedQuest.number. Manors and
        // the tower load their own scenes with the heroic flag cleared. A plain dungeon keeps
        // isHeroic, begins from the parsed selectedQuest and clears any manor selection before the
        // exploration scene loads.
        Quest foundQuest = GameModel.Instance.GetQuestList().ElementAt(selectedQuest.number);

        if (foundQuest.isManor) {
            DungeonModel.Instance.isHeroic = false;
            DungeonModel.Instance.manorSelected = foundQuest;
			SceneTransition.LoadScene("ManorScene");
        } else if (foundQuest.isInfiniteDungeon) {
			DungeonModel.Instance.isHeroic = false;
			SceneTransition.LoadScene("InfiniteDungeonScene");
        } else {
            DungeonModel.Instance.isHeroic = isHeroic;
            DungeonService.BeginDungeon(selectedQuest);
            DungeonModel.Instance.manorSelected = null;
			SceneTransition.LoadScene("ExplorationScene");
        }
    }

	public void openFeedbackForm() {
		Steamworks.SteamFriends.ActivateGameOverlayToWebPage("http://steamcommunity.com/app/429620/discussions/");
	}

	public void openWebsite() {
		Application.OpenURL(ConstantsDR.GetStoreURL());
	}

	public void closeThankForTestingDemo() {
		thankForTestingDemo.SetActive(false);
	}

	public void closeHeroicModeLocked() {
		heroicDungonLocked.SetActive(false);
	}

    public void close()
    {
        this.gameObject.SetActive(false);
    }


	public void BuyTheme() {
		// The product id is built from the previous quest's theme, and
		// OnPurchaseFlowFinishedAction turns that id back into the theme number.
		Quest prevQuest = GameModel.Instance.GetQuestList().ElementAt(selectedQuest.number-1);
		UM_InAppPurchaseManager.Client.OnPurchaseFinished +=  OnPurchaseFlowFinishedAction;

		UM_InAppPurchaseManager.Client.Purchase("campaign_extention_" + prevQuest.dungeon.theme);
	}

	void OnPurchaseFlowFinishedAction (UM_PurchaseResult result) {
		if(result.isSuccess) {
			Debug.Log("Product restored / buy " + result.product.id);

			// Removing the prefix leaves the theme number, so an id ending in 2 adds theme 2 to
			// the unlocked list. A non-numeric remainder makes Int32.Parse throw FormatException.
			string progressionIdString = result.product.id.Replace("campaign_extention_", string.Empty);
			int progressionId = Int32.Parse(progressionIdString);
			PlayerModel.Instance.player.themeUnlockedList.Add(progressionId);


		} else {
			Debug.LogError("purchase Failed : " + LitJson.JsonMapper.ToJson(result));
		}
	}

}
