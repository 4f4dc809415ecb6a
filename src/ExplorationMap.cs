/*
 * The dungeon map of the exploration screen: loadMap creates one Cell per room of the dungeon,
 * named "Cell X Y" and laid out on a grid of CELL_SIZE units, up being y+1. refreshMap redraws the
 * cards (faces of visited rooms, backs of the others), tags which cards can be reached and shows the
 * token's arrows. The camera follows the character when the player's settings ask for it; it glides
 * to a room in Update. The map has no drag scroll, so it never locks the screen's actions.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExplorationMap : MonoBehaviour
{
    public const float DEFAULT_SMOOTH = 0.15f;
    public const float CELL_SIZE = 100f;

    public GameObject cellPrefab;
    public List<Cell> cellList = new List<Cell>();

    private bool isScrolling;
    private Vector3 cameraTarget;
    private float cameraSmooth;

    /// <summary>
    /// The cell index in cellList is the room index in the dungeon's roomList. The token is put on
    /// the current room, a sibling of the cells.
    /// </summary>
    public void loadMap()
    {
        List<Room> roomList = DungeonModel.Instance.dungeon.roomList;
        for (int i = 0; i < roomList.Count; i++)
        {
            Room room = roomList[i];
            Cell cell = Instantiate(cellPrefab, transform).GetComponent<Cell>();
            cell.name = "Cell " + room.posX + " " + room.posY;
            cell.transform.localPosition = new Vector3(room.posX * CELL_SIZE, room.posY * CELL_SIZE, 0);
            cell.room = room;
            cell.roomIndex = i;
            cellList.Add(cell);
        }
        PlayerModel.Instance.exploMain.characterToken.transform.localPosition = getCurrentCell().transform.localPosition;
        Debug.Log("Map loaded: " + cellList.Count + " rooms, token on room " + getCurrentCell().room.coordsAsString());
    }

    /// <summary>
    /// A card in the middle of its flip is left alone: its Update shows the face at the flip's
    /// midpoint. Cards next to a visited room, through an opening, are accessible; those next to the
    /// current room are also adjacent.
    /// </summary>
    public void refreshMap()
    {
        foreach (Cell cell in cellList)
        {
            cell.accessible = false;
            cell.adjacent = false;
            if (cell.isFlipping)
            {
                continue;
            }
            cell.recalculateRoomType();
            cell.unexplored = !DungeonModel.Instance.hasVisitedRoomIndex(cell.roomIndex);
            if (cell.unexplored)
            {
                cell.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("sprites/mapping/unexplored_room");
                cell.tokenSprite.sprite = null;
            }
            else
            {
                cell.Refresh();
            }
        }
        foreach (Cell cell in cellList)
        {
            if (DungeonModel.Instance.hasVisitedRoomIndex(cell.roomIndex))
            {
                tagAdjacenteCell(cell);
            }
        }
        foreach (Cell cell in getCurrentCell().getAdjacentCellList())
        {
            cell.adjacent = true;
        }
        if (!PlayerModel.Instance.exploMain.isMoving)
        {
            PlayerModel.Instance.exploMain.characterToken.GetComponent<CharToken>().refreshArrows();
        }
        Debug.Log("Map: current room " + getCurrentCell().room.coordsAsString() + ", " + DungeonModel.Instance.visitedRoomIndex.Count + " rooms visited, timer " + DungeonModel.Instance.timer);
    }

    public void tagAdjacenteCell(Cell cell)
    {
        foreach (Cell adjacentCell in cell.getAdjacentCellList())
        {
            adjacentCell.accessible = true;
        }
    }

    public Cell getCellAtPos(int x, int y)
    {
        return cellList.Find(cell => cell.room.posX == x && cell.room.posY == y);
    }

    public Cell getCurrentCell()
    {
        return cellList.Find(cell => cell.roomIndex == DungeonModel.Instance.currentRoomIndex);
    }

    public bool isLockingActions()
    {
        return false;
    }

    public void centerCameraOnCharacter()
    {
        centerCameraOnRoom(getCurrentCell().room, 1f);
    }

    /// <summary>
    /// The camera moves by the smooth fraction of the remaining way each frame; 1 jumps at once.
    /// </summary>
    public void centerCameraOnRoom(Room room, float smooth)
    {
        Vector3 roomPosition = getCellAtPos(room.posX, room.posY).transform.position;
        cameraTarget = new Vector3(roomPosition.x, roomPosition.y, Camera.main.transform.position.z);
        cameraSmooth = smooth;
        isScrolling = true;
    }

    public void stopScroll()
    {
        isScrolling = false;
    }

    public void enableOrDisableCamera()
    {
        PlayerModel.Instance.settings.cameraFocused = !PlayerModel.Instance.settings.cameraFocused;
        Debug.Log("Camera follow " + (PlayerModel.Instance.settings.cameraFocused ? "on" : "off"));
        if (PlayerModel.Instance.settings.cameraFocused)
        {
            centerCameraOnCharacter();
        }
    }

    void Update()
    {
        if (!isScrolling)
        {
            return;
        }
        Transform cameraTransform = Camera.main.transform;
        cameraTransform.position = Vector3.Lerp(cameraTransform.position, cameraTarget, cameraSmooth);
        if (Vector3.Distance(cameraTransform.position, cameraTarget) < 1f)
        {
            cameraTransform.position = cameraTarget;
            isScrolling = false;
        }
    }
}
