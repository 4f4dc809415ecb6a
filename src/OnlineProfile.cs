/*
 * The player's online profile; also the opponent's profile in an arena match.
 */
public class OnlineProfile
{
    public string playerName = "Player";
}
