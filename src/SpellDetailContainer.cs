/*
 * Tooltip of a spell button: the spell's name, its damage, its costs and the effect it applies.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills a spell's tooltip: the name from Strings, the damage and costs put into Strings templates,
/// and an effect panel that appears only when the spell has an effect.
/// </summary>
public class SpellDetailContainer : MonoBehaviour
{
	public Text spellName;
	public Text spellDamage;
	public Text spellCost;
	public EffectInformation effectInformation;

	public void LoadSpell(Spell spell, CharInFight launcher)
	{
		this.LoadSpell(spell, launcher.warrior);
	}

	public void LoadSpell(Spell spell, Warrior warrior)
	{
		this.spellName.text = Strings.Get(spell.name);
		this.spellDamage.text = Strings.Get("SPELL_DAMAGE").Replace("%value", "" + spell.damage);
		// Each placeholder is replaced in turn, so a manaCost of 5 turns %mana into 5.
		this.spellCost.text = Strings.Get("SPELL_COST").Replace("%mana", "" + spell.manaCost).Replace("%stamina", "" + spell.staminaCost).Replace("%life", "" + spell.lifeCost);
		this.effectInformation.gameObject.SetActive(spell.effectId != 0);
		// effectId indexes effectList by position, and 0 means no effect, so the panel stays
		// hidden and nothing is loaded.
		if (spell.effectId != 0)
		{
			this.effectInformation.loadForEffect(GameModel.Instance.effectList.ElementAt(spell.effectId), 1);
		}
	}
}
