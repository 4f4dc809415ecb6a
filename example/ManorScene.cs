// The manor: its controller with the five floors ("Floor 1" ... "Floor 5"), each with its image, text,
// lock, doors, treasure-room picture, treasure and enter button ("Enter Floor N" → validateAction).
// Floor() also makes the floor previews of the campaign's quest window (no enter button nor room picture).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

public static class ManorScene
{
    public static void Build()
    {
        Transform canvas = Make("Canvas", null).transform;
        canvas.gameObject.AddComponent<Canvas>();
        var manor = Add<ManorMain>("ManorMain", canvas);
        manor.floorList = new List<ManorFloorLevel>();
        for (int floor = 1; floor <= 5; floor++)
            manor.floorList.Add(Floor("Floor " + floor, canvas, true));
    }

    public static ManorFloorLevel Floor(string name, Transform parent, bool inManor)
    {
        var level = Add<ManorFloorLevel>(name, parent);
        level.floorImage = level.gameObject.AddComponent<Image>();
        level.floorText = Add<Text>(name + " Text", level.transform);
        level.lockContainer = Make(name + " Lock", level.transform);
        level.closedDoor = Add<Image>(name + " Door Closed", level.transform);
        level.openedDoor = Add<Image>(name + " Door Open", level.transform);
        level.treasureImage = Add<Image>(name + " Treasure", level.transform);
        if (inManor)
        {
            level.treasureRoomImage1 = Add<Image>(name + " Treasure Room 1", level.transform);
            level.treasureRoomImage3 = Add<Image>(name + " Treasure Room 3", level.transform);
            level.treasureRoomImage5 = Add<Image>(name + " Treasure Room 5", level.transform);
            level.enterButton = Add<Button>("Enter " + name, level.transform);
            level.enterButton.onClick.AddListener(level.validateAction);
        }
        return level;
    }
}
