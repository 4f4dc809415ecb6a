/*
 * Builds the tooltip for one talent at a given level: a description line, an optional spell or
 * skill icon, one stat widget per numeric bonus, and an optional effect preview with a percent
 * label. loadTalentHover caches the loaded talent and ignores later calls until forceRefresh is
 * set, because its callers invoke it every frame. refresh clears the panel, adds stat bonuses,
 * then spell or skill details, then a series of special-case sections. Most sections assign the
 * description outright, so among those that apply, the last one decides the text. Every displayed
 * number is the talent's per-level value multiplied by talentLevel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TalentHover : MonoBehaviour
{

    public Text talentDesc;
    public Image skillImage;
    public GameObject statsContainer;

    public GameObject effectContainer;
    public EffectView effectViewer;
    public Text pourcentEffectText;

    Talent talent;
    /// <summary>
    /// The level the figures are scaled by. It is never 0, because loadTalentHover raises 0 to 1.
    /// </summary>
    int talentLevel;

    /// <summary>
    /// Callers set this after an upgrade or when the detail panel closes. loadTalentHover clears it
    /// once it has reloaded.
    /// </summary>
    public bool forceRefresh = false;

    // Use this for initialization
    void Start()
    {
        this.talent = null;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void loadTalentHover(int talentId, int talentLevel)
    {
        // Once a talent is loaded, later calls return early unless forceRefresh is set, and so
        // does any call made with no selected warrior. Without this, the per-frame callers would
        // destroy and re-create the stat widgets every frame.
        if ((EquipmentMain.selectedWarrior == null) || this.talent != null)
        {
            if (!this.forceRefresh)
            {
                return;
            }
        }

        this.forceRefresh = false;

        this.talent = GameModel.Instance.getTalentWithId(talentId);
        // At level 0 the tooltip previews level 1, so a talent with spellDmg 5 reads +5 before any
        // point is spent.
        if (talentLevel == 0)
        {
            // if the talent is hover, we simulate the talent level upgrade with & level + 1 (so 0 -> 1)
            talentLevel = 1;
        }
        this.talentLevel = talentLevel;

        this.refresh();
    }

    public void refresh()
    {
        // Old stat widgets from the last build are destroyed first. Unity's Destroy takes effect
        // at the end of the frame, so the new widgets are added alongside the old ones until then.
        foreach (Transform statContainer in statsContainer.transform)
        {
            Destroy(statContainer.gameObject);
        }
        this.talentDesc.text = string.Empty;
        this.skillImage.gameObject.SetActive(false);
        effectContainer.gameObject.SetActive(false);
        statsContainer.gameObject.SetActive(false);
        pourcentEffectText.gameObject.SetActive(false);

        // bonus sur stat
        this.loadStatBonus();

        // Spell details take priority. Skill details are loaded only for a talent that has no
        // spell.
        if (talent.spellId != -1)
        {
            this.loadSpellInfos();
        }
        else if (talent.skillId != -1)
        {
            this.loadSkillInfos();
        }

        // The special bonus text is used only when nothing above wrote a description. Example:
        // specialBonusValue 3 at level 2 puts 6 into %value.
        if (talent.specialBonus != null && !talent.specialBonus.Equals(string.Empty) && this.talentDesc.text == string.Empty)
        {
            this.talentDesc.text = Strings.Get(talent.specialBonus).Replace("%value", (talent.specialBonusValue * this.talentLevel).ToString()).Replace("%chance", (talent.specialBonusChance * this.talentLevel).ToString());
        }

        if (talent.effectOnTargetWhichGiveDmgBonus != 0)
        {
            // The effect is looked up by position in effectList, with the talent's field used as
            // the index.
            Effect myEffect = GameModel.Instance.effectList.ElementAt(talent.effectOnTargetWhichGiveDmgBonus);
            effectContainer.gameObject.SetActive(true);
            // The effect preview is scaled by spellEffectLevel times level, the same scale that
            // loadSpellInfos uses.
            effectViewer.loadEffectInfo(myEffect.effectId, talent.spellEffectLevel * this.talentLevel);

            this.talentDesc.text = Strings.Get("INCREASE_POURCENT_DAMAGE_ON_EFFECT")
                                        .Replace("%value", (talent.pourcentDamageBonusOnEffect * this.talentLevel).ToString())
                                        .Replace("%effect", Strings.Get(myEffect.name));

            if (talent.spellId != -1)
            {
                Spell mySpell = GameModel.Instance.spellList.ElementAt(talent.spellId);
                this.talentDesc.text = " " + Strings.Get("INCREASE_POURCENT_DAMAGE_ON_EFFECT_WITH_SPELL")
                                             .Replace("%value", (talent.pourcentDamageBonusOnEffect * this.talentLevel).ToString())
                                             .Replace("%effect", Strings.Get(myEffect.name))
                                             .Replace("%spell", Strings.Get(mySpell.name));
            }
        }

        if (talent.autoCritOnEffectId != 0)
        {
            Effect myEffect = GameModel.Instance.effectList.ElementAt(talent.autoCritOnEffectId);

            this.talentDesc.text = Strings.Get("AUTO_CRIT_ON_EFFECT")
                                        .Replace("%effect", Strings.Get(myEffect.name));
            if (talent.spellId != -1)
            {
                Spell mySpell = GameModel.Instance.spellList.ElementAt(talent.spellId);
                this.talentDesc.text = Strings.Get("AUTO_CRIT_ON_EFFECT_WITH_SPELL")
                                             .Replace("%effect", Strings.Get(myEffect.name))
                                             .Replace("%spell", Strings.Get(mySpell.name));
            }
        }

        if (talent.addImmunity != 0)
        {
            Effect myEffect = GameModel.Instance.effectList.ElementAt(talent.addImmunity);
            this.talentDesc.text = Strings.Get("IS_IMMUNE_TO_EFFECT").Replace("%effect", Strings.Get(myEffect.name));
        }

        // The condition's localized text wraps whatever description was built so far, inserted at
        // %bonus. This only wraps sections above it, because the sections that follow replace the
        // text completely.
        if (talent.condition != TalentCondition.NONE)
        {
            var bonusTxt = talentDesc.text;
            talentDesc.text = Strings.Get("" + talent.condition).Replace("%bonus", bonusTxt);
        }

        if (talent.effectWhenTouched != 0)
        {
            Effect myEffect = GameModel.Instance.effectList.ElementAt(talent.effectWhenTouched);
            // The touched-effect chance is scaled by level, e.g. 10 per level at level 3 gives 30.
            this.talentDesc.text = Strings.Get("EFFECT_WHEN_TOUCHED")
                                          .Replace("%chance", (talent.pourcentEffectWhenTouched * talentLevel).ToString())
                                          .Replace("%effect", Strings.Get(myEffect.name));
        }

        if (talent.effectOnKill != 0)
        {
            Effect myEffect = GameModel.Instance.effectList.ElementAt(talent.effectOnKill);
            this.talentDesc.text = Strings.Get("EFFECT_ON_KILL")
                                          .Replace("%effect", Strings.Get(myEffect.name));
        }

        if (talent.increaseEffectLevelOnAllSpells != 0)
        {
            // The effect shown comes from effectIdIncreasedOnAllSpell, while the scaled amount
            // comes from increaseEffectLevelOnAllSpells.
            Effect myEffect = GameModel.Instance.effectList.ElementAt(talent.effectIdIncreasedOnAllSpell);
            this.talentDesc.text = Strings.Get("INCREASE_EFFECT_LEVEL_ON_ALL_SPELLS")
                                          .Replace("%value", (talent.increaseEffectLevelOnAllSpells * talentLevel).ToString())
                                          .Replace("%effect", Strings.Get(myEffect.name));
        }
    }

    public string generateDescription()
    {
        return string.Empty;
    }

    /// <summary>
    /// Reads each public property declared by ObjectWithCaract from the loaded talent through
    /// reflection, so every stat field of that type is picked up without listing them here.
    /// </summary>
    public void loadStatBonus()
    {
        var caractType = new ObjectWithCaract().GetType();
        IList<System.Reflection.PropertyInfo> propertyInfos = new List<System.Reflection.PropertyInfo>(caractType.GetProperties());
        foreach (var propertyInfo in propertyInfos)
        {
            // The value goes through ToString and float.Parse, so any numeric property type is
            // accepted.
            var valueBonus = float.Parse(propertyInfo.GetValue(this.talent, null).ToString());
            if (valueBonus > 0)
            {
                // Only positive values are named in the description. The first gives the "increase
                // stat" sentence and each later one is appended with an "and of" phrase.
                if (this.talentDesc.text.Equals(string.Empty))
                {
                    this.talentDesc.text = Strings.Get("INCREASE_STAT").Replace("%stat", Strings.Get(propertyInfo.Name));
                }
                else
                {
                    this.talentDesc.text = this.talentDesc.text + " " + Strings.Get("AND_OF").Replace("%stat", Strings.Get(propertyInfo.Name));
                }
            }

            // The widget takes the scaled value truncated to int: 2.5 at level 3 gives 7.5, shown
            // as 7. Negative values skip the description text but still get a widget.
            float bonus = valueBonus * this.talentLevel;
            if (bonus == 0)
            {
                continue;
            }

            this.addCaractViewer((int)bonus, propertyInfo.Name);
        }
    }

    /// <summary>
    /// Shows the spell's icon, then runs through the spell-related talent fields in order. Most of
    /// them overwrite the description, so the last non-zero field decides the text, while each
    /// damage or cost bonus adds its own stat widget.
    /// </summary>
    public void loadSpellInfos()
    {
        this.skillImage.gameObject.SetActive(true);
        this.skillImage.sprite = Resources.Load<Sprite>("sprites/spells/spell_" + this.talent.spellId);

        var spell = GameModel.Instance.spellList.ElementAt(this.talent.spellId);
        Effect effect = null;
        // An effectId of 0 means the spell has no effect of its own, and effect stays null until a
        // later branch picks one.
        if (spell.effectId != 0)
        {
            effect = GameModel.Instance.effectList.ElementAt(spell.effectId);
        }

        if (talent.spellDmg != 0)
        {
            this.talentDesc.text = Strings.Get("INCREASE_DMG_OF").Replace("%spell", Strings.Get(spell.name));
            // The damage widget uses the "mag" stat for magical spells and "str" for all others.
            string type = "str";
            if (spell.damageType == DamageType.MAGICAL)
            {
                type = "mag";
            }
            var bonus = (int)(this.talent.spellDmg * this.talentLevel);
            this.addCaractViewer(bonus, type);
        }

        if (talent.spellEffectLevel != 0)
        {
            // Effect precedence: the spell's own effect, else the talent's spellNewEffect when the
            // spell has none, and an effectOnCast on the spell overrides both.
            if (spell.effectId == 0)
            {
                effect = GameModel.Instance.effectList.ElementAt(talent.spellNewEffect);
            }

            if (spell.effectOnCast > 0)
            {
                effect = GameModel.Instance.effectList.ElementAt(spell.effectOnCast);
            }

            effectContainer.gameObject.SetActive(true);
            effectViewer.loadEffectInfo(effect.effectId, talent.spellEffectLevel * this.talentLevel);

            this.pourcentEffectText.gameObject.SetActive(true);
            // Shown as a plus-prefixed level count, e.g. spellEffectLevel 1 at level 3 gives "+3".
            this.pourcentEffectText.text = "+" + talent.spellEffectLevel * this.talentLevel;
            this.talentDesc.text = Strings.Get("IMPROVE_EFFECT_OF").Replace("%value", (talent.spellEffectLevel * this.talentLevel).ToString()).Replace("%effect", Strings.Get(effect.name)).Replace("%spell", Strings.Get(spell.name));
        }

        if (talent.spellEffectPourcent != 0)
        {
            if (spell.effectId == 0)
            {
                effect = GameModel.Instance.effectList.ElementAt(talent.spellNewEffect);
            }

            effectContainer.gameObject.SetActive(true);
            effectViewer.loadEffectInfo(effect.effectId, talent.spellEffectLevel * this.talentLevel);

            this.pourcentEffectText.gameObject.SetActive(true);
            this.pourcentEffectText.text = "+" + talent.spellEffectPourcent * this.talentLevel + "%";
            this.talentDesc.text = Strings.Get("INCREASE_APPLY_CHANCE").Replace("%effect", Strings.Get(effect.name)).Replace("%spell", Strings.Get(spell.name));
        }

        if (talent.effectOnCast != 0)
        {
            effect = GameModel.Instance.effectList.ElementAt(talent.effectOnCast);
            effectContainer.gameObject.SetActive(true);
            effectViewer.loadEffectInfo(effect.effectId, talent.spellEffectLevel * this.talentLevel);

            this.pourcentEffectText.gameObject.SetActive(true);

            // The cast chance scales with level: 15 per level at level 2 shows "30%".
            var percent = talent.effectOnCastPourcentChance * this.talentLevel;
            this.pourcentEffectText.text = percent + "%";
            this.talentDesc.text = Strings.Get("POURCENT_CHANCE_APPLY_EFFECT_ON_CAST").Replace("%effect", Strings.Get(effect.name)).Replace("%spell", Strings.Get(spell.name));
        }

        if (talent.spellLifeCost != 0 || talent.spellManaCost != 0 || talent.spellStaminaCost != 0)
        {
            int bonus = 0;
            string type = string.Empty;
            // Life, mana and stamina are checked in that order, and the last non-zero one sets
            // both the type and the amount, so only one cost widget is ever added.
            if (talent.spellLifeCost != 0)
            {
                type = "life";
                bonus = (int)(talent.spellLifeCost * this.talentLevel);
            }

            if (talent.spellManaCost != 0)
            {
                type = "mana";
                bonus = (int)(talent.spellManaCost * this.talentLevel);
            }

            if (talent.spellStaminaCost != 0)
            {
                type = "stamina";
                bonus = (int)(talent.spellStaminaCost * this.talentLevel);
            }

            // A negative amount is a cost reduction: spellManaCost -2 at level 3 gives -6 on the
            // "mana" widget with the reduce-cost text. A positive amount adds the widget without
            // changing the description.
            if (bonus < 0)
            {
                this.talentDesc.text = Strings.Get("REDUCE_COST_OF").Replace("%spell", Strings.Get(spell.name));
            }
            this.addCaractViewer(bonus, type);
        }

        if (talent.healManaOnCast > 0)
        {
            this.talentDesc.text = Strings.Get("HEAL_MANA_WHEN_CAST")
                                                .Replace("%value", (this.talent.healManaOnCast * this.talentLevel).ToString())
                                                .Replace("%spell", Strings.Get(spell.name));
        }

        if (talent.spellCritChanceBonus != 0)
        {
            var bonus = this.talent.spellCritChanceBonus * this.talentLevel;
            this.talentDesc.text = Strings.Get("SPELL_CRIT_CHANCE")
                                                .Replace("%chance", "" + bonus)
                                                .Replace("%spell", Strings.Get(spell.name));
        }

        if (talent.newSpellTargetType != -1)
        {
            this.talentDesc.text = Strings.Get("SPELL_TARGET_ALL")
                            .Replace("%spell", Strings.Get(spell.name));
        }

        if (talent.spellBounce != 0)
        {
            this.talentDesc.text = Strings.Get("SPELL_BOUNCE")
                                          .Replace("%value", (talent.spellBounce * this.talentLevel).ToString())
                                          .Replace("%spell", Strings.Get(spell.name));
        }

        if (talent.manaBurst != 0)
        {
            this.talentDesc.text = Strings.Get("SPELL_MANA_BURST")
                                          .Replace("%value", (talent.manaBurst * this.talentLevel).ToString())
                                          .Replace("%spell", Strings.Get(spell.name));
        }

        if (talent.pourcentDamageBonusPerDoT != 0)
        {
            this.talentDesc.text = Strings.Get("SPELL_DAMAGE_BONUS_PER_DOT")
                                          .Replace("%value", (talent.pourcentDamageBonusPerDoT * this.talentLevel).ToString())
                                          .Replace("%spell", Strings.Get(spell.name));
        }

        if (talent.spellHealPourcent != 0)
        {
            this.talentDesc.text = Strings.Get("SPELL_HEAL")
                                          .Replace("%value", (talent.spellHealPourcent * this.talentLevel).ToString())
                                          .Replace("%spell", Strings.Get(spell.name));
        }
    }

    /// <summary>
    /// Shows the skill's icon, then its unlock text, its cost or stat change and its launch effect,
    /// and ends with the target-count change. As in the spell version, the later non-zero fields
    /// overwrite the description.
    /// </summary>
    public void loadSkillInfos()
    {
        this.skillImage.gameObject.SetActive(true);
        this.skillImage.sprite = Resources.Load<Sprite>("sprites/skills/skill_" + this.talent.skillId);

        var skill = GameModel.Instance.skillList.ElementAt(this.talent.skillId);

        if (talent.skillUnlock)
        {
            this.talentDesc.text = Strings.Get("UNLOCK_SKILL")
              .Replace("%ability", Strings.Get(skill.name));
        }

        if (talent.skillLife != 0 || talent.skillMana != 0 || talent.skillStamina != 0)
        {
            int bonus = 0;
            string type = string.Empty;
            // Same order as for spells: stamina beats mana and mana beats life when several are
            // set, and there is still only one widget.
            if (talent.skillLife != 0)
            {
                type = "life";
                bonus = (int)(talent.skillLife * this.talentLevel);
            }

            if (talent.skillMana != 0)
            {
                type = "mana";
                bonus = (int)(talent.skillMana * this.talentLevel);
            }

            if (talent.skillStamina != 0)
            {
                type = "stamina";
                bonus = (int)(talent.skillStamina * this.talentLevel);
            }

            if (bonus < 0)
            {
                this.talentDesc.text = Strings.Get("REDUCE_COST_OF").Replace("%spell", Strings.Get(skill.name));
            }
            this.addCaractViewer(bonus, type);
        }

        if (talent.skillEffectBonusOnLaunch != 0)
        {
            Effect myEffect = GameModel.Instance.effectList.ElementAt(talent.skillEffectBonusOnLaunch);
            this.effectContainer.gameObject.SetActive(true);
            this.effectViewer.loadEffectInfo(myEffect.effectId, talent.skillEffectLevelOnLaunch * this.talentLevel);

            var text = Strings.Get("EFFECT_WHEN_LAUNCH").Replace("%skill", Strings.Get(skill.name)).Replace("%effect", Strings.Get(myEffect.name));

            // Two effect ids append an extra clause scaled by level: one adds the effect's speed,
            // the other its mana per turn.
            if (myEffect.effectId == 35)
            {
                text = text + " +" + (myEffect.speed * this.talentLevel).ToString() + " " + Strings.Get("speed");
            }
            else if (myEffect.effectId == 36)
            {
                text = text + " " + Strings.Get("EFFECT_MANA_PER_TURN").Replace("%i", (myEffect.manaRegenPerTurn * talentLevel).ToString());
            }
            this.talentDesc.text = text;
        }

        // The maximum-target change wins, and the minimum is used only when the maximum is 0.
        if (this.talent.skillMaxMonster != 0)
        {
            this.talentDesc.text = Strings.Get("INCREASE_TARGET_NUMBER")
                                           .Replace("%value", (this.talent.skillMaxMonster * this.talentLevel).ToString())
                                           .Replace("%skill", Strings.Get(skill.name));
        }
        else if (this.talent.skillMinMonster != 0)
        {
            this.talentDesc.text = Strings.Get("REDUCE_TARGET_NUMBER")
                                           .Replace("%value", (this.talent.skillMinMonster * this.talentLevel * -1).ToString())
                                           .Replace("%skill", Strings.Get(skill.name));
        }
    }

    /// <summary>
    /// Creates one stat widget from the stat prefab, loads it with the value and stat name, and
    /// puts it under statsContainer at double scale and the local origin. The container is then
    /// made visible, because refresh hides it whenever nothing is added.
    /// </summary>
    public void addCaractViewer(int value, string caract)
    {
        GameObject statInstance = (GameObject)Instantiate(Resources.Load("prefabs/fight/statPrefab"));
        statInstance.GetComponent<CaractViewer>().loadWithCaract(value, caract, true, null);
        statInstance.GetComponent<CaractViewer>().notInOverlay = true;
        statInstance.GetComponent<CaractViewer>().hover = null;
        statInstance.transform.SetParent(statsContainer.transform);
        statInstance.transform.localScale = new Vector3(2, 2);
        statInstance.transform.localPosition = new Vector3(0, 0);

        statsContainer.gameObject.SetActive(true);
    }

}
