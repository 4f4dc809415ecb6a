/*
 * Bar of the team's exploration skills: the skills unlocked by the talents the warriors have
 * bought, one button each. A skill is used against the monster modal (avoidFight) or the trap modal
 * (disableTrap) that is open: it counts in numberOfSkillsUsed and ExplorationMain resolves the
 * modal with it. Otherwise the info box says it cannot be used now.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillsBar : MonoBehaviour
{
    public void loadSkillsBar()
    {
        foreach (Warrior warrior in PlayerModel.Instance.team.warriorList)
        {
            foreach (TalentLevel talentLevel in warrior.talentLevelList)
            {
                Talent talent = GameModel.Instance.getTalentWithId(talentLevel.talentId);
                if (talentLevel.level > 0 && talent.skillUnlock)
                {
                    addSkillButton(GameModel.Instance.skillList[talent.skillId]);
                }
            }
        }
        Debug.Log("Skills bar: " + transform.childCount + " skills");
    }

    void addSkillButton(Skill skill)
    {
        GameObject skillButton = new GameObject("Skill " + skill.name);
        skillButton.transform.SetParent(transform, false);
        skillButton.AddComponent<Image>().sprite = Resources.Load<Sprite>("sprites/skills/skill_" + skill.skillId);
        skillButton.AddComponent<Button>().onClick.AddListener(delegate() { useSkill(skill); });
    }

    void useSkill(Skill skill)
    {
        ExplorationMain exploMain = PlayerModel.Instance.exploMain;
        if (!(exploMain.monsterModal.activeSelf && skill.avoidFight) && !(exploMain.trapModal.activeSelf && skill.disableTrap))
        {
            exploMain.infoContainer.showInfo(Strings.Get("SKILL_NOT_USABLE_NOW"));
            return;
        }
        DungeonModel.Instance.numberOfSkillsUsed++;
        Debug.Log("Skill used: " + skill.name);
        exploMain.hideModalWithSkillAndMove(skill);
    }
}
