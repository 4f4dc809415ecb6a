/*
 * The player's team: the warriors that explore and fight.
 */
using System.Collections.Generic;

public class Team
{
    public List<Warrior> warriorList = new List<Warrior>();
}
