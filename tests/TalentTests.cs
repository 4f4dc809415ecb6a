/*
 * Talent trees on the equipment screen: show, tooltip, upgrade, reset through the host's
 * EquipmentScene, then the rules they rest on. The selected warrior is the team's first (class
 * "warrior": talent 0 has 3 levels, 1, 2 and 9 require 0, 3 requires 1, 4 requires 1 and 2).
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TalentTests
{
    /// <summary>
    /// The equipment screen sets this static selection, and the tests expect it to hold the team's
    /// first warrior once the scene has loaded.
    /// </summary>
    static Warrior Warrior => EquipmentMain.selectedWarrior;

    /// <summary>
    /// Points are set before the scene loads, so the screen shows them from the start. Unlike the
    /// shop helper, this one does not check for exceptions, so tests assert that themselves.
    /// </summary>
    static void Open(int talentPoints)
    {
        TestSetup.Fresh();
        PlayerModel.Instance.team.warriorList[0].talentPoints = talentPoints;
        SceneManager.LoadScene("EquipmentScene");
        Engine.Wait(0.1f);
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static string Text(string name) => Find(name).GetComponent<Text>().text;
    static string Sprite(string name) => Find(name).GetComponent<Image>().sprite.name;

    static void Click(string name)
    {
        Engine.Click(Find(name));
        Engine.Frame();
    }

    /// <summary>
    /// Upgrades go through the warrior model rather than the UI, so no detail panel opens. One
    /// frame afterwards lets the tree redraw the new levels.
    /// </summary>
    static void Upgrade(params int[] talentIds)
    {
        foreach (int talentId in talentIds)
        {
            Warrior.upgradeTalent(talentId);
        }
        Engine.Frame();
    }

    /// <summary>
    /// Collects the stat value texts in hierarchy order, including those on inactive children.
    /// </summary>
    static string[] Stats(TalentHover hover) => hover.statsContainer.GetComponentsInChildren<CaractViewer>(true).Select(stat => stat.valueText.text).ToArray();

    [Fact]
    public void ShowsTheSelectedWarriorsTree()
    {
        Open(1);
        Assert.Same(PlayerModel.Instance.team.warriorList[0], Warrior);
        Assert.NotNull(Find("Talents_Warrior(Clone)"));
        Assert.Equal("Warrior (Warrior)", Text("WarriorName"));
        Assert.Equal("0/3", Text("Talent 0 Level"));
        Assert.Equal("talent_0", Sprite("Talent 0 Image"));
        Assert.Equal("1", Text("TalentPoints"));
        // The point count is green while one point is left and turns red at zero, as the upgrade
        // test shows.
        Assert.Equal(TextThemeColor.GREEN, Find("TalentPoints").GetComponent<TextWithColorTheme>().themeColor);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void HoverShowsTheTooltip()
    {
        Open(1);
        Upgrade(0);
        Engine.Frame();
        // At level 1 two tooltips appear: the current level (+5 Life, +1 Strength) and a preview
        // of level 2 (+10 Life, +2 Strength). Leaving the slot removes them.
        Find("Talent 0").GetComponent<TalentDisplayer>().Hover();
        Engine.Frame();
        Assert.Equal("Increases Life and Strength", Text("Talent 0 Hover Desc"));
        Assert.Equal(new[] { "+5 Life", "+1 Strength" }, Stats(Find("Talent 0 Hover").GetComponent<TalentHover>()));
        Assert.Equal(new[] { "+10 Life", "+2 Strength" }, Stats(Find("Talent 0 HoverLevelUp").GetComponent<TalentHover>()));
        Find("Talent 0").GetComponent<TalentDisplayer>().ExitHover();
        Assert.Null(Find("Talent 0 Hover"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void UpgradeSpendsAPointAndRefreshes()
    {
        Open(1);
        // Clicking a slot opens the detail panel. The upgrade spends the only point, closes the
        // panel and raises talent 0 to level 1, adding 5 Life to the base 30 for a total of 35.
        Click("Talent 0");
        Assert.Equal("0/3", Text("DetailLevel"));
        Click("UpgradeButton");
        Assert.Null(Find("TalentLevelDetail"));
        Assert.Equal(1, Warrior.getLevelOfTalent(0));
        Assert.Equal("0", Text("TalentPoints"));
        Assert.Equal(TextThemeColor.RED, Find("TalentPoints").GetComponent<TextWithColorTheme>().themeColor);
        Assert.Equal("1/3", Text("Talent 0 Level"));
        Assert.Equal(35, Warrior.life);
        Assert.StartsWith("Life 35", Text("Stats"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CancelClosesWithoutSpending()
    {
        Open(1);
        Click("Talent 0");
        // Cancel closes the panel and leaves both the point and the level untouched.
        Click("CancelButton");
        Assert.Null(Find("TalentLevelDetail"));
        Assert.Equal(1, Warrior.talentPoints);
        Assert.Equal(0, Warrior.getLevelOfTalent(0));
    }

    [Fact]
    public void ResetRefundsEveryPointAndRebuildsTheTree()
    {
        Open(3);
        // Three points max out talent 0, and the two refreshes bring the stats up to date. The 10
        // life removed afterwards shows that damage survives the reset: the maximum returns to 30
        // and current life ends at 20.
        Upgrade(0, 0, 0);
        Warrior.refreshResistanceList();
        Warrior.RefreshStats();
        Warrior.life -= 10;
        Click("ResetButton");
        Engine.Frame();
        Assert.Equal(3, Warrior.talentPoints);
        Assert.Equal(0, Warrior.getLevelOfTalent(0));
        Assert.Equal("0/3", Text("Talent 0 Level"));
        Assert.Equal("0/2", Text("Talent 1 Level"));
        Assert.Equal(20, Warrior.life);
        Assert.StartsWith("Life 30", Text("Stats"));
        // All slots share one grandparent, so the rebuild left no second tree behind.
        Assert.Single(Find("TalentTreeContainer").GetComponentsInChildren<TalentDisplayer>().Select(slot => slot.transform.parent.parent).Distinct());
    }

    [Fact]
    public void SlotsShowLockedGoldOrPlain()
    {
        Open(5);
        // Talent 0 is maxed, so its border is gold and it has no lock. Talent 1 requires only
        // talent 0, so it is open with a plain border. Talent 3 still waits on talent 1, so it is
        // grey and locked.
        Upgrade(0, 0, 0);
        Assert.Equal("spell_circle_gold", Sprite("Talent 0 Border"));
        Assert.Null(Find("Talent 0 Lock"));
        Assert.Equal("spell_circle_border", Sprite("Talent 1 Border"));
        Assert.Null(Find("Talent 1 Grey"));
        Assert.Equal("spell_circle_grey", Sprite("Talent 3 Border"));
        Assert.NotNull(Find("Talent 3 Lock"));
        Assert.NotNull(Find("Talent 3 Grey"));
    }

    [Fact]
    public void ConnectorTurnsGoldOnceAllItsTalentsAreMaxed()
    {
        Open(5);
        Assert.Equal("node_horizontal", Sprite("Node 1"));
        // Node 1 turns gold once talent 0 (3 levels) and talent 1 (2 levels) are both maxed. Node
        // 4 also needs talent 2, which a single upgrade completes.
        Upgrade(0, 0, 0, 1, 1);
        Assert.Equal("node_horizontal_gold", Sprite("Node 1"));
        Assert.Equal("node_horizontal", Sprite("Node 4"));
        Upgrade(2);
        Assert.Equal("node_horizontal_gold", Sprite("Node 4"));
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    [InlineData(3, false)]
    public void NextLevelIsPreviewedOnlyBetweenZeroAndMax(int level, bool previewed)
    {
        Open(3);
        // Talent 0 is upgraded as many times as the level. Three points cover its maximum of 3.
        Upgrade(Enumerable.Repeat(0, level).ToArray());
        Find("Talent 0").GetComponent<TalentDisplayer>().Hover();
        Assert.Equal(previewed, Find("Talent 0 HoverLevelUp") != null);
    }

    [Theory]
    [InlineData(1, 1, "Increases the damage of Slash")]
    [InlineData(6, 1, "Reduces the cost of Fireball")]
    [InlineData(3, 2, "Under half life: 20% chance to counter-attack for 6 damage")]
    [InlineData(7, 1, "Always critical on targets with Stun")]
    [InlineData(8, 1, "Applies Burn on kill")]
    public void TooltipTextFollowsTheSectionOrder(int talentId, int level, string text)
    {
        Open(0);
        // The tooltip is loaded straight into the detail panel's hover for a chosen talent and
        // level, with no slot hovered and no points needed.
        var talentHover = PlayerModel.Instance.equipmentMain.talentLevelDetail.talentHover;
        talentHover.forceRefresh = true;
        talentHover.loadTalentHover(talentId, level);
        Engine.Frame();
        Assert.Equal(text, talentHover.talentDesc.text);
        if (talentId == 1)
        {
            Assert.Equal("spell_0", talentHover.skillImage.sprite.name);
            Assert.Equal(new[] { "+1 Strength", "+2 Strength" }, Stats(talentHover));
        }
        if (talentId == 6)
        {
            Assert.Equal("+1", talentHover.pourcentEffectText.text);
            Assert.Equal("Burn", talentHover.effectViewer.effectInformation.effectName.text);
            Assert.Equal(new[] { "-1 Mana" }, Stats(talentHover));
        }
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SkillTalentUnlocksItsAbility()
    {
        Open(0);
        var talentHover = PlayerModel.Instance.equipmentMain.talentLevelDetail.talentHover;
        talentHover.forceRefresh = true;
        // At level 0 a skill talent's text names the ability it unlocks, built from the localized
        // name of the first skill.
        talentHover.loadTalentHover(2, 0);
        Assert.Equal("Unlocks the ability " + Strings.Get(GameModel.Instance.skillList[0].name), talentHover.talentDesc.text);
        Assert.Equal("skill_0", talentHover.skillImage.sprite.name);
    }

    [Fact]
    public void DetailIsRefusedWithoutPointsOrForALockedOrMaxedTalent()
    {
        Open(3);
        // All three points go to talent 0. Talent 2 is now unlocked but is refused because no
        // points are left.
        Upgrade(0, 0, 0);
        Click("Talent 2");
        Assert.Null(Find("TalentLevelDetail"));
        // With one point, maxed talent 0 and locked talent 3 are still refused, while talent 2
        // opens its detail panel.
        Warrior.talentPoints = 1;
        Click("Talent 0");
        Click("Talent 3");
        Assert.Null(Find("TalentLevelDetail"));
        Click("Talent 2");
        Assert.NotNull(Find("TalentLevelDetail"));
    }
}
