/*
 * Colors of the text theme, set on TextWithColorTheme.
 */
public enum TextThemeColor {
	BLUE_TEXT,
	CRIT,
	DARK_YELLOW_TEXT,
	GREEN,
	GREY,
	RED,
}
