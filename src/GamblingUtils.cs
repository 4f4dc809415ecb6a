/*
 * Pricing and reward rolls for shop gambling. A price is a base amount per category times a theme
 * multiplier. bet picks a GamblingType by walking cumulative rates from GamblingLD or
 * GamblingLDBlueprint against a dice roll, and records a platform stat. It then maps the type to
 * an item id by filtering the GameModel catalog and picking one match uniformly at random.
 * Weapons, armor, heroic items and resources are limited to levels from a theme minimum up to the player's item
 * level for the current quest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class GamblingUtils
{
    /// <summary>
    /// Id of the item whose inventory count is spent as blueprint currency.
    /// </summary>
    public const int BLUE_PRINT_ID = 1058;

    /// <summary>
    /// Base gold prices are 40, 60, 120, 160 and 220 for categories 0 to 4; an unknown category
    /// logs an error and costs 0. The result is truncated to an int. For example, category 1 in
    /// theme 2 costs 60 × 1.5 = 90.
    /// </summary>
    public static int getPriceForCategoryAndTheme(int priceCategory, int currentTheme)
    {

        int price = 0;

        switch (priceCategory)
        {
            case 0:
                price = 40;
                break;
            case 1:
                price = 60;
                break;
            case 2:
                price = 120;
                break;
            case 3:
                price = 160;
                break;
            case 4:
                price = 220;
                break;
            default:
                Debug.LogError("price cat not found");
                break;
        }

        return (int)(price * getPriceMultiplicator(currentTheme));
    }

    /// <summary>
    /// Categories 0 to 2 cost 3, 5 or 10 blueprints. Truncation matters here: category 1 in theme 2
    /// gives 5 × 1.5 = 7.5, which becomes 7.
    /// </summary>
    public static int getPriceBlueprintForCategoryAndTheme(int priceCategory, int currentTheme)
    {

        int price = 0;

        switch (priceCategory)
        {
            case 0:
                price = 3;
                break;
            case 1:
                price = 5;
                break;
            case 2:
                price = 10;
                break;
            default:
                Debug.LogError("blueprint price cat not found");
                break;
        }

        return (int)(price * getPriceMultiplicator(currentTheme));
    }


    /// <summary>
    /// Themes 1 to 4 scale prices by 1, 1.5, 2 and 3. Any other theme logs a message and uses 1.
    /// </summary>
    public static float getPriceMultiplicator(int currentTheme)
    {
        switch (currentTheme)
        {
            case 1:
                return 1f;
            case 2:
                return 1.5f;
            case 3:
                return 2;
            case 4:
                return 3;

            default:
                Debug.Log("theme " + currentTheme + " not managed in gambling !!");
                return 1f;
        }
    }

    public static int bet(int priceCategory, int theme, bool blueprint)
    {

        List<GamblingRate> gamblingRates;

        if (!blueprint){ 
            gamblingRates = GamblingLD.getGamblingRateFor(priceCategory, theme);
        }
        else{
            gamblingRates = GamblingLDBlueprint.getGamblingRateFor(priceCategory, theme);
        }

        // The dice ranges over 0 to 100 inclusive, because the integer Range excludes its maximum.
        // Rates become running thresholds in list order. For example, rates 50, 30 and 20 give
        // thresholds 50, 80 and 100: a dice of 50 picks the first type, 51 the second and 100 the
        // third.
        int diceValue = UnityEngine.Random.Range(0, 101);

        int totalGamblingRate = 0;
        // If the rates add up to less than the dice value, no entry matches and this default
        // stays.
        GamblingType resultingGamblingType = GamblingType.POTION_LEVEL_1;

        foreach (GamblingRate gamblingRate in gamblingRates)
        {
            totalGamblingRate += gamblingRate.rate;
            if (diceValue <= totalGamblingRate)
            {
                Debug.Log("Type of gambling selected : " + gamblingRate.type + " with a chance of " + gamblingRate.rate + "% dice value = " + diceValue);
                resultingGamblingType = gamblingRate.type;
                break;
            }
        }

        // Adds one to the platform's GAMBLING stat for every bet. Both callbacks only log, and the
        // item is chosen no matter what they report.
        PlatformIntegrationManager.Instance.platformService.IncreaseGameState(
            "GAMBLING", 1,
            new SetGameStatCallback(
                (value) =>
                {
                    Debug.Log("gambling stat : " + value);
                },
                (msg) =>
                {
                    Debug.Log("Error : " + msg);
                }));
        int itemId = getItemForGamblingType(resultingGamblingType, theme);

        return itemId;
    }

    /// <summary>
    /// Potions and enchanted items use fixed level ranges. Weapons, armor, heroic items and
    /// resources span from the theme minimum to the player's item level; for example, theme 2 with
    /// item level 6 allows lvl_req 3 to 6. An unknown type returns item id 0.
    /// </summary>
    public static int getItemForGamblingType(GamblingType type, int theme)
    {
        int minLevel = getLevelMinForTheme(theme);

        switch (type)
        {
            case GamblingType.POTION_LEVEL_1:
                return selectPotion(1, 3);
            case GamblingType.POTION_LEVEL_2:
                return selectPotion(3, 5);
            case GamblingType.POTION_LEVEL_3:
                return selectPotion(6, 10);
            case GamblingType.BEER:
                return selectBeer();
            case GamblingType.WEAPON:
                return selectWeapon(minLevel, PlayerModel.Instance.player.getItemLevel(PlayerModel.Instance.player.currentQuestNumber));
            case GamblingType.ARMOR:
                return selectArmor(minLevel, PlayerModel.Instance.player.getItemLevel(PlayerModel.Instance.player.currentQuestNumber));
            case GamblingType.HEROIC_ITEM:
                return selectHeroic(minLevel, PlayerModel.Instance.player.getItemLevel(PlayerModel.Instance.player.currentQuestNumber));
            case GamblingType.SUPER_POTION:
                return selectSuperPotion(1, 3);
            case GamblingType.RESOURCE:
                return selectResource(minLevel, PlayerModel.Instance.player.getItemLevel(PlayerModel.Instance.player.currentQuestNumber));
            case GamblingType.ENCHANTED:
                return selectEnchantedItem(7, 9);


            default:
                return 0;
        }
    }

    /// <summary>
    /// Themes 1 to 4 give minimum levels 1, 3, 5 and 7; any other theme gives 1.
    /// </summary>
    public static int getLevelMinForTheme(int theme){
        switch (theme)
        {
            case 1:
                return 1;
            case 2:
                return 3;
            case 3:
                return 5;
            case 4:
                return 7;
            default:
                return 1;
        }
    }

    /// <summary>
    /// Takes type 1 items with lvl_req inside the range, both ends included, and excludes super
    /// potions and items with applyDrunk. Like every selector here, ElementAt throws when nothing
    /// matches, because Range(0, 0) returns 0.
    /// </summary>
    public static int selectPotion(int minLevel, int maxLevel)
    {
        Debug.Log("get a potion with level " + minLevel + " and " + maxLevel);
        List<Item> potions = GameModel.Instance.getAllItems().Where(obj => obj.lvl_req <= maxLevel && obj.lvl_req >= minLevel && obj.type == 1
                    && (obj.isSuperPotion==false) && (obj.applyDrunk == false)).ToList();

        return potions.ElementAt(UnityEngine.Random.Range(0, potions.Count)).item_id;
    }
    
    /// <summary>
    /// Takes any type 1 item with applyDrunk that is not a super potion, at any level.
    /// </summary>
    public static int selectBeer()
    {
        List<Item> beers = GameModel.Instance.getAllItems().Where(obj => obj.type == 1
                    && (obj.isSuperPotion == false) && obj.applyDrunk).ToList();

        return beers.ElementAt(UnityEngine.Random.Range(0, beers.Count)).item_id;
    }

    /// <summary>
    /// The filter does not use the level arguments, so every type 1 super potion qualifies.
    /// </summary>
    public static int selectSuperPotion(int minLevel, int maxLevel)
    {
        List<Item> superPotions = GameModel.Instance.getAllItems().Where(obj => obj.type == 1
                    && obj.isSuperPotion).ToList();

        return superPotions.ElementAt(UnityEngine.Random.Range(0, superPotions.Count)).item_id;
    }

    /// <summary>
    /// Takes non-heroic, shop-available type 2 items in the LEFT_HAND slot within the level range.
    /// selectArmor below uses the same filter but takes every other slot.
    /// </summary>
    public static int selectWeapon(int minLevel, int maxLevel)
    {


        List<Item> weapons = GameModel.Instance.getAllItems().Where(obj => obj.lvl_req <= maxLevel && obj.lvl_req >= minLevel && obj.type == 2 && obj.place == ItemPlace.LEFT_HAND && !obj.isHeroic && obj.isAvailableInShop()).ToList();
        return weapons.ElementAt(UnityEngine.Random.Range(0, weapons.Count)).item_id;
    }
    public static int selectArmor(int minLevel, int maxLevel)
    {
        List<Item> armors = GameModel.Instance.getAllItems().Where(obj => obj.lvl_req <= maxLevel && obj.lvl_req >= minLevel && obj.type == 2 && obj.place != ItemPlace.LEFT_HAND && !obj.isHeroic && obj.isAvailableInShop()).ToList();
        return armors.ElementAt(UnityEngine.Random.Range(0, armors.Count)).item_id;
    }
    /// <summary>
    /// Takes heroic type 2 items within the level range, with no shop-availability check.
    /// </summary>
    public static int selectHeroic(int minLevel, int maxLevel)
    {
        List<Item> heroicItems = GameModel.Instance.getAllItems().Where(obj => obj.lvl_req <= maxLevel && obj.lvl_req >= minLevel && obj.type == 2 && obj.isHeroic).ToList();
        return heroicItems.ElementAt(UnityEngine.Random.Range(0, heroicItems.Count)).item_id;
    }

    /// <summary>
    /// Takes shop-available type 3 items within the level range, skipping items flagged
    /// ignoreLevel.
    /// </summary>
    public static int selectResource(int minLevel, int maxLevel)
    {

        List<Item> resources = GameModel.Instance.getAllItems().Where(obj => obj.lvl_req <= maxLevel && obj.lvl_req >= minLevel && obj.type == 3 && !obj.ignoreLevel && obj.isAvailableInShop()).ToList();
        return resources.ElementAt(UnityEngine.Random.Range(0, resources.Count)).item_id;
    }

    /// <summary>
    /// Takes enchanted type 2 items within the level range, with no shop or heroic check.
    /// </summary>
    public static int selectEnchantedItem(int minLevel, int maxLevel)
    {
        List<Item> enchantedItems = GameModel.Instance.getAllItems().Where(obj => obj.lvl_req <= maxLevel && obj.lvl_req >= minLevel && obj.type == 2
            && obj.isEnchanted).ToList();

        return enchantedItems.ElementAt(UnityEngine.Random.Range(0, enchantedItems.Count)).item_id;
    }


    /// <summary>
    /// Takes non-heroic, shop-available type 2 items in any slot within the level range.
    /// </summary>
    public static int selectNonHeroicItem(int minLevel, int maxLevel)
    {
        List<Item> nonHeroic = GameModel.Instance.getAllItems().Where(obj => obj.lvl_req <= maxLevel && obj.lvl_req >= minLevel && obj.type == 2
            && obj.isHeroic == false && obj.isAvailableInShop()).ToList();

        return nonHeroic.ElementAt(UnityEngine.Random.Range(0, nonHeroic.Count)).item_id;
    }


    /// <summary>
    /// Takes non-heroic type 2 items flagged isPirate, at any level and with no shop check.
    /// </summary>
    public static int selectPirateItem()
    {
        List<Item> pirateItems = GameModel.Instance.getAllItems().Where(obj => obj.isPirate
            && obj.type == 2
            && obj.isHeroic == false ).ToList();

        return pirateItems.ElementAt(UnityEngine.Random.Range(0, pirateItems.Count)).item_id;
    }
}
