/*
 * The effect preview of a talent tooltip: shows an effect at a level through its
 * EffectInformation.
 */
using System.Linq;
using UnityEngine;

public class EffectView : MonoBehaviour
{
    public EffectInformation effectInformation;

    public void loadEffectInfo(int effectId, int effectLevel)
    {
        this.effectInformation.loadForEffect(GameModel.Instance.effectList.ElementAt(effectId), effectLevel);
    }
}
