/*
 * The player's state for the whole game: the saved player (read from the persistent data folder at
 * first access, else a new player with a starting team), the dungeon run in progress, and the
 * controllers of the scene being shown, registered by their scenes.
 */
using System.IO;
using UnityEngine;

public class PlayerModel
{
    public const int STARTING_GOLD = 100;

    private static PlayerModel instance;
    public static PlayerModel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerModel();
            }
            return instance;
        }
    }

    public Player player;
    public DungeonInProgress dungeonInProgress = new DungeonInProgress();
    public bool dungeonLoaded;
    public string currentScene;
    public ExplorationMain exploMain;
    public ShopMain shopMain;
    public CampaignMain campaignMain;
    public ManorMain manorMain;
    public EquipmentMain equipmentMain;
    public Menus menusInstance;

    PlayerModel()
    {
        if (File.Exists(Player.getSavePath()))
        {
            player = LitJson.JsonMapper.ToObject<Player>(File.ReadAllText(Player.getSavePath()));
            Debug.Log("Player loaded from " + Player.getSavePath());
        }
        else
        {
            player = new Player();
            player.gold = STARTING_GOLD;
            for (int classeId = 0; classeId < GameModel.Instance.classList.Count; classeId++)
            {
                player.team.warriorList.Add(new Warrior(classeId));
            }
            Debug.Log("New player with " + player.team.warriorList.Count + " warriors");
        }
    }

    public Team team
    {
        get { return player.team; }
    }

    public Settings settings
    {
        get { return player.settings; }
    }

    public bool hasAlreadyReadDialog(Dialog dialog)
    {
        return player.dialogAlreadyViewed.Contains(dialog.getDialogId());
    }

    public void saveAll()
    {
        player.Save();
        dungeonInProgress.Save();
    }

    // Keeps a copy of the last save, to restore by hand if the save file gets damaged.
    public void tryToUpdateBackup()
    {
        File.Copy(Player.getSavePath(), Player.getSavePath() + ".backup", true);
        Debug.Log("Backup updated");
    }
}
