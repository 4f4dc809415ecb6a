/*
 * The key of a fight event is its enum name, so the banner (FightEventImage) and the map cell
 * (Cell) load the same sprite and the key plus _DESC gives its description.
 */
public class FightEventTypeUtils
{
	public static string getFightEventTypeKey(FightEventType type)
	{
		return type.ToString();
	}
}
