/*
 * Kind of dungeon being explored. QUEST is the default (value 0): a campaign quest started through
 * DungeonService.BeginDungeon; the other kinds show a mode label instead of the bonus challenges.
 */
public enum DungeonType
{
    QUEST,
    INFINITE,
    ARENA,
    FRIEND_MATCH,
    WORKSHOP,
    PIRATE,
    TEST_IT
}
