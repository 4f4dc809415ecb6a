/*
 * Finds a route between two rooms by a depth-first search over the allowed rooms. The static
 * endPath is the goal marker that RoomPath sets and MovementPath reads, so two searches must not
 * overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MultipleMoveUtil
{
    public static RoomPath endPath { get; set; }

    /// <summary>
    /// Without visit lists, every room in the dungeon may be crossed.
    /// </summary>
    public static List<Room> getShortestPath(Room startRoom, Room endRoom, Dungeon dungeon) {
        return getShortestPath(startRoom, endRoom, dungeon, null, null);
    }

    public static List<Room> getShortestPath(Room startRoom, Room endRoom, Dungeon dungeon, List<int> visitedRoomIndex, List<int> clearedRoomList) {
        List<Room> availableRooms = new List<Room>();

        if (visitedRoomIndex == null)
        {
            availableRooms = dungeon.roomList;
        }
        else
        {
            // Only visited rooms can be crossed, and only if they are cleaned, are the start or
            // end, hold no blocker, or are the entrance. The end room is therefore allowed only if
            // it was visited.
            foreach (int index in visitedRoomIndex)
            {
                Room roomFromIndex = dungeon.roomList.ElementAt(index);
                if (clearedRoomList.Contains(index) ||
                    roomFromIndex.Equals(startRoom) ||
                    roomFromIndex.Equals(endRoom) ||
                    roomFromIndex.hasNothingBlockerInTheCase() ||
                    roomFromIndex.isEntrance)
                {
                    availableRooms.Add(roomFromIndex);
                }


            }
        }
        // Reset before each search, because findNextPath stops expanding once it is set.
        endPath = null;

        MovementPath movementPath = new MovementPath();
        movementPath.initialRoomPath = new RoomPath(startRoom);
        movementPath.roomPathList.Add(movementPath.initialRoomPath);
        movementPath.initialRoomPath.findNextPath(availableRooms, endRoom, movementPath.roomPathList);

        if (endPath == null)
        {
            return null;
        }

        List<Room> roomPathList = movementPath.getRoomPathToFollow(endRoom);
        // Drops the start room. For example, the route A→B→C returns [B, C], the rooms to move
        // into.
        roomPathList.RemoveAt(0);
        return roomPathList;
    }
}
