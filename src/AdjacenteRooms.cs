/*
 * The rooms next to a grid position (one step up, right, down or left) found among a list of
 * rooms, as DungeonService.getAdajacentsRoomsForPosInList gives them.
 */
using System.Collections.Generic;
using System.Linq;

public class AdjacenteRooms {

	public List<Room> adjacentRoomList = new List<Room>();

	/// <summary>
	/// The neighbours, nearest to the goal room first (grid distance), so the route search tries
	/// the most promising way first. Ties keep the list order.
	/// </summary>
	public List<Room> getAdjacentRoomListOrByDistanceToRoom(Room endRoom, List<Room> availableRooms) {
		return adjacentRoomList.OrderBy(room => room.getDistanceTo(endRoom.posX, endRoom.posY)).ToList();
	}
}
