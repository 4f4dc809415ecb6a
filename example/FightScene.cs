// The fight: Main Camera, Canvas, the controller FightMain with its fighter prefab
// (prefabs/fight/Fighter: life text, spell icon animator, effect and resistance icons, effect
// animation with its sub-effect), the containers its fighters go in ("Warrior0", "Monster0"...),
// the spell bar ("Spell0".."Spell3"), the support spells ("Defend", "DrinkPotion"), the potions
// panel, the event banner, the info box, the dialog box and its click overlay. Loaded on its own,
// it fights the monster room of quest 0 that has a fight event, as the exploration would start it.
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

/// <summary>
/// Builds the fight screen in code and registers the fighter prefab. If no fight was set up before
/// loading, it sets one up from the quest data itself.
/// </summary>
public static class FightScene
{
    public static void Build()
    {
        // This runs only when no monster group is set yet. It reads quest-0, takes the first room
        // whose hasAnEventOnFight is true, and copies that room's monster group and fight event
        // into FightModel; First throws if no room qualifies.
        if (FightModel.Instance.monsterGroup == null)
        {
            Room room = JsonMapper.ToObject<Quest>(JSONLoader.OpenFile("jsons/quests/quest-0")).dungeon.roomList.First(r => r.hasAnEventOnFight());
            FightModel.Instance.monsterGroup = room.getMonsterGroup();
            FightModel.Instance.fightEventType = room.getFightEvent();
        }

        // Tagged MainCamera so that Camera.main returns it.
        Make("Main Camera", null).AddComponent<Camera>().gameObject.tag = "MainCamera";
        Transform canvas = Make("Canvas", null).transform;
        canvas.gameObject.AddComponent<Canvas>();

        // FightMain and the Warriors and Monsters containers are root objects, outside the canvas.
        var fight = Add<FightMain>("FightMain", null);
        fight.warriorsContainer = Make("Warriors", null).transform;
        fight.monstersContainer = Make("Monsters", null).transform;
        fight.spellsPanel = Make("Spells", canvas);
        // The bar has four buttons, Spell0 to Spell3, all built with spell id 0, so each starts
        // with the sprites/spells/spell_0 icon.
        fight.spellButtons = Enumerable.Range(0, 4).Select(i => SpellButton("Spell" + i, fight.spellsPanel.transform, 0)).ToArray();
        fight.supportSpellContainer = Add<SupportSpellContainer>("SupportSpells", canvas);
        // Support spells use fixed ids, Defend 4 and DrinkPotion 42, which load spell_4 and
        // spell_42.
        fight.supportSpellContainer.spellSupportList = new List<SpellBehaviour> {
            SpellButton("Defend", fight.supportSpellContainer.transform, 4),
            SpellButton("DrinkPotion", fight.supportSpellContainer.transform, 42)
        };
        fight.potionsPanel = Make("PotionsPanel", canvas, false);

        var banner = fight.fightEventImage = Add<FightEventImage>("FightEventImage", canvas);
        banner.gameObject.AddComponent<Image>();
        banner.eventName = Add<Text>("EventName", banner.transform);
        banner.eventDescription = Add<Text>("EventDescription", banner.transform);
        // The banner is hidden only after its texts are attached, and the dialog box and overlay
        // below follow the same order.
        banner.gameObject.SetActive(false);

        fight.infoContainer = Info(canvas);

        var dialog = fight.fightDialogBox = Add<FightDialogBox>("FightDialogBox", canvas);
        dialog.dialogText = Add<Text>("DialogText", dialog.transform);
        dialog.gameObject.SetActive(false);
        var overlay = fight.fightDialogBoxRaycast = Add<FightDialogBoxRaycast>("FightDialogBoxRaycast", canvas);
        // The overlay is itself a Button wired to its own Click.
        overlay.gameObject.AddComponent<Button>().onClick.AddListener(overlay.Click);
        overlay.gameObject.SetActive(false);

        // The fighter template is a root object; the same instance is registered as
        // prefabs/fight/Fighter and stored as fighterPrefab.
        var fighter = Add<CharInFight>("Fighter", null);
        fighter.lifeText = Add<Text>("Life", fighter.transform);
        fighter.spellIconAnimator = Add<Animator>("SpellIcon", fighter.transform);
        fighter.effectIcon = EffectIcon("EffectIcon", fighter.transform);
        fighter.resistanceIcon = EffectIcon("ResistanceIcon", fighter.transform);
        fighter.effectAnimation = Add<EffectBehaviour>("EffectAnimation", fighter.transform);
        // The sub-effect is a child of the effect animation, with sprite subeffect_0 and its own
        // Animator.
        var subeffect = Add<SubEffectBehaviour>("SubEffect", fighter.effectAnimation.transform).gameObject;
        subeffect.AddComponent<Image>().sprite = Resources.Load<Sprite>("sprites/fight/animations/effects/subeffect/subeffect_0");
        subeffect.AddComponent<Animator>();
        fighter.effectAnimation.subeffect = subeffect;
        // The effect animation is deactivated after its sub-effect is attached and stored.
        fighter.effectAnimation.gameObject.SetActive(false);
        Engine.RegisterPrefab("prefabs/fight/Fighter", fighter.gameObject);
        fight.fighterPrefab = fighter.gameObject;
    }

    /// <summary>
    /// Builds one spell slot whose child names derive from the slot name, such as Spell2 Icon. The
    /// icon path is sprites/spells/spell_ plus the id, so id 42 loads spell_42, and the detail
    /// panel is kept as a GameObject in spellDetailContainer.
    /// </summary>
    static SpellBehaviour SpellButton(string name, Transform parent, int spellId)
    {
        var spell = Add<SpellBehaviour>(name, parent);
        spell.spellId = spellId;
        spell.ico = Add<Image>(name + " Icon", spell.transform).gameObject;
        spell.ico.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/spells/spell_" + spellId);
        spell.highlightImage = Make(name + " Highlight", spell.transform);
        spell.circleBorder = Add<Image>(name + " Circle", spell.transform);
        spell.unhoverImage = Make(name + " Unhover", spell.transform);
        spell.disableImage = Make(name + " Disabled", spell.transform);
        spell.lockImage = Add<Image>(name + " Lock", spell.transform);
        spell.lvl = Add<Image>(name + " Level", spell.transform);
        var detail = Add<SpellDetailContainer>(name + " Detail", spell.transform);
        detail.spellName = Add<Text>(name + " Name", detail.transform);
        detail.spellDamage = Add<Text>(name + " Damage", detail.transform);
        detail.spellCost = Add<Text>(name + " Cost", detail.transform);
        detail.effectInformation = EffectIcon(name + " Effect", detail.transform);
        spell.spellDetailContainer = detail.gameObject;
        return spell;
    }

    /// <summary>
    /// Builds an effect or resistance icon whose own Image is the effect image. The over panel is
    /// made with false, and the whole icon is deactivated before it is returned, so fighters and
    /// spell details receive it hidden.
    /// </summary>
    static EffectInformation EffectIcon(string name, Transform parent)
    {
        var icon = Add<EffectInformation>(name, parent);
        icon.effectImage = icon.gameObject.AddComponent<Image>();
        icon.effectName = Add<Text>(name + " Name", icon.transform);
        icon.turnText = Add<Text>(name + " Turns", icon.transform).gameObject;
        icon.over = Make(name + " Over", icon.transform, false);
        icon.overText = Add<Text>(name + " Over Text", icon.over.transform);
        icon.overTextDuration = Add<Text>(name + " Over Duration", icon.over.transform);
        icon.gameObject.SetActive(false);
        return icon;
    }
}
