/*
 * Core: the player's save through PlayerModel.
 */
using System.Collections.Generic;
using System.Reflection;
using Xunit;

/// <summary>
/// Checks that a fresh player's save survives a rebuild of the PlayerModel singleton, so every
/// value read back after the reload has to come from what was saved.
/// </summary>
public class CoreTests
{
    /// <summary>
    /// Clears PlayerModel's private static "instance" field by reflection, so the next
    /// PlayerModel.Instance access builds a new model and the assertions after it see only what
    /// saveAll wrote.
    /// </summary>
    static void ReloadPlayerModel()
    {
        typeof(PlayerModel).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }

    [Fact]
    public void NewPlayerIsSavedAndReadBack()
    {
        TestSetup.Fresh();
        Player player = PlayerModel.Instance.player;
        // A fresh team has one warrior per class in GameModel's class list, and the gold starts at
        // STARTING_GOLD.
        Assert.Equal(GameModel.Instance.classList.Count, PlayerModel.Instance.team.warriorList.Count);
        Assert.Equal(PlayerModel.STARTING_GOLD, player.gold);

        player.gold = 321;
        player.inventory.Add(1058);
        player.dialogAlreadyViewed.Add("MANOR_DIALOG");
        player.settings.cameraFocused = false;
        // saveAll runs before tryToUpdateBackup, and the final assertion expects a file at the
        // save path with ".backup" appended.
        PlayerModel.Instance.saveAll();
        PlayerModel.Instance.tryToUpdateBackup();
        ReloadPlayerModel();

        Player loaded = PlayerModel.Instance.player;
        // NotSame proves the reload built a new Player object instead of handing back the cached
        // one.
        Assert.NotSame(player, loaded);
        Assert.Equal(321, loaded.gold);
        Assert.Equal(new List<int> { 1058 }, loaded.inventory);
        Assert.Contains("MANOR_DIALOG", loaded.dialogAlreadyViewed);
        Assert.False(PlayerModel.Instance.settings.cameraFocused);
        Assert.Equal(player.team.warriorList[0].classeId, loaded.team.warriorList[0].classeId);
        Assert.Equal(player.team.warriorList.Count, loaded.team.warriorList.Count);
        Assert.True(System.IO.File.Exists(Player.getSavePath() + ".backup"));
    }
}
