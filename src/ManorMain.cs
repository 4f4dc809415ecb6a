/*
 * The manor scene: shows the five floors of the manor chosen on the campaign map, open up to the
 * percent achieved there (20% a floor), and starts the dungeon of the floor chosen. Opened directly,
 * it shows the first manor of the quest list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ManorMain : MonoBehaviour {
	public List<ManorFloorLevel> floorList;

	void Start() {
		PlayerModel.Instance.manorMain = this;
		if (DungeonModel.Instance.manorSelected == null) {
			DungeonModel.Instance.manorSelected = GameModel.Instance.GetQuestList().First(quest => quest.isManor);
		}
		Quest manor = DungeonModel.Instance.manorSelected;
		int pourcentAchieved = PlayerService.getQuestFinishedInformation(manor.number).pourcentAchieved;
		for (int i = 0; i < floorList.Count; i++) {
			floorList[i].theme = manor.dungeon.theme;
			floorList[i].loadFloor(i + 1, pourcentAchieved);
		}
		Debug.Log("Manor " + manor.number + ": " + pourcentAchieved + "%, floors open: " + floorList.Count(floor => !floor.isLocked));
	}

	public void launchLevel(int floor) {
		Debug.Log("Manor floor " + floor + " launched");
		DungeonService.BeginDungeon(DungeonModel.Instance.manorSelected);
		DungeonModel.Instance.manorFloor = floor;
		SceneTransition.LoadScene("ExplorationScene");
	}
}
