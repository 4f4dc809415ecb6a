/*
 * Shows a list of page objects one at a time. loadPage hides them all and shows the one at
 * currentPage. previousPage and nextPage move that index, and stepping past the last page
 * deactivates this object instead. LateUpdate shows the previous button only from the second page
 * on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class EndOfTheGame : MonoBehaviour
{
    public List<GameObject> pageList;
    private int currentPage;
    // Use this for initialization
    public void Start ()
    {
        loadPage();
    }

    public GameObject previousButton;
    public void LateUpdate ()
    {
        previousButton.gameObject.SetActive(currentPage >= 1);
    }

    public void loadPage()
    {
        foreach(GameObject page in pageList)
        {
            page.SetActive(false);
        }

        pageList.ElementAt(currentPage).SetActive(true);
    }

    public void previousPage()
    {
        if(currentPage == 0)
        {
            return;
        }
        currentPage--;
        loadPage();
    }

    public void nextPage()
    {
        // With three pages, pressing next on index 2 closes the window and leaves currentPage at
        // 2, so reopening the window shows the last page again.
        if(currentPage == pageList.Count -1)
        {
            close();
            return;
        }
        currentPage++;
        loadPage();
    }

    public void close()
    {
        this.gameObject.SetActive(false);
    }
}
