/*
 * Event a room can add to its fight. Its name is also its Strings key and the name of its banner
 * sprite in sprites/fight/events/.
 */
public enum FightEventType
{
	NONE,
	AMBUSH,
}
