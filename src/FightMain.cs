/*
 * Fight scene controller, registered as FightModel.Instance.fightMain. Start makes a fighter for
 * each warrior of the team and each monster of FightModel.monsterGroup, gives the turn to the first
 * living warrior (its class's spells in the spell buttons, the support spells bound to it), shows
 * the room's fight event banner and the opening dialog; spells can be selected once it has closed.
 * The digit keys 1, 2... are the shortcuts of the launcher's spell buttons. The selected spell is
 * cast on the fighter clicked, or on the focused fighter a spell is dropped on: the launcher pays,
 * the target loses the spell's damage and gets its effect, the selection clears and the launcher's
 * spells show again (a support spell hid them).
 */
using System.Linq;
using UnityEngine;

public class FightMain : MonoBehaviour
{
	public static GameObject draggedSpell;
	public static CharInFight fighterFocused;

	public GameObject fighterPrefab;
	public Transform warriorsContainer;
	public Transform monstersContainer;
	public SpellBehaviour[] spellButtons;
	public SupportSpellContainer supportSpellContainer;
	public GameObject spellsPanel;
	public GameObject potionsPanel;
	public FightEventImage fightEventImage;
	public FightDialogBox fightDialogBox;
	public FightDialogBoxRaycast fightDialogBoxRaycast;
	public InfoContainer infoContainer;
	public GameObject launcher;
	public bool canSelectSpell;
	public Spell selectedSpell;

	void Start()
	{
		FightModel.Instance.fightMain = this;
		fighterFocused = null;
		draggedSpell = null;

		CharInFight[] warriors = DungeonModel.Instance.team.warriorList.Select((warrior, i) => this.addFighter(warrior, "Warrior" + i, this.warriorsContainer)).ToArray();
		CharInFight[] monsters = FightModel.Instance.monsterGroup.monsterList.Select((monster, i) => this.addFighter(monster, "Monster" + i, this.monstersContainer)).ToArray();
		Debug.Log("Fight starts: " + warriors.Length + " warrior(s) against " + monsters.Length + " monster(s)");

		this.giveTurnTo(warriors.First(fighter => fighter.warrior.life > 0));

		if (FightModel.Instance.fightEventType != FightEventType.NONE)
		{
			this.fightEventImage.LoadForEventType(FightModel.Instance.fightEventType);
		}
		this.fightDialogBox.showDialog("FIGHT_START", this.dialogClosed, null);
	}

	void Update()
	{
		for (int i = 0; i < this.spellButtons.Length; i++)
		{
			if (Input.GetKeyDown(KeyCode.Alpha1 + i) && this.spellButtons[i].gameObject.activeInHierarchy)
			{
				this.spellButtons[i].keyShortcutPressed();
			}
		}
	}

	private CharInFight addFighter(Warrior warrior, string name, Transform container)
	{
		GameObject fighterObject = Instantiate(this.fighterPrefab, container);
		fighterObject.name = name;
		CharInFight fighter = fighterObject.GetComponent<CharInFight>();
		fighter.warrior = warrior;
		return fighter;
	}

	private void giveTurnTo(CharInFight fighter)
	{
		this.launcher = fighter.gameObject;
		var spells = fighter.warrior.getClasse().spellList;
		for (int i = 0; i < this.spellButtons.Length; i++)
		{
			this.spellButtons[i].gameObject.SetActive(i < spells.Count);
			if (i < spells.Count)
			{
				this.spellButtons[i].loadSpellForLauncher(spells[i], fighter);
			}
		}
		this.supportSpellContainer.loadSupportSpellForCharInFight(fighter);
		Debug.Log(fighter.name + "'s turn");
	}

	private void dialogClosed()
	{
		this.canSelectSpell = true;
		Debug.Log("fight dialog box closed");
	}

	public void selectSpellForChar(Spell spell, CharInFight launcher)
	{
		this.selectedSpell = spell;
		Debug.Log(Strings.Get(spell.name) + " selected for " + launcher.name);
	}

	public void unselectSpell()
	{
		this.selectedSpell = null;
	}

	public void castSelectedSpellOn(CharInFight target)
	{
		if (this.selectedSpell == null || !FightModel.Instance.canInteract())
		{
			return;
		}
		CharInFight launcherFighter = this.launcher.GetComponent<CharInFight>();
		launcherFighter.warrior.mana -= this.selectedSpell.manaCost;
		launcherFighter.warrior.stamina -= this.selectedSpell.staminaCost;
		launcherFighter.warrior.life -= this.selectedSpell.lifeCost;
		target.warrior.life = Mathf.Max(0, target.warrior.life - this.selectedSpell.damage);
		Debug.Log(launcherFighter.name + " casts " + Strings.Get(this.selectedSpell.name) + " on " + target.name + ": life " + target.warrior.life);
		if (this.selectedSpell.effectId != 0)
		{
			target.applyEffect(GameModel.Instance.effectList.ElementAt(this.selectedSpell.effectId));
		}

		this.unselectSpell();
		launcherFighter.unselectAllSpells();
		launcherFighter.showSpells();
		FightModel.Instance.showAllLifeBar = true;
	}
}
