/*
 * Plays a short sub-effect. Once subeffectId is above 0, LateUpdate starts a 1.5 second timer and
 * swaps the placeholder sprite for the numbered one. clean then resets the id, the sprite and the
 * flags and fires the Animator's animation_finished trigger.
 */
using Facebook.Unity;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SubEffectBehaviour : MonoBehaviour
{
	public int subeffectId;
	public bool animationFinish;
	private bool timerIsActivated;

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	// Late update is called after all Update functions have been called
	void LateUpdate()
	{
		// timerIsActivated limits each id to one pending clean.
		if (this.subeffectId > 0 && !this.timerIsActivated)
		{
			this.activateTimerToClean();
		}

		if (this.GetComponent<Image>() == null)
		{
			Debug.LogError(this.gameObject.name + " doesn't have Image component !");
		}

		// The sprite is replaced only while its current name contains subeffect_; for example, id
		// 7 loads subeffect_7. If that resource is missing, the current sprite stays.
		if (this.GetComponent<Image>().sprite != null && this.subeffectId > 0 && this.GetComponent<Image>().sprite.name.Contains("subeffect_"))
		{
			Sprite sprite = Resources.Load<Sprite>("sprites/fight/animations/effects/subeffect/subeffect_" + this.subeffectId);

			if (sprite == null)
			{
				return;
			}
			this.GetComponent<Image>().sprite = sprite;
		}

	}

	public void clean()
	{
		// Resetting the id to 0 keeps LateUpdate from starting a new timer until another id is
		// set.
		this.subeffectId = 0;
		this.GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/empty");
		this.animationFinish = false;
		this.timerIsActivated = false;
		this.GetComponent<Animator>().SetTrigger("animation_finished");

	}

	public void activateTimerToClean()
	{
		this.timerIsActivated = true;
		this.Invoke("clean", 1.5f);
	}
}
