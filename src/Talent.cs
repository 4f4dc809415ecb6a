/*
 * A talent of a class's tree, read from jsons/talents.json (list position == talentId). Its stat
 * properties (from ObjectWithCaract) and its other figures are per level; the members holding an
 * effect id index GameModel.effectList (0 = none); spellId and skillId are -1 when the talent is
 * about no spell or skill. It can be upgraded once every talent of requiredTalentIdList is maxed.
 */
using System.Collections.Generic;

public class Talent : ObjectWithCaract
{
    public int talentId;
    public int nbLevel;
    public List<int> requiredTalentIdList = new List<int>();
    public TalentCondition condition;

    public string specialBonus;
    public int specialBonusValue;
    public int specialBonusChance;

    public int addImmunity;
    public int autoCritOnEffectId;
    public int effectOnTargetWhichGiveDmgBonus;
    public int pourcentDamageBonusOnEffect;
    public int effectWhenTouched;
    public int pourcentEffectWhenTouched;
    public int effectOnKill;
    public int effectIdIncreasedOnAllSpell;
    public int increaseEffectLevelOnAllSpells;

    public int spellId = -1;
    public float spellDmg;
    public int spellEffectLevel;
    public int spellEffectPourcent;
    public int spellNewEffect;
    public int effectOnCast;
    public int effectOnCastPourcentChance;
    public float spellLifeCost;
    public float spellManaCost;
    public float spellStaminaCost;
    public int healManaOnCast;
    public int spellCritChanceBonus;
    public int newSpellTargetType = -1;
    public int spellBounce;
    public int manaBurst;
    public int pourcentDamageBonusPerDoT;
    public int spellHealPourcent;

    public int skillId = -1;
    public bool skillUnlock;
    public float skillLife;
    public float skillMana;
    public float skillStamina;
    public int skillEffectBonusOnLaunch;
    public int skillEffectLevelOnLaunch;
    public int skillMaxMonster;
    public int skillMinMonster;

    public string getPicturePath()
    {
        return "sprites/talents/talent_" + this.talentId;
    }
}
