/*
 * Modal of a monster group met in a room: loadUI shows the group's name and monsters and keeps the
 * group that the fight button (StartFight) will fight. An exploration skill that avoids the fight
 * hides it with its animation, which ends the meeting, so the map takes clicks again once walked in.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterModal : MonoBehaviour
{
    public Group group;
    public Text groupNameText;
    public Text monstersText;
    public Button validButton;

    public void loadUI(Group group)
    {
        this.group = group;
        groupNameText.text = Strings.Get(group.name);
        monstersText.text = string.Empty;
        foreach (Warrior monster in group.monsterList)
        {
            monstersText.text += Strings.Get(monster.name) + " lvl " + monster.level + "\n";
        }
        Debug.Log("Monster modal: " + groupNameText.text + " (" + group.monsterList.Count + " monsters)");
    }

    public void showWithAnimation()
    {
        gameObject.SetActive(true);
        GetComponent<Animator>().SetTrigger("show");
    }

    public void hideWithAnimation()
    {
        GetComponent<Animator>().SetTrigger("hide");
        PlayerModel.Instance.exploMain.meetingTrapOrMonster = false;
    }
}
