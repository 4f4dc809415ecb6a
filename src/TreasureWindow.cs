/*
 * End-of-dungeon window shown once the treasure is opened. hasFinishDungeon records the quest as
 * finished in the player's save, pays the treasure's gold and items unless it was opened before,
 * shows one star per bonus challenge of the quest (won or lost, one after the other) and saves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TreasureWindow : SoundPlayer
{
    public Text goldText;
    public Text itemsText;
    public List<StarObject> starList;

    /// <summary>
    /// The percent achieved is the share of bonus challenges met (100 with none), 200 for a heroic
    /// run, and floor * 20 for a manor floor. A record is never lowered, and finishing the player's
    /// current quest moves the player on to the next one.
    /// </summary>
    public void hasFinishDungeon()
    {
        DungeonModel dungeonModel = DungeonModel.Instance;
        Player player = PlayerModel.Instance.player;
        Quest quest = GameModel.Instance.GetQuestList()[DungeonService.currentQuestId];

        int successCount = 0;
        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].gameObject.SetActive(i < quest.bonusChallengeList.Count);
            if (i < quest.bonusChallengeList.Count)
            {
                bool success = BonusChallengeValidator.doesPlayerHasSuccessBonus(quest.bonusChallengeList[i]);
                successCount += success ? 1 : 0;
                starList[i].animationForSuccess(success, 0.5f * (i + 1));
            }
        }
        int pourcentAchieved = quest.bonusChallengeList.Count == 0 ? 100 : successCount * 100 / quest.bonusChallengeList.Count;
        if (dungeonModel.isHeroic)
        {
            pourcentAchieved = 200;
        }
        else if (dungeonModel.isManor())
        {
            pourcentAchieved = dungeonModel.manorFloor * 20;
        }

        QuestFinished questFinished = PlayerService.getQuestFinishedInformation(quest.number);
        // Opened before: the quest was finished, or for a manor this floor was passed.
        bool alreadyOpen = dungeonModel.isManor() ? questFinished.pourcentAchieved >= pourcentAchieved : PlayerService.hasFinishQuest(quest.number);
        if (!PlayerService.hasFinishQuest(quest.number))
        {
            player.questFinishedList.Add(questFinished);
        }
        questFinished.pourcentAchieved = Math.Max(questFinished.pourcentAchieved, pourcentAchieved);
        if (quest.number == player.currentQuestNumber && quest.number + 1 < GameModel.Instance.GetQuestList().Count)
        {
            player.currentQuestNumber++;
        }

        Treasure treasure = alreadyOpen ? new Treasure() : dungeonModel.dungeon.treasure;
        player.gold += treasure.gold;
        goldText.text = "+" + treasure.gold;
        itemsText.text = string.Empty;
        foreach (int itemId in treasure.itemList)
        {
            InventoryService.AddItem(itemId);
            itemsText.text += Strings.Get(GameModel.Instance.getItem(itemId).name) + "\n";
        }
        PlayerModel.Instance.saveAll();
        Debug.Log("Quest " + quest.number + " finished: " + questFinished.pourcentAchieved + "%, bonus challenges " + successCount + "/"
            + quest.bonusChallengeList.Count + ", +" + treasure.gold + " gold, " + treasure.numberOfItems + " items");
    }
}
