/*
 * Base of the objects that glide to a target on the map. calculateTrajectory takes the speed that
 * brings the object from its local position to localPositionToReach in MOVE_DURATION seconds, and
 * Update moves it by that speed each frame while needToMove is set, stopping on the target. The
 * subclass decides when the move is over and clears needToMove.
 */
using UnityEngine;

public class GameObjectAnimated : SoundPlayer {

	const float MOVE_DURATION = 0.4f;
	public Vector3 localPositionToReach;
	public bool needToMove;
	private Vector3 velocity;

	public void calculateTrajectory() {
		velocity = (localPositionToReach - transform.localPosition) / MOVE_DURATION;
	}

	public virtual void Update() {
		if(!needToMove) {
			return;
		}
		// The last step lands exactly on the target instead of passing it.
		Vector3 step = velocity * Time.deltaTime;
		if(step.magnitude >= Vector3.Distance(localPositionToReach, transform.localPosition)) {
			transform.localPosition = localPositionToReach;
		} else {
			transform.localPosition += step;
		}
	}
}
