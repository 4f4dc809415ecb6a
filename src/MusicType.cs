/*
 * Kinds of music; MusicManager builds a track name from the kind and the dungeon theme.
 */
public enum MusicType
{
    EXPLORATION,
}
