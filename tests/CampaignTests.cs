/*
 * The campaign's jobs through the host's CampaignScene and ManorScene (flags and paths, quest window,
 * launch, heroic launch, manor floors and tower, window buttons, end-of-the-game pages), then the rules:
 * flag sprite per percent and kind, loadFloor's lock rule, the demo limit and the free-to-play purchase.
 * Quests: 0-1 dungeons of theme 1 (1 has a dialog), 2 manor, 3 dungeon of theme 2, 4 tower, 5 the last.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CampaignTests
{
    /// <summary>
    /// The finished quests are added after TestSetup.Fresh and before LoadScene, so they are
    /// already in the player's list when the campaign scene sets up; the wait lets that set-up run,
    /// and any exception it logs fails the test at once.
    /// </summary>
    static CampaignMain Open(params QuestFinished[] finished)
    {
        TestSetup.Fresh();
        PlayerModel.Instance.player.questFinishedList.AddRange(finished);
        SceneManager.LoadScene("CampaignScene");
        Engine.Wait(0.1f);
        Assert.Empty(Engine.Exceptions);
        return PlayerModel.Instance.campaignMain;
    }

    static QuestFinished Done(int quest, int pourcent) => new QuestFinished { questId = quest, pourcentAchieved = pourcent };

    /// <summary>
    /// Each name is found, clicked and given 0.05 s before the next, so a later name can be an
    /// object an earlier click brought up, as with a flag and then LaunchQuest.
    /// </summary>
    static void Click(params string[] names)
    {
        foreach (string name in names)
        {
            Engine.Click(GameObject.Find(name));
            Engine.Wait(0.05f);
            Assert.Empty(Engine.Exceptions);
        }
    }

    /// <summary>
    /// Sprites load as placeholders named after the last segment of their path (see Resources), so
    /// the names compared are those segments.
    /// </summary>
    static string Sprite(string name) => GameObject.Find(name).GetComponent<Image>().sprite.name;
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    /// <summary>
    /// An object counts as shown when GameObject.Find returns it by name; the tests use this to
    /// tell shown windows from hidden ones.
    /// </summary>
    static bool Active(string name) => GameObject.Find(name) != null;
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void MapGivesEachFlagItsSpriteAndShowsPathsUpToTheNewest()
    {
        CampaignMain main = Open(Done(0, 100), Done(1, 50));
        // Quest 0 at 100% shows all gems and quest 1 at 50% plain done; unfinished quests show
        // their kind: manor_0 for the manor, the tower sprite, dungeon otherwise.
        Assert.Equal(new[] { "dungeon_done_all_gems", "dungeon_done", "manor_0", "dungeon", "neverending_tower", "dungeon" },
            Enumerable.Range(0, 6).Select(i => Sprite("Flag " + i + " Image")));
        // Five paths join six flags: path 0, between two finished quests, gets pathDone; path 1,
        // leading to quest 2, gets launchPath; the later paths get no trigger and keep null.
        Assert.Equal(new[] { "pathDone", "launchPath", null, null, null },
            main.pathList.Select(p => p.GetComponent<Animator>().lastTrigger));
        Assert.False(Active("EndOfTheGame"));
    }

    [Fact]
    public void SelectingAFlagOpensTheQuestWindowForItsKind()
    {
        CampaignMain main = Open(Done(0, 100), Done(2, 40));
        Click("Flag 1", "Flag 0");
        // Selecting flag 0 after flag 1 leaves only flag 0 selected.
        Assert.Equal(new[] { true, false }, main.flagList.Take(2).Select(f => f.selected));
        Assert.Equal("The goblin cellar", Text("DungeonName"));
        Assert.Equal("100%", Text("Pourcent"));
        Assert.True(Active("TreasureAlreadyOpen") && !Active("HeroicLock"));

        Click("Flag 1");
        // Quest 1 is unfinished, so it shows 0% and the heroic lock instead of the opened
        // treasure.
        Assert.Equal(new[] { "0%", "60", "1", "Use no potion", "Explore every room" },
            new[] { "Pourcent", "Gold", "NbOfItems", "Challenge 0", "Challenge 1" }.Select(Text));
        Assert.True(Active("HeroicLock") && !Active("TreasureAlreadyOpen"));

        Click("Flag 2");
        Assert.True(Active("ManorInformations") && !Active("WindowForDungeon") && !Active("LaunchQuestHeroic"));
        // At 40% and twenty percent a floor, floors 1 and 2 are done and floor 3 is the current
        // one, so only floors 4 and 5 are locked.
        Assert.Equal(new[] { false, false, false, true, true }, main.questDetailWindow.manorFloorLevelList.Select(f => f.isLocked));
        Assert.Equal("Enter", Text("LaunchQuestText"));

        // Set before the click so the tower window shows it as Floor 7.
        PlayerModel.Instance.player.floorAchieved = 7;
        Click("Flag 4");
        Assert.Equal("Neverending tower", Text("DungeonName"));
        Assert.Equal("Floor 7", Text("FloorAchieved"));
    }

    [Fact]
    public void LaunchingPlaysTheQuestDialogFirstThenLoadsItsExploration()
    {
        Open();
        // Quest 1 has a dialog, so launching stays in CampaignScene and marks Q1_DIALOG as viewed
        // before any exploration.
        Click("Flag 1", "LaunchQuest");
        Assert.Equal("CampaignScene", Scene);
        Assert.Equal("Guard: The crypt flooded last night.", Text("DialogText"));
        Assert.Contains("Q1_DIALOG", PlayerModel.Instance.player.dialogAlreadyViewed);
        // Return moves to the next line as DialogNext does; Engine.Frame runs one frame so the key
        // is handled.
        Engine.KeyDown(KeyCode.Return);
        Engine.Frame();
        Assert.Equal("Guard: Something woke up down there.", Text("DialogText"));
        Click("DialogNext");
        Assert.Equal("ExplorationScene", Scene);
        Assert.Equal(1, DungeonService.currentQuestId);
        Assert.False(DungeonModel.Instance.isHeroic || DungeonModel.Instance.isManor());
    }

    [Fact]
    public void HeroicLaunchIsRefusedBelowHundredPercent()
    {
        Open(Done(3, 80));
        Click("Flag 3", "LaunchQuestHeroic");
        Assert.True(Active("HeroicLocked"));
        Click("CloseHeroicLocked");
        Assert.False(Active("HeroicLocked"));

        // Open starts over, so this run has quest 3 at 100%, where the heroic launch goes through.
        Open(Done(3, 100));
        Click("Flag 3", "LaunchQuestHeroic");
        Assert.Equal("ExplorationScene", Scene);
        Assert.True(DungeonModel.Instance.isHeroic);
        Assert.Equal(3, DungeonService.currentQuestId);
    }

    [Fact]
    public void ManorOpensItsFloorsAndEntersAnOpenOne_TowerLoadsItsScene()
    {
        Open(Done(2, 20));
        // At 20% one floor is done, so floor 2 is the current, enterable one and floor 3 stays
        // closed; the manor quest plays a dialog before its scene.
        Click("Flag 2", "LaunchQuest", "DialogNext");
        Assert.Equal("ManorScene", Scene);
        Assert.True(Active("Enter Floor 2") && !Active("Enter Floor 3"));
        Click("Enter Floor 2");
        Assert.Equal("ExplorationScene", Scene);
        Assert.True(DungeonModel.Instance.isManor());
        Assert.Equal(2, DungeonModel.Instance.manorFloor);
        Assert.Equal(3, DungeonModel.Instance.dungeon.roomList.Count);

        Open();
        // The tower has no dialog: one LaunchQuest click loads its scene.
        Click("Flag 4", "LaunchQuest");
        Assert.Equal("InfiniteDungeonScene", Scene);
    }

    [Fact]
    public void WindowButtonsOpenFeedbackAndStorePagesAndClose()
    {
        Open();
        // Logged captures the output of the clicks: Feedback must log the discussions page and
        // Website an OpenURL line for the store page.
        string output = TestSetup.Logged(() => Click("Flag 0", "Feedback", "Website"));
        Assert.Contains("http://steamcommunity.com/app/429620/discussions/", output);
        Assert.Contains("OpenURL: http://store.steampowered.com/app/429620/", output);
        Click("CloseQuestWindow");
        Assert.False(Active("QuestDetailWindow"));
    }

    [Fact]
    public void EndOfTheGamePagesOnceTheLastQuestIsFinished()
    {
        Open(Done(5, 100));
        Assert.True(Active("End Page 1") && !Active("End Page 2") && !Active("EndPrevious"));
        Click("EndNext");
        Assert.True(Active("End Page 2") && Active("EndPrevious"));
        Click("EndPrevious");
        Assert.True(Active("End Page 1"));
        // From page 1, EndNext reaches page 2, and a second EndNext closes the end window.
        Click("EndNext", "EndNext");
        Assert.False(Active("EndOfTheGame"));
    }

    [Fact]
    public void FlagSpriteFollowsPercentAndKind()
    {
        TestSetup.Fresh();
        // Only quest 0 is in the player's list, so sprite(1, 0) gives the unfinished dungeon
        // although a record is passed, while 99, 100 and 200 for quest 0 give different sprites:
        // being finished is read from the list, the percent from the argument.
        PlayerModel.Instance.player.questFinishedList.Add(Done(0, 0));
        Func<int, int, string> sprite = (quest, pourcent) => FlagObject.getSpriteForQuestFinished(Done(quest, pourcent)).name;
        Assert.Equal(new[] { "dungeon", "dungeon_done", "dungeon_done", "dungeon_done_all_gems", "dungeon_heroic_done" },
            new[] { sprite(1, 0), sprite(0, 0), sprite(0, 99), sprite(0, 100), sprite(0, 200) });
        Assert.Equal(new[] { "manor_0", "manor_20", "manor_80", "manor_100" },
            new[] { 19, 20, 99, 100 }.Select(p => sprite(2, p)));
    }

    [Fact]
    public void FloorsOpenTwentyPercentEachAndTheNextOneIsCurrent()
    {
        TestSetup.Fresh();
        PlayerModel.Instance.player.questFinishedList.Add(Done(2, 40));
        SceneManager.LoadScene("ManorScene");
        Engine.Wait(0.1f);
        // 40% opens floors 1 and 2, twenty percent each, so only their treasures are open; floor
        // 3, the next one, has an open door and no lock, and floor 4 is locked.
        Assert.Equal(new[] { "treasure_open", "treasure_open", "treasure_closed", "treasure_closed", "treasure_closed" },
            Enumerable.Range(1, 5).Select(f => Sprite("Floor " + f + " Treasure")));
        Assert.True(Active("Floor 4 Lock") && !Active("Floor 3 Lock") && Active("Floor 3 Door Open"));
    }

    [Fact]
    public void DemoBuildsStopAfterTheirQuestLimit()
    {
        Open();
        // DevUtils flags are static and shared by every test, so each is reset in finally even
        // when a click fails.
        DevUtils.IS_DEMO = true;
        try { Click("Flag 3", "LaunchQuest"); }
        finally { DevUtils.IS_DEMO = false; }
        // A demo build stops at quest 3 and, with IS_DEMO_EVENT, already at quest 2; either way a
        // thank-you popup appears and the scene does not change.
        Assert.True(Active("ThankForTestingDemo"));
        Click("CloseThankForTestingDemo");
        DevUtils.IS_DEMO_EVENT = true;
        try { Click("Flag 2", "LaunchQuest"); }
        finally { DevUtils.IS_DEMO_EVENT = false; }
        Assert.True(Active("ThankForTestingDemoInEvent"));
        Assert.Equal("CampaignScene", Scene);
    }

    [Fact]
    public void FreeToPlayAsksToBuyTheThemeAndUnlocksItOnlyOnASuccessfulPurchase()
    {
        Open();
        DevUtils.IS_F2P = true;
        try
        {
            // Launching quest 5 with no theme unlocked asks to buy the extension; until purchases
            // succeed, Ok unlocks nothing and the scene stays.
            Click("Flag 5", "LaunchQuest");
            Assert.Equal("Buy the extension to continue the campaign?", Text("BuyExtensionText"));
            Click("BuyExtensionOk");
            Assert.Empty(PlayerModel.Instance.player.themeUnlockedList);
            Assert.Equal("CampaignScene", Scene);

            // Once purchases succeed, Ok adds theme 2, and the window, still open on quest 5, then
            // launches it.
            UM_InAppPurchaseManager.TestPurchasesSucceed = true;
            Click("LaunchQuest", "BuyExtensionOk");
            Assert.Contains(2, PlayerModel.Instance.player.themeUnlockedList);
            Click("LaunchQuest");
            Assert.Equal("ExplorationScene", Scene);
        }
        finally
        {
            // Both statics are restored so that later tests again see a build that is not
            // free-to-play, where purchases fail.
            DevUtils.IS_F2P = false;
            UM_InAppPurchaseManager.TestPurchasesSucceed = false;
        }
    }
}
