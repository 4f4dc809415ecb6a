/*
 * Sets a star image to its win or lose sprite, either at once through setSuccess or after a delay
 * through animationForSuccess.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarObject : MonoBehaviour
{
    private bool success;

    // Use this for initialization
    void Start ()
    {
 
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}

    public void animationForSuccess(bool success, float timer)
    {
        this.success = success;
        // Invoke passes no arguments, so the result waits in the field until startAnimation runs
        // timer seconds later.
        Invoke("startAnimation", timer);

    }

    void startAnimation()
    {
        setSuccess(success);
    }

   public void setSuccess(bool success)
    {
        if (success)
        {
			GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/campaign/star_win");
        }
        else
        {
			GetComponent<Image>().sprite = Resources.Load<Sprite>("sprites/campaign/star_lose");
        }
    }

    

}
