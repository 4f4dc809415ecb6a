/*
 * Shared UI colours, built from 0-255 RGB values.
 */
using UnityEngine;

public class ColorsUtil
{
	public static Color blueColorForEffect = colorFromRGB(60, 140, 220);
	public static Color darkOrangeText = colorFromRGB(205, 110, 20);

	public static Color colorFromRGB(int red, int green, int blue)
	{
		return new Color(red / 255f, green / 255f, blue / 255f);
	}
}
