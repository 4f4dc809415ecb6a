/*
 * The player's save: gold, inventory (item ids), team and settings, progression (current quest,
 * quests finished, floor reached in the infinite tower, themes unlocked), the dialogs viewed and
 * helps read, and the online profile. Save writes it as JSON to the persistent data folder;
 * PlayerModel reads it back at start.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Player
{
    const string SAVE_FILE = "player.json";

    public int gold;
    public List<int> inventory = new List<int>();
    public Team team = new Team();
    public Settings settings = new Settings();
    public int currentQuestNumber;
    public List<QuestFinished> questFinishedList = new List<QuestFinished>();
    public int floorAchieved;
    public bool firstMobKilled;
    public List<int> themeUnlockedList = new List<int>();
    public List<string> dialogAlreadyViewed = new List<string>();
    public List<string> helpRead = new List<string>();
    public OnlineProfile onlineProfile = new OnlineProfile();

    public static string getSavePath()
    {
        return Path.Combine(Application.persistentDataPath, SAVE_FILE);
    }

    // The theme of the quest the player is at.
    public int getCurrentTheme()
    {
        return GameModel.Instance.GetQuestList()[currentQuestNumber].dungeon.theme;
    }

    // The highest item level found around a quest: two levels a theme, so it never falls below the
    // theme's minimum level (GamblingUtils.getLevelMinForTheme).
    public int getItemLevel(int questNumber)
    {
        return GameModel.Instance.GetQuestList()[questNumber].dungeon.theme * 2;
    }

    public void Save()
    {
        File.WriteAllText(getSavePath(), LitJson.JsonMapper.ToJson(this));
        Debug.Log("Player saved to " + getSavePath());
    }
}
