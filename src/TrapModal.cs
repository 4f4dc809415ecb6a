/*
 * Modal of a trap met in a room: loadUI shows the trap's name, level and the damage it will deal to
 * each warrior. Its continue button walks into the room (and the trap); a trap-disabling skill
 * hides it with its animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrapModal : MonoBehaviour
{
    public Text trapText;
    public Button validButton;

    public void loadUI(int trapId, int trapLevel)
    {
        Trap trap = Trap.trapList[trapId];
        trapText.text = Strings.Get(trap.name) + " lvl " + trapLevel + ": " + trap.getDamage(trapLevel) + " damage";
        Debug.Log("Trap modal: " + trapText.text);
    }

    public void showWithAnimation()
    {
        gameObject.SetActive(true);
        GetComponent<Animator>().SetTrigger("show");
    }

    public void hideWithAnimation()
    {
        GetComponent<Animator>().SetTrigger("hide");
    }
}
