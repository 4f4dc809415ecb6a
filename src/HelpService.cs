/*
 * One-time help windows: the ids of the helps already shown are kept in the player's save, so
 * each help shows once.
 */
public class HelpService
{
    public static bool hasReadHelp(string helpId)
    {
        return PlayerModel.Instance.player.helpRead.Contains(helpId);
    }

    public static void setHelpAsRead(string helpId)
    {
        PlayerModel.Instance.player.helpRead.Add(helpId);
        PlayerModel.Instance.player.Save();
    }
}
