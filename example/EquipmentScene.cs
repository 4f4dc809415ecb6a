// The equipment screen: its controller, the talent panel with its points counter and reset button,
// the talent level detail with Upgrade and Cancel, and the prefabs it loads: one talent tree per
// class of the data (Talents_<Class>: a slot per talent of the class, a connector per talent that
// requires others) and the stat widget of the tooltips.
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

/// <summary>
/// Builds the equipment screen and, from the loaded class data, the stat widget prefab and one
/// talent tree prefab per class, registering each prefab with Engine under its resources path.
/// </summary>
public static class EquipmentScene
{
    public static void Build()
    {
        Transform canvas = Make("Canvas", null).transform;
        canvas.gameObject.AddComponent<Canvas>();

        var main = Add<EquipmentMain>("EquipmentMain", canvas);
        main.warriorNameText = Add<Text>("WarriorName", canvas);
        main.statsText = Add<Text>("Stats", canvas);

        var panel = main.talentPanel = Add<TalentPanel>("TalentPanel", canvas);
        panel.pointNumberText = Add<Text>("TalentPoints", panel.transform);
        panel.pointNumberText.gameObject.AddComponent<TextWithColorTheme>();
        panel.talentTreeContainer = Make("TalentTreeContainer", panel.transform);
        panel.buttonAForInfo = Make("ButtonAForInfo", panel.transform, false);
        Add<Button>("ResetButton", panel.transform).onClick.AddListener(panel.resetAllPoints);

        var detail = main.talentLevelDetail = Add<TalentLevelDetail>("TalentLevelDetail", canvas);
        detail.talentImage = Add<Image>("DetailImage", detail.transform);
        detail.talentPointsText = Add<Text>("DetailLevel", detail.transform);
        // The detail owns two tooltips: the plain one is built with true and the level-up one with
        // false.
        detail.talentHover = Hover("DetailHover", detail.transform, true);
        detail.talentHoverLevelUp = Hover("DetailHoverLevelUp", detail.transform, false);
        Add<Button>("UpgradeButton", detail.transform).onClick.AddListener(detail.Upgrade);
        Add<Button>("CancelButton", detail.transform).onClick.AddListener(detail.Cancel);
        // The detail is hidden only after all its children and listeners are in place.
        detail.gameObject.SetActive(false);

        // The stat widget is a root object whose own Image is the stat icon; this same object is
        // registered as prefabs/fight/statPrefab.
        var stat = Make("statPrefab", null).AddComponent<CaractViewer>();
        stat.caractImage = stat.gameObject.AddComponent<Image>();
        stat.valueText = Add<Text>("StatValue", stat.transform);
        Engine.RegisterPrefab("prefabs/fight/statPrefab", stat.gameObject);

        // GameModel.Instance.classList must already be loaded, since the trees are built from it.
        foreach (Classe classe in GameModel.Instance.classList)
        {
            // Tree names come from the class name in title case under the current culture: warrior
            // gives Talents_Warrior, while an all-capitals name such as MAGE stays MAGE, because
            // ToTitleCase leaves such words alone.
            string treeName = "Talents_" + CultureInfo.CurrentCulture.TextInfo.ToTitleCase(classe.name);
            GameObject tree = Make(treeName, null);
            Transform slots = Make("Slots", tree.transform).transform;
            // All slots of a tree sit under one Slots object that carries
            // MenuWithSelectableElements; the connectors sit beside it on the tree root.
            slots.gameObject.AddComponent<MenuWithSelectableElements>();
            foreach (int talentId in classe.talentIdList)
            {
                Slot(talentId, slots);
                // Every id in the class's talent list must resolve to a talent, or reading its
                // required list throws and stops the build.
                Talent talent = GameModel.Instance.getTalentWithId(talentId);
                // Only talents that require others get a connector, named Node plus the talent id,
                // holding the required ids and the horizontal node sprite.
                if (talent.requiredTalentIdList.Count > 0)
                {
                    var node = Add<TalentNode>("Node " + talentId, tree.transform);
                    node.linkedTalentIdList = talent.requiredTalentIdList;
                    node.gameObject.AddComponent<Image>().sprite = Resources.Load<Sprite>("sprites/talents/UI/node_horizontal");
                }
            }
            // The tree is deactivated before registration, so the registered prefab is inactive.
            tree.SetActive(false);
            Engine.RegisterPrefab("prefabs/talents/talent_trees/" + treeName, tree);
        }
    }

    // A slot named "Talent <id>": a click opens the level detail; Hover/ExitHover show its tooltips.
    static void Slot(int talentId, Transform parent)
    {
        string name = "Talent " + talentId;
        var slot = Add<TalentDisplayer>(name, parent);
        slot.gameObject.AddComponent<Button>().onClick.AddListener(slot.openTalentLevelDetail);
        slot.talentImage = Add<Image>(name + " Image", slot.transform);
        slot.talentPointsText = Add<Text>(name + " Level", slot.transform);
        slot.greyItImage = Make(name + " Grey", slot.transform);
        slot.lockImage = Make(name + " Lock", slot.transform);
        slot.circleBorder = Add<Image>(name + " Border", slot.transform);
        slot.upButton = Add<Button>(name + " Up", slot.transform);
        slot.upButton.onClick.AddListener(slot.openTalentLevelDetail);
        slot.upButton.gameObject.SetActive(false);
        slot.talentSelected = Make(name + " Selected", slot.transform, false);
        slot.hoverContainer = Make(name + " Hovers", slot.transform);
        slot.talentHover = Hover(name + " Hover", slot.hoverContainer.transform, false);
        slot.talentHoverLevelUp = Hover(name + " HoverLevelUp", slot.hoverContainer.transform, false);
    }

    // A tooltip: "<name> Desc" text, skill or spell icon, stat widgets, effect preview and its percent.
    static TalentHover Hover(string name, Transform parent, bool active)
    {
        var hover = Add<TalentHover>(name, parent);
        hover.talentDesc = Add<Text>(name + " Desc", hover.transform);
        hover.skillImage = Add<Image>(name + " Skill", hover.transform);
        hover.statsContainer = Make(name + " Stats", hover.transform);
        hover.effectContainer = Make(name + " Effect", hover.transform);
        hover.effectViewer = hover.effectContainer.AddComponent<EffectView>();
        var info = hover.effectViewer.effectInformation = hover.effectContainer.AddComponent<EffectInformation>();
        info.effectImage = Add<Image>(name + " EffectImage", info.transform);
        info.effectName = Add<Text>(name + " EffectName", info.transform);
        // The turn counter and the over panel are made with false; the over panel holds the effect
        // text and its duration.
        info.turnText = Make(name + " EffectTurns", info.transform, false);
        info.over = Make(name + " EffectOver", info.transform, false);
        info.overText = Add<Text>(name + " EffectText", info.over.transform);
        info.overTextDuration = Add<Text>(name + " EffectDuration", info.over.transform);
        hover.pourcentEffectText = Add<Text>(name + " Percent", hover.transform);
        // The active state is set last, after all children exist.
        hover.gameObject.SetActive(active);
        return hover;
    }
}
