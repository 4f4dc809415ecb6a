/*
 * Controller of the equipment screen. It registers itself in PlayerModel, so the talent tree
 * reaches its TalentPanel and TalentLevelDetail, selects the first warrior of the team and shows
 * that warrior's name, class, stats and talent tree.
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

    public void refreshForSelectedWarrior()
    {
        this.warriorNameText.text = selectedWarrior.name + " (" + Strings.Get(selectedWarrior.getClasse().name) + ")";
        this.statsText.text = string.Join("  ", typeof(ObjectWithCaract).GetProperties().Select(property => Strings.Get(property.Name) + " " + property.GetValue(selectedWarrior.stats)));
        this.talentPanel.loadTalentTree();
    }
}
