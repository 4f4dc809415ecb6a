/*
 * Status-effect icon. It fills its image, name and hover panel from an Effect in one of three
 * ways: as a levelled effect, as an applied effect with turns left, or as a resistance. Hovering
 * shows the over panel. On desktop and console the panel moves to the Canvas with a screen-scaled
 * offset; on mobile it is only enlarged. Mouse exit hides the panel, and mouse-up and right-click
 * show it.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class EffectInformation : ObjectInOverlay
{
	public Image effectImage;
	public GameObject turnText;
	public GameObject over;
	public Text effectName;
	public Text overText;
	public Text overTextDuration;

	public bool disabledHover = false;


	// Use this for initialization
	void Start()
	{
		base.Start();
	}
	
	// Update is called once per frame
	void Update()
	{
		base.Update();
	}

	public void loadForEffect(Effect effect, int effectLevel)
	{
		// Resets the scale to 1 on each load.
		this.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		Sprite sprite = Resources.Load<Sprite>(effect.getSpriteName());

		this.effectImage.sprite = sprite;
		this.effectName.text = Strings.Get(effect.name);

		this.overText.text = effect.getDescriptionText(effectLevel, false);
		this.overTextDuration.text = effect.getShortDurationText(effectLevel);
		this.overTextDuration.color = ColorsUtil.darkOrangeText;
	}


	public void loadAsResistance(Effect effect)
	{
		this.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		this.effectImage.sprite = Resources.Load<Sprite>(effect.getSpriteName());
		// A resistance shows its name in blue in overText. The name and duration fields are left
		// as they were.
		this.overText.color = ColorsUtil.blueColorForEffect;
		this.overText.text = Strings.Get(effect.name);
	}

	public void loadForEffectApplied(EffectApplied effectApplied)
	{
		this.loadForEffect(effectApplied.effect, effectApplied.level);

		// The turn counter shows only for a positive turnLeft. Zero or less counts as permanent
		// and replaces the short duration text set by loadForEffect.
		if (effectApplied.turnLeft > 0)
		{
			this.turnText.SetActive(true);
			this.turnText.GetComponent<Text>().text = "" + effectApplied.turnLeft;
		}
		else
		{
			this.turnText.SetActive(false);
		}

		if (effectApplied.turnLeft > 0)
		{
			string effectTurnLeftText = Strings.Get("EFFECT_TURN_LEFT");
			// Fills in the %i placeholder; for example, 3 turns left puts "3" in place of %i.
			this.overTextDuration.text = effectTurnLeftText.Replace("%i", "" + effectApplied.turnLeft);
		}
		else
		{
			this.overTextDuration.text = Strings.Get("EFFECT_DURATION_PERMANENT");
		}
	}

	public void hideForNoEffect()
	{
		this.effectImage.enabled = false;
		this.overTextDuration.enabled = false;
	}

	public override void OnMouseOver()
	{
		
		if (this.disabledHover) {
			return;
		}

		if (this.over != null)
		{
			this.over.SetActive(true);
			// With notInOverlay set, the panel shows where it is and is not moved.
			if (this.notInOverlay)
			{
				return;
			}

			if(DevUtils.isMobile()) {
				this.over.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
				return;
			}

			Transform canvas = GameObject.Find("Canvas").transform;
			// The panel is moved under the Canvas and is never returned to its old parent here.
			this.over.transform.SetParent(canvas);
			this.over.transform.localScale = new Vector3(1f, 1f, 1f);
			float addPositionX = 12;
			float addPositionY = 10;
			float rateX = ScreenUtil.getScreenRateX();
			float rateY = ScreenUtil.getScreenRateY();

			// The base offset of 12 by 10 is scaled by the screen rates; for example, rates of 1.5
			// give 18 by 15.
			if (!DevUtils.isConsole())
			{
				addPositionX = addPositionX * rateX;
				addPositionY = addPositionY * rateY;
				Vector3 position = new Vector3(this.transform.position.x + addPositionX, this.transform.position.y + addPositionY, 0f);
				this.over.transform.position = position;
			}
			else
			{
				// On console the offset is first scaled by orthographicSize / 245, so a size of
				// 490 doubles it before the screen rates apply.
				addPositionX = addPositionX * (Camera.main.orthographicSize / 245f);
				addPositionY = addPositionY * (Camera.main.orthographicSize / 245f);

				addPositionX *= rateX;
				addPositionY *= rateY;

				RectTransform overRect = this.over.GetComponent<RectTransform>();

				Vector3 position = new Vector3(this.transform.position.x + addPositionX, this.transform.position.y + addPositionY, 0f);
				overRect.position = position;

				// Sets the local z to 0 after the world placement.
				overRect.localPosition = new Vector3(overRect.localPosition.x, overRect.localPosition.y, 0f);
			}

		}
	}

	public override void OnMouseExit()
	{
		if (this.over != null)
		{
			this.over.SetActive(false);
		}
	}

	public override void OnMouseUp()
	{
		if (this.over != null)
		{
			this.over.SetActive(true);
		}
	}

	public override void OnRightClick()
	{
		this.OnMouseUp();
	}
}
