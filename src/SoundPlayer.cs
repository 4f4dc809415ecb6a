/*
 * Base of the objects that play sounds: play plays a sound once, playWithLoop loops it until stop.
 * There is no audio device: it remembers what is playing.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour {
	public string currentPlaying = string.Empty;

	public void Start() {
	}

	public void play(string soundName) {
		currentPlaying = soundName;
		Debug.Log("Sound: " + soundName);
	}

	public void playWithLoop(string soundName) {
		currentPlaying = soundName;
		Debug.Log("Loop sound: " + soundName);
	}

	public void stop() {
		currentPlaying = string.Empty;
	}
}
