/*
 * Core: the player's save through PlayerModel, the strings, the game data lists and the dialog modal.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class CoreTests
{
    static void ReloadPlayerModel()
    {
        typeof(PlayerModel).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    [Fact]
    public void NewPlayerIsSavedAndReadBack()
    {
        TestSetup.Fresh();
        Player player = PlayerModel.Instance.player;
        Assert.Equal(GameModel.Instance.classList.Count, PlayerModel.Instance.team.warriorList.Count);
        Assert.Equal(PlayerModel.STARTING_GOLD, player.gold);

        player.gold = 321;
        player.inventory.Add(1058);
        player.dialogAlreadyViewed.Add("MANOR_DIALOG");
        player.settings.cameraFocused = false;
        PlayerModel.Instance.saveAll();
        PlayerModel.Instance.tryToUpdateBackup();
        ReloadPlayerModel();

        Player loaded = PlayerModel.Instance.player;
        Assert.NotSame(player, loaded);
        Assert.Equal(321, loaded.gold);
        Assert.Equal(new List<int> { 1058 }, loaded.inventory);
        Assert.Contains("MANOR_DIALOG", loaded.dialogAlreadyViewed);
        Assert.False(PlayerModel.Instance.settings.cameraFocused);
        Assert.Equal(player.team.warriorList[0].classeId, loaded.team.warriorList[0].classeId);
        Assert.Equal(player.team.warriorList.Count, loaded.team.warriorList.Count);
        Assert.True(System.IO.File.Exists(Player.getSavePath() + ".backup"));
    }

    [Fact]
    public void StringsShowTheTextOrTheMissingKey()
    {
        Assert.Equal("Floor", Strings.Get("FLOOR"));
        Assert.Equal("NO_SUCH_KEY", Strings.Get("NO_SUCH_KEY"));
    }

    [Fact]
    public void GameDataListsAreIndexedById()
    {
        GameModel model = GameModel.Instance;
        Assert.NotEmpty(model.GetQuestList());
        for (int i = 0; i < model.GetQuestList().Count; i++) Assert.Equal(i, model.GetQuestList()[i].number);
        // Unused ids are filled with blank entries (no name) so that each entry sits at its id.
        Assert.All(model.spellList.Where(s => s.name != null), s => Assert.Same(s, model.spellList[s.spellId]));
        Assert.All(model.effectList.Where(e => e.name != null), e => Assert.Same(e, model.effectList[e.effectId]));
        Assert.All(model.skillList.Where(s => s.name != null), s => Assert.Same(s, model.skillList[s.skillId]));
        Assert.Equal(42, model.spellList[42].spellId);
        Assert.Equal(1058, model.getItem(1058).item_id);
        Talent talent = model.talentList[model.talentList.Count - 1];
        Assert.Same(talent, model.getTalentWithId(talent.talentId));
        Assert.Null(model.getItem(-1));
    }

    [Fact]
    public void DialogModalShowsEachLineThenRecordsTheDialogAndRunsItsEndActionOnce()
    {
        TestSetup.Fresh("CampaignScene");
        var modal = PlayerModel.Instance.campaignMain.dialogModal.GetComponent<DialogModal>();
        InfoContainer info = PlayerModel.Instance.campaignMain.questDetailWindow.infoContainer;
        info.showInfo("shown before");
        int ended = 0;
        modal.endDialogAction = () => ended++;
        Dialog dialog = new Dialog { id = "TEST_DIALOG", lines = new List<string> { "FLOOR", "second line" } };

        modal.loadDialog(dialog, info);
        Assert.False(info.gameObject.activeSelf);
        Assert.False(PlayerModel.Instance.hasAlreadyReadDialog(dialog));
        Assert.Equal("Floor", modal.dialogText.text);
        Engine.KeyDown(KeyCode.Return);
        Engine.Frame();
        Assert.Equal("second line", modal.dialogText.text);
        Assert.True(modal.gameObject.activeSelf);
        Engine.Click(GameObject.Find("DialogNext"));

        Assert.False(modal.gameObject.activeSelf);
        Assert.Equal(1, ended);
        ReloadPlayerModel();
        Assert.True(PlayerModel.Instance.hasAlreadyReadDialog(dialog));

        modal.loadDialog(dialog, info);
        modal.next();
        modal.next();
        Assert.Equal(1, ended);
        Assert.Single(PlayerModel.Instance.player.dialogAlreadyViewed, "TEST_DIALOG");
    }

    [Fact]
    public void InfoHidesAfterItsDelayAndConfirmRunsItsActionOnlyOnOk()
    {
        TestSetup.Fresh("ExplorationScene");
        InfoContainer info = PlayerModel.Instance.exploMain.infoContainer;
        info.showInfoDuring("YOU_FOUND_A_KEY", 1f);
        Engine.Wait(0.9f);
        Assert.True(info.gameObject.activeSelf);
        Engine.Wait(0.2f);
        Assert.False(info.gameObject.activeSelf);

        ConfirmDialog confirm = PlayerModel.Instance.exploMain.confirmDialog;
        int confirmed = 0;
        confirm.load("CONFIRM_EXIT", () => confirmed++);
        Assert.Equal(Strings.Get("CONFIRM_EXIT"), confirm.questionText.text);
        Engine.Click(GameObject.Find("Confirm No"));
        Assert.False(confirm.gameObject.activeSelf);
        confirm.load("CONFIRM_EXIT", () => confirmed++);
        Engine.Click(GameObject.Find("Confirm Yes"));
        Assert.False(confirm.gameObject.activeSelf);
        Assert.Equal(1, confirmed);
    }
}
