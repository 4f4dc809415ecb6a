/*
 * Applies a toggle switch to a dungeon: every side the switch names is opened if it was a wall and
 * walled if it was open, and the neighbour on that side gets the same state on its facing side, so
 * the two rooms stay consistent. The map shows the change at its next refresh.
 */
using UnityEngine;

public class ToggleSwitchManager
{
    public static void ActivateToggleSwitch(ToggleSwitch toggleSwitch, Dungeon dungeon)
    {
        foreach (Room opening in toggleSwitch.openingList)
        {
            Room room = getRoomAtPos(dungeon, opening.posX, opening.posY);
            Debug.Log("toggle switch flips openings of room " + room.coordsAsString());
            if (opening.openTop)
            {
                room.openTop = !room.openTop;
                Room neighbour = getRoomAtPos(dungeon, room.posX, room.posY + 1);
                if (neighbour != null) neighbour.openBottom = room.openTop;
            }
            if (opening.openRight)
            {
                room.openRight = !room.openRight;
                Room neighbour = getRoomAtPos(dungeon, room.posX + 1, room.posY);
                if (neighbour != null) neighbour.openLeft = room.openRight;
            }
            if (opening.openBottom)
            {
                room.openBottom = !room.openBottom;
                Room neighbour = getRoomAtPos(dungeon, room.posX, room.posY - 1);
                if (neighbour != null) neighbour.openTop = room.openBottom;
            }
            if (opening.openLeft)
            {
                room.openLeft = !room.openLeft;
                Room neighbour = getRoomAtPos(dungeon, room.posX - 1, room.posY);
                if (neighbour != null) neighbour.openRight = room.openLeft;
            }
        }
    }

    private static Room getRoomAtPos(Dungeon dungeon, int posX, int posY)
    {
        return dungeon.roomList.Find(room => room.posX == posX && room.posY == posY);
    }
}
