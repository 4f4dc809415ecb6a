/*
 * Base of the shop's gambling buttons. Subclasses keep their Button's interactable state up to date
 * in their own LateUpdate and call this one first.
 */
using UnityEngine;

public class CustomButton : MonoBehaviour
{
    public void LateUpdate()
    {
    }
}
