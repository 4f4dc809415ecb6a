/*
 * The rooms next to a grid position (one step up, right, down or left) found among a list of
 * rooms, as DungeonService.getAdajacentsRoomsForPosInList gives them.
 */
using System.Collections.Generic;
using System.Linq;

public class AdjacenteRooms {

	public List<Room> adjacentRoomList = new List<Room>();

	/// <summary>
	/// The neighbours, nearest to the goal room first by the walk through availableRooms (found
	/// breadth-first from the goal), so the route search's first route is a shortest one. Ties
	/// keep the list order; a neighbour that cannot reach the goal comes last.
	/// </summary>
	public List<Room> getAdjacentRoomListOrByDistanceToRoom(Room endRoom, List<Room> availableRooms) {
		Dictionary<Room, int> steps = new Dictionary<Room, int> { { endRoom, 0 } };
		Queue<Room> queue = new Queue<Room>(steps.Keys);
		while (queue.Count > 0) {
			Room room = queue.Dequeue();
			foreach (Room next in availableRooms.FindAll(other => !steps.ContainsKey(other) && other.hasAnAccessToRoom(room))) {
				steps[next] = steps[room] + 1;
				queue.Enqueue(next);
			}
		}
		return adjacentRoomList.OrderBy(room => steps.ContainsKey(room) ? steps[room] : int.MaxValue).ToList();
	}
}
