/*
 * Changes the scene shown. The strip fade of LoadSceneWithStripFade is an animation only: the scene
 * loads at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransition {
	public static void LoadScene(string sceneName) {
		Debug.Log("Load scene " + sceneName);
		SceneManager.LoadScene(sceneName);
	}

	public static void LoadSceneWithStripFade(string sceneName) {
		LoadScene(sceneName);
	}
}
