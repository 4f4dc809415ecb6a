/*
 * A character class, read from jsons/classes.json (list position == id): its name (the talent
 * tree prefab is named after it), its base stats, its spells, the spells locked at start and the
 * ids of the talents of its tree, in slot order.
 */
using System.Collections.Generic;

public class Classe : ObjectWithCaract
{
    public string name;
    public List<int> spellList = new List<int>();
    public List<int> initialLockedSpellList = new List<int>();
    public List<int> talentIdList = new List<int>();
}
