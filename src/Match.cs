/*
 * An arena match: the opponent met in the dungeon.
 */
public class Match {
	public OnlineProfile player;
}
