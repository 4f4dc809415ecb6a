/*
 * A quest of the campaign, read from jsons/quests/quest-N: its number (also its index in the quest
 * list), its dungeon, the dialog shown before the first launch, its bonus challenges and its kind
 * (normal dungeon, manor or infinite tower).
 */
using System.Collections.Generic;

public class Quest {
	public int number;
	public Dungeon dungeon;
	public Dialog dialog;
	public List<BonusChallenge> bonusChallengeList = new List<BonusChallenge>();
	public bool isManor;
	public bool isInfiniteDungeon;

	public int getGoldWin() {
		return dungeon.treasure.gold;
	}
}
