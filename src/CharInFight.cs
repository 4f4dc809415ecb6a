/*
 * One fighter of the fight scene: a warrior of the team or a monster of the group. Its life, mana
 * and stamina are the warrior's own, so what a fight costs stays after it. A click (or a spell
 * dropped on it while it is focused) casts the selected spell on it. For the launcher, it also
 * switches the spell bar between its spells and the potions panel. The life text shows while
 * FightModel.showAllLifeBar is set or while the fighter is focused. Its icons show its first
 * resistance and the last effect a spell applied to it, whose animation plays its sound and
 * sub-effect.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CharInFight : MonoBehaviour, IPointerDownHandler
{
	public Warrior warrior;
	public Animator spellIconAnimator;
	public Text lifeText;
	public EffectInformation effectIcon;
	public EffectInformation resistanceIcon;
	public EffectBehaviour effectAnimation;

	void Start()
	{
		this.resistanceIcon.gameObject.SetActive(this.warrior.resistanceList.Count > 0);
		if (this.warrior.resistanceList.Count > 0)
		{
			this.resistanceIcon.loadAsResistance(GameModel.Instance.effectList.ElementAt(this.warrior.resistanceList[0]));
		}
	}

	void LateUpdate()
	{
		this.lifeText.gameObject.SetActive(FightModel.Instance.showAllLifeBar || FightMain.fighterFocused == this);
		this.lifeText.text = "" + this.warrior.life;
	}

	/// <summary>
	/// Null when the warrior can pay the spell's costs, else the Strings key of the missing
	/// resource. Paying life must leave the launcher alive.
	/// </summary>
	public string getMessageErrorNotEnoughResources(Spell spell)
	{
		if (this.warrior.mana < spell.manaCost)
		{
			return "NOT_ENOUGH_MANA";
		}
		if (this.warrior.stamina < spell.staminaCost)
		{
			return "NOT_ENOUGH_STAMINA";
		}
		if (spell.lifeCost > 0 && this.warrior.life <= spell.lifeCost)
		{
			return "NOT_ENOUGH_LIFE";
		}
		return null;
	}

	public void applyEffect(Effect effect)
	{
		EffectApplied effectApplied = new EffectApplied();
		effectApplied.effect = effect;
		effectApplied.level = 1;
		effectApplied.turnLeft = effect.duration;
		this.effectIcon.gameObject.SetActive(true);
		this.effectIcon.loadForEffectApplied(effectApplied);
		this.effectAnimation.gameObject.SetActive(true);
		this.effectAnimation.subeffect.GetComponent<SubEffectBehaviour>().subeffectId = effect.effectId;
		this.effectAnimation.playSoundFight(effect.name);
	}

	public void showSpells()
	{
		FightModel.Instance.fightMain.spellsPanel.SetActive(true);
	}

	public void hideCharSpells()
	{
		FightModel.Instance.fightMain.spellsPanel.SetActive(false);
	}

	public void showPotionsPanel()
	{
		Debug.Log("potions panel shown for " + this.name);
		this.hideCharSpells();
		FightModel.Instance.fightMain.potionsPanel.SetActive(true);
	}

	public void hidePotionsPanel(bool showSpellsAgain)
	{
		FightModel.Instance.fightMain.potionsPanel.SetActive(false);
		if (showSpellsAgain)
		{
			this.showSpells();
		}
	}

	public void unselectAllSpells()
	{
		FightMain fightMain = FightModel.Instance.fightMain;
		foreach (SpellBehaviour spellButton in fightMain.spellButtons.Concat(fightMain.supportSpellContainer.spellSupportList))
		{
			spellButton.isSelected = false;
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		this.PointerDown();
	}

	public void PointerDown()
	{
		FightModel.Instance.fightMain.castSelectedSpellOn(this);
	}

	void OnMouseEnter()
	{
		FightMain.fighterFocused = this;
	}

	void OnMouseExit()
	{
		if (FightMain.fighterFocused == this)
		{
			FightMain.fighterFocused = null;
		}
	}
}
