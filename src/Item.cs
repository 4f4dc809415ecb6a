/*
 * An item of the game data (jsons/items.json). type is 1 for a potion, 2 for equipment and 3 for a
 * resource. name is a Strings key. The shop sells items flagged inShop for price gold and buys any
 * item back for half its price; canSell false makes the shop ask before buying it back.
 */
public class Item
{
    public int item_id;
    public string name;
    public int type;
    public int lvl_req;
    public ItemPlace place;
    public int price;
    public bool inShop;
    public bool canSell = true;
    public bool isHeroic;
    public bool isEnchanted;
    public bool isPirate;
    public bool isSuperPotion;
    public bool applyDrunk;
    public bool ignoreLevel;

    public string getSpriteName()
    {
        return "sprites/items/item_" + item_id;
    }

    public bool isAvailableInShop()
    {
        return inShop;
    }

    public int getSellPrice()
    {
        return price / 2;
    }
}
