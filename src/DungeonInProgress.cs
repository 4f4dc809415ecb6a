/*
 * Snapshot of a running dungeon, taken before a fight or when the game quits, and saved beside the
 * player (PlayerModel.saveAll) so the run can be resumed. A snapshot without dungeon means no run
 * to resume.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DungeonInProgress
{
    private const string SAVE_FILE = "dungeon_in_progress.json";

    public Dungeon dungeon;
    public int questId;
    public bool isHeroic;
    public int currentRoomIndex;
    public List<int> visitedRoomIndex = new List<int>();
    public List<int> cleanedRoomIndex = new List<int>();
    public List<VaseType> vaseDiscoveredList = new List<VaseType>();
    public int numberOfKeys;
    public int timer;
    public int numberOfPotionUsed;
    public int numberOfSkillsUsed;
    public int numberOfTrapTriggered;

    public DungeonInProgress()
    {
    }

    public DungeonInProgress(DungeonModel model)
    {
        dungeon = model.dungeon;
        questId = DungeonService.currentQuestId;
        isHeroic = model.isHeroic;
        currentRoomIndex = model.currentRoomIndex;
        visitedRoomIndex.AddRange(model.visitedRoomIndex);
        cleanedRoomIndex.AddRange(model.cleanedRoomIndex);
        vaseDiscoveredList.AddRange(model.vaseDiscoveredList);
        numberOfKeys = model.numberOfKeys;
        timer = model.timer;
        numberOfPotionUsed = model.numberOfPotionUsed;
        numberOfSkillsUsed = model.numberOfSkillsUsed;
        numberOfTrapTriggered = model.numberOfTrapTriggered;
    }

    public void Save()
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, SAVE_FILE), LitJson.JsonMapper.ToJson(this));
        Debug.Log("Dungeon in progress saved" + (dungeon == null ? " (no run)" : " at room " + currentRoomIndex));
    }
}
