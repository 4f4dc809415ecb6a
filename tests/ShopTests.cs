/*
 * The shop's jobs through the host's ShopScene (open, buy, sell, gold and blueprint gambling,
 * bumpers), then its rules: gambling prices, the dice thresholds of bet, the item selectors and
 * the refusals. A new player (100 gold, quest 0: theme 1, item level 2; quest 3: theme 2, levels 3-4).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static ShopMain Open(Action<Player> setPlayer = null)
    {
        TestSetup.Fresh();
        setPlayer?.Invoke(PlayerModel.Instance.player);
        SceneManager.LoadScene("ShopScene");
        Engine.Wait(0.1f);
        Assert.Empty(Engine.Exceptions);
        return PlayerModel.Instance.shopMain;
    }

    static void Click(string name) => Act(() => Engine.Click(GameObject.Find(name)));
    static void Key(KeyCode key) => Act(() => Engine.KeyDown(key));

    /// <summary>
    /// Every simulated input runs here: first the action, then one engine frame so the UI reacts,
    /// then a check that the frame raised no exception.
    /// </summary>
    static void Act(Action action)
    {
        action();
        Engine.Frame();
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// Reads the first Text under the named object. The object must exist, since GameObject.Find
    /// returns null for an unknown name.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponentInChildren<Text>().text;
    static List<int> Inventory => PlayerModel.Instance.player.inventory;

    /// <summary>
    /// Quest 3 gives theme 2 and item levels 3-4, which yields stock ids 1, 8, 9 and 10. Item 7
    /// gives the inventory one entry, so the empty text stays hidden.
    /// </summary>
    [Fact]
    public void OpeningFillsStockInventoryAndGamblingPrices()
    {
        // setPlayer runs after the reset and before the scene loads, so the shop reads the altered
        // inventory and quest when it opens.
        ShopMain shop = Open(p => { p.inventory.Add(7); p.currentQuestNumber = 3; });
        Assert.Equal(new[] { 1, 8, 9, 10 }, shop.itemsInShopList.Select(i => i.item_id));
        Assert.Equal(4, shop.itemToSellContainer.transform.childCount);
        Assert.Equal("Axe", Text("AXE"));
        Assert.NotNull(GameObject.Find("Inventory IRON_ORE"));
        Assert.False(shop.emptyText.activeSelf);
        Assert.Equal(new[] { "60", "90", "180" }, shop.gamblingButtonList.Select(b => b.priceText.text));
        Assert.Equal(new[] { "4", "7", "15" }, shop.gamblingButtonBlueprintList.Select(b => b.priceText.text));
    }

    [Fact]
    public void BuyingPaysMovesTheItemOrSaysNotEnoughGold()
    {
        ShopMain shop = Open();
        // Gold drops from 100 to 40, so the sword costs 60. Its id 5 leaves the stock and enters
        // the inventory, which also gets a new entry.
        Click("SWORD");
        Assert.Equal(40, PlayerModel.Instance.player.gold);
        Assert.Equal(new[] { 5 }, Inventory);
        Assert.DoesNotContain(shop.itemsInShopList, i => i.item_id == 5);
        Assert.StartsWith("SHOP_TEXT_BUY_", shop.witchText.key);
        Assert.NotNull(GameObject.Find("Inventory SWORD"));

        // With only 40 gold left the helmet is refused and gold is unchanged. The message box is
        // gone after 3 seconds of engine time.
        Click("HELMET");
        Assert.Equal(40, PlayerModel.Instance.player.gold);
        Assert.Equal("Not enough gold", Text("InfoContainer"));
        Engine.Wait(3f);
        Assert.Null(GameObject.Find("InfoContainer"));
    }

    [Fact]
    public void SellingPaysHalfPriceAndAsksFirstForPreciousItems()
    {
        ShopMain shop = Open(p => p.inventory.AddRange(new[] { 7, 11 }));
        // Iron ore sells at once, with no confirmation, for 8 gold (100 becomes 108).
        Click("Inventory IRON_ORE");
        Assert.Equal(108, PlayerModel.Instance.player.gold);
        Assert.StartsWith("SHOP_TEXT_SELL_", shop.witchText.key);

        // The shield needs confirmation. No keeps it in the inventory, and Yes pays 150, half its
        // price, taking gold from 108 to 258.
        Click("Inventory HERO_SHIELD");
        Assert.True(shop.sellConfirmation.activeSelf);
        Click("No");
        Assert.False(shop.sellConfirmation.activeSelf);
        Assert.Equal(new[] { 11 }, Inventory);
        Click("Inventory HERO_SHIELD");
        Click("Yes");
        Assert.Equal(258, PlayerModel.Instance.player.gold);
        Assert.Empty(Inventory);
        Assert.False(shop.sellConfirmation.activeSelf);
    }

    [Fact]
    public void GoldGambleGivesAnItemAndCountsTheStat()
    {
        ShopMain shop = Open(p => p.currentQuestNumber = 3);
        // E moves the cursor to a gambling panel (see the bumper test). At quest 3, Gamble 1 costs
        // 90, which leaves 10 of the 100 gold.
        Key(KeyCode.E);
        Click("Gamble 1");
        Item item = GameModel.Instance.getItem(Assert.Single(Inventory));
        Assert.Equal(10, PlayerModel.Instance.player.gold);
        Assert.Equal(item, shop.gamblingResultModal.item);
        Assert.Equal(Strings.Get(item.name), Text("ResultName"));
        Assert.Equal(1, PlatformIntegrationManager.Instance.platformService.stats["GAMBLING"]);
    }

    [Fact]
    public void BlueprintGamblePaysInBlueprintsAndReloadsTheBottomBar()
    {
        // Blueprints are inventory entries with id BLUE_PRINT_ID, so four copies make the bottom
        // bar show 4.
        ShopMain shop = Open(p => p.inventory.AddRange(Enumerable.Repeat(GamblingUtils.BLUE_PRINT_ID, 4)));
        Assert.Equal("4", Text("Blueprints"));
        Key(KeyCode.E);
        // At quest 0 (theme 1) the first blueprint gamble costs 3 blueprints, leaving 1. Gold
        // stays at 100, and the prize is one of the listed ids.
        Click("Blueprint Gamble 0");
        Assert.Equal("1", Text("Blueprints"));
        int won = Inventory.Single(id => id != GamblingUtils.BLUE_PRINT_ID);
        Assert.Contains(won, new[] { 5, 6, 11, 13 });
        Assert.Equal(100, PlayerModel.Instance.player.gold);
        Assert.Equal(won, shop.gamblingResultModal.item.item_id);
    }

    [Fact]
    public void BumpersSwitchPanelsAndWrapAround()
    {
        ShopMain shop = Open();
        // The expected cursors 2, 0, 1 and then 0, 2 show that E steps up and Q steps down, each
        // wrapping over 0 to 2. Cursors 0 and 2 show the gambling panel labelled Confirm, and
        // cursor 1 shows the shop labelled Buy / Sell.
        KeyCode[] keys = { KeyCode.E, KeyCode.E, KeyCode.E, KeyCode.Q, KeyCode.Q };
        int[] cursors = { 2, 0, 1, 0, 2 };
        string[] labels = { "Confirm", "Confirm", "Buy / Sell", "Buy / Sell", "Confirm" };
        for (int i = 0; i < keys.Length; i++)
        {
            Key(keys[i]);
            Assert.Equal(cursors[i], shop.currentSelectedCursor);
            Assert.Equal(labels[i], shop.buttonText.text);
            Assert.Equal(labels[i] == "Confirm", shop.gamblingContainer.activeSelf);
            Assert.Equal(labels[i] != "Confirm", shop.shopContainer.activeSelf);
        }
    }

    [Theory]
    [InlineData(0, 1, 40, 3)]
    [InlineData(2, 3, 240, 20)]
    [InlineData(2, 4, 360, 30)]
    [InlineData(4, 2, 330, 0)]
    [InlineData(1, 9, 60, 5)]
    public void PricesPerCategoryAndThemeAreTruncated(int category, int theme, int gold, int blueprints)
    {
        // Each row pins the gold and blueprint price of one category and theme. Category 4 at
        // theme 2 costs 330 gold but no blueprints.
        Assert.Equal(gold, GamblingUtils.getPriceForCategoryAndTheme(category, theme));
        Assert.Equal(blueprints, GamblingUtils.getPriceBlueprintForCategoryAndTheme(category, theme));
    }

    [Fact]
    public void BetPicksTheTypeWhoseCumulativeThresholdHoldsTheDice()
    {
        TestSetup.Fresh();
        // Gold, theme 1, category 0: potion 40, beer 20, resource 30, weapon 5, armor 5; at item
        // level 2 each type has a single item.
        var expected = new Dictionary<int, int> { { 40, 0 }, { 41, 3 }, { 60, 3 }, { 61, 7 }, { 90, 7 }, { 91, 5 }, { 95, 5 }, { 96, 6 }, { 100, 6 } };
        foreach (var pair in expected)
        {
            // Range(0, 101) spans 0 to 100. The search finds the first seed whose first draw
            // equals the key, and re-seeding with it lets bet start from that same random state.
            int seed = Enumerable.Range(0, 100000).First(s => { UnityEngine.Random.InitState(s); return UnityEngine.Random.Range(0, 101) == pair.Key; });
            UnityEngine.Random.InitState(seed);
            Assert.Equal(pair.Value, GamblingUtils.bet(0, 1, false));
        }
    }

    [Fact]
    public void EachSelectorKeepsOnlyItsItems()
    {
        TestSetup.Fresh();
        // Each entry pairs a call with every id it may return for those arguments, in ascending
        // order.
        var selectors = new Dictionary<Func<int>, int[]>
        {
            { () => GamblingUtils.selectPotion(1, 3), new[] { 0 } },
            { () => GamblingUtils.selectPotion(3, 5), new[] { 1 } },
            { () => GamblingUtils.selectBeer(), new[] { 3 } },
            { () => GamblingUtils.selectSuperPotion(1, 3), new[] { 4 } },
            { () => GamblingUtils.selectWeapon(1, 3), new[] { 5, 8 } },
            { () => GamblingUtils.selectArmor(1, 3), new[] { 6, 9 } },
            { () => GamblingUtils.selectHeroic(1, 3), new[] { 11, 12 } },
            { () => GamblingUtils.selectResource(1, 3), new[] { 7, 10 } },
            { () => GamblingUtils.selectEnchantedItem(7, 9), new[] { 13 } },
            { () => GamblingUtils.selectNonHeroicItem(1, 3), new[] { 5, 6, 8, 9 } },
            { () => GamblingUtils.selectPirateItem(), new[] { 14 } },
            { () => GamblingUtils.getItemForGamblingType(GamblingType.HEROIC_ITEM, 1), new[] { 11 } },
        };
        foreach (var selector in selectors)
            Assert.Equal(selector.Value, Enumerable.Range(0, 40).Select(i => selector.Key()).Distinct().OrderBy(id => id));
    }

    [Fact]
    public void RefusesWithoutGoldBlueprintsOrTheItemToSell()
    {
        // 30 gold is below the 40 of the first gold gamble at quest 0. The player has no
        // blueprints and does not own item 5.
        ShopMain shop = Open(p => p.gold = 30);
        // The handlers are called directly rather than through the buttons, so each refusal is
        // checked on its own. The single frame afterwards lets the buttons update their
        // interactable state.
        shop.gamblingButtonList[0].bet();
        shop.gamblingButtonBlueprintList[0].betBlueprint();
        shop.sellSelectedItem(GameModel.Instance.getItem(5));
        Engine.Frame();
        Assert.False(shop.gamblingButtonList[0].GetComponent<Button>().interactable);
        Assert.False(shop.gamblingButtonBlueprintList[0].GetComponent<Button>().interactable);
        Assert.Equal(30, PlayerModel.Instance.player.gold);
        Assert.Empty(Inventory);
        Assert.False(shop.gamblingResultModal.gameObject.activeSelf);
    }
}
