/*
 * Moves and animates the player's token and shows the direction arrows for the current room.
 * beginMoveTo stores a target and picks a facing. Update calls endMove once the token is within
 * 2.5 units of the target, which tells the exploration controller that the move is over.
 * hideArrows also clears canMove until refreshArrows shows the arrows for the current room's
 * openings.
 */
using UnityEngine;

public class CharToken : GameObjectAnimated {

	public ExplorationArrow topArrow;
	public ExplorationArrow bottomArrow;
	public ExplorationArrow leftArrow;
	public ExplorationArrow rightArrow;
	public static float tokenSize = 70f;

	/// <summary>
	/// Values for the animator's goTo integer. Update sets 0 after an animation ends, and endMove
	/// sets -1.
	/// </summary>
	const int TOP = 1;
	const int RIGHT = 2;
	const int BOTTOM = 3;
	const int LEFT = 4;
	public bool endAnim;
	public SpriteRenderer charToken;
	
	public bool canMove = true;

	void Start () {
		base.Start();
		transform.localScale = new Vector3 (tokenSize, tokenSize, 1);
		transform.localPosition = new Vector3(0, 0, 0) + Vector3.forward;
		// Each arrow carries the key code it passes to movePlayer, so clicking an arrow acts like
		// pressing that key.
		leftArrow.associateKeyCode = KeyCode.LeftArrow;
		topArrow.associateKeyCode = KeyCode.UpArrow;
		rightArrow.associateKeyCode = KeyCode.RightArrow;
		bottomArrow.associateKeyCode = KeyCode.DownArrow;
	}
	
	void Update () {
		base.Update();
		if (needToMove && Vector3.Distance(localPositionToReach, transform.localPosition) < 2.5) {
			endMove();
			return;
		} else if(endAnim) {
			endAnim = false;
			GetComponent<Animator>().SetInteger("goTo", 0);
		}
		// The face sprite is reloaded every frame, so team changes show without any refresh call.
		charToken.sprite = Resources.Load<Sprite>( TeamService.getFaceForToken());
	}
	
	public void beginMoveTo(Vector3 localPositionToReach) {
		this.localPositionToReach = localPositionToReach;
		calculateTrajectory();
		endAnim = false;
		Animator anim = GetComponent<Animator>();
		// Horizontal offsets are checked first. For example, a target 100 right and 50 up gives
		// RIGHT. If every offset is within 10, goTo stays as it was, but the move trigger still
		// fires.
		if(localPositionToReach.x - transform.localPosition.x > 10f) {
			anim.SetInteger("goTo", RIGHT);
		} else if(localPositionToReach.x - transform.localPosition.x < -10f) {
			anim.SetInteger("goTo", LEFT);
		} else if(localPositionToReach.y - transform.localPosition.y > 10f) {
			anim.SetInteger("goTo", TOP);
		} else if(localPositionToReach.y - transform.localPosition.y < -10f) {
			anim.SetInteger("goTo", BOTTOM);
		}
		anim.SetTrigger("move");
		needToMove = true;
	}
	
	public void endMove() {
		needToMove = false;
		PlayerModel.Instance.exploMain.endOfMovement();
		GetComponent<Animator>().SetInteger("goTo", -1);
	}

	public void hideArrows() {
		canMove = false;
		topArrow.gameObject.SetActive(false);
		rightArrow.gameObject.SetActive(false);
		bottomArrow.gameObject.SetActive(false);
		leftArrow.gameObject.SetActive(false);
	}
	
	public void refreshArrows() {
		// Hiding every arrow first clears arrows left over from the previous room.
		hideArrows();
		canMove = true;
		
		Room r = PlayerModel.Instance.exploMain.getCurrentCell().room;
		
		if(r.canGoTop()) {
			topArrow.gameObject.SetActive(true);
		}
		if(r.canGoRight()) {
			rightArrow.gameObject.SetActive(true);
		}
		if(r.canGoBottom()) {
			bottomArrow.gameObject.SetActive(true);
		}
		if(r.canGoLeft()) {
			leftArrow.gameObject.SetActive(true);
		}
	}

}
