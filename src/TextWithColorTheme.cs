/*
 * Colors the Text it sits on with a color of the text theme; setting themeColor recolors it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextWithColorTheme : MonoBehaviour {
	TextThemeColor color;

	public TextThemeColor themeColor {
		get { return color; }
		set {
			color = value;
			GetComponent<Text>().color = getColor(value);
		}
	}

	static Color getColor(TextThemeColor themeColor) {
		switch (themeColor) {
			case TextThemeColor.BLUE_TEXT:
				return new Color(0.35f, 0.6f, 1f);
			case TextThemeColor.CRIT:
				return new Color(1f, 0.55f, 0f);
			case TextThemeColor.DARK_YELLOW_TEXT:
				return new Color(0.8f, 0.65f, 0.15f);
			case TextThemeColor.GREEN:
				return new Color(0.2f, 0.8f, 0.2f);
			case TextThemeColor.RED:
				return new Color(0.9f, 0.15f, 0.15f);
			default:
				return new Color(0.5f, 0.5f, 0.5f);
		}
	}
}
