/*
 * What the player achieved on one quest, saved with the player: the quest number and the percent
 * reached (bonus challenges met, or manor floors done at 20% each); 200 once the heroic run is done.
 */
public class QuestFinished {
	public int questId;
	public int pourcentAchieved;
}
