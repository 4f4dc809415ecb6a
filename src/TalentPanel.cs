/*
 * Hosts the talent tree for the selected warrior's class and the talent point counter.
 * loadTalentTree swaps in the class's tree prefab and stretches it over the container. Under a
 * gamepad it restores the menu selection saved by TalentLevelDetail.Upgrade. Resetting points
 * rebuilds the whole tree, so every slot and connector reloads from the reset warrior.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class TalentPanel : MonoBehaviour
{

    public Text pointNumberText;
    public GameObject talentTreeContainer;
    GameObject loadedSkillTree;

    public GameObject buttonAForInfo;

    public int selectedTalentIndex;

    public void loadTalentTree()
    {
        // Any previously built tree is destroyed first, so switching warriors or resetting points
        // leaves only one tree.
        if (this.loadedSkillTree != null)
        {
            Destroy(this.loadedSkillTree);
        }

        Warrior warrior = EquipmentMain.selectedWarrior;

        // The class name is title-cased into the prefab name, so a class named "mage" loads
        // "Talents_Mage".
        string prefabName = "Talents_" + CultureInfo.CurrentCulture.TextInfo.ToTitleCase(warrior.getClasse().name);
        this.loadedSkillTree = (GameObject)Instantiate(Resources.Load("prefabs/talents/talent_trees/" + prefabName));
        this.loadedSkillTree.transform.SetParent(this.talentTreeContainer.transform);
        this.loadedSkillTree.transform.localScale = new Vector3(1, 1, 1);
        // Each slot of the tree shows the class's talent of the same rank in the data.
        TalentDisplayer[] slots = this.loadedSkillTree.GetComponentsInChildren<TalentDisplayer>(true);
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].LoadForTalentId(warrior.getClasse().talentIdList[i]);
        }

        var rectTransform = this.loadedSkillTree.GetComponent<RectTransform>();
        // Zero offsets make the tree fill its container exactly.
        rectTransform.offsetMin = new Vector2(0, 0);
        rectTransform.offsetMax = new Vector2(0, 0);
        this.loadedSkillTree.SetActive(true);
        this.refreshPointsNumber();

        if (DevUtils.hasAGamePad())
        {
            this.loadedSkillTree.transform.GetComponentInChildren<MenuWithSelectableElements>().currentSelectedItem = this.selectedTalentIndex;
        }
    }

    public void refreshPointsNumber()
    {
        Warrior warrior = EquipmentMain.selectedWarrior;
        this.pointNumberText.text = warrior.talentPoints.ToString();
        // The counter turns red at zero points and green otherwise.
        if (warrior.talentPoints == 0)
        {
            this.pointNumberText.GetComponent<TextWithColorTheme>().themeColor = TextThemeColor.RED;
        }
        else
        {
            this.pointNumberText.GetComponent<TextWithColorTheme>().themeColor = TextThemeColor.GREEN;
        }
    }

    public void resetAllPoints()
    {
        EquipmentMain.selectedWarrior.reinitializeTalentLevels();
        this.loadTalentTree();
    }
}
