/*
 * Sound player for effect animations. playSoundFight puts effect/ in front of the name, so "fire"
 * plays effect/fire. stopSound passes through to stop. ExecuteInEditMode also runs it in the
 * editor.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode()]
public class EffectBehaviour : SoundPlayer
{
	public GameObject subeffect;

	// Use this for initialization
	void Start()
	{
		base.Start();
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	// Late update is called after all Update functions have been called
	void LateUpdate()
	{
	}

	public void playSoundFight(string sound) {
		this.play("effect/" + sound);
	}

	public void stopSound() {
		stop();
	}

}
