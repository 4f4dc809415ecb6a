/*
 * Holds the tree built by RoomPath.findNextPath and walks it back from the goal to give the room
 * sequence. It also checks whether two neighbouring rooms open onto each other.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MovementPath {

	public RoomPath initialRoomPath { get; set; }
	public List<RoomPath> roomPathList { get; set; }
	public Room roomToFocus;

	public MovementPath() {
		roomPathList = new List<RoomPath>();
	}

	/// <summary>
	/// Starting at MultipleMoveUtil.endPath, it repeatedly finds the parent node until it reaches
	/// initialRoomPath, then reverses the list. For example, tree A→B→C with goal C collects C, B,
	/// A and returns A, B, C. The loop is capped at 500 steps.
	/// </summary>
	public List<Room> getRoomPathToFollow(Room roomToFocus) {
		this.roomToFocus = roomToFocus;
		List<Room> returnList = new List<Room>();

		roomPathList.Remove(MultipleMoveUtil.endPath);

		returnList.Add(MultipleMoveUtil.endPath.room) ;
		bool found = false;

		int i = 0 ;
		RoomPath child = MultipleMoveUtil.endPath;
		while(! found && i < 500) {
			i++;
			RoomPath parent = getParentWhichHasRoomPath(child);
			if(parent != initialRoomPath) {
				returnList.Add (parent.room);
			}

			if(parent.Equals(initialRoomPath)) {
				found = true ;
				returnList.Add (parent.room);

			} else {
				child = parent;
			}
		}
		returnList.Reverse();
		return returnList;
	}

	public RoomPath getParentWhichHasRoomPath (RoomPath roomPathToFound) {
		foreach(RoomPath roomPath in roomPathList) {
			if(roomPath.linkedRoomPath.Contains(roomPathToFound)) {
				foreach(RoomPath linkedRoom in roomPath.linkedRoomPath) {
					if(linkedRoom.Equals(roomPathToFound)) {
						// Removes the parent once found, so later lookups scan fewer nodes.
						roomPathList.Remove(roomPath);
						return roomPath;
					}
				}
			}
		}
		Debug.LogError("impossible to found parent for room : " + roomPathToFound.room.ToString());
		return null;
	}

	// room1 -> room2
	public static bool hasAPathBetweenRooms(Room room1, Room room2) {
		if(room1.posX > room2.posX) {
			return room1.canGoLeft() && room2.canGoRight();
		} else if(room1.posX < room2.posX) {
			return room1.canGoRight() && room2.canGoLeft();
		} else if(room1.posY < room2.posY) {
			return room1.canGoTop() && room2.canGoBottom();
		} else if(room1.posY > room2.posY) {
			return room1.canGoBottom() && room2.canGoTop();
		}
		Debug.LogError ("ERROR : it's the same room ?");
		return false;
	}

}
