/*
 * Plays the interface and exploration sound effects. There is no audio device: it remembers the
 * last sound played.
 */
using UnityEngine;

public class SoundHelper
{
    private static SoundHelper instance;
    public static SoundHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SoundHelper();
            }
            return instance;
        }
    }

    public string currentPlaying = string.Empty;

    public void play(string soundName)
    {
        currentPlaying = soundName;
        Debug.Log("Sound: " + soundName);
    }
}
