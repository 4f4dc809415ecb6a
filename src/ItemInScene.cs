/*
 * Where an item object is shown in the shop: in the list of items to buy or in the player's items
 * to sell.
 */
public enum ItemInScene {
	SHOP_BUY,
	SHOP_SELL
}
