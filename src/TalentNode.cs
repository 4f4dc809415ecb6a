/*
 * Colours one connector in the tree gold once every talent in linkedTalentIdList is at max level.
 * It rechecks every LateUpdate, so resets and upgrades show at once. An empty list counts as
 * unlocked. The gold sprite is found by adding "_gold" to the current sprite's name and loading it
 * from sprites/talents/UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TalentNode : MonoBehaviour
{

    public List<int> linkedTalentIdList;

    public void LateUpdate()
    {
        Refresh();
    }

    public void Refresh()
    {
        Warrior warrior = EquipmentMain.selectedWarrior;
        if (warrior == null)
        {
            // The fake warrior is used only here and is not stored into
            // EquipmentMain.selectedWarrior.
            warrior = LevelDesignTestHelper.fakeWarriorForSkillTree();
        }

        bool shouldUnlock = true;
        foreach (int talentId in this.linkedTalentIdList)
        {
            var talent = GameModel.Instance.getTalentWithId(talentId);
            int level = warrior.getLevelOfTalent(talent.talentId);
            // A single linked talent below its nbLevel is enough to keep the connector locked,
            // e.g. levels 3/3 and 2/3.
            if (level < talent.nbLevel)
            {
                shouldUnlock = false;
            }
        }

        if (shouldUnlock)
        {
            this.setAsUnlocked();
        }
        else
        {
            this.setAsLocked();
        }

    }

    public void setAsLocked()
    {

        Sprite currentSprite = this.GetComponent<Image>().sprite;

        // The sprite is swapped only when there is none or when it is currently gold. The swap is
        // always to node_horizontal, whatever shape was there before.
        if (currentSprite == null || currentSprite.name.Contains("_gold"))
        {
            this.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/talents/UI/node_horizontal");
        }
    }

    public void setAsUnlocked()
    {
        string currentSprite = this.GetComponent<Image>().sprite.name;

        // The check skips sprites that are already gold, so the suffix is never added twice.
        if (!currentSprite.Contains("_gold"))
        {
            this.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/talents/UI/" + currentSprite + "_gold");

        }

    }
}
