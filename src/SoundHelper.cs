/*
 * Plays the interface and exploration sound effects. There is no audio device: it logs the sound.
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

    public void play(string soundName)
    {
        Debug.Log("Sound: " + soundName);
    }
}
