/*
 * The level a warrior has reached in one talent.
 */
public class TalentLevel
{
    public int talentId;
    public int level;
}
