/*
 * The player's options, saved with the player: whether the exploration camera follows the
 * character and whether sound is on.
 */
public class Settings
{
    public bool cameraFocused = true;
    public bool soundEnable = true;
}
