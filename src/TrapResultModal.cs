/*
 * Shows what a trap did to the team. applyTrap takes the trap's damage times its level from every
 * living warrior (life not below 0) and counts the triggered trap for the NO_TRAP_ACTIVATED bonus
 * challenge; a trap disabled by a skill (the cell's skillUsedToAvoidFight) does neither and is
 * shown as disarmed. Its continue button is wired by ExplorationMain once the result has been seen;
 * clean drops that wiring of the trap before.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrapResultModal : MonoBehaviour
{
    public Text resultText;
    public Button validButton;

    public void clean()
    {
        resultText.text = string.Empty;
        validButton.onClick.RemoveAllListeners();
    }

    public void showWithoutAnimation()
    {
        gameObject.SetActive(true);
    }

    public void applyTrap(Trap trap, int trapLevel)
    {
        if (PlayerModel.Instance.exploMain.cellToMove.skillUsedToAvoidFight)
        {
            resultText.text = Strings.Get("TRAP_DISARMED");
            Debug.Log("Trap " + Strings.Get(trap.name) + " disarmed");
            return;
        }
        int damage = trap.getDamage(trapLevel);
        DungeonModel.Instance.numberOfTrapTriggered++;
        foreach (Warrior warrior in PlayerModel.Instance.team.warriorList)
        {
            if (warrior.life > 0)
            {
                warrior.life = Mathf.Max(0, warrior.life - damage);
                resultText.text += warrior.name + " -" + damage + " (" + warrior.life + ")\n";
            }
        }
        Debug.Log("Trap " + Strings.Get(trap.name) + " lvl " + trapLevel + ": " + resultText.text.Trim().Replace("\n", ", "));
    }
}
