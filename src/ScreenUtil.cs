/*
 * Ratio of the screen size to the 1920x1080 reference size the UI offsets are made for. The
 * screen size is read from the Canvas, whose rectangle covers the screen.
 */
using UnityEngine;

public class ScreenUtil
{
	public static float getScreenRateX()
	{
		return getScreenSize().x / 1920f;
	}

	public static float getScreenRateY()
	{
		return getScreenSize().y / 1080f;
	}

	private static Vector2 getScreenSize()
	{
		return GameObject.Find("Canvas").GetComponent<RectTransform>().sizeDelta;
	}
}
