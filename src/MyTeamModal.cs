/*
 * Team modal of the menus: loadTeam lists each warrior of the team with its level and life, a dead
 * warrior being marked as such.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyTeamModal : MonoBehaviour
{
    public Text teamText;

    public void loadTeam()
    {
        teamText.text = string.Empty;
        foreach (Warrior warrior in PlayerModel.Instance.team.warriorList)
        {
            teamText.text += warrior.name + " lvl " + warrior.level + ": " + (warrior.life > 0 ? warrior.life + "/" + warrior.stats.life : "dead") + "\n";
        }
        Debug.Log("Team: " + teamText.text.Trim().Replace("\n", ", "));
    }
}
