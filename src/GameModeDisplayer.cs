/*
 * Holds no behaviour; its Start and Update are empty.
 */
using UnityEngine;

public class GameModeDisplayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
