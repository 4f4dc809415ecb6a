/*
 * The game's static data, read once from the json files of the Resources folder: the quests
 * (jsons/quests/quest-0, quest-1 ... until one is missing; a quest's number is its index), and the
 * items, spells, effects, skills, talents and classes (one file each; spells, effects, skills and
 * classes are indexed by id, items and talents are found by their id field).
 */
using System.Collections.Generic;

public class GameModel
{
    private static GameModel instance;
    public static GameModel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameModel();
            }
            return instance;
        }
    }

    List<Quest> questList = new List<Quest>();
    List<Item> itemList;
    public List<Spell> spellList;
    public List<Effect> effectList;
    public List<Skill> skillList;
    public List<Talent> talentList;
    public List<Classe> classList;

    GameModel()
    {
        string questJSON;
        while ((questJSON = JSONLoader.OpenFile("jsons/quests/quest-" + questList.Count)) != null)
        {
            questList.Add(LitJson.JsonMapper.ToObject<Quest>(questJSON));
        }
        itemList = load<Item>("items");
        spellList = load<Spell>("spells");
        effectList = load<Effect>("effects");
        skillList = load<Skill>("skills");
        talentList = load<Talent>("talents");
        classList = load<Classe>("classes");
    }

    static List<T> load<T>(string name)
    {
        return LitJson.JsonMapper.ToObject<List<T>>(JSONLoader.OpenFile("jsons/" + name));
    }

    public List<Quest> GetQuestList()
    {
        return questList;
    }

    public List<Item> getAllItems()
    {
        return itemList;
    }

    public Item getItem(int itemId)
    {
        return itemList.Find(item => item.item_id == itemId);
    }

    public Talent getTalentWithId(int talentId)
    {
        return talentList.Find(talent => talent.talentId == talentId);
    }
}
