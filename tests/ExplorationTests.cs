/*
 * The exploration screen's jobs through the host's ExplorationScene on quest 0 (5x4 rooms, y up),
 * by keys, clicks and frames; then endFlip's door-dialog branch and fillWithToken's priority.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drives the loaded exploration scene with simulated keys, clicks and frame waits, and checks the
/// run's state in DungeonModel and the player's data afterwards.
/// </summary>
public class ExplorationTests
{
    static ExplorationMain Main => PlayerModel.Instance.exploMain;
    static DungeonModel Model => DungeonModel.Instance;
    static Player Player => PlayerModel.Instance.player;

    /// <summary>
    /// setPlayer runs after the reset and before the scene loads, so the scene starts from the
    /// edited player. With intro true, currentQuestNumber stays at 0, the case in which the first
    /// test sees the introduction; all other tests use 1. The one-second wait lets the scene finish
    /// starting.
    /// </summary>
    static ExplorationMain Open(Action<Player> setPlayer = null, bool intro = false)
    {
        TestSetup.Fresh();
        DungeonService.currentQuestId = 0;
        Player.currentQuestNumber = intro ? 0 : 1;
        setPlayer?.Invoke(Player);
        SceneManager.LoadScene("ExplorationScene");
        Engine.Wait(1f);
        return Main;
    }

    /// <summary>
    /// FindIndex gives -1 for a missing position, so Room would then throw an out-of-range error.
    /// </summary>
    static int Index(int x, int y) => Model.dungeon.roomList.FindIndex(r => r.posX == x && r.posY == y);
    static Room Room(int x, int y) => Model.dungeon.roomList[Index(x, y)];
    static Cell Cell(int x, int y) => Main.explorationMap.getCellAtPos(x, y);
    static string At => Model.getCurrentRoom().coordsAsString();

    /// <summary>
    /// Moves the team without playing a move. The room becomes current, visited and cleaned, so its
    /// own event stays silent, and the token and map are updated to match. Tests use it to stand
    /// next to the room under test.
    /// </summary>
    static void Place(int x, int y)
    {
        Model.currentRoomIndex = Index(x, y);
        Model.addRoomAsVisited(Index(x, y));
        DungeonService.setRoomAsCleaned(Index(x, y));
        Main.characterToken.transform.localPosition = Cell(x, y).transform.localPosition;
        Main.explorationMap.refreshMap();
    }

    /// <summary>
    /// Both helpers wait after the input, so flips and animations can finish before the next
    /// assertion.
    /// </summary>
    static void Key(KeyCode key, float wait) { Engine.KeyDown(key); Engine.Wait(wait); }
    static void Click(string name, float wait = 0f) { Engine.Click(GameObject.Find(name)); Engine.Wait(wait); }

    [Fact]
    public void EnterBuildsMapTokenIntroChallengesAndHelp()
    {
        Open(p => p.team.warriorList[0].talentPoints = 1, intro: true);
        // The 5x4 grid gives 20 cells named "Cell x y", and "Cell 4 3" is the last of them.
        Assert.Equal(20, Main.explorationMap.cellList.Count);
        Assert.NotNull(GameObject.Find("Cell 4 3"));
        Assert.True(Cell(0, 0).transform.localPosition == Main.characterToken.transform.localPosition);
        CharToken token = Main.characterToken.GetComponent<CharToken>();
        // The arrows are in top, right, bottom, left order; at the entrance (0, 0) only up and
        // right are shown.
        Assert.Equal(new[] { true, true, false, false }, new[] { token.topArrow, token.rightArrow, token.bottomArrow, token.leftArrow }.Select(a => a.gameObject.activeSelf));
        Assert.Equal(new[] { "No hero dies", "Trigger no trap", "Kill every monster" }, Main.bonusChallengeContainer.challengeTextList.Select(t => t.text));
        // The level-up help appears because the warrior was given a talent point before loading.
        Assert.True(Main.helpWindowLevelUp.activeSelf);
        Assert.Equal(Strings.Get("INTRODUCTION_Q0"), Main.introductionTextDisplayer.introductionTextLabel.text);
        Click("Intro Next");
        // After one Next the text mask sits at y 0; a second Next, followed by a 1.1 s wait, hides
        // the introduction.
        Assert.Equal(0f, Main.introductionTextDisplayer.mask.GetComponent<RectTransform>().anchoredPosition.y);
        Click("Intro Next", 1.1f);
        Assert.False(Main.introductionTextDisplayer.gameObject.activeSelf);
    }

    [Fact]
    public void StepByKeyArrowOrCardButNotThroughWallOrEdge()
    {
        Open();
        // Left from (0, 0) is the grid's edge, so the team stays put.
        Key(KeyCode.LeftArrow, 1f);
        Assert.Equal("(0, 0)", At);
        Key(KeyCode.RightArrow, 0.1f);
        // After only 0.1 s the target cell is still flipping; the 1.4 s wait that follows
        // completes the move.
        Assert.True(Cell(1, 0).isFlipping);
        Engine.Wait(1.4f);
        Assert.Equal("(1, 0)", At);
        Assert.True(Cell(1, 0).transform.localPosition == Main.characterToken.transform.localPosition);
        // Each completed step adds 30 to the timer: right, back left and the click up make 90. The
        // moves refused at the edge and at the wall add nothing.
        Assert.Equal(30, Model.timer);
        Click("Arrow Left", 1.5f);
        Assert.Equal("(0, 0)", At);
        Click("Cell 0 1", 1.5f);
        Assert.Equal("(0, 1)", At);
        Click("Close Sign");
        // (0, 1) is closed toward (1, 1), so the right key leaves the team in place.
        Key(KeyCode.RightArrow, 1.5f);
        Assert.Equal("(0, 1)", At);
        Assert.Equal(90, Model.timer);
        // Menus without a team modal still take map clicks.
        PlayerModel.Instance.menusInstance.myTeamModal = null;
        Click("Cell 0 0", 1.5f);
        Assert.Equal("(0, 0)", At);
    }

    [Fact]
    public void AutoMoveWalksVisitedRoomsAndStopsAtAnEvent()
    {
        Open();
        // A key in visited room (1, 0) stops the auto-move to (2, 0) there: the key is picked up
        // and isAutoMoving is false.
        Room(1, 0).hasKey = true;
        Model.addRoomAsVisited(Index(1, 0));
        Model.addRoomAsVisited(Index(2, 0));
        Model.addRoomAsVisited(Index(0, 1));
        DungeonService.setRoomAsCleaned(Index(2, 0));
        Click("Cell 2 0", 3f);
        Assert.Equal("(1, 0)", At);
        Assert.False(Main.isAutoMoving);
        Assert.Equal(1, DungeonService.getNumberOfKey());
        // The pause separates the two auto-moves, so the second click is not taken while the first
        // one is still ending.
        Engine.Wait(3f);
        Click("Cell 0 1", 3f);
        Assert.Equal("(0, 1)", At);
        // (0, 1) holds the sign, so arriving there by auto-move opens the sign modal.
        Assert.True(Main.signModal.gameObject.activeSelf);
    }

    [Fact]
    public void MonsterModalFightSavesTheRun()
    {
        Open();
        // From (1, 0), up enters (1, 1), the goblins' room, which opens the monster modal together
        // with a dialog.
        Place(1, 0);
        Key(KeyCode.UpArrow, 1.5f);
        Assert.True(Main.monsterModal.activeSelf);
        Assert.True(Main.dialogModal.activeSelf);
        Assert.Equal("Goblins", Main.monsterModal.GetComponent<MonsterModal>().groupNameText.text);
        Click("Fight");
        // Fight both switches to FightScene and saves: the room is already counted as cleaned, and
        // the saved dungeonInProgress stands on (1, 1).
        Assert.Equal("FightScene", SceneManager.GetActiveScene().name);
        Assert.Equal("GOBLINS", FightModel.Instance.monsterGroup.name);
        Assert.Contains(Index(1, 1), Model.cleanedRoomIndex);
        Assert.Equal(Index(1, 1), PlayerModel.Instance.dungeonInProgress.currentRoomIndex);
        Assert.True(File.Exists(Player.getSavePath()));
    }

    [Fact]
    public void AvoidFightSkillWalksInPastTheGroupAfterDialog()
    {
        // With Q0_GOBLIN_TALK already viewed, the group shows its other name, and SKILL_BAIT,
        // counted in numberOfSkillsUsed, takes the team into (1, 1) without a fight.
        Open(p =>
        {
            p.dialogAlreadyViewed.Add("Q0_GOBLIN_TALK");
            p.team.warriorList[0].talentLevelList.Add(new TalentLevel { talentId = 2, level = 1 });
        });
        Place(1, 0);
        Key(KeyCode.UpArrow, 1.5f);
        Assert.Equal("Angry goblins", Main.monsterModal.GetComponent<MonsterModal>().groupNameText.text);
        Click("Dialog Next");
        Click("Dialog Next");
        Click("Skill SKILL_BAIT", 3f);
        Assert.Equal(1, Model.numberOfSkillsUsed);
        Assert.Equal("(1, 1)", At);
        Click("Dialog Next");
        Click("Dialog Next");
        // After the dialog closes the team can walk back down, so the group no longer holds it in
        // the room.
        Key(KeyCode.DownArrow, 1.5f);
        Assert.Equal("(1, 0)", At);
    }

    [Fact]
    public void TrapHurtsTheTeamThenGameOver()
    {
        // With 20 life each, two 10-damage spikes bring every warrior to 0.
        Open(p => p.team.warriorList.ForEach(w => w.life = 20));
        string logged = null;
        for (int trap = 1; trap <= 2; trap++)
        {
            // Removing (2, 0) from the cleaned list before each pass makes its trap fire again.
            Model.cleanedRoomIndex.Remove(Index(2, 0));
            Place(1, 0);
            Key(KeyCode.RightArrow, 1.5f);
            Assert.Equal("Spikes lvl 1: 10 damage", Main.trapModal.GetComponent<TrapModal>().trapText.text);
            Click("Trap Continue", 1f);
            Assert.Equal("(2, 0)", At);
            Assert.Equal(trap, Model.numberOfTrapTriggered);
            Engine.Wait(1f);
            // Only the last pass's log is kept, which is the pass whose result ends the game.
            logged = TestSetup.Logged(() => Click("Trap Result Continue", 0.3f));
        }
        Assert.All(Player.team.warriorList, w => Assert.Equal(0, w.life));
        // The second trap's Continue runs once.
        Assert.Single(logged.Split('\n'), line => line == "displayGameOverWindow");
        Assert.True(Main.gameOverWindow.activeSelf);
        Engine.Wait(1.1f);
        Assert.True(Main.gameOverWindow.GetComponent<GameOverWindow>().content.activeSelf);
    }

    [Fact]
    public void DisarmSkillWalksInUnharmed()
    {
        // The warrior buys the disarm talent of its tree (9, after talent 0's three levels).
        Open(p => { Warrior warrior = p.team.warriorList[0]; warrior.talentPoints = 4; foreach (int id in new[] { 0, 0, 0, 9 }) if (warrior.canUpgradeTalent(id)) warrior.upgradeTalent(id); });
        Place(1, 0);
        Key(KeyCode.RightArrow, 1.5f);
        Click("Skill SKILL_DISARM", 1f);
        Assert.Equal("(2, 0)", At);
        Assert.Equal(0, Model.numberOfTrapTriggered);
        // Disarming counts no trap, and every warrior keeps full life, so life still equals
        // stats.life.
        Assert.All(Player.team.warriorList, w => Assert.Equal(w.stats.life, w.life));
    }

    [Fact]
    public void KeysAndLockedDoor()
    {
        Open();
        Place(2, 0);
        // (3, 0) holds a key, so the counter reads "1x"; the count is then zeroed to try the
        // locked door above.
        Key(KeyCode.RightArrow, 1.5f);
        Assert.Equal("1x", Main.keyNumber.text);
        Model.numberOfKeys = 0;
        Engine.Wait(3f);
        Key(KeyCode.UpArrow, 1f);
        Assert.Equal("You need 1 key to open this door", Main.infoContainer.infoText.text);
        // Without a key, the move into (3, 1) is refused with a message and the team stays in (3,
        // 0).
        Assert.Equal("(3, 0)", At);
        Model.numberOfKeys = 1;
        Engine.Wait(3f);
        Key(KeyCode.UpArrow, 3f);
        Assert.Equal("(3, 1)", At);
        // Opening the door spends the key, and the counter hides once none are left.
        Assert.Equal(0, DungeonService.getNumberOfKey());
        Assert.False(Main.keysCounterContainer.activeSelf);
    }

    [Fact]
    public void MagicDoorNeedsTheRightPassword()
    {
        Open();
        Place(1, 1);
        Key(KeyCode.RightArrow, 1.5f);
        // A wrong word leaves the team in (1, 1), even after a click on (1, 0).
        Main.passwordModal.passwordInput.text = "open";
        Click("Password OK", 2.5f);
        Click("Cell 1 0", 1.5f);
        Assert.Equal("(1, 1)", At);
        // The input with a leading space is expected to be accepted: the modal closes and the team
        // enters (2, 1).
        Main.passwordModal.passwordInput.text = " Sesame";
        Click("Password OK", 2.5f);
        Assert.False(Main.passwordModal.gameObject.activeSelf);
        Assert.Equal("(2, 1)", At);
    }

    [Fact]
    public void PortalTeleportsToItsPair()
    {
        Open();
        Place(2, 1);
        // Up from (2, 1) enters the portal at (2, 2), and the token ends on its pair at (0, 3).
        Key(KeyCode.UpArrow, 2.5f);
        Assert.Equal("(0, 3)", At);
        Assert.True(Cell(0, 3).transform.localPosition == Main.characterToken.transform.localPosition);
        // An auto-move through a portal room ends there: the token lands on the pair and stays.
        Place(1, 3);
        Model.addRoomAsVisited(Index(0, 2));
        Click("Cell 0 2", 3f);
        Assert.Equal("(2, 2)", At);
        Assert.False(Main.isAutoMoving);
        Assert.True(Cell(2, 2).transform.localPosition == Main.characterToken.transform.localPosition);
    }

    [Fact]
    public void TreasureRecordsPaysStarsAndNeedsHeroicKey()
    {
        Open();
        // On a heroic run the treasure at (4, 3) needs the heroic key, so the move is refused with
        // a message.
        Model.isHeroic = true;
        Place(3, 3);
        Key(KeyCode.RightArrow, 1.5f);
        Assert.Equal("You need the heroic key to open it", Main.infoContainer.infoText.text);
        Engine.Wait(3f);
        Model.isHeroic = false;
        // currentQuestNumber 0 makes quest 0 the next one to finish; finishing it raises the
        // number to 1.
        Player.currentQuestNumber = 0;
        Place(3, 3);
        Key(KeyCode.RightArrow, 1.5f);
        Click("Treasure Yes", 1.6f);
        QuestFinished finished = PlayerService.getQuestFinishedInformation(0);
        // The first finish records 66 percent, pays 50 gold, adds items 0 and 5 and shows two won
        // stars out of three.
        Assert.Equal(66, finished.pourcentAchieved);
        Assert.Equal(1, Player.currentQuestNumber);
        Assert.Equal(PlayerModel.STARTING_GOLD + 50, Player.gold);
        Assert.Equal(new[] { 0, 5 }, Player.inventory);
        Assert.Equal(new[] { "star_win", "star_win", "star_lose" }, Main.treasureWindow.starList.Select(s => s.GetComponent<Image>().sprite.name));
        // finished is read only once, yet it reflects later calls to hasFinishDungeon: the manor's
        // fourth floor gives 80, and a heroic replay gives 200.
        Model.manorSelected = GameModel.Instance.GetQuestList()[0];
        Model.manorFloor = 4;
        Main.treasureWindow.hasFinishDungeon();
        Assert.Equal(80, finished.pourcentAchieved);
        Model.manorSelected = null;
        Model.isHeroic = true;
        Main.treasureWindow.hasFinishDungeon();
        Assert.Equal(200, finished.pourcentAchieved);
        // The manor's fourth floor pays, the heroic replay of the finished quest does not.
        Assert.Equal(PlayerModel.STARTING_GOLD + 100, Player.gold);
    }

    [Fact]
    public void SignVaseAndToggleSwitch()
    {
        Open();
        Key(KeyCode.UpArrow, 1.5f);
        // Up from the entrance reaches (0, 1), whose sign shows the Q0_SIGN string.
        Assert.Equal(Strings.Get("Q0_SIGN"), Main.signModal.signText.text);
        Click("Close Sign");
        Place(3, 0);
        Key(KeyCode.RightArrow, 1.5f);
        // (4, 0) holds an armor vase, which is recorded as discovered.
        Assert.Equal(new[] { VaseType.ARMOR_VASE }, Model.vaseDiscoveredList);
        Place(3, 1);
        Key(KeyCode.UpArrow, 1.5f);
        // Entering (3, 2) flips its switch: the cell's sprite changes and (4, 2), walled on every
        // side before, becomes accessible.
        Assert.Equal("room_RB", Cell(3, 2).GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Cell(4, 2).accessible);
    }

    [Fact]
    public void SecondaryEventAndAlternativeDialog()
    {
        Open(p => p.dialogAlreadyViewed.Add("Q0_GOBLIN_TALK"));
        Place(3, 1);
        Key(KeyCode.RightArrow, 1.5f);
        // (4, 1) holds the old chest, and inspecting it marks the room as cleaned.
        Assert.Equal("Old chest", Main.secondaryEventModal.nameText.text);
        Click("Inspect");
        Assert.Contains(Index(4, 1), Model.cleanedRoomIndex);
        Place(0, 1);
        Key(KeyCode.UpArrow, 1.5f);
        Assert.True(Main.dialogModal.activeSelf);
        // Because Q0_GOBLIN_TALK is already viewed, the room above (0, 1) opens its alternative
        // dialog line.
        Assert.Equal(Strings.Get("Q0_HERMIT_AGAIN_1"), Main.dialogModal.GetComponent<DialogModal>().dialogText.text);
    }

    [Fact]
    public void LeaveConfirmsSavesAndLeavesEvenIfSaveFails()
    {
        Open();
        // Escape asks for confirmation, and No keeps the exploration scene.
        Key(KeyCode.Escape, 0.1f);
        Click("Confirm No", 0.1f);
        Assert.Equal("ExplorationScene", SceneManager.GetActiveScene().name);
        Key(KeyCode.Escape, 0.1f);
        Assert.True(Main.confirmDialog.gameObject.activeSelf);
        Click("Confirm Yes", 0.1f);
        Assert.Equal("CampaignScene", SceneManager.GetActiveScene().name);
        // Leaving clears the run's visited rooms.
        Assert.Empty(Model.visitedRoomIndex);

        ExplorationMain main = Open();
        // A directory placed at the save path makes the save fail; exitDungeon still shows the
        // error and goes to CampaignScene.
        Directory.CreateDirectory(Player.getSavePath());
        main.exitDungeon();
        Engine.Frame();
        Assert.Equal("ERROR: please try again or contact the devs", main.infoContainer.infoText.text);
        Assert.Equal("CampaignScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TeamModalCameraFollowAndShake()
    {
        ExplorationMain main = Open();
        MyTeamModal team = PlayerModel.Instance.menusInstance.myTeamModal;
        Click("Team");
        // The Team button toggles the team modal, whose text begins with the first warrior's line.
        Assert.StartsWith("Warrior lvl 1: 30/30", team.teamText.text);
        Click("Team");
        Assert.False(team.gameObject.activeSelf);
        bool focused = PlayerModel.Instance.settings.cameraFocused;
        // C flips cameraFocused and swaps the camera icon to match the new value.
        Key(KeyCode.C, 0.1f);
        Assert.NotEqual(focused, PlayerModel.Instance.settings.cameraFocused);
        Assert.Equal(focused ? "camera_disabled" : "camera_enabled", main.cameraImage.sprite.name);
        // For one frame, Shake moves the transform away from originPosition; within 0.5 s the
        // intensity has run down to 0 or below.
        main.Shake();
        Engine.Frame();
        Assert.NotEqual(main.originPosition, main.transform.position);
        Engine.Wait(0.5f);
        Assert.True(main.shake_intensity <= 0);
    }

    [Fact]
    public void EndFlipShowsADoorDialogFirst()
    {
        Open();
        Place(3, 0);
        Model.numberOfKeys = 1;
        // A dialog on the locked room means the up move shows it first: the team stays in (3, 0)
        // and the key is not spent.
        Room(3, 1).dialog = new Dialog { id = "DOOR_TALK", lines = { "Q0_HERMIT_1" } };
        Key(KeyCode.UpArrow, 1.5f);
        Assert.True(Main.dialogModal.activeSelf);
        Assert.Equal("(3, 0)", At);
        Assert.Equal(1, DungeonService.getNumberOfKey());
    }

    [Fact]
    public void FillWithTokenPriority()
    {
        Open();
        Cell cell = Cell(4, 2);
        Room room = cell.room;
        // Rebuilds the cell's token and returns its sprite name, or null when the token has no
        // sprite.
        string Fill() { cell.fillWithToken(); return cell.tokenSprite.sprite?.name; }
        // In this sequence, a key shows over a group and a trap, and a trap shows over a group
        // once the key is gone. A two-key door and a secondary event each show over the trap. The
        // entrance shows over the secondary event, and a cleaned room shows no token.
        Assert.Equal("key_icon", Fill());
        room.group = Room(1, 1).group;
        room.trapLevel = 1;
        Assert.Equal("key_icon", Fill());
        room.hasKey = false;
        Assert.Equal("trap_0", Fill());
        room.numberOfKeyRequired = 2;
        Assert.Equal("door_2_keys", Fill());
        room.numberOfKeyRequired = 0;
        room.secondaryEvent = Room(4, 1).secondaryEvent;
        Assert.Equal("Q0_OLD_CHEST", Fill());
        room.isEntrance = true;
        Assert.Equal("Entrance_Icon", Fill());
        room.isEntrance = false;
        DungeonService.setRoomAsCleaned(Index(4, 2));
        Assert.Null(Fill());
    }
}
