/*
 * A hero of the team: name, class, level, current life, mana and stamina, the spells unlocked and
 * the talent levels bought with talent points. Its stats are the class's base stats plus each
 * talent's per-level stats times the talent's level, and its resistances are the effects its
 * talents make it immune to. A talent can be upgraded while it is below max and every talent it
 * requires is maxed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Warrior
{
    public string name;
    public int classeId;
    public int level = 1;
    public int life;
    public int mana;
    public int stamina;
    public int talentPoints;
    public List<int> unlockedSpell = new List<int>();
    public List<TalentLevel> talentLevelList = new List<TalentLevel>();

    /// <summary>
    /// Ids of the effects the warrior is immune to, filled by refreshResistanceList.
    /// </summary>
    public List<int> resistanceList = new List<int>();

    /// <summary>
    /// Max life, mana and stamina, strength and magic, filled by RefreshStats.
    /// </summary>
    public ObjectWithCaract stats = new ObjectWithCaract();

    public Warrior()
    {
    }

    public Warrior(int classeId)
    {
        this.classeId = classeId;
        this.name = Strings.Get(this.getClasse().name);
        this.RefreshStats();
    }

    public Classe getClasse()
    {
        return GameModel.Instance.classList.ElementAt(this.classeId);
    }

    public TalentLevel getTalentLevelOfTalent(int talentId)
    {
        return this.talentLevelList.Find(talentLevel => talentLevel.talentId == talentId);
    }

    public int getLevelOfTalent(int talentId)
    {
        TalentLevel talentLevel = this.getTalentLevelOfTalent(talentId);
        return talentLevel == null ? 0 : talentLevel.level;
    }

    public bool isTalentLevelMax(int talentId)
    {
        return this.getLevelOfTalent(talentId) >= GameModel.Instance.getTalentWithId(talentId).nbLevel;
    }

    public bool canUpgradeTalent(int talentId)
    {
        return !this.isTalentLevelMax(talentId) && GameModel.Instance.getTalentWithId(talentId).requiredTalentIdList.All(this.isTalentLevelMax);
    }

    public void upgradeTalent(int talentId)
    {
        TalentLevel talentLevel = this.getTalentLevelOfTalent(talentId);
        if (talentLevel == null)
        {
            talentLevel = new TalentLevel();
            talentLevel.talentId = talentId;
            this.talentLevelList.Add(talentLevel);
        }
        talentLevel.level++;
        this.talentPoints--;
        Debug.Log(this.name + " upgrades talent " + talentId + " to level " + talentLevel.level + ", talent points left: " + this.talentPoints);
    }

    public void reinitializeTalentLevels()
    {
        this.talentPoints += this.talentLevelList.Sum(talentLevel => talentLevel.level);
        this.talentLevelList.Clear();
        this.refreshResistanceList();
        this.refreshInExploration();
        Debug.Log(this.name + " resets its talents, talent points: " + this.talentPoints);
    }

    public void refreshResistanceList()
    {
        this.resistanceList = this.talentLevelList.Select(talentLevel => GameModel.Instance.getTalentWithId(talentLevel.talentId).addImmunity)
                                                  .Where(effectId => effectId != 0).ToList();
    }

    /// <summary>
    /// Recomputes the stats and gives the warrior full life, mana and stamina, as out of a dungeon.
    /// </summary>
    public void RefreshStats()
    {
        foreach (var property in typeof(ObjectWithCaract).GetProperties())
        {
            int value = (int)property.GetValue(this.getClasse());
            foreach (TalentLevel talentLevel in this.talentLevelList)
            {
                value += (int)property.GetValue(GameModel.Instance.getTalentWithId(talentLevel.talentId)) * talentLevel.level;
            }
            property.SetValue(this.stats, value);
        }
        this.life = this.stats.life;
        this.mana = this.stats.mana;
        this.stamina = this.stats.stamina;
    }

    /// <summary>
    /// Recomputes the stats in a dungeon: what was lost of life, mana and stamina stays lost.
    /// </summary>
    public void refreshInExploration()
    {
        int lifeLost = this.stats.life - this.life;
        int manaLost = this.stats.mana - this.mana;
        int staminaLost = this.stats.stamina - this.stamina;
        this.RefreshStats();
        this.life -= lifeLost;
        this.mana -= manaLost;
        this.stamina -= staminaLost;
    }
}
