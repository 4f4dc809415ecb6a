/*
 * Runs the shop screen. Start registers this instance on the PlayerModel singleton, loads the
 * stock from ShopService and builds the buy list, the sell inventory and both rows of gambling
 * buttons, then lays out the popups for mobile or desktop. The bumpers cycle through
 * selectableGridList. Cursor 1 shows the buy panel and cursor 2 the gambling panel. Buying removes
 * the item from the stock list and rebuilds the buy panel. Gambling buttons reach back through
 * PlayerModel.Instance.shopMain to fill and open gamblingResultModal, so Start must have run
 * before any bet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;
using InControl;

public class ShopMain : SceneWithBack {

	public GameObject details;

	public GameObject inventoryPanel;
	public InventoryContainer inventoryContainer;

    public GameObject itemToSellContainer;

    public GameObject shopContainer;
    public GameObject gamblingContainer;

	public GameObject infoContainer;

	/// <summary>
	/// Fixed item slots in the buy panel. refreshItemsToSell fills only as many of them as there
	/// are stocked items, and unselectAllItemToBuy clears the selection on all of them.
	/// </summary>
	public List<ItemObject> itemsInShop;
	/// <summary>
	/// Current stock. buySelectedItem removes bought entries from it, so its count drives how many
	/// slots are filled and whether the empty-stock text shows.
	/// </summary>
	public List<Item> itemsInShopList;

	public List<GamblingButton> gamblingButtonList;
	public List<GamblingButtonBlueprint> gamblingButtonBlueprintList;

	public GamblingResultModal gamblingResultModal;
	public GameObject sellConfirmation;

	/// <summary>
	/// Grids cycled by the bumpers, indexed by currentSelectedCursor, which wraps at both ends.
	/// Indices 1 and 2 are used directly by showItems and showGambling, so the list needs at least
	/// three entries.
	/// </summary>
	public List<GridWithSelectableElements> selectableGridList;
	public int currentSelectedCursor;


	/// <summary>
	/// Gold amount that Update moves one unit per frame toward the player's real gold.
	/// </summary>
	private float goldDisplay;
	public static GameObject draggedItem;
	public Item itemSelected;

	public I18NText witchText;

	public Text buttonText;

	public GameObject emptyText;


    public void Start() {
        
		// Registering here lets GamblingButton and GamblingButtonBlueprint reach this scene's
		// result modal through PlayerModel.Instance.shopMain.
		PlayerModel.Instance.currentScene = "ShopScene";
		PlayerModel.Instance.shopMain = this;


		// The stock must be loaded before refreshItemsToSell, which reads this list.
		itemsInShopList = ShopService.GetItemInShop ();

        //items
		refreshItemsToSell ();
        
		// Starting at the real gold means Update has nothing to step through when the scene opens.
		goldDisplay = PlayerModel.Instance.player.gold;

		refreshInventory ();

		refreshGamblingButtons ();


		GetComponent<AudioSource>().enabled = PlayerModel.Instance.settings.soundEnable;

		showItems ();

		if (DevUtils.isMobile()) {
			adaptShopForMobile ();
		} else {
			setShopDefaultPosition ();
		}

		buttonText.text = Strings.Get ("BUY_SELL");


		// Marks only the grid at the current cursor as active. With cursor 1 this calls showItems
		// a second time.
		refreshActiveGrid ();
	}
	/// <summary>
	/// Steps the shown gold by one per frame. For example, after spending 40 of 100 gold it takes
	/// 40 frames to go from 100 to 60. The cast truncates, so the comparison uses whole units.
	/// </summary>
	void Update(){
		if( (int)goldDisplay != PlayerModel.Instance.player.gold ){
			if ( PlayerModel.Instance.player.gold > (int)goldDisplay ){
				goldDisplay = goldDisplay + 1;
			}else{
				goldDisplay =	goldDisplay - 1;
			}

		}
	}

	void LateUpdate () {
		
		base.LateUpdate ();

		// While a focused popup is open the bumpers are ignored, so the grids cannot switch behind
		// a modal.
		if (RaycastDetector.isAnyPopupWithFocusOpened ()) {
			return;
		}
		if (PlayerBindings.Instance.bindings.leftBumper.WasPressed) {
            previousGrid();
        }
        if (PlayerBindings.Instance.bindings.rightBumper.WasPressed) {
            nextGrid();
        }
	}

    /// <summary>
    /// Centres the info box and both modals, and enlarges the modals by 1.3. setShopDefaultPosition
    /// undoes this with scale 1 and a 25-unit offset.
    /// </summary>
    public void adaptShopForMobile()
    {
        infoContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

		gamblingResultModal.GetComponent<RectTransform>().transform.localScale = new Vector2(1.3f,1.3f);

		gamblingResultModal.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,0);

		sellConfirmation.GetComponent<RectTransform>().transform.localScale = new Vector2(1.3f,1.3f);
		
		sellConfirmation.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    public void setShopDefaultPosition()
    {
        infoContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 25);

		gamblingResultModal.GetComponent<RectTransform>().transform.localScale = new Vector2(1f,1f);
		
		gamblingResultModal.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,25f);

		sellConfirmation.GetComponent<RectTransform>().transform.localScale = new Vector2(1f,1f);
		
		sellConfirmation.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 25);
    }

     /// <summary>
     /// Wraps around: with three grids, cursor 2 moves to 0. The inventory is rebuilt after every
     /// switch.
     /// </summary>
     public void nextGrid()
    {
        currentSelectedCursor++;
        if (currentSelectedCursor >= selectableGridList.Count)
        {
            currentSelectedCursor = 0;
        }
        refreshActiveGrid();
		refreshInventory ();
    }
    /// <summary>
    /// Wraps around: cursor 0 moves to the last grid (Count - 1).
    /// </summary>
    public void previousGrid()
    {
        currentSelectedCursor--;
        if (currentSelectedCursor < 0)
        {
            currentSelectedCursor = selectableGridList.Count - 1;
        }
        refreshActiveGrid();
		refreshInventory ();
    }

	/// <summary>
	/// Tooltips are closed first so none stays over a panel that is being hidden. Cursor 0 changes
	/// neither the panel nor the button label, so the panel shown before stays visible.
	/// </summary>
	public void refreshActiveGrid(){
		
		DevUtils.closeAllTooltips ();

		int i = 0;
		foreach(GridWithSelectableElements currentGrid in selectableGridList ){
			currentGrid.isActive = ( i == currentSelectedCursor);
			currentGrid.refreshSelectedElement ();
			i++;
		}

		if( currentSelectedCursor == 1){
			showItems ();
			buttonText.text = Strings.Get ("BUY_SELL");

		} 
		if( currentSelectedCursor == 2){
			showGambling ();
			buttonText.text = Strings.Get ("CONFIRM");

		}

	}

	public void showItems(){

		shopContainer.SetActive(true);	
		gamblingContainer.SetActive(false);


		// Only with a gamepad: the grid recounts its elements before refreshing its selection, so
		// the cursor works on the current contents.
		if (DevUtils.hasAGamePad()) {
			this.selectableGridList.ElementAt (1).reloadNumberOfElements();
            this.selectableGridList.ElementAt(1).refreshSelectedElement();
		}
	}
	public void showGambling(){

		if (DevUtils.hasAGamePad()) {
			this.selectableGridList.ElementAt (2).reloadNumberOfElements();
            this.selectableGridList.ElementAt(2).refreshSelectedElement();
		}

		// Buy slots are unselected when leaving the buy panel.
		unselectAllItemToBuy ();
		shopContainer.SetActive(false);	
		gamblingContainer.SetActive(true);
	}

	/// <summary>
	/// Loads three gold buttons and three blueprint buttons with categories 0 to 2. Their prices
	/// scale with the current theme, so both lists need at least three buttons.
	/// </summary>
	public void refreshGamblingButtons(){
		
		int currentTheme = PlayerModel.Instance.player.getCurrentTheme();
		
		for(int i=0;i<3;i++){
			gamblingButtonList.ElementAt(i).LoadButtonForPrice(i,currentTheme);
		}

		for(int i=0;i<3;i++){
			gamblingButtonBlueprintList.ElementAt(i).LoadButtonForPrice(i,currentTheme);
		}
    }

	public void refreshInventory(){
		
		inventoryContainer.NB_COL = 5;

		inventoryContainer.initialized (inventoryPanel,true,true, ItemInScene.SHOP_SELL);

		
		if (DevUtils.hasAGamePad()) {
			inventoryContainer.gridWithSelectableElements.reloadNumberOfElements();
            inventoryContainer.gridWithSelectableElements.refreshSelectedElement();
		}
	}

	/// <summary>
	/// Destroys every child of the buy container, then creates one ItemObject prefab per stocked
	/// item, up to the number of slots. For example, 8 slots and 5 stocked items give 5 new objects
	/// and 3 slots left without a new item.
	/// </summary>
	public void refreshItemsToSell(){

		foreach (Transform child in itemToSellContainer.transform){
				Destroy(child.gameObject);
		}
			
		for( int i=0;i<itemsInShop.Count;i++){
			
            if (i < itemsInShopList.Count)
            {
				itemsInShop[i].item = itemsInShopList[i];

				GameObject itemObject_go = ( GameObject ) Instantiate(Resources.Load("prefabs/ItemObject"));
				// Setting tag through the component sets the tag of its GameObject.
				itemObject_go.GetComponent<ItemObject>().tag = "itemToBuy";

				itemObject_go.GetComponent<ItemObject>().item = itemsInShopList[i];

				itemObject_go.GetComponent<ItemObject>().refreshImage();

				itemObject_go.GetComponent<ItemObject>().itemInSceneType = ItemInScene.SHOP_BUY;

				itemObject_go.transform.SetParent(itemToSellContainer.transform);
				// Scale and position are reset after reparenting so the layout receives the object
				// at unit size.
				itemObject_go.transform.localScale = new Vector3(1,1,1);
				itemObject_go.transform.localPosition = new Vector3(0,0,0);
				
				// On mobile, item details go to the inventory's shared detail panel.
				if (DevUtils.isMobile()) {
					itemObject_go.GetComponent<ItemObject>().itemDetail = inventoryContainer.mobileGlobalItemDetail;
				}
            }
		}



		if (itemsInShopList.Count == 0) {
			emptyText.SetActive (true);
		} else {
			emptyText.SetActive (false);
		}



	}

	

	public void unselectAllItemToBuy(){
		for( int i=0;i<itemsInShop.Count;i++){
			itemsInShop[i].isSelected = false;
		}
	}

	/// <summary>
	/// A bought item is removed from the stock before the rebuild, so it disappears from the buy
	/// panel, and the inventory reload shows it on the sell side. If the purchase check fails, the
	/// NOT_ENOUGHT_GOLD text shows with a delay of 3 and both lists are rebuilt anyway.
	/// </summary>
	public void buySelectedItem(Item item){
		
		if( ShopService.canPlayerBuyItem(item) ){
			
			SoundHelper.Instance.play("coins");

			ShopService.buyItem(item);

            itemsInShopList.Remove(item);

			refreshItemsToSell();
			inventoryContainer.reload();

			// The integer overload of Range excludes its maximum, so this picks one of six keys,
			// from SHOP_TEXT_BUY_1 to SHOP_TEXT_BUY_6.
			int witchResponse = UnityEngine.Random.Range(1,7);

			witchText.key = "SHOP_TEXT_BUY_"+witchResponse;

			witchText.reloadText();

		}else{
			
			displayInformation(Strings.Get("NOT_ENOUGHT_GOLD"), 3);
			refreshItemsToSell();
			inventoryContainer.reload();
		}

	}


	/// <summary>
	/// When canPlayerSellItem refuses, nothing happens and no message is shown.
	/// </summary>
	public void sellSelectedItem(Item item){
		
		if( ShopService.canPlayerSellItem(item) ){
			
			SoundHelper.Instance.play("coins");

			ShopService.sellItem(item);
			inventoryContainer.reload();

			int witchResponse = UnityEngine.Random.Range(1,7);

			witchText.key = "SHOP_TEXT_SELL_"+witchResponse;

			witchText.reloadText();

		}
	}

	/// <summary>
	/// Keeps the item in itemSelected while the popup is open. Items whose canSell is false go
	/// through sellConfirmation; all others are sold at once.
	/// </summary>
	public void confirmBeforeSellingItem(Item item){
		itemSelected = item;

		if (!item.canSell)
		{
			sellConfirmation.gameObject.SetActive(true);
		}
		else
		{
			sellSelectedItem(item);
		}
	}

	public void changeWitchText(string action){

		if (action == "BUY") {
			
		}
        
	}

    public void displayInformation(string information, float delay)
    {
        infoContainer.GetComponent<InfoContainer>().showInfoDuring(information, delay);
    }

}
