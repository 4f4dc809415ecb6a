/*
 * Click target for a dialog. It hides itself and closes the FightDialogBox that showDialog linked
 * to it.
 */
using Facebook.Unity;
using UnityEngine;

public class FightDialogBoxRaycast : MonoBehaviour {

	public FightDialogBox linkedDialogBox;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Click()
    {
		this.gameObject.SetActive(false);
		if (this.linkedDialogBox != null)
		{
			this.linkedDialogBox.close();
		}

	}
}
