/*
 * Kind of damage a spell deals and a skill counters.
 */
public enum DamageType
{
    MAGICAL,
    PHYSICAL,
}
