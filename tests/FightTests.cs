/*
 * The fight screen's jobs through the host's FightScene (quest 0's orc chief, with an ambush): start,
 * spell selection, targeting, dialog box, effect icons, animation helpers; then the rules: the
 * selection refusals, the potion spell per dungeon type, a drop on a fighter or elsewhere, the
 * dialog box closing once, the turn-left text. Team: Warrior0 (warrior: Slash, Whirlwind locked,
 * Blood pact, Defend), Warrior1 (mage: Fireball, Defend).
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the loaded fight scene by clicks, keys, drag calls and frame waits, and checks fighters,
/// spells and panels by their object names.
/// </summary>
public class FightTests
{
    /// <summary>
    /// beforeLoad runs after the reset and before the scene loads, so data edits shape the fight.
    /// By default the opening dialog box is closed with a click and a 0.5 s wait; passing false for
    /// closeDialog leaves it open.
    /// </summary>
    static FightMain Open(Action beforeLoad = null, bool closeDialog = true)
    {
        TestSetup.Fresh();
        beforeLoad?.Invoke();
        UnityEngine.SceneManagement.SceneManager.LoadScene("FightScene");
        Engine.Wait(0.1f);
        if (closeDialog) { Click("FightDialogBoxRaycast"); Engine.Wait(0.5f); }
        return FightModel.Instance.fightMain;
    }

    /// <summary>
    /// The frame after the click lets the click handlers run before the caller's next assertion.
    /// </summary>
    static void Click(string name)
    {
        Engine.Click(GameObject.Find(name));
        Engine.Frame();
    }

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static Warrior Fighter(string name) => Get<CharInFight>(name).warrior;
    static Warrior Hero(int i) => PlayerModel.Instance.team.warriorList[i];
    static SpellDetailContainer Detail(string spell) => Get<SpellBehaviour>(spell).spellDetailContainer.GetComponent<SpellDetailContainer>();
    /// <summary>
    /// GameObject.Find finds only active objects, so Active reports whether the named object is
    /// shown.
    /// </summary>
    static bool Active(string name) => GameObject.Find(name) != null;

    [Fact]
    public void StartMakesTheFightersGivesTheTurnAndShowsTheEvent()
    {
        // With Warrior0 dead, the turn goes to Warrior1, whose bar holds two spells and no third,
        // plus the potion spell.
        FightMain fight = Open(() => Hero(0).life = 0, false);
        Assert.True(Active("Warrior0") && Active("Warrior1") && Active("Monster0"));
        Assert.Equal("Warrior1", fight.launcher.name);
        // While the opening dialog box is up, the Alpha1 shortcut selects nothing and canInteract
        // is false.
        Engine.KeyDown(KeyCode.Alpha1);
        Engine.Wait(0.2f);
        Assert.Null(fight.selectedSpell);
        Assert.Equal(1, Get<SpellBehaviour>("Spell0").spellId);
        Assert.Equal(4, Get<SpellBehaviour>("Spell1").spellId);
        Assert.False(Active("Spell2"));
        Assert.Same(fight.launcher.GetComponent<CharInFight>(), Get<SpellBehaviour>("DrinkPotion").launcherFighter);
        Assert.Equal("Ambush", Get<FightEventImage>("FightEventImage").eventName.text);
        Assert.Equal("AMBUSH", Get<Image>("FightEventImage").sprite.name);
        Assert.Equal("Select a spell, then click its target", Get<Text>("DialogText").text);
        Assert.False(FightModel.Instance.canInteract());
    }

    [Fact]
    public void ASpellIsSelectedByClickOrShortcut()
    {
        FightMain fight = Open();
        Click("Spell0");
        Assert.Equal(0, fight.selectedSpell.spellId);
        Assert.True(Get<SpellBehaviour>("Spell0").isSelected);
        // Picking a second spell by shortcut replaces the first and clears its isSelected.
        Engine.KeyDown(KeyCode.Alpha3);
        Engine.Wait(0.2f);
        Assert.Equal(3, fight.selectedSpell.spellId);
        Assert.False(Get<SpellBehaviour>("Spell0").isSelected);
    }

    [Fact]
    public void ClickingAFighterCastsTheSelectedSpellOnIt()
    {
        FightMain fight = Open();
        // Casting Spell2 on the monster leaves the warrior at 25 life and takes 15 from the
        // monster's 40, and the selection clears.
        Click("Spell2");
        Click("Monster0");
        Assert.Equal(25, Fighter("Warrior0").life);
        Assert.Equal(40 - 15, Fighter("Monster0").life);
        Assert.Null(fight.selectedSpell);
        Assert.False(Get<SpellBehaviour>("Spell2").isSelected);
        // Clicking the monster again with no spell selected does nothing.
        Click("Monster0");
        Assert.Equal(25, Fighter("Monster0").life);
        // Selecting Spell3 hides the spell bar until its target, Warrior0, is clicked.
        Click("Spell3");
        Assert.False(Active("Spells"));
        Click("Warrior0");
        Assert.True(Active("Spells"));
    }

    [Fact]
    public void ADropCastsOnTheFocusedFighterAndElsewhereCancels()
    {
        FightMain fight = Open();
        var slash = Get<SpellBehaviour>("Spell0");
        // Beginning a drag selects the spell, records it as draggedSpell and moves it under
        // Canvas.
        slash.OnBeginDrag(null);
        Assert.Same(slash.gameObject, FightMain.draggedSpell);
        Assert.Equal("Canvas", slash.transform.parent.name);
        // Mouse enter makes the monster the drop target, so ending the drag casts Slash: the
        // monster drops to 34 and the warrior to 18 stamina.
        Commands.Run("send Monster0 OnMouseEnter");
        slash.OnEndDrag(null);
        Assert.Equal(34, Fighter("Monster0").life);
        Assert.Equal(18, Fighter("Warrior0").stamina);
        Assert.Equal("Spells", slash.transform.parent.name);

        // After mouse exit no fighter is focused, so the drop cancels the selection, deals
        // nothing, clears draggedSpell and puts the spell back under Spells.
        Commands.Run("send Monster0 OnMouseExit");
        slash.OnBeginDrag(null);
        Assert.Equal(0, fight.selectedSpell.spellId);
        slash.OnEndDrag(null);
        Assert.Null(fight.selectedSpell);
        Assert.Equal(34, Fighter("Monster0").life);
        Assert.Null(FightMain.draggedSpell);
        Assert.Equal("Spells", slash.transform.parent.name);
    }

    [Fact]
    public void TheDialogBoxClosesOnceOnAOrAClickThenRunsItsCallback()
    {
        FightMain fight = Open(null, false);
        var overlay = Get<FightDialogBoxRaycast>("FightDialogBoxRaycast");
        string log = TestSetup.Logged(() =>
        {
            // Return hides the box and its overlay in the same frame. A later click on the overlay
            // must not run the callback a second time.
            Engine.KeyDown(KeyCode.Return);
            Engine.Frame();
            Assert.False(Active("FightDialogBox") || Active("FightDialogBoxRaycast"));
            overlay.Click();
            Engine.Wait(0.4f);
        });
        Assert.DoesNotContain("fight dialog box closed", log);
        Assert.True(FightModel.Instance.canInteract());
        // The callback runs only after the extra 0.2 s, and its log line appears exactly once.
        log = TestSetup.Logged(() => Engine.Wait(0.2f));
        Assert.Equal(1, log.Split("fight dialog box closed").Length - 1);

        // A dialog shown before the last one's callback ran: that callback runs first, not its own.
        int secondClosed = 0, thirdClosed = 0;
        // The second box is closed by a click, and the third is shown before that close's callback
        // has run.
        fight.fightDialogBox.showDialog("FIGHT_START", () => secondClosed++, null);
        Click("FightDialogBoxRaycast");
        fight.fightDialogBox.showDialog("FIGHT_START", () => thirdClosed++, null);
        Engine.Wait(0.6f);
        Assert.Equal((1, 0), (secondClosed, thirdClosed));
        Assert.True(Active("FightDialogBox") && Active("FightDialogBoxRaycast"));
    }

    [Fact]
    public void EffectIconsShowTheAppliedEffectAndTheResistanceWithAHoverPanel()
    {
        // Warrior0 is dead, so Warrior1 casts; the added resistance appears as a blue resistance
        // icon next to the burn applied by Spell0.
        Open(() => { Hero(0).life = 0; Hero(1).resistanceList.Add(2); });
        Click("Spell0");
        Click("Monster0");
        // Spell0's burn lasts 3 turns on the monster.
        Assert.Equal("3", Get<Text>("EffectIcon Turns").text);
        Assert.Equal("Loses 2 life each turn", Get<EffectInformation>("EffectIcon").overText.text);
        Assert.Equal("Stun", Get<EffectInformation>("ResistanceIcon").overText.text);
        Assert.Equal(ColorsUtil.blueColorForEffect, Get<EffectInformation>("ResistanceIcon").overText.color);
        // Hovering moves the description panel under Canvas, and mouse exit hides it.
        Get<EffectInformation>("EffectIcon").OnMouseOver();
        Assert.Equal("Canvas", GameObject.Find("EffectIcon Over").transform.parent.name);
        Get<EffectInformation>("EffectIcon").OnMouseExit();
        Assert.False(Active("EffectIcon Over"));
        Assert.Equal("Burn", Detail("Spell0").effectInformation.effectName.text);
    }

    [Fact]
    public void TheEffectAnimationPlaysItsSoundAndCleansItsSubEffect()
    {
        Open(() => Hero(0).life = 0);
        Click("Spell0");
        Click("Monster0");
        EffectBehaviour animation = Get<CharInFight>("Monster0").effectAnimation;
        Assert.Equal("effect/EFFECT_BURN", animation.currentPlaying);
        Assert.Equal("subeffect_1", animation.subeffect.GetComponent<Image>().sprite.name);
        // After 1.5 s the sub-effect sprite is back to "empty" and its id is 0.
        Engine.Wait(1.5f);
        Assert.Equal("empty", animation.subeffect.GetComponent<Image>().sprite.name);
        Assert.Equal(0, animation.subeffect.GetComponent<SubEffectBehaviour>().subeffectId);
    }

    [Fact]
    public void SelectionIsRefusedWhenLockedForbiddenOrShortOfResources()
    {
        // With 0 stamina, Spell1 is refused because it is locked, and Spell0 is refused with a
        // stamina message.
        FightMain fight = Open(() => Hero(0).stamina = 0);
        Click("Spell1");
        Assert.True(Get<SpellBehaviour>("Spell1").isLocked);
        Assert.Null(fight.selectedSpell);
        Click("Spell0");
        Assert.Null(fight.selectedSpell);
        Assert.Equal("Not enough stamina", Get<Text>("InfoText").text);
        // With canSelectSpell false, every spell is refused, affordable or not.
        fight.canSelectSpell = false;
        Click("Spell2");
        Assert.Null(fight.selectedSpell);
        CharInFight warrior = Get<CharInFight>("Warrior0");
        // getMessageErrorNotEnoughResources returns a message key for the resource that is short.
        Assert.Equal("NOT_ENOUGH_MANA", warrior.getMessageErrorNotEnoughResources(GameModel.Instance.spellList[1]));
        warrior.warrior.life = 5;
        Assert.Equal("NOT_ENOUGH_LIFE", warrior.getMessageErrorNotEnoughResources(GameModel.Instance.spellList[3]));
    }

    [Fact]
    public void ThePotionSpellOpensThePotionsPanelExceptInHeroicArenaAndPirateDungeons()
    {
        Open();
        // The potion spell toggles between the potion panel and the spell bar.
        Click("DrinkPotion");
        Assert.True(Active("PotionsPanel"));
        Assert.False(Active("Spells"));
        Click("DrinkPotion");
        Assert.False(Active("PotionsPanel"));
        Assert.True(Active("Spells"));
        // Each flag is set in a fresh Open through beforeLoad; in each such fight the potion spell
        // neither opens the panel nor stays selected.
        foreach (Action dungeon in new Action[] {
            () => DungeonModel.Instance.isHeroic = true,
            () => DungeonModel.Instance.isArenaDungeon = true,
            () => DungeonModel.Instance.dungeonType = DungeonType.PIRATE })
        {
            Open(dungeon);
            Click("DrinkPotion");
            Assert.False(Active("PotionsPanel"));
            Assert.False(Get<SpellBehaviour>("DrinkPotion").isSelected);
        }
    }

    [Fact]
    public void TheTurnLeftTextCountsTurnsOrSaysPermanent()
    {
        Open(() => Hero(0).life = 0);
        var icon = Detail("Spell0").effectInformation;
        // Level 2 gives 4 life lost per turn where level 1 gives 2, with 2 turns left.
        icon.loadForEffectApplied(new EffectApplied { effect = GameModel.Instance.effectList[1], level = 2, turnLeft = 2 });
        Assert.Equal("2 turn(s) left", icon.overTextDuration.text);
        Assert.Equal("Loses 4 life each turn", icon.overText.text);
        // A turnLeft of 0 reads "Permanent" and hides the turn counter.
        icon.loadForEffectApplied(new EffectApplied { effect = GameModel.Instance.effectList[1], level = 1, turnLeft = 0 });
        Assert.Equal("Permanent", icon.overTextDuration.text);
        Assert.False(icon.turnText.activeSelf);
    }
}
