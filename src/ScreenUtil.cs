/*
 * Ratio of the screen size to the 1920x1080 reference size the UI offsets are made for.
 */
using UnityEngine;

public class ScreenUtil
{
	public static float getScreenRateX()
	{
		return Screen.width / 1920f;
	}

	public static float getScreenRateY()
	{
		return Screen.height / 1080f;
	}
}
