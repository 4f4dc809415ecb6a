// The shop: its controller with the three grids the bumpers cycle (inventory, buy panel, gambling
// panel), the buy slots, the three gold and three blueprint gambling buttons ("Gamble <category>",
// "Blueprint Gamble <category>"), the result modal (OK), the sell confirmation (Yes, No), the info
// box, the witch's text, the menus' bottom bar with the blueprint count, and the prefab of a shop
// item (prefabs/ItemObject: its image, name text and detail panel).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

/// <summary>
/// Builds the shop scene in code: each object is created under one canvas, its scripts are added
/// and their fields filled in, and the buttons' clicks are wired to those scripts' handlers. The
/// three grids end up in selectableGridList in a fixed order: inventory, then the buy panel, then
/// gambling. The shop item prefab is built last with no parent, so it sits outside the canvas, and
/// is handed to the engine under its resource path. Detail makes the hidden text panels that both
/// the inventory and the prefab use.
/// </summary>
public static class ShopScene
{
    public static void Build()
    {
        Transform canvas = Make("Canvas", null).transform;
        canvas.gameObject.AddComponent<Canvas>();

        var menus = Add<Menus>("Menus", canvas);
        menus.bottomBar = menus.gameObject.AddComponent<BottomBar>();
        menus.bottomBar.blueprintText = Add<Text>("Blueprints", menus.transform);

        var shop = Make("ShopMain", canvas).AddComponent<ShopMain>();
        shop.gameObject.AddComponent<AudioSource>();
        shop.currentSelectedCursor = 1;
        shop.witchText = Add<I18NText>("WitchText", canvas);
        shop.witchText.gameObject.AddComponent<Text>();
        shop.witchText.key = "SHOP_WELCOME";
        shop.buttonText = Add<Text>("ButtonText", canvas);

        shop.inventoryPanel = Make("InventoryPanel", canvas);
        var inventoryGrid = shop.inventoryPanel.AddComponent<GridWithSelectableElements>();
        shop.inventoryContainer = Add<InventoryContainer>("Inventory", canvas);
        shop.inventoryContainer.gridWithSelectableElements = inventoryGrid;
        shop.inventoryContainer.mobileGlobalItemDetail = Detail("MobileItemDetail", canvas);

        shop.shopContainer = Make("ShopContainer", canvas);
        shop.itemToSellContainer = Make("ItemsToSell", shop.shopContainer.transform);
        shop.emptyText = Add<I18NText>("EmptyText", shop.shopContainer.transform).gameObject;
        shop.emptyText.AddComponent<Text>();
        shop.emptyText.GetComponent<I18NText>().key = "SHOP_EMPTY";
        // Made inactive, so the slots under it start hidden even though each slot is active
        // itself.
        Transform slots = Make("BuySlots", canvas, false).transform;
        shop.itemsInShop = new List<ItemObject>();
        // Eight slots, named "Slot 0" to "Slot 7".
        for (int i = 0; i < 8; i++)
            shop.itemsInShop.Add(Add<ItemObject>("Slot " + i, slots));

        shop.gamblingContainer = Make("GamblingContainer", canvas);
        shop.gamblingButtonList = new List<GamblingButton>();
        shop.gamblingButtonBlueprintList = new List<GamblingButtonBlueprint>();
        // Each pass adds one gold button and then one blueprint button, so the container's
        // children alternate: "Gamble 0", "Blueprint Gamble 0", "Gamble 1", and so on.
        for (int i = 0; i < 3; i++)
        {
            var gamble = Add<GamblingButton>("Gamble " + i, shop.gamblingContainer.transform);
            gamble.gameObject.AddComponent<Button>().onClick.AddListener(gamble.bet);
            gamble.priceText = Add<Text>("Gamble " + i + " Price", gamble.transform);
            shop.gamblingButtonList.Add(gamble);
            var blueprint = Add<GamblingButtonBlueprint>("Blueprint Gamble " + i, shop.gamblingContainer.transform);
            blueprint.gameObject.AddComponent<Button>().onClick.AddListener(blueprint.betBlueprint);
            blueprint.priceText = Add<Text>("Blueprint Gamble " + i + " Price", blueprint.transform);
            shop.gamblingButtonBlueprintList.Add(blueprint);
        }
        // Index 0 is the inventory grid, the same component the inventory container holds; index 1
        // is on ItemsToSell, not on BuySlots.
        shop.selectableGridList = new List<GridWithSelectableElements> {
            inventoryGrid,
            shop.itemToSellContainer.AddComponent<GridWithSelectableElements>(),
            shop.gamblingContainer.AddComponent<GridWithSelectableElements>()
        };

        shop.infoContainer = Info(canvas).gameObject;

        // Tagged like the info box and hidden until shown; its title, image and name are kept as
        // GameObjects, hence the .gameObject calls.
        var modal = shop.gamblingResultModal = Popup("GamblingResultModal", canvas, "infoContainer").AddComponent<GamblingResultModal>();
        modal.title = Add<Text>("ResultTitle", modal.transform).gameObject;
        modal.itemImage = Add<Image>("ResultImage", modal.transform).gameObject;
        modal.itemName = Add<Text>("ResultName", modal.transform).gameObject;
        modal.itemName.AddComponent<TextWithColorTheme>();
        Add<Button>("OK", modal.transform).onClick.AddListener(modal.dismissModal);

        var confirmation = shop.sellConfirmation = Popup("SellConfirmation", canvas, "infoContainer");
        var sell = confirmation.AddComponent<SellConfirmation>();
        Add<I18NText>("SellConfirmationText", confirmation.transform).gameObject.AddComponent<Text>();
        // The popup is inactive, so the search must include inactive objects or it would not find
        // the text.
        confirmation.GetComponentInChildren<I18NText>(true).key = "SELL_CONFIRMATION";
        Add<Button>("Yes", confirmation.transform).onClick.AddListener(sell.ok);
        Add<Button>("No", confirmation.transform).onClick.AddListener(sell.cancel);

        // No parent: the prefab stays active and outside the canvas.
        var itemObject = Make("ItemObject", null).AddComponent<ItemObject>();
        itemObject.gameObject.AddComponent<Image>();
        itemObject.nameText = Add<Text>("Name", itemObject.transform);
        itemObject.itemDetail = Detail("ItemDetail", itemObject.transform);
        Engine.RegisterPrefab("prefabs/ItemObject", itemObject.gameObject);
    }

    /// <summary>
    /// The text sits on the detail's own object; the detail is switched off only after both
    /// components are added.
    /// </summary>
    static ItemDetail Detail(string name, Transform parent)
    {
        var detail = Add<ItemDetail>(name, parent);
        detail.detailText = detail.gameObject.AddComponent<Text>();
        detail.gameObject.SetActive(false);
        return detail;
    }
}
