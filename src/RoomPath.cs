/*
 * Node of the route search tree: a room plus the nodes found from it. findNextPath grows the tree
 * depth-first, trying neighbours in the order given by distance to the goal, and every branch
 * stops once MultipleMoveUtil.endPath is set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RoomPath {

	public RoomPath() {
	}
	public RoomPath(Room room) {
		this.room = room;
	}
	public Room room { get; set; }

	public List<RoomPath> linkedRoomPath = new List<RoomPath>();

	/// <summary>
	/// Equality and hash use only the room, so roomPathList.Contains works as a check for rooms
	/// already reached.
	/// </summary>
	public override bool Equals (object obj)
	{
		if (obj == null)
			return false;
		RoomPath objAsPart = (RoomPath) obj;

		return objAsPart.room.Equals(room);
	}
	
	public override int GetHashCode ()
	{
		return room.GetHashCode ();
	}

	public void findNextPath(List<Room> availableRooms, Room endRoom, List<RoomPath> roomPathList) {

		AdjacenteRooms adjacenteRoomsFromRoomFilteredByVisitedRooms = DungeonService.getAdajacentsRoomsForPosInList(room.posX, room.posY, availableRooms);

		List<Room> adjacentRoomList = adjacenteRoomsFromRoomFilteredByVisitedRooms.getAdjacentRoomListOrByDistanceToRoom (endRoom, availableRooms);

		foreach(Room roomAdjacente in adjacentRoomList) {
			// Both rooms must open toward each other for the step to count.
			if(MovementPath.hasAPathBetweenRooms(roomAdjacente, room)) { 
				RoomPath newRoomPath = new RoomPath(roomAdjacente);
				// Skips rooms already in the tree, and after the goal is found it adds no more
				// siblings.
				if(!roomPathList.Contains(newRoomPath) && MultipleMoveUtil.endPath == null) {

					roomPathList.Add (newRoomPath);
					linkedRoomPath.Add (newRoomPath);
					if(roomAdjacente.Equals(endRoom)) {
						MultipleMoveUtil.endPath = newRoomPath;

						return;
					}
					newRoomPath.findNextPath(availableRooms, endRoom, roomPathList);
				}
			}
		}

	}

}
