/*
 * Optional goals of a quest, checked by BonusChallengeValidator when the treasure is opened. The
 * numeric value names the text key "CHALLENGE_" + value, and quest files list challenges by value.
 */
public enum BonusChallenge
{
    MAX_POTION_3,
    NO_POTION,
    NO_DEATH,
    EXPLORED_100_POURCENT,
    ALL_ES_INSPECTED,
    NO_TRAP_ACTIVATED,
    ALL_MONSTERS_DEAD,
    NO_SKILL_USED,
    MAX_SKILL_3
}
