/*
 * A status effect as read from jsons/effects.json (list position == effectId, 0 = none). Its name
 * is a Strings key, and name + _DESC the description, where %value is the effect's value times
 * the effect level. duration counts turns, 0 = permanent. The icon loads from
 * sprites/effects/effect_<id>.
 */
public class Effect
{
	public int effectId;
	public string name;
	public int duration;
	public int value;
	public int speed;
	public int manaRegenPerTurn;

	public string getDescriptionText(int effectLevel, bool withName)
	{
		return Strings.Get(this.name + "_DESC").Replace("%value", "" + (this.value * effectLevel));
	}

	public string getShortDurationText(int effectLevel)
	{
		if (this.duration <= 0)
		{
			return Strings.Get("EFFECT_DURATION_PERMANENT");
		}
		return Strings.Get("EFFECT_DURATION_TURNS").Replace("%i", "" + this.duration);
	}

	public string getSpriteName()
	{
		return "sprites/effects/effect_" + this.effectId;
	}
}
