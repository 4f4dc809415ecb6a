/*
 * Debug helpers: a warrior with talent points for trying a talent tree without a team, and a fake
 * team of three for the debug dungeon.
 */
using System.Collections.Generic;

public class LevelDesignTestHelper
{
    public static Warrior fakeWarriorForSkillTree()
    {
        Warrior warrior = new Warrior(0);
        warrior.talentPoints = 10;
        return warrior;
    }

    public static void fakeTeamWithElvireAnemAndRose()
    {
        PlayerModel.Instance.team.warriorList = new List<Warrior> { new Warrior(0), new Warrior(1), new Warrior(0) };
        PlayerModel.Instance.team.warriorList[0].name = "Elvire";
        PlayerModel.Instance.team.warriorList[1].name = "Anem";
        PlayerModel.Instance.team.warriorList[2].name = "Rose";
    }
}
