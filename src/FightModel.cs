/*
 * Fight state shared between scenes. The exploration sets the monster group and the room's fight
 * event before loading FightScene; the scene's FightMain registers itself here. The fight can be
 * interacted with once FightMain runs and while no fight dialog box is open.
 */
public class FightModel
{
	private static FightModel instance;

	public static FightModel Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new FightModel();
			}
			return instance;
		}
	}

	public FightMain fightMain;
	public Group monsterGroup;
	public FightEventType fightEventType;
	public bool showAllLifeBar;

	public bool canInteract()
	{
		return this.fightMain != null && !this.fightMain.fightDialogBoxRaycast.gameObject.activeSelf;
	}
}
