/*
 * State of the dungeon being explored, shared by the exploration screen, the fight and the
 * treasure: the dungeon and its kind, the current room, the visited and cleaned room indexes
 * (positions in dungeon.roomList), the keys held, the vases broken and the counters the bonus
 * challenges check. DungeonService.BeginDungeon fills it for a quest; exitDungeon leaves it.
 */
using System.Collections.Generic;
using UnityEngine;

public class DungeonModel
{
    private static DungeonModel instance;
    public static DungeonModel Instance
    {
        get
        {
            if (instance == null)
                instance = new DungeonModel();
            return instance;
        }
    }

    public Dungeon dungeon;
    public DungeonType dungeonType;
    public bool isHeroic;
    public bool isArenaDungeon;
    public Quest manorSelected;
    /// <summary>
    /// Floor (1 to 5) of the manor being played; its treasure raises the manor to floor * 20 percent.
    /// </summary>
    public int manorFloor;
    public Match match;
    public int infiniteDungeonLevel;

    public int currentRoomIndex;
    public List<int> visitedRoomIndex = new List<int>();
    public List<int> cleanedRoomIndex = new List<int>();
    public List<VaseType> vaseDiscoveredList = new List<VaseType>();
    public int numberOfKeys;
    /// <summary>
    /// Time spent in the dungeon: each move adds 30.
    /// </summary>
    public int timer;
    public int numberOfPotionUsed;
    public int numberOfSkillsUsed;
    public int numberOfTrapTriggered;

    /// <summary>
    /// The team exploring is the player's team.
    /// </summary>
    public Team team
    {
        get { return PlayerModel.Instance.team; }
    }

    public bool isManor()
    {
        return manorSelected != null;
    }

    public Room getCurrentRoom()
    {
        return dungeon.roomList[currentRoomIndex];
    }

    public bool hasVisitedRoomIndex(int roomIndex)
    {
        return visitedRoomIndex.Contains(roomIndex);
    }

    public void addRoomAsVisited(int roomIndex)
    {
        if (!hasVisitedRoomIndex(roomIndex))
        {
            visitedRoomIndex.Add(roomIndex);
        }
    }

    /// <summary>
    /// Effects put on a monster group before its fight, shown on its cell. No exploration skill puts
    /// one here (a skill's effect only plays its animation on the room), so a group has none.
    /// </summary>
    public List<Effect> getEffectListForGroup(Group group)
    {
        return new List<Effect>();
    }

    /// <summary>
    /// Forgets everything about the rooms and the run: visits, cleaned rooms, keys, vases and
    /// counters.
    /// </summary>
    public void cleanRoomInformations()
    {
        currentRoomIndex = 0;
        visitedRoomIndex.Clear();
        cleanedRoomIndex.Clear();
        vaseDiscoveredList.Clear();
        numberOfKeys = 0;
        timer = 0;
        numberOfPotionUsed = 0;
        numberOfSkillsUsed = 0;
        numberOfTrapTriggered = 0;
    }

    /// <summary>
    /// Leaving always saves the player first; the service reports the result to the screen.
    /// </summary>
    public void checkNeedSaveBeforeExit(SaveGameResultService saveGameResultService)
    {
        saveGameResultService.Start();
    }

    /// <summary>
    /// Ends the run and goes back to the campaign map; the next quest starts its dungeon afresh.
    /// </summary>
    public void exitDungeon()
    {
        Debug.Log("exit dungeon");
        PlayerModel.Instance.dungeonLoaded = false;
        SceneTransition.LoadScene("CampaignScene");
    }
}
