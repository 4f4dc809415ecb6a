/*
 * An effect applied to a fighter: the effect, its level and the turns left before it ends (0 or
 * less = permanent).
 */
public class EffectApplied
{
	public Effect effect;
	public int level;
	public int turnLeft;
}
