/*
 * When a talent's bonus applies. Each value's name but NONE is a Strings key whose text wraps the
 * bonus text at %bonus.
 */
public enum TalentCondition
{
    NONE,
    UNDER_HALF_LIFE,
}
