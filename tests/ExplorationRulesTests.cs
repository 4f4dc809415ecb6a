/*
 * The rules the exploration screen rests on, over quest 0's dungeon as GameModel reads it (5x4
 * rooms, y upward): route finding, openings and bonus challenges.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Exercises the pure rules under the exploration screen: path search, wall openings and bonus
/// challenges, with no scene loaded.
/// </summary>
public class ExplorationRulesTests
{
    /// <summary>
    /// Resets all state and begins quest 0's dungeon, so DungeonModel.Instance afterwards holds a
    /// new run.
    /// </summary>
    static DungeonModel Begin()
    {
        TestSetup.Fresh();
        DungeonService.BeginDungeon(GameModel.Instance.GetQuestList()[0]);
        return DungeonModel.Instance;
    }

    /// <summary>
    /// Finds a room by grid position; List.Find returns null when no room sits there.
    /// </summary>
    static Room At(int x, int y)
    {
        return DungeonModel.Instance.dungeon.roomList.Find(r => r.posX == x && r.posY == y);
    }

    /// <summary>
    /// Gives the room's position in roomList, which is what the visited and cleaned index lists
    /// hold, not coordinates.
    /// </summary>
    static int Index(int x, int y)
    {
        return DungeonModel.Instance.dungeon.roomList.IndexOf(At(x, y));
    }

    /// <summary>
    /// Renders a path as space-separated coordinates, or "none" for a null path, so a failed search
    /// can be compared as a string.
    /// </summary>
    static string Coords(List<Room> path)
    {
        return path == null ? "none" : string.Join(" ", path.Select(r => r.coordsAsString()));
    }

    /// <summary>
    /// The overload taking visited and cleaned indices is the auto-move search: it keeps to visited
    /// rooms and stops at uncleaned ones.
    /// </summary>
    static string AutoMove(Room start, Room end, List<int> visited, List<int> cleaned)
    {
        return Coords(MultipleMoveUtil.getShortestPath(start, end, DungeonModel.Instance.dungeon, visited, cleaned));
    }

    [Fact]
    public void BeginDungeon_StartsAtTheEntranceOfAFreshCopy()
    {
        // Adds a key and sets the timer first, so the second BeginDungeon call shows that both are
        // reset.
        DungeonModel model = Begin();
        DungeonService.addAKey();
        model.timer = 60;
        DungeonService.BeginDungeon(GameModel.Instance.GetQuestList()[0]);

        Assert.Same(model.dungeon.getEntranceRoom(), model.getCurrentRoom());
        Assert.Equal(new List<int> { model.currentRoomIndex }, model.visitedRoomIndex);
        Assert.Equal(0, DungeonService.getNumberOfKey());
        Assert.Equal(0, model.timer);
        // The run works on a copy of the quest's rooms, so edits made during exploration, such as
        // opening a wall, do not reach the quest's own dungeon.
        Assert.NotSame(GameModel.Instance.GetQuestList()[0].dungeon.roomList[0], model.dungeon.roomList[0]);
    }

    [Fact]
    public void ShortestPath_FollowsOpeningsOrFindsNone()
    {
        Begin();
        // Paths leave out the start room and end with the goal, so going from (0, 0) to (1, 2)
        // gives the three rooms after the start.
        Assert.Equal("(1, 0) (1, 1) (1, 2)", Coords(MultipleMoveUtil.getShortestPath(At(0, 0), At(1, 2), DungeonModel.Instance.dungeon)));
        Assert.Equal("(1, 0) (1, 1) (1, 2) (1, 3) (2, 3)", Coords(MultipleMoveUtil.getShortestPath(At(0, 0), At(2, 3), DungeonModel.Instance.dungeon)));
        // (4, 2) is walled on every side until the toggle switch opens it.
        Assert.Null(MultipleMoveUtil.getShortestPath(At(0, 0), At(4, 2), DungeonModel.Instance.dungeon));
        // A loop of 8 rooms visited (0, 0) to (3, 0), then back along the top to (0, 1).
        List<Room> loop = (from i in Enumerable.Range(0, 8) let x = i < 4 ? i : 7 - i
            select new Room { posX = x, posY = i / 4, openLeft = x > 0, openRight = x < 3, openTop = i == 0 || i == 3, openBottom = i == 4 || i == 7 }).ToList();
        // Rooms 0 to 3 form the bottom row from x 0 to 3, and rooms 4 to 7 form the top row from x
        // 3 back to 0. Only the (0, 0)-(0, 1) and (3, 0)-(3, 1) pairs open vertically. From
        // loop[3] at (3, 0) to loop[6] at (1, 1), going up then left takes three rooms. The other
        // way round would take five, so the search must return the shorter one.
        Assert.Equal("(3, 1) (2, 1) (1, 1)", Coords(MultipleMoveUtil.getShortestPath(loop[3], loop[6], new Dungeon { roomList = loop }, Enumerable.Range(0, 8).ToList(), new List<int>())));
    }

    [Fact]
    public void AutoMovePath_CrossesOnlyVisitedRoomsWithoutBlockers()
    {
        Begin();
        // Built from room-list indices: the entrance and the three rooms up to (1, 2).
        List<int> visited = new List<int> { Index(0, 0), Index(1, 0), Index(1, 1), Index(1, 2) };
        // The goblins of (1, 1) block the way until their room is cleaned.
        Assert.Equal("none", AutoMove(At(1, 2), At(0, 0), visited, new List<int>()));
        // Once (1, 1) is in the cleaned list, the same search passes through it and takes three
        // steps back to the entrance.
        Assert.Equal("(1, 1) (1, 0) (0, 0)", AutoMove(At(1, 2), At(0, 0), visited, new List<int> { Index(1, 1) }));
        // A blocker may be the goal itself.
        Assert.Equal("(1, 0) (1, 1)", AutoMove(At(0, 0), At(1, 1), visited, new List<int>()));
        // An unvisited goal is never reached.
        Assert.Equal("none", AutoMove(At(0, 0), At(1, 3), visited, new List<int> { Index(1, 1) }));
    }

    [Fact]
    public void Passage_NeedsBothRoomsOpenTowardEachOther()
    {
        Begin();
        // Checked with the neighbours given in either order, horizontally and vertically.
        Assert.True(MovementPath.hasAPathBetweenRooms(At(0, 0), At(1, 0)));
        Assert.True(MovementPath.hasAPathBetweenRooms(At(0, 1), At(0, 0)));
        Assert.False(MovementPath.hasAPathBetweenRooms(At(0, 1), At(1, 1)));
        // Opening only (0, 1)'s right side is not enough, because (1, 1) is still closed toward
        // it.
        At(0, 1).openRight = true;
        Assert.False(MovementPath.hasAPathBetweenRooms(At(0, 1), At(1, 1)));
        // hasAnAccessToRoom is true for the open vertical pair. It is false for the diagonal (0,
        // 0)-(1, 1) and for the adjacent but closed (2, 1)-(2, 0).
        Assert.True(At(1, 0).hasAnAccessToRoom(At(1, 1)));
        Assert.False(At(0, 0).hasAnAccessToRoom(At(1, 1)));
        Assert.False(At(2, 1).hasAnAccessToRoom(At(2, 0)));
    }

    [Fact]
    public void BonusChallenges_CheckTheRunCounters()
    {
        DungeonModel model = Begin();
        // Every BonusChallenge value needs a "CHALLENGE_<number>" string; the assertion treats a
        // result equal to the key as a missing entry.
        Assert.All(System.Enum.GetValues<BonusChallenge>(), c => Assert.NotEqual("CHALLENGE_" + (int)c, Strings.Get("CHALLENGE_" + (int)c)));
        // With 3 potions and 4 skills used, MAX_POTION_3 passes at exactly 3, while NO_POTION
        // fails and MAX_SKILL_3 fails at 4.
        model.numberOfPotionUsed = 3;
        model.numberOfSkillsUsed = 4;
        Assert.True(BonusChallengeValidator.doesPlayerHasSuccessBonus(BonusChallenge.MAX_POTION_3));
        Assert.False(BonusChallengeValidator.doesPlayerHasSuccessBonus(BonusChallenge.NO_POTION));
        Assert.False(BonusChallengeValidator.doesPlayerHasSuccessBonus(BonusChallenge.MAX_SKILL_3));
        Assert.True(BonusChallengeValidator.doesPlayerHasSuccessBonus(BonusChallenge.NO_TRAP_ACTIVATED));
        model.numberOfTrapTriggered = 1;
        Assert.False(BonusChallengeValidator.doesPlayerHasSuccessBonus(BonusChallenge.NO_TRAP_ACTIVATED));

        Assert.True(BonusChallengeValidator.doesPlayerHasSuccessBonus(BonusChallenge.NO_DEATH));
        // A single warrior at 0 life is enough to fail NO_DEATH.
        model.team.warriorList[0].life = 0;
        Assert.False(BonusChallengeValidator.doesPlayerHasSuccessBonus(BonusChallenge.NO_DEATH));

        // Without a dungeon, even MAX_POTION_3, which passed above with the same counters, is
        // reported as failed.
        model.dungeon = null;
        Assert.False(BonusChallengeValidator.doesPlayerHasSuccessBonus(BonusChallenge.MAX_POTION_3));
    }

    [Fact]
    public void BonusChallenges_CheckTheRooms()
    {
        DungeonModel model = Begin();
        Assert.False(BonusChallengeValidator.doesPlayerHasSuccessBonus(BonusChallenge.ALL_MONSTERS_DEAD));
        Assert.False(BonusChallengeValidator.doesPlayerHasSuccessBonus(BonusChallenge.ALL_ES_INSPECTED));
        Assert.False(BonusChallengeValidator.doesPlayerHasSuccessBonus(BonusChallenge.EXPLORED_100_POURCENT));
        // Cleaning these three rooms and visiting every room is enough to pass all three room
        // challenges, which all failed at the start.
        DungeonService.setRoomAsCleaned(Index(1, 1));
        DungeonService.setRoomAsCleaned(Index(2, 3));
        DungeonService.setRoomAsCleaned(Index(4, 1));
        for (int i = 0; i < model.dungeon.roomList.Count; i++)
        {
            model.addRoomAsVisited(i);
        }
        Assert.True(BonusChallengeValidator.doesPlayerHasSuccessBonus(BonusChallenge.ALL_MONSTERS_DEAD));
        Assert.True(BonusChallengeValidator.doesPlayerHasSuccessBonus(BonusChallenge.ALL_ES_INSPECTED));
        Assert.True(BonusChallengeValidator.doesPlayerHasSuccessBonus(BonusChallenge.EXPLORED_100_POURCENT));
    }
}
