/*
 * One room (card) of a dungeon, read from the quest file: its grid position (y grows upward), the
 * sides it opens on, and what it holds (entrance, treasure, monster group, trap, key, locked door,
 * magic door, portal, toggle switch, sign, vase, secondary event, dialogs). A content is absent when
 * its field is null/0/false. The room type names the open sides (for example "TRB") and, with the
 * dungeon theme, the room image. Rooms are compared by reference (object Equals/GetHashCode).
 */
using System;
using System.Collections.Generic;

public class Room {
	public int posX;
	public int posY;
	public bool openTop;
	public bool openRight;
	public bool openBottom;
	public bool openLeft;
	public string roomType;
	public string roomImage;
	public string customSoundOnCase;

	public bool isEntrance;
	public bool hasTreasure;
	public bool hasKey;
	/// <summary>
	/// Keys spent to open the locked door of the room; 0 when the room has no door.
	/// </summary>
	public int numberOfKeyRequired;
	/// <summary>
	/// Answer of the magic door; null or empty when the room has no magic door.
	/// </summary>
	public string password;
	/// <summary>
	/// The two rooms sharing a portal id (above 0) are linked to each other.
	/// </summary>
	public int portalId;
	public Group group;
	public FightEventType fightEvent;
	/// <summary>
	/// Position of the trap in Trap.trapList; the room has a trap when trapLevel is above 0.
	/// </summary>
	public int trapId;
	public int trapLevel;
	public ToggleSwitch toggleSwitch;
	public SignPanel signPanel;
	public VaseType vase;
	public SecondaryEvent secondaryEvent;
	public Dialog dialog;
	public Dialog alternativeDialog;
	/// <summary>
	/// Id of the dialog the player must have viewed for the alternative dialog to replace the
	/// initial one.
	/// </summary>
	public string alternativeDialogCondition;

	public bool canGoTop() {
		return openTop;
	}
	public bool canGoRight() {
		return openRight;
	}
	public bool canGoBottom() {
		return openBottom;
	}
	public bool canGoLeft() {
		return openLeft;
	}

	/// <summary>
	/// True for a neighbouring room (one step on the grid) when both rooms open toward each other.
	/// </summary>
	public bool hasAnAccessToRoom(Room room) {
		return getDistanceTo(room.posX, room.posY) == 1 && MovementPath.hasAPathBetweenRooms(this, room);
	}

	/// <summary>
	/// Grid steps between the room and (x, y), moving only up, right, down or left.
	/// </summary>
	public int getDistanceTo(int x, int y) {
		return Math.Abs(x - posX) + Math.Abs(y - posY);
	}

	/// <summary>
	/// A blocker stops a walk through the room until it is cleaned: a monster group, a trap, a
	/// locked door or a magic door.
	/// </summary>
	public bool hasNothingBlockerInTheCase() {
		return !hasAGroup() && !hasATrap() && !hasADoor() && !hasAMagicDoor();
	}

	public string coordsAsString() {
		return "(" + posX + ", " + posY + ")";
	}

	public void recalculateRoomType() {
		roomType = (openTop ? "T" : "") + (openRight ? "R" : "") + (openBottom ? "B" : "") + (openLeft ? "L" : "");
	}

	public void generateImage(Dungeon dungeon) {
		roomImage = "sprites/mapping/rooms/theme_" + dungeon.theme + "/room_" + roomType;
	}

	public Group getMonsterGroup() {
		return group;
	}
	public bool hasAGroup() {
		return group != null;
	}
	public bool hasAnEventOnFight() {
		return fightEvent != FightEventType.NONE;
	}
	public FightEventType getFightEvent() {
		return fightEvent;
	}
	public bool hasATrap() {
		return trapLevel > 0;
	}
	public Trap getTrap() {
		return Trap.trapList[trapId];
	}
	public bool hasADoor() {
		return numberOfKeyRequired > 0;
	}
	public bool hasAMagicDoor() {
		return !string.IsNullOrEmpty(password);
	}
	public bool hasAKey() {
		return hasKey;
	}
	public bool hasAPortal() {
		return portalId > 0;
	}
	public int getPortalId() {
		return portalId;
	}
	public bool hasAToggleSwitch() {
		return toggleSwitch != null;
	}
	public bool hasASignPanel() {
		return signPanel != null;
	}
	public bool hasSecondaryEvent() {
		return secondaryEvent != null;
	}

	public bool hasADialog() {
		return dialog != null;
	}
	public bool isInitialDialogVisible() {
		return hasADialog();
	}
	/// <summary>
	/// The alternative dialog shows once the player has viewed the condition dialog, until the
	/// alternative dialog itself has been viewed.
	/// </summary>
	public bool hasAnAlternativeDialogRespectCondition() {
		List<string> viewed = PlayerModel.Instance.player.dialogAlreadyViewed;
		return alternativeDialog != null && viewed.Contains(alternativeDialogCondition) && !hasReadAlternativeDialog();
	}
	public bool hasReadAlternativeDialog() {
		return alternativeDialog != null && PlayerModel.Instance.hasAlreadyReadDialog(alternativeDialog);
	}
}
