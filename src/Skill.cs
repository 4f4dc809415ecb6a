/*
 * An exploration skill, read from jsons/skills.json (its position there is its skillId). Used from
 * the skill bar while a monster or trap modal is open: avoidFight walks past a group without a
 * fight, disableTrap walks into a trap room unharmed (counterType picks the animation), effectId
 * names the effect played on the room (0 for none). name is a Strings key and sound a sound under
 * abilities/.
 */
public class Skill
{
    public int skillId;
    public string name;
    public bool avoidFight;
    public bool disableTrap;
    public DamageType counterType;
    public int effectId;
    public bool playHideTokenAnimation;
    public string sound;
}
