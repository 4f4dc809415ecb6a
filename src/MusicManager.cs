/*
 * Names the music tracks: one per kind of music and theme, e.g. music/exploration_2.
 */
public class MusicManager
{
    public static string generateMusic(MusicType type, int theme)
    {
        return "music/" + type.ToString().ToLower() + "_" + theme;
    }

    public static bool doesCurrentMusicIsType(MusicType type, int theme)
    {
        return MusicHelper.Instance.currentPlaying == generateMusic(type, theme);
    }
}
