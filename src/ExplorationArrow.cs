/*
 * Direction arrow: it tints on hover, and on release asks the exploration controller to move using
 * its key code.
 */
using UnityEngine;

public class ExplorationArrow : MonoBehaviour {
	public KeyCode associateKeyCode;
	
	public void OnMouseOver()	
	{
		GetComponent<SpriteRenderer>().color = new Color(0.8f, 0.8f, 0.8f, 0.8f);
	}
	
	public void OnMouseExit() {
		GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
	}

	public void OnMouseUp() {
		OnMouseExit();
		PlayerModel.Instance.exploMain.movePlayer(associateKeyCode);
	}
	
}
