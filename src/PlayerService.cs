/*
 * Reads the player's progress on the campaign from the quests finished saved with the player. A quest
 * not finished yet gives a blank record (0%), so its flag and window still show it.
 */
using System;
using System.Linq;

public class PlayerService {

	public static QuestFinished getQuestFinishedInformation(int questId) {
		QuestFinished questFinished = PlayerModel.Instance.player.questFinishedList.FirstOrDefault(q => q.questId == questId);
		return questFinished ?? new QuestFinished { questId = questId };
	}

	public static bool hasFinishQuest(int questId) {
		return PlayerModel.Instance.player.questFinishedList.Any(q => q.questId == questId);
	}

	// 200 (heroic done) counts as 100%
	public static int getPourcentAchievedForQuest(int questId) {
		return Math.Min(100, getQuestFinishedInformation(questId).pourcentAchieved);
	}
}
