/*
 * Helpers on the player's team for the exploration screen.
 */
using System.Linq;

public class TeamService {

	/// <summary>
	/// Face shown on the token: the first living warrior's, or the first warrior's when none lives.
	/// </summary>
	public static string getFaceForToken() {
		Team team = PlayerModel.Instance.team;
		Warrior warrior = team.warriorList.FirstOrDefault(w => w.life > 0) ?? team.warriorList[0];
		return "sprites/faces/" + warrior.name;
	}
}
