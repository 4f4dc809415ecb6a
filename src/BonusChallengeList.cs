/*
 * Panel of the exploration screen listing the bonus challenges of the quest being played, one text
 * per challenge (the Strings key "CHALLENGE_" + its value); texts beyond the quest's challenges are
 * hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BonusChallengeList : MonoBehaviour
{
    public List<Text> challengeTextList;

    void Start()
    {
        List<BonusChallenge> bonusChallengeList = GameModel.Instance.GetQuestList()[DungeonService.currentQuestId].bonusChallengeList;
        for (int i = 0; i < challengeTextList.Count; i++)
        {
            challengeTextList[i].gameObject.SetActive(i < bonusChallengeList.Count);
            if (i < bonusChallengeList.Count)
            {
                challengeTextList[i].text = Strings.Get("CHALLENGE_" + (int)bonusChallengeList[i]);
                Debug.Log("Bonus challenge: " + challengeTextList[i].text);
            }
        }
    }
}
