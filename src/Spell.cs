/*
 * A spell as read from jsons/spells.json (list position == spellId). It holds what casting costs
 * the launcher (mana, stamina, life), the damage it deals to the target, its damage type and
 * effects, and whether it is a support spell. The icon loads from sprites/spells/spell_<id>.
 */
public class Spell
{
	public int spellId;
	public string name;
	public DamageType damageType;
	public int effectId;
	public int effectOnCast;
	public bool isSupportSpell;
	public int manaCost;
	public int staminaCost;
	public int lifeCost;
	public int damage;

	public string getSpriteName()
	{
		return "sprites/spells/spell_" + this.spellId;
	}
}
