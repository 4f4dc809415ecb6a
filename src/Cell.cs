/*
 * Drives one room card on the exploration map: it turns face-down cards by hover tilt and a
 * two-phase flip, picks the icon shown on the card, and turns clicks into moves. A click goes
 * OnMouseDown, then OnMouseUp, which runs the shouldAuthorizeAnyInteraction checks and then either
 * flips an adjacent unexplored card, moves straight to an adjacent room, or hands a multi-room
 * route to the exploration controller. Update swaps the face through loadImage at the flip's
 * midpoint and calls hasFinishFlip when the turn ends. fillWithToken chooses the icon by a fixed
 * priority, and later checks overwrite earlier ones. The fields unexplored, isFlipping,
 * imageHasChanged and antiClickSpam carry state between these calls and frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InControl;
using UnityEngine;

public class Cell : SoundPlayer {
	//Sprite access
	public SpriteRenderer tokenSprite;
	public SpriteRenderer portalSprite;
	public SpriteRenderer highlightSprite;
	
	//GameObject access
	public Room room;
	public GameObject borderLeft;
	public GameObject borderRight;
	public GameObject effectAnim;
	public GameObject heroicKey;
	public int cellPosX;
	public int cellPosY;
	public int roomIndex { get; set; }
	public SpriteRenderer eventOnFightSprite;

	/// <summary>
	/// When true, fillWithToken still shows icons on cleaned rooms, shows any dialog icon, and
	/// skips secondary-event icons.
	/// </summary>
	public bool isInCreation;
	public bool adjacent;
	public bool unexplored;
	public bool accessible;
	public bool isFlipping;
	/// <summary>
	/// Set by loadImage at the flip midpoint. It must be false when a flip starts, or Update would
	/// end the flip on its first frame, because the rotation y is already 0.
	/// </summary>
	public bool imageHasChanged;
	/// <summary>
	/// When set, hasFinishFlip reveals the card in place instead of moving the player into it.
	/// </summary>
	public bool selectedForSpy;
	public bool skillUsedToAvoidFight;
	public Skill skillUsedToReveal;
	/// <summary>
	/// Set for one second by OnMouseUp and openDoor; letClickAgain clears it through Invoke.
	/// </summary>
	public bool antiClickSpam;
	bool isHovering;
	bool halfHovering;
	/// <summary>
	/// Shared by hover tilt and flip. The flip raises it toward maxSpeed, and nothing in this class
	/// lowers it again.
	/// </summary>
	private float speed = 4f ;
	private float maxSpeed = 20f ;
	private float acceleration = 1.5f ;
	/// <summary>
	/// Recorded on press, so that a release more than 20 pixels away counts as a drag.
	/// </summary>
	public Vector3 initialMousePosition;
	public bool onMouseUpShouldBeBlocked;

	void Start () {
		base.Start();
		borderLeft.transform.localScale = new Vector3 (8, 1, 1);
		borderRight.transform.localScale = new Vector3 (8, 1, 1);
	}

	void Update () {
		if(!unexplored && !isFlipping) {
			transform.Rotate (new Vector3 (0, 0, 0));
			isHovering = false;
		} else if(isHovering && !isFlipping) {
			// After the mouse leaves, the card turns back by speed each frame until the quaternion
			// y component reaches 0.
			if(transform.rotation.y > 0 && halfHovering) {

				transform.Rotate (new Vector3 (0, -speed, 0));
				if(transform.rotation.y <= 0) {
					transform.Rotate (new Vector3 (0, 0, 0));
					isHovering = false;
				}
			} else if (!halfHovering) {
				// While hovered, the card tilts until its quaternion y passes 0.15, about 17
				// degrees, and then stops.
				if(transform.rotation.y > 0.15f) {
					isHovering = false;
				} else {
					transform.Rotate (new Vector3 (0, speed, 0));
				}
			}
		}

		if(isFlipping) {
			// Quaternion.Euler(0, 90, 0).y is about 0.707, so the face swaps when the card is
			// edge-on. Jumping to -90 lets the rest of the turn show the new face as it rotates up
			// to 0.
			if(transform.rotation.y >= Quaternion.Euler(0, 90f, 0).y) {
				loadImage();
				transform.rotation = Quaternion.Euler(0, -90, 0);
			}

			if(imageHasChanged) {
				if(transform.rotation.y >= 0) {
					isFlipping = false;
					transform.rotation = Quaternion.Euler(0, 0, 0);
					hasFinishFlip();
					return;
				}
			}
			// At 60 fps the speed grows by about 1.5 × 0.0167 × 50 ≈ 1.25 per frame, so it goes
			// from 4 to 20 in about 13 frames.
			if(speed < maxSpeed) {
				speed += acceleration * Time.deltaTime * 50f;
			}
			transform.Rotate (new Vector3 (0, speed, 0));
		}
	}

	void LateUpdate() {
	}

	/// <summary>
	/// Checks run in order. A drag, a refused click, a token still moving, a cell that is neither
	/// accessible nor visited, or the one-second lockout each give false.
	/// </summary>
	public bool shouldAuthorizeAnyInteraction() {
		if(Vector3.Distance(initialMousePosition, Input.mousePosition) > 20) {
			Debug.Log("is dragging -> distance : " + Vector3.Distance(initialMousePosition, Input.mousePosition));
			return false;
		}
		if(!PlayerModel.Instance.exploMain.shouldAuthorizeClick()) {
			Debug.Log("click not authorized");
			return false;
		}
		
		if(PlayerModel.Instance.exploMain.isMoving) {
			Debug.Log("already moving, wait he end plz");
			return false;
		}
		if(!accessible && !DungeonModel.Instance.hasVisitedRoomIndex (roomIndex))
		{
			Debug.Log ("not accessible, sorry");
			return false;
		}
		
		if(antiClickSpam) {
			Debug.Log ("anti spam security");
			return false;
		}
		
		return true;
	}

	public void OnMouseOver() {
		// Only face-down, accessible, adjacent cells with a room tilt on hover; mobile is skipped
		// because it has no hover.
		if(room == null || !unexplored || !accessible || !adjacent) {
			return;
		}
		if(!PlayerModel.Instance.exploMain.shouldAuthorizeClick()) {
			return;
		}
		if(DevUtils.isMobile()) {
			return;
		}
		isHovering = true;
		halfHovering = false;
	}
	
	public void OnMouseEnter() {
		if(room != null && !unexplored && highlightSprite != null) {
			highlightSprite.gameObject.SetActive(true);
		}
	}
	public void OnMouseExit() {
		if(highlightSprite != null) {
			highlightSprite.gameObject.SetActive(false);
		}
		if(DevUtils.isMobile()) {
			return;
		}
		isHovering = true;
		halfHovering = true;
	}

	public void OnMouseDown()
	{
		// If clicks are refused at press time, the matching release is swallowed even if clicks
		// are allowed by then.
		if(PlayerModel.Instance.exploMain != null && !PlayerModel.Instance.exploMain.shouldAuthorizeClick()) {
			onMouseUpShouldBeBlocked = true;
			return;
		}
		initialMousePosition = Input.mousePosition;
	}

	public void OnMouseUp() {
		if(onMouseUpShouldBeBlocked) {
			onMouseUpShouldBeBlocked = false;
			return;
		}
		if(!shouldAuthorizeAnyInteraction())
		{
			return;
		}
		antiClickSpam = true;
		Invoke("letClickAgain", 1);

		// A direct step needs the cell to be adjacent and both rooms to open toward each other.
		if(adjacent
			&& MovementPath.hasAPathBetweenRooms(room, DungeonModel.Instance.getCurrentRoom())) {
			if(unexplored && !DungeonModel.Instance.hasVisitedRoomIndex (roomIndex))
			{
				// Arrows stay hidden during the flip; hasFinishFlip or endFlip brings back
				// movement.
				PlayerModel.Instance.exploMain.characterToken.GetComponent<CharToken>().hideArrows();
				imageHasChanged = false;
				isFlipping = true;
				
				// Cleared at once so that the hover branch of Update stops acting during the flip.
				unexplored = false;
				play("exploration/flip_card");
			} else
			{
				PlayerModel.Instance.exploMain.endFlip(this.GetComponent<Cell>());
			}
		} else {
			// The route runs only through visited rooms. It may be null when no route exists, and
			// it is stored as returned.
			List<Room> roomList = MultipleMoveUtil.getShortestPath(DungeonModel.Instance.getCurrentRoom(), room, DungeonModel.Instance.dungeon, DungeonModel.Instance.visitedRoomIndex, DungeonModel.Instance.cleanedRoomIndex);
			PlayerModel.Instance.exploMain.roomToMoveList = roomList;
			PlayerModel.Instance.exploMain.isAutoMoving = true;
		}
	}
	public void letClickAgain() {
		antiClickSpam = false;
	}

	public void hasFinishFlip() {
		// Records DungeonModel's current room index, not this cell's roomIndex, and only if it is
		// not already there.
		if(!DungeonModel.Instance.visitedRoomIndex.Contains(DungeonModel.Instance.currentRoomIndex)) {
			DungeonModel.Instance.visitedRoomIndex.Add(DungeonModel.Instance.currentRoomIndex);
		}
		if(!selectedForSpy) {
			PlayerModel.Instance.exploMain.endFlip(this.GetComponent<Cell>());
		} else {
			// Spy reveal: it tags adjacent cells, plays the revealing skill's animation, then
			// restores arrows and icons without moving the player.
			PlayerModel.Instance.exploMain.explorationMap.tagAdjacenteCell(this);
			if(skillUsedToReveal != null) {
				// Each of these skill ids fires its own animator trigger; any other id plays
				// nothing.
				switch (skillUsedToReveal.skillId)
				{
				case 6 :	effectAnim.GetComponent<Animator>().SetTrigger("tracked"); break;
				case 16 :	effectAnim.GetComponent<Animator>().SetTrigger("trap_detection"); break;
				case 19 :	effectAnim.GetComponent<Animator>().SetTrigger("forest_spirits"); break;
				case 28 :	effectAnim.GetComponent<Animator>().SetTrigger("shadows_spread"); break;
				}
			}
			unexplored = false;
			selectedForSpy = false;
			PlayerModel.Instance.exploMain.characterToken.GetComponent<CharToken>().refreshArrows();
			fillWithToken();
			transform.rotation = Quaternion.Euler(0, 0, 0);
		}
	}

	public void displayAnimationOfEffects () {
		// For each effect it sets effectId and then fires the trigger, so several effects in one
		// frame leave the last id set.
		foreach(Effect e in DungeonModel.Instance.getEffectListForGroup(room.getMonsterGroup())) {
			tokenSprite.GetComponent<Animator>().SetInteger("effectId", e.effectId);
			tokenSprite.GetComponent<Animator>().SetTrigger("effectOnCell");
		}
	}

	/// <summary>
	/// Updates the room's type and image path only; Refresh or loadImage must follow to show the
	/// new sprite.
	/// </summary>
	public void recalculateRoomType() {
		room.recalculateRoomType();
		room.generateImage(DungeonModel.Instance.dungeon);
	}
	public void Refresh() {
		loadImage ();
	}

	public void loadImage () {
		GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(room.roomImage);
		imageHasChanged = true;
		fillWithToken ();
	}

	/// <summary>
	/// Entrance, treasure and sign return early. Cleaned rooms show nothing outside creation. After
	/// that, later checks override earlier ones: monster, trap, key, switch, portal, vase, dialog
	/// (only if nothing else was chosen), then secondary event. For example, a room with both a
	/// monster and a trap shows the trap.
	/// </summary>
	public void fillWithToken() {
		tokenSprite.sprite = null;
		portalSprite.gameObject.SetActive(false);
		if(room.isEntrance) {
			tokenSprite.sprite = Resources.Load<Sprite>("sprites/mapping/icons/Entrance_Icon");
			return;
		}
		if(room.hasTreasure) {
			tokenSprite.sprite = Resources.Load<Sprite>("sprites/mapping/icons/Treasure_Icon");
			return;
		}
		if(room.hasASignPanel()) {
			tokenSprite.sprite = Resources.Load<Sprite>("sprites/mapping/icons/sign_icon");
			return;
		}
		
		if(DungeonService.isRoomCleaned(roomIndex) && !isInCreation) {
			return;
		}

		Sprite spriteToLoad = null;
		// These markers are reset on each call past the early returns, so a refreshed card drops
		// stale ones.
		heroicKey.SetActive(false);
		if(room.hasAGroup()) {
			spriteToLoad = Resources.Load<Sprite>("sprites/mapping/icons/Monster_Icon");
			if(room.getMonsterGroup().hasHeroicKey) {
				heroicKey.SetActive(true);				
			}
		}
		
		eventOnFightSprite.gameObject.SetActive(false);
		if(room.hasAnEventOnFight()) {
			eventOnFightSprite.gameObject.SetActive(true);
			eventOnFightSprite.sprite = Resources.Load<Sprite>( "sprites/fight/events/" + room.getFightEvent());
		}
		
		if(room.hasATrap()) {

			spriteToLoad = Resources.Load<Sprite>(room.getTrap().getSpritePath());
		}			
		
		if(room.hasADoor()) {
			string doorPath = string.Empty;
			// Key counts from 1 to 3 each map to their own door icon.
			switch (room.numberOfKeyRequired)
			{
			case 1 : doorPath = "door_1_key"; break;
			case 2 : doorPath = "door_2_keys"; break;
			case 3 : doorPath = "door_3_keys"; break;
			}
				
			tokenSprite.sprite = Resources.Load<Sprite>("sprites/mapping/icons/" + doorPath);
			// Door icons replace any monster or trap icon chosen above, but the heroic key and
			// fight-event markers set above stay visible.
			return;
		}
		
		if(room.hasAMagicDoor()) {
			tokenSprite.sprite = Resources.Load<Sprite>("sprites/mapping/icons/magic_door");
			return;
		}
		
		if(room.hasAKey()) {
			spriteToLoad = Resources.Load<Sprite>("sprites/mapping/icons/key_icon");
		}
		
		if(room.hasAToggleSwitch()) {
			spriteToLoad = Resources.Load<Sprite>("sprites/mapping/icons/toggle_switch_icon");
		}
		
		if(room.hasAPortal()) {
			spriteToLoad = Resources.Load<Sprite>("sprites/mapping/icons/portal_icon");
			portalSprite.gameObject.SetActive(true);
			portalSprite.color = DungeonModel.Instance.dungeon.getPortalColor(room.getPortalId ()) ;
		}
		
		// A vase replaces key, switch and portal icons, but a portal's tinted portalSprite stays
		// active.
		if(room.vase > 0) {
			switch (room.vase)
			{
				case VaseType.ARMOR_VASE : spriteToLoad = Resources.Load<Sprite>("sprites/mapping/icons/armor_vase_icon"); break;
				case VaseType.MAGICAL_RES_VASE : spriteToLoad = Resources.Load<Sprite>("sprites/mapping/icons/magical_res_vase_icon"); break;
				case VaseType.STRENGTH_VASE : spriteToLoad = Resources.Load<Sprite>("sprites/mapping/icons/strength_vase_icon"); break;
				case VaseType.MAGIC_VASE : spriteToLoad = Resources.Load<Sprite>("sprites/mapping/icons/magic_vase_icon"); break;
			}
		}
		if(spriteToLoad == null) {
			// In creation or TEST_IT mode every dialog gets an icon; in play, only an alternative
			// dialog whose condition holds, or a visible initial dialog not yet read or viewed,
			// gets one.
			if(isInCreation || DungeonModel.Instance.dungeonType == DungeonType.TEST_IT) {
				if(room.hasADialog ()) {
					spriteToLoad = Resources.Load<Sprite>("sprites/mapping/icons/Dialog_Icon");
				}
			}
			if(room.hasAnAlternativeDialogRespectCondition()) {
				spriteToLoad = Resources.Load<Sprite>("sprites/mapping/icons/Dialog_Icon");
			} else if(room.isInitialDialogVisible() && ! room.hasReadAlternativeDialog() 
				&& ! PlayerModel.Instance.player.dialogAlreadyViewed.Contains(room.dialog.getDialogId())) {
				spriteToLoad = Resources.Load<Sprite>("sprites/mapping/icons/Dialog_Icon");
			}
		}
		// A secondary event overrides every icon chosen above.
		if(room.secondaryEvent != null && !isInCreation) {
			spriteToLoad = Resources.Load<Sprite>(room.secondaryEvent.getSecondaryEventImagePath ());
		}

		// When nothing was chosen, the token stays empty from the reset at the start.
		if(spriteToLoad != null) {
			tokenSprite.sprite = spriteToLoad;
		}
	}
	
	public void openDoor() {
		// Blocks clicks for one second while the door's token animation plays.
		this.antiClickSpam = true;
		Invoke("letClickAgain", 1);
		tokenSprite.GetComponent<Animator>().SetTrigger("animTokenDisabled");
	}
	
	
	public void animTokenBeforeMonsterModal() {
		tokenSprite.GetComponent<Animator>().SetTrigger("animToken");
	}
	
	public void animTokenBeforeFight() {
		play("exploration/sword_meet");
		tokenSprite.GetComponent<Animator>().SetTrigger("animTokenForFight");
	}
	
	public void animTokenDisabled() {
		tokenSprite.GetComponent<Animator>().SetTrigger("animTokenDisabled");
		// Refills the icon after one second, once the disable animation has had time to run.
		Invoke("fillWithToken", 1);
	}
	
	/// <summary>
	/// Checks the four neighbours of the room's grid position in the order top, left, bottom,
	/// right. It keeps only existing cells that this room can reach.
	/// </summary>
	public List<Cell> getAdjacentCellList() {
		ExplorationMap explo = PlayerModel.Instance.exploMain.explorationMap;
		int x = room.posX;
		int y = room.posY;
		List<Cell> cellList = new List<Cell>();
		Cell top = explo.getCellAtPos(x, y + 1);
		if(top != null && room.hasAnAccessToRoom(top.room)) {
			cellList.Add (top);
		}
		Cell left = explo.getCellAtPos(x - 1, y);
		if(left != null && room.hasAnAccessToRoom(left.room)) {
			cellList.Add (left);
		}
		Cell bottom = explo.getCellAtPos(x, y - 1);
		if(bottom != null && room.hasAnAccessToRoom(bottom.room)) {
			cellList.Add (bottom);
		}
		Cell right = explo.getCellAtPos(x + 1, y);
		if(right != null && room.hasAnAccessToRoom(right.room)) {
			cellList.Add (right);
		}
		return cellList;
	}
	
	public void launchMusicIfNecessary() {
		// Starts the loop only for a non-empty custom sound that differs from what is already
		// playing, so coming back to the room does not restart it.
		if(room.customSoundOnCase != null && !room.customSoundOnCase.Equals(string.Empty) && ! customSoundOnRoom.currentPlaying.Equals (room.customSoundOnCase)) {
            customSoundOnRoom.playWithLoop(room.customSoundOnCase);
		}
	}

    /// <summary>
    /// Separate player for looping room music, started by launchMusicIfNecessary and stopped by
    /// stopMusicOnCell.
    /// </summary>
    public SoundPlayer customSoundOnRoom;
    public void stopMusicOnCell()
    {
        customSoundOnRoom.stop();
    }
}
