/*
 * Controls a path segment between two map markers. Animator triggers play the path or show it
 * finished, and in the editor a path marked done shows its pieces.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]
public class PathBetweenFlag : SoundPlayer
{
    public bool done;

    // Use this for initialization
    void Start ()
    {
        base.Start();
		// The first six children are hidden at start, so at least six must exist.
		for(int i = 0; i <= 5; i++) {
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (done && Application.isEditor && !Application.isPlaying)
        {
			for(int i = 0; i <= 5; i++) {
				transform.GetChild(i).gameObject.SetActive(true);
			}
		}
	}

	public void showPathWithAnimation() {
		GetComponent<Animator>().SetTrigger("launchPath");

	}

	public void showPathDone() { 
		GetComponent<Animator>().SetTrigger("pathDone");
	}

	public void playSoundPath(string sound) {
		play("campaign/path");
	}
}
