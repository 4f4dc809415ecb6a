/*
 * Rules on the running dungeon kept in DungeonModel: starting a quest's dungeon, the keys held, the
 * heroic key, the cleaned rooms, the mode label and the neighbours of a room for the route search.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

public class DungeonService
{
    /// <summary>
    /// Number of the quest being played, also its index in GameModel's quest list.
    /// </summary>
    public static int currentQuestId;

    /// <summary>
    /// Starts the quest's dungeon: a fresh copy read from its quest file (a toggle switch changes
    /// rooms, and the quest list must keep the original), with every counter at 0 and the entrance
    /// visited and current. isHeroic is left as the caller set it.
    /// </summary>
    public static void BeginDungeon(Quest quest)
    {
        DungeonModel model = DungeonModel.Instance;
        currentQuestId = quest.number;
        model.cleanRoomInformations();
        model.dungeonType = DungeonType.QUEST;
        model.dungeon = JsonMapper.ToObject<Quest>(JSONLoader.OpenFile("jsons/quests/quest-" + quest.number)).dungeon;
        model.currentRoomIndex = model.dungeon.roomList.IndexOf(model.dungeon.getEntranceRoom());
        model.addRoomAsVisited(model.currentRoomIndex);
        Debug.Log("Begin dungeon of quest " + quest.number + " (" + model.dungeon.roomList.Count + " rooms)");
    }

    public static int getNumberOfKey()
    {
        return DungeonModel.Instance.numberOfKeys;
    }

    public static bool hasEnoughKey(int numberOfKeyRequired)
    {
        return DungeonModel.Instance.numberOfKeys >= numberOfKeyRequired;
    }

    public static void addAKey()
    {
        DungeonModel.Instance.numberOfKeys++;
    }

    public static void removeKeys(int numberOfKeys)
    {
        DungeonModel.Instance.numberOfKeys -= numberOfKeys;
    }

    /// <summary>
    /// The heroic key is held once a room whose group has it is cleaned (its fight was started).
    /// </summary>
    public static bool hasAHeroicKey()
    {
        List<Room> roomList = DungeonModel.Instance.dungeon.roomList;
        return DungeonModel.Instance.cleanedRoomIndex.Any(index => roomList[index].hasAGroup() && roomList[index].getMonsterGroup().hasHeroicKey);
    }

    public static bool isRoomCleaned(int roomIndex)
    {
        return DungeonModel.Instance.cleanedRoomIndex.Contains(roomIndex);
    }

    public static void setRoomAsCleaned(int roomIndex)
    {
        if (!isRoomCleaned(roomIndex))
        {
            DungeonModel.Instance.cleanedRoomIndex.Add(roomIndex);
        }
    }

    /// <summary>
    /// Label of a run that is not a normal quest: "HEROIC_MODE" or the dungeon type + "_MODE" (for
    /// example "INFINITE_MODE"), as a Strings key.
    /// </summary>
    public static string getModeText()
    {
        return Strings.Get(DungeonModel.Instance.isHeroic ? "HEROIC_MODE" : DungeonModel.Instance.dungeonType + "_MODE");
    }

    /// <summary>
    /// The rooms of roomList one grid step away from (posX, posY).
    /// </summary>
    public static AdjacenteRooms getAdajacentsRoomsForPosInList(int posX, int posY, List<Room> roomList)
    {
        AdjacenteRooms adjacenteRooms = new AdjacenteRooms();
        adjacenteRooms.adjacentRoomList = roomList.FindAll(room => room.getDistanceTo(posX, posY) == 1);
        return adjacenteRooms;
    }
}
