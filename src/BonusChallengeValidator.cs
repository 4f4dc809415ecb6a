/*
 * Decides whether the player met a dungeon's bonus challenge, using counters and room index lists
 * kept by DungeonModel. Each challenge value maps to one check. A missing dungeon or an unhandled
 * value gives false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BonusChallengeValidator
{
    public static bool doesPlayerHasSuccessBonus(BonusChallenge bonusChallenge)
    {
        if (DungeonModel.Instance.dungeon == null)
            return false;
        switch (bonusChallenge)
        {
            case BonusChallenge.MAX_POTION_3: 
                return hasUsedPotions(3);
            case BonusChallenge.NO_POTION: 
                return hasUsedPotions(0);
            case BonusChallenge.NO_DEATH: 
                return noDeath();
            case BonusChallenge.EXPLORED_100_POURCENT: 
                return dungeonFullExplored();
            case BonusChallenge.ALL_ES_INSPECTED:
                return allSecondaryEventInspected();
            case BonusChallenge.NO_TRAP_ACTIVATED:
                return noTrapActivated();
            case BonusChallenge.ALL_MONSTERS_DEAD:
                return allMonstersDead();
            case BonusChallenge.NO_SKILL_USED:
                return hasUsedSkills(0);
            case BonusChallenge.MAX_SKILL_3:
                return hasUsedSkills(3);
        }
        Debug.LogError("succes type not defined !!");
        return false;
    }
    
    /// <summary>
    /// Passes when the count is at most the limit. For example, 3 potions used meets MAX_POTION_3
    /// but fails NO_POTION, which uses a limit of 0.
    /// </summary>
    public static bool hasUsedPotions(int potionNumber)
    {
        return DungeonModel.Instance.numberOfPotionUsed <= potionNumber;
    }
    
    public static bool noDeath()
    {
        // Any warrior at life 0 or below fails the check; an empty team passes.
        bool noDeath = true;
        foreach(Warrior warrior in DungeonModel.Instance.team.warriorList) {
            if(warrior.life <= 0) {
                noDeath = false;
            }
        }
        return noDeath;
    }

    public static bool dungeonFullExplored() {
        // Compares counts only, so it depends on visitedRoomIndex holding each room once. For
        // example, 12 visited out of 12 rooms passes.
        return DungeonModel.Instance.visitedRoomIndex.Count >= DungeonModel.Instance.dungeon.roomList.Count;
    }
    
    public static bool allSecondaryEventInspected() {
        List<Room> roomList = DungeonModel.Instance.dungeon.roomList;
        foreach(Room room in roomList) {
            if(room.hasSecondaryEvent()) {
                // A room's position in roomList is the index stored in cleanedRoomIndex. Each room
                // with a secondary event must be cleaned to count as inspected.
                int roomIndex = roomList.IndexOf (room);
                if(! DungeonModel.Instance.cleanedRoomIndex.Contains(roomIndex)) {
                    return false;
                }
            }
        }
        return true;
    }
    
    public static bool noTrapActivated() {
        return DungeonModel.Instance.numberOfTrapTriggered == 0;
    }
    
    public static bool allMonstersDead () {
        List<Room> roomList = DungeonModel.Instance.dungeon.roomList;
        foreach(Room room in roomList) {
            if(room.hasAGroup()) {
                // Every room holding a monster group must be cleaned for this check to pass.
                int roomIndex = roomList.IndexOf (room);
                if(! DungeonModel.Instance.cleanedRoomIndex.Contains(roomIndex)) {
                    return false;
                }
            }
        }
        return true;
    }
    
    public static bool hasUsedSkills(int skillNumber)
    {
        return DungeonModel.Instance.numberOfSkillsUsed <= skillNumber;
    }
}
