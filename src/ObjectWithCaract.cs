/*
 * A set of stats: a class's base stats, a talent's bonus per level, a warrior's totals. Each
 * property name is a stat id and a Strings key; TalentHover and Warrior read them by reflection.
 */
public class ObjectWithCaract
{
    public int life { get; set; }
    public int mana { get; set; }
    public int stamina { get; set; }
    public int str { get; set; }
    public int mag { get; set; }
}
