/*
 * The equipment slot an item goes to. Weapons are held in the left hand; potions and resources
 * have no slot.
 */
public enum ItemPlace
{
    NONE,
    LEFT_HAND,
    RIGHT_HAND,
    HEAD,
    BODY
}
