/*
 * Plays the music, looped until stop. There is no audio device: it remembers the music playing.
 */
using UnityEngine;

public class MusicHelper
{
    private static MusicHelper instance;
    public static MusicHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MusicHelper();
            }
            return instance;
        }
    }

    public string currentPlaying = string.Empty;

    public void playWithLoop(string musicName)
    {
        currentPlaying = musicName;
        Debug.Log("Music: " + musicName);
    }

    public void stop()
    {
        currentPlaying = string.Empty;
    }
}
