/*
 * The campaign map scene: gives each quest its flag (flag N is quest N) with the sprite of what the
 * player achieved, shows the paths between the flags up to the newest quest finished (that one with
 * its animation), opens the quest window on the selected flag, and shows the end-of-the-game pages
 * once the last quest of the list is finished.
 */
using System.Collections.Generic;
using UnityEngine;

public class CampaignMain : MonoBehaviour {
	public List<FlagObject> flagList;
	// path N leads from flag N to flag N + 1
	public List<PathBetweenFlag> pathList;
	public QuestDetailWindow questDetailWindow;
	public GameObject dialogModal;
	public ConfirmDialog doYouWantToBuyExtension;
	public EndOfTheGame endOfTheGame;

	void Start() {
		PlayerModel.Instance.campaignMain = this;
		List<Quest> questList = GameModel.Instance.GetQuestList();
		int newestFinished = -1;
		for (int i = 0; i < flagList.Count; i++) {
			flagList[i].SetQuest(questList[i]);
			flagList[i].loadForQuestFinished(PlayerService.getQuestFinishedInformation(i));
			Debug.Log("Flag " + i + ": " + flagList[i].flagImage.sprite.name);
			if (PlayerService.hasFinishQuest(i)) {
				newestFinished = i;
			}
		}
		for (int i = 0; i <= newestFinished && i < pathList.Count; i++) {
			if (i < newestFinished) {
				pathList[i].showPathDone();
			} else {
				pathList[i].showPathWithAnimation();
			}
			Debug.Log("Path " + i + (i < newestFinished ? " done" : " shown with animation"));
		}
		if (PlayerService.hasFinishQuest(questList.Count - 1)) {
			endOfTheGame.gameObject.SetActive(true);
			Debug.Log("End of the game");
		}
	}

	public void unselectAllFlag() {
		foreach (FlagObject flag in flagList) {
			flag.selected = false;
		}
	}

	public void loadQuestInfo(Quest quest) {
		Debug.Log("Quest " + quest.number + " selected");
		questDetailWindow.gameObject.SetActive(true);
		questDetailWindow.loadForQuest(quest);
	}
}
