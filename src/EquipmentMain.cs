/*
 * Controller of the equipment screen. It registers itself in PlayerModel, so the talent tree
 * reaches its TalentPanel and TalentLevelDetail, selects the first warrior of the team and shows
 * that warrior's name, class and talent tree, and its stats line every frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentMain : MonoBehaviour
{
    public static Warrior selectedWarrior;

    public TalentPanel talentPanel;
    public TalentLevelDetail talentLevelDetail;
    public Text warriorNameText;
    public Text statsText;

    void Start()
    {
        PlayerModel.Instance.equipmentMain = this;
        selectedWarrior = PlayerModel.Instance.team.warriorList[0];
        this.refreshForSelectedWarrior();
    }

    // The stats line follows the warrior every frame, as the talent slots do, so a reset shows too.
    void LateUpdate()
    {
        this.statsText.text = string.Join("  ", typeof(ObjectWithCaract).GetProperties().Select(property => Strings.Get(property.Name) + " " + property.GetValue(selectedWarrior.stats)));
    }

    public void refreshForSelectedWarrior()
    {
        this.warriorNameText.text = selectedWarrior.name + " (" + Strings.Get(selectedWarrior.getClasse().name) + ")";
        this.talentPanel.loadTalentTree();
    }
}
