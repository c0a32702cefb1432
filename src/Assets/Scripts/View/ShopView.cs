/*
 * Draws the shop screen through immediate-mode GUI calls each time drawView runs, with an
 * equipment panel on the left and a three-tab shop panel on the right. Clicking an equipped slot
 * unequips it: a consumable's ID leaves ConsumeItemEquipmentsArray and the user's count for that
 * item rises by one, while a treasure or award leaves both its own ID list and the combined
 * Treasure_and_Award_EquipmentsArray. The isTabActive state chooses which tab drawSubShopView
 * renders: buying and equipping consumables, browsing treasures by clue progress, or tracking
 * level-up item progress toward an award. The selection flag arrays are sized in Awake from the
 * UserInfo lists, and selectOnly keeps at most one flag set in each.
 */
using UnityEngine;
using System;

public class ShopView : BasicView {
	public const int CI_BUY_ERR = 46;
	//global
	int[] isTabActive;
	/// <summary>
	/// Selection flags by index into UserInfo's UserConsumeItem; selectOnly keeps at most one true.
	/// </summary>
	bool[] isSelectConsumeItem;
	/// <summary>
	/// Selection flags by index into UserTreasure; the treasure equip loops read these rather than
	/// selectTreasure.
	/// </summary>
	bool[] isSelectTreasure;
	/// <summary>
	/// Selection flags by index into UserLevelUpItem; the award equip loop reads these.
	/// </summary>
	bool[] isSelectAward;
	/// <summary>
	/// Holds a TreasureID, not a list index, and drives the clue lookup and description for tab 1.
	/// </summary>
	int selectTreasure;
	/// <summary>
	/// True when the chosen treasure is owned (Count &gt; 0); in help mode it selects TreasureDec
	/// over the locked text.
	/// </summary>
	bool selectTreauseUnLock;
	/// <summary>
	/// Toggled by the help and back buttons on tab 1; when true the description panel replaces the
	/// clue cards.
	/// </summary>
	bool isTreasureDescription;
	bool isLVUPItemAwardDescription;
	/// <summary>
	/// Holds a LevelUpItemID; tab 2 looks it up in both GlobalTable and UserInfo.
	/// </summary>
	int selectLvUpItem;
	/// <summary>
	/// Whole seconds at Awake, used as the zero point for the blinking "new" badges.
	/// </summary>
	int startTime;
	
	public int adjustX = 20;
	public int adjustY = 20;
	public int adjustSize = 28;
	
	//tab1
	//global
	string tabsName = "shop_tabs";
	//scroll view
	Rect scrollFrame_tab1 = new Rect (480 , 165 , 455 , 332);
	Vector2 contentSize_tab1 = new Vector2(720 , 320);
	Vector2 itemSize_tab1 = new Vector2(1 , 320);
	
	//tab2
	//scroll view
	Rect scrollFrame_tab2 = new Rect (480 , 165 , 455 , 332);
	Vector2 contentSize_tab2 = new Vector2(2120 , 320);
	Vector2 itemSize_tab2 = new Vector2(1 , 180);
	
	//tab3
	//scroll view
	Rect scrollFrame_tab3 = new Rect (480 , 165 , 455 , 332);
	Vector2 contentSize_tab3 = new Vector2(1420 , 320);
	Vector2 itemSize_tab3 = new Vector2(1 , 180);
	
	/// <summary>
	/// Static handle to the live view, set in Awake and cleared in OnDestroy, so it is null while
	/// no ShopView exists.
	/// </summary>
	public static ShopView _ShopView = null;
	public static ShopView delegates(){
		return _ShopView;
	}
	
	/// <summary>
	/// Sets up per-instance state; the UserInfo and GlobalTable lists must already be filled when
	/// this runs.
	/// </summary>
	void Awake(){
		_ShopView = this;
		image_folder = "shop";

		isTabActive = new int[]{1, 0, 0};

		//tab1
		//scroll view
		isSelectConsumeItem = new bool[Singleton<UserInfo>.Instance.UserConsumeItem.Count];
		for(int i = 0; i < Singleton<UserInfo>.Instance.UserConsumeItem.Count; i++){
			isSelectConsumeItem[i] = false;
		}
		
		//tab2
		//scroll view
		isSelectTreasure = new bool[Singleton<UserInfo>.Instance.UserTreasure.Count];
		for(int i = 0; i < Singleton<UserInfo>.Instance.UserTreasure.Count; i++){
			isSelectTreasure[i] = false;
		}
		
		//tab3
		//scroll view
		isSelectAward = new bool[Singleton<UserInfo>.Instance.UserLevelUpItem.Count];
		for(int i = 0; i < Singleton<UserInfo>.Instance.UserLevelUpItem.Count; i++){
			isSelectAward[i] = false;
		}
		// Content width is 20 plus 140 per level-up item defined in GlobalTable; with 5 items that
		// gives 20 + 700 = 720.
		contentSize_tab3 = new Vector2 (20 + 140 * Singleton<GlobalTable>.Instance.mLevelUpItem.Count, 320);
		
		// Preselects the first consumable. Index 0 is read from several lists here, so an empty
		// list throws.
		isSelectConsumeItem[0] = true;
		selectTreasure = Singleton<GlobalTable>.Instance.mTreasure [0].TreasureID;
		// The treasure counts as unlocked only when the user owns at least one of the first entry
		// in UserTreasure, and only then is its flag set.
		if (Singleton<UserInfo>.Instance.UserTreasure [0].Count > 0) {
			selectTreauseUnLock = true;
			isSelectTreasure[0] = true;
		} else {
			selectTreauseUnLock = false;
		}
		selectLvUpItem = Singleton<GlobalTable>.Instance.mLevelUpItem [0].LevelUpItemID;
		isTreasureDescription = false;

		// Truncated to an int, so the blink phase can start up to a second off from Time.time.
		startTime = (int)Time.time;
	}
	
	protected override void OnDestroy(){
		_ShopView = null;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Runs once per GUI pass. A click that unequips an item returns immediately, so the rest of
	/// the screen is skipped for that pass.
	/// </summary>
	public override void drawView (){
		// The backdrop is offset by minus half the screen size on both axes.
		drawImage (-screenWidth / 2, -screenHeight / 2, loadImage ("main_mask", "global"), 0, 2);
		
		
		//mask
		
		drawUpperInfoBars ();
		
		// Coordinates inside this group are relative to the rect that drawImage returns for
		// equip_bg, until the matching EndGroup.
		GUI.BeginGroup (drawImage (-35, 85, loadImage ("equip_bg")));
		
		// A value of -1 marks an empty consumable slot. Slots 0–2 go on the first row at y 120 and
		// slots 3 and up on the second row at y 240; slot 4, for example, sits at x 79 + 120·1 =
		// 199.
		for (int i = 0; i < Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.Count; i++) {
			if (Singleton<GameData>.Instance.ConsumeItemEquipmentsArray [i] != -1) {
				int buttonIndex = Singleton<GameData>.Instance.ConsumeItemEquipmentsArray [i];
				float marginX = 79;
				float marginY = 120;
				float marginXpic = 90;
				float marginYpic = 100 + 30;
				float pitchX_1 = 120;
				float pitchXpic_1 = 120;
				float shiftX_1 = 0;
				float shiftXpic_1 = 0;
				
				if (i < 3) {
					shiftX_1 = pitchX_1 * i;
					shiftXpic_1 = pitchXpic_1 * i;
				} else {
					shiftX_1 = pitchX_1 * (i - 3);
					shiftXpic_1 = pitchXpic_1 * (i - 3);
					marginY = 240;
					marginYpic = 250;
				}
				
				// The background and the icon both unequip. The slot is removed from the list and
				// the user's count for the matching ConsumeItemID goes up by one. The return stops
				// the loop, because indices after i have shifted.
				if (Button (marginX + shiftX_1, marginY, loadImage ("shop_props1_bg"), TextAnchor.UpperLeft, 0.8f, 0, Color.white, true)) {
					Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.RemoveAt(i);
					for(int j = 0; j < Singleton<UserInfo>.Instance.UserConsumeItem.Count; j++){
						if(Singleton<UserInfo>.Instance.UserConsumeItem[j].ConsumeItemID == buttonIndex){
							Singleton<UserInfo>.Instance.UserConsumeItem[j].Count ++;
							break;
						}
					}
					return;
				}
				if (Button (marginXpic + shiftXpic_1, marginYpic, loadImage ("consumeitem_" + Singleton<GameData>.Instance.ConsumeItemEquipmentsArray [i].ToString(), "consumeitem"), TextAnchor.UpperLeft, 0.8f, 0, Color.white, true)) {
					Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.RemoveAt(i);
					for(int j = 0; j < Singleton<UserInfo>.Instance.UserConsumeItem.Count; j++){
						if(Singleton<UserInfo>.Instance.UserConsumeItem[j].ConsumeItemID == buttonIndex){
							Singleton<UserInfo>.Instance.UserConsumeItem[j].Count ++;
							break;
						}
					}
					return;
				}
			}
		}
		
		// The combined list keeps equip order, with type 1 for treasures and type 2 for awards.
		// Slot i is placed at x 79 + 120·i, so the third slot lands at x 319, y 402.
		for (int i = 0; i < Singleton<GameData>.Instance.Treasure_and_Award_EquipmentsArray.Count; i++) {
			int buttonType = Singleton<GameData>.Instance.Treasure_and_Award_EquipmentsArray[i].type;
			int buttonIndex = Singleton<GameData>.Instance.Treasure_and_Award_EquipmentsArray[i].id;
			float marginX = 79;
			float marginY = 402;
			float marginXpic = 90;
			float marginYpic = 412;
			float pitchX = 120;
			float shiftX = pitchX * i;
			Texture2D equipPicBackground = null;
			if(buttonType == 1){
				equipPicBackground = loadImage("shop_props2_bg");
			}else{
				equipPicBackground = loadImage("shop_props3_bg");
			}
			
			// The combined entry is removed only when a matching ID is found in the type-specific
			// list, so both lists shrink together.
			if (Button (marginX + shiftX, marginY, equipPicBackground, TextAnchor.UpperLeft, 0.8f, 0, Color.white, true)) {
				if (buttonType == 1) {
					for (int k = 0; k < Singleton<GameData>.Instance.TreasureEquipmentsArray.Count; k++){
						if(Singleton<GameData>.Instance.TreasureEquipmentsArray[k] == buttonIndex){
							Singleton<GameData>.Instance.TreasureEquipmentsArray.RemoveAt(k);
							Singleton<GameData>.Instance.Treasure_and_Award_EquipmentsArray.RemoveAt(i);
							break;
						}
					}
				} else if (buttonType == 2) {
					for (int k = 0; k < Singleton<GameData>.Instance.AwardEquipmentsArray.Count; k++){
						if(Singleton<GameData>.Instance.AwardEquipmentsArray[k] == buttonIndex){
							Singleton<GameData>.Instance.AwardEquipmentsArray.RemoveAt(k);
							Singleton<GameData>.Instance.Treasure_and_Award_EquipmentsArray.RemoveAt(i);
							break;
						}
					}
				}
				return;
			}
			// For a type other than 1 or 2 the folder and prefix stay empty, and the image name
			// becomes "_" followed by the id.
			string equipPicFolder = string.Empty;
			string equipPicPrefix = string.Empty;
			if (buttonType == 1) {
				equipPicFolder = "treasure";
				equipPicPrefix = "treasure";
			} else if (buttonType == 2) {
				equipPicFolder = "lvupitem";
				equipPicPrefix = "lvupitem";
			} 
			if (Button (marginXpic + shiftX, marginYpic, loadImage (equipPicPrefix + "_" + Singleton<GameData>.Instance.Treasure_and_Award_EquipmentsArray [i].id.ToString(), equipPicFolder), TextAnchor.UpperLeft, 0.8f, 0, Color.white, true)) {
				if (buttonType == 1) {
					for (int k = 0; k < Singleton<GameData>.Instance.TreasureEquipmentsArray.Count; k++){
						if(Singleton<GameData>.Instance.TreasureEquipmentsArray[k] == buttonIndex){
							Singleton<GameData>.Instance.TreasureEquipmentsArray.RemoveAt(k);
							Singleton<GameData>.Instance.Treasure_and_Award_EquipmentsArray.RemoveAt(i);
							break;
						}
					}
				} else if (buttonType == 2) {
					for (int k = 0; k < Singleton<GameData>.Instance.AwardEquipmentsArray.Count; k++){
						if(Singleton<GameData>.Instance.AwardEquipmentsArray[k] == buttonIndex){
							Singleton<GameData>.Instance.AwardEquipmentsArray.RemoveAt(k);
							Singleton<GameData>.Instance.Treasure_and_Award_EquipmentsArray.RemoveAt(i);
							break;
						}
					}
				} 
				
				return;
			}
			
			
		}
		
		GUI.EndGroup ();
		
		
		// Tab buttons sit 154 px apart inside the shop_bg group.
		GUI.BeginGroup (drawImage (460, 85, loadImage ("shop_bg")));
		
		int subShopView = 0;
		for (int i=0; i<3; i++) {
			// A click clears every tab, resets the scroll view, then marks the clicked tab. The
			// next loop iterations, and later passes, see the new state.
			if (Button (16 + 154 * i, 12, loadImage (tabsName + (i + 1) + "_" + isTabActive [i]), TextAnchor.UpperLeft, true)) {
				for (int j=0; j<3; j++) {
					isTabActive [j] = 0;
				}
				resetScrollView();
				isTabActive [i] = 1;
			}
			
			if(i == 1){
				// Four half-steps per second, taken mod 2 and truncated, give 0 or 1, so the badge
				// hops 7 px every quarter second. For example, 0.3 s elapsed gives 1.2, which
				// becomes 1 and an offset of 7.
				var newtreasurepos = (int)(((Time.time - startTime) * 4) % 2);
				if(Singleton<GameData>.Instance.getNewTreasure){
					drawImage(6 + 154 * i, 12  + (newtreasurepos * 7), loadImage("new"));	
				}
			}
			if(i == 2){
				var newupitemidspos = (int)(((Time.time - startTime) * 4) % 2);
				if(Singleton<GameData>.Instance.getNewLVUpItem){
					drawImage(6 + 154 * i, 12 + (newupitemidspos * 7), loadImage("new"));
				}
			}
			// While tab 1 or 2 is shown, its "new" flag is cleared on every pass, so the badge
			// disappears once the tab is opened.
			if (isTabActive [i] == 1) {
				subShopView = i;
				
				if(subShopView == 1){
					Singleton<GameData>.Instance.getNewTreasure = false;
				}
				
				if(subShopView == 2){
					Singleton<GameData>.Instance.getNewLVUpItem = false;
				}
			}
		}
		
		GUI.EndGroup ();
		
		// Called after EndGroup, so the sub-view draws in outer coordinates rather than
		// coordinates relative to shop_bg.
		drawSubShopView (subShopView);
		// The test is an exact float comparison, so only a width/height ratio of exactly 1.5 (such
		// as 960×640) or a device model containing "iPad" or "iMac" puts the back button at x 0;
		// everything else uses x -30.
		if((float)Screen.width / (float)Screen.height == 1.5f || SystemInfo.deviceModel.Contains("iPad") || SystemInfo.deviceModel.Contains("iMac")){
			if (Button (-0, 85, loadImage ("equip_btn_back", "global"), TextAnchor.UpperLeft)) {
				exitView ();
			}
		}else{
			if (Button (-30, 85, loadImage ("equip_btn_back", "global"), TextAnchor.UpperLeft)){
				exitView ();
			}
		}
	}
	
	
	/// <summary>
	/// k is the active tab index from drawView. The cases share the fields above, so the selection
	/// made on one tab persists while another tab is shown.
	/// </summary>
	void drawSubShopView(int k){
		switch (k) {
		case 0:
			drawImage (480 - 3, 165, loadImage ("shop_bg1"));
			BeginScrollView (scrollFrame_tab1, contentSize_tab1, itemSize_tab1);
			
			for (int i=0; i<Singleton<GlobalTable>.Instance.mConsumeItem.Count; i++) {
				// An item with this exact name is skipped. Its index still counts in the grid
				// formula, so its cell stays empty.
				if(Singleton<GlobalTable>.Instance.mConsumeItem[i].ConsumeItemName.Equals("復活藥水")){
					continue;
				}
				// Two rows: even i goes in the top row and odd i in the bottom, with column i/2.
				// For example, i = 5 gives (12 + 280, 12 + 140) = (292, 152).
				Vector2 buttonPosition = new Vector2(12 + 140 * (i/2), 12 + 140 * (i%2==0?0:1));
				if(Button(buttonPosition, loadImage("shop_props1_bg"))){
					selectOnly(i, isSelectConsumeItem);
				}
				
				// The icon name uses i + 1, not the item's ConsumeItemID.
				if(Button(buttonPosition.x + 25, buttonPosition.y + 35, loadImage ("consumeitem_" + (i + 1), "consumeitem"), TextAnchor.UpperLeft, 0.8f, 0, Color.white, true)){
					selectOnly(i, isSelectConsumeItem);
				}
				
				// Pairs GlobalTable entry i with UserInfo entry i by position.
				Label(buttonPosition.x + 12, buttonPosition.y + 10, Singleton<UserInfo>.Instance.UserConsumeItem[i].Count.ToString(), 29, new Color(1f, 0.34f, 0.18f));

				if (isSelectConsumeItem [i]){
					drawImage (buttonPosition.x - 4, buttonPosition.y - 3, loadImage ("select_pick"));
				}
			}
			
			EndScrollView ();
			
			// Ends as the last selected index, or stays 0 when nothing is selected; the price,
			// name and button below all use it.
			int choosedItem = 0;
			for (int i = 0; i < isSelectConsumeItem.Length; i++) {
				if(isSelectConsumeItem [i]){
					Label (new Rect (480, 540, 268, 74), Singleton<GlobalTable>.Instance.mConsumeItem[i].ConsumeItemDec, new Color (0.5254902f, 0.17254902f, 0.03529412f), 28, TextAnchor.UpperLeft);
					choosedItem = i;
				}
			}
			// String.Format "{0:0,0}" groups thousands and pads to at least two digits, so 5 is
			// shown as "05" and 1500 as "1,500".
			int buyPrice = Singleton<GlobalTable>.Instance.mConsumeItem [choosedItem].ConsumeItemBuyCoin;
			//商品名稱
			Label (new Rect(480 + 7, 165 + 318, 0, 0), Singleton<GlobalTable>.Instance.mConsumeItem[choosedItem].ConsumeItemName, new Color(1.0f, 0.9607843f, 0.8901961f), 30, TextAnchor.UpperLeft );
			//金幣icon
			drawImage(680, 285 + 165, loadImage("store_item2_1", "store"), 0, 0.8f, TextAnchor.UpperLeft);
			//價格
			Label (new Rect (774, 480,  0, 0), String.Format("{0:0,0}", buyPrice), Color.white, 35, TextAnchor.UpperLeft );
			
			
			//按鈕
			if(choosedItem == -1 || Singleton<UserInfo>.Instance.UserConsumeItem[choosedItem].Count == 0){
				// Only items with a zero count reach this branch; the buy button is drawn, but a
				// click does nothing while the item's ID is equipped.
				bool equiped = false;
				for(int i = 0; i < Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.Count; i++){
					if(Singleton<GameData>.Instance.ConsumeItemEquipmentsArray[i]== Singleton<UserInfo>.Instance.UserConsumeItem[choosedItem].ConsumeItemID){
						equiped = true;
						break;
					}
				}
				// Button is evaluated before !equiped, so the buy image is drawn even when
				// equipped, and the equipoff image below is then drawn on top of it.
				if(Button(761,530, loadImage("shop_btn_buy")) && !equiped){
					// The count goes up locally before buyConsumeItem is sent with the item's ID;
					// a message view opens in both outcomes.
					if(Singleton<UserInfo>.Instance.Coin >= buyPrice){
						Singleton<UserInfo>.Instance.UserConsumeItem[choosedItem].Count ++;
						Singleton<SFS2XServer>.Instance.buyConsumeItem(Singleton<UserInfo>.Instance.UserConsumeItem[choosedItem].ConsumeItemID);
						openView("MsgView");
					}else{
						Singleton<GameData>.Instance.msgType = GameData.MSG_NO_COIN_FROM_BUY;
						openView("MsgView");
					}
				}
				if(equiped){
					drawImage(761,530, loadImage("shop_btn_equipoff"));
				}
			}else if(Singleton<UserInfo>.Instance.UserConsumeItem[choosedItem].Count > 0 && isSelectConsumeItem[choosedItem]){
				// Reached only when the user holds at least one and the item is selected;
				// equipping moves one unit from the count into the equipped list.
				bool equiped = false;
				for(int i = 0; i < Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.Count; i++){
					if(Singleton<GameData>.Instance.ConsumeItemEquipmentsArray[i]== Singleton<UserInfo>.Instance.UserConsumeItem[choosedItem].ConsumeItemID){
						equiped = true;
						break;
					}
				}
				if(!equiped){
					if(Button(761,530, loadImage("shop_btn_equip"))){
						// At most 5 consumables can be equipped. This break leaves the switch, so
						// the rest of case 0 is skipped for this pass.
						if(Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.Count >= 5){
							Singleton<GameData>.Instance.msgType = GameData.MSG_SHOP_ITEM_FULL;
							openView("MsgView");
							break;
						}
						Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.Add(Singleton<UserInfo>.Instance.UserConsumeItem[choosedItem].ConsumeItemID);
						Singleton<UserInfo>.Instance.UserConsumeItem[choosedItem].Count --;
					}
				}else{
					if(Button(761,530, loadImage("shop_btn_equipoff"))){
					}
				}
			}
			break;
		case 1:
			drawImage (480 - 3, 165, loadImage ("shop_bg2_1"));
			drawImage (480 - 3, 332, loadImage ("shop_bg2_2"));
			BeginScrollView (scrollFrame_tab2, contentSize_tab2, itemSize_tab2);
			// Each treasure cell is drawn in one of three ways: owned (Count > 0), not owned but
			// with at least one clue found (darkened icon), or nothing found (placeholder
			// background).
			for (int i = 0; i < Singleton<UserInfo>.Instance.UserTreasure.Count; i++) {
				if(Singleton<UserInfo>.Instance.UserTreasure[i].Count > 0){
					if (Button (14 + 136 * i, 15, loadImage ("shop_props2_bg"))) {
						selectTreauseUnLock = true;
						selectTreasure = Singleton<UserInfo>.Instance.UserTreasure[i].TreasureID;
						// Drawn only on the pass of the click; the persistent highlight comes from
						// the TreasureID check below.
						drawImage(14 + 136 * i - 3 - 1, 12, loadImage ("select_pick"));
						selectOnly(i, isSelectTreasure);
					}
					if(Singleton<UserInfo>.Instance.UserTreasure[i].TreasureID ==  selectTreasure){
						drawImage(14 + 136 * i - 3 - 1, 12, loadImage ("select_pick"));
					}
					drawImage (35 + 136 * i, 40, loadImage("treasure_" + Singleton<UserInfo>.Instance.UserTreasure[i].TreasureID, "treasure"), 0, 0.8f, TextAnchor.UpperLeft);
				}else{
					bool clue1Unlocked = false;
					bool clue2Unlocked = false;
					bool clue3Unlocked = false;
					// Every user TreasureID must exist in mTreasure, since List.Find returns null
					// on no match and reading the clue ID from it would throw.
					var showclue1ID = Singleton<GlobalTable>.Instance.mTreasure.Find(new Predicate<Treasure>(y => y.TreasureID == Singleton<UserInfo>.Instance.UserTreasure[i].TreasureID)).TreasureClue1ID;
					var showclue2ID = Singleton<GlobalTable>.Instance.mTreasure.Find(new Predicate<Treasure>(y => y.TreasureID == Singleton<UserInfo>.Instance.UserTreasure[i].TreasureID)).TreasureClue2ID;
					var showclue3ID = Singleton<GlobalTable>.Instance.mTreasure.Find(new Predicate<Treasure>(y => y.TreasureID == Singleton<UserInfo>.Instance.UserTreasure[i].TreasureID)).TreasureClue3ID;
					// A clue counts as found only when the user has a record for it with Count >
					// 0.
					if(Singleton<UserInfo>.Instance.UserClue.Find(x=>x.ClueID == showclue1ID) != null && Singleton<UserInfo>.Instance.UserClue.Find(x=>x.ClueID == showclue1ID).Count > 0){clue1Unlocked = true;}
					if(Singleton<UserInfo>.Instance.UserClue.Find(x=>x.ClueID == showclue2ID) != null && Singleton<UserInfo>.Instance.UserClue.Find(x=>x.ClueID == showclue2ID).Count > 0){clue2Unlocked = true;}
					if(Singleton<UserInfo>.Instance.UserClue.Find(x=>x.ClueID == showclue3ID) != null && Singleton<UserInfo>.Instance.UserClue.Find(x=>x.ClueID == showclue3ID).Count > 0){clue3Unlocked = true;}
					if(clue1Unlocked || clue2Unlocked || clue3Unlocked){
						if (Button (14 + 136 * i, 15, loadImage ("shop_props2_bg"))) {
							selectTreauseUnLock = false;
							selectTreasure = Singleton<UserInfo>.Instance.UserTreasure[i].TreasureID;
							// Selecting a treasure that is not owned clears all treasure flags, so
							// the equip loops further down find no selected index.
							Array.Clear(isSelectTreasure, 0, isSelectTreasure.Length);
							drawImage(14 + 136 * i - 3 - 1, 12, loadImage ("select_pick"));
						}
						if(Singleton<UserInfo>.Instance.UserTreasure[i].TreasureID ==  selectTreasure){
							drawImage(14 + 136 * i - 3 - 1, 12, loadImage ("select_pick"));
						}
						// GUI.color is saved and restored, so the dark tint applies only to this
						// icon.
						var tempgui = GUI.color;
						GUI.color = new Color(0.1f, 0.1f, 0.1f, 1);
						drawImage (35 + 136 * i, 45, loadImage("treasure_" + Singleton<UserInfo>.Instance.UserTreasure[i].TreasureID, "treasure"), 0, 0.8f, TextAnchor.UpperLeft);
						GUI.color = tempgui;
						
					}else{
						if (Button (14 + 136 * i, 15, loadImage ("shop_item_bg1"))) {
							selectTreauseUnLock = false;
							selectTreasure = Singleton<UserInfo>.Instance.UserTreasure[i].TreasureID;
							drawImage(14 + 136 * i - 3 - 1, 12, loadImage ("select_pick"));
						}
						if(Singleton<UserInfo>.Instance.UserTreasure[i].TreasureID ==  selectTreasure){
							drawImage(14 + 136 * i - 3 - 1, 12, loadImage ("select_pick"));
						}
					}
				}
			}		
			EndScrollView ();
			// Clue state is worked out again here for selectTreasure, whose cell may lie outside
			// the visible scroll area.
			bool clue1unlocked = false;
			bool clue2unlocked = false;
			bool clue3unlocked = false;
			var clue1ID = Singleton<GlobalTable>.Instance.mTreasure.Find(new Predicate<Treasure>(y => y.TreasureID == selectTreasure)).TreasureClue1ID;
			var clue2ID = Singleton<GlobalTable>.Instance.mTreasure.Find(new Predicate<Treasure>(y => y.TreasureID == selectTreasure)).TreasureClue2ID;
			var clue3ID = Singleton<GlobalTable>.Instance.mTreasure.Find(new Predicate<Treasure>(y => y.TreasureID == selectTreasure)).TreasureClue3ID;
			if(Singleton<UserInfo>.Instance.UserClue.Find(x=>x.ClueID == clue1ID) != null && Singleton<UserInfo>.Instance.UserClue.Find(x=>x.ClueID == clue1ID).Count > 0){clue1unlocked = true;}
			if(Singleton<UserInfo>.Instance.UserClue.Find(x=>x.ClueID == clue2ID) != null && Singleton<UserInfo>.Instance.UserClue.Find(x=>x.ClueID == clue2ID).Count > 0){clue2unlocked = true;}
			if(Singleton<UserInfo>.Instance.UserClue.Find(x=>x.ClueID == clue3ID) != null && Singleton<UserInfo>.Instance.UserClue.Find(x=>x.ClueID == clue3ID).Count > 0){clue3unlocked = true;}

			if(!isTreasureDescription){
				drawImage (480 - 3, 332, loadImage ("shop_bg2_2"));
			
				// The three clue cards sit 140 px apart at x 509, 649 and 789, with y 332 − 282 +
				// 333 = 383.
				if(clue1unlocked){
					drawImage (34 + 475, 332 - 282 + 333, loadImage ("shop_clue_bg"));
					Label (new Rect (34 + 475, 332 - 282 + 333 + 8,  116, 40), Singleton<GlobalTable>.Instance.mClue.Find(x=>x.ClueID == clue1ID).ClueName, new Color (1f, 1f, 0.18f), 20, TextAnchor.UpperCenter );
					drawImage (534, 423, loadImage ("clue_" + clue1ID, "clue"), 0, 0.6f, TextAnchor.UpperLeft);
				}
				
				if(clue2unlocked){
					drawImage (174 + 475, 332 - 282 + 333, loadImage ("shop_clue_bg"));
					Label (new Rect (174 + 475, 332 - 282 + 333 + 8,  116, 40), Singleton<GlobalTable>.Instance.mClue.Find(x=>x.ClueID == clue2ID).ClueName, new Color (1f, 1f, 0.18f), 20, TextAnchor.UpperCenter );
					drawImage (674, 423, loadImage ("clue_" + clue2ID, "clue"), 0, 0.6f, TextAnchor.UpperLeft);
				}
				
				if(clue3unlocked){
					drawImage (314 + 475, 332 - 282 + 333, loadImage ("shop_clue_bg"));
					Label (new Rect (314 + 475, 332 - 282 + 333 + 8,  116, 40), Singleton<GlobalTable>.Instance.mClue.Find(x=>x.ClueID == clue3ID).ClueName, new Color (1f, 1f, 0.18f), 20, TextAnchor.UpperCenter );
					drawImage (814, 423, loadImage ("clue_" + clue3ID, "clue"), 0, 0.6f, TextAnchor.UpperLeft);
				}

				// The user's TreasureID list must contain selectTreasure, or Find returns null and
				// .Count throws. An owned treasure of TreasureType 2 shows its locked description
				// in place of the clue cards.
				if (Singleton<UserInfo>.Instance.UserTreasure.Find(y=>y.TreasureID == selectTreasure).Count > 0 && Singleton<GlobalTable>.Instance.mTreasure.Find(y=>y.TreasureID == selectTreasure).TreasureType == 2)
				{
					Rect position = drawImage (480 - 3, 332, loadImage ("shop_bg2_3"));
					
					Label (new Rect (515, 388, position.width * 0.9f, 130), Singleton<GlobalTable>.Instance.mTreasure.Find(x=>x.TreasureID == selectTreasure).TreasureLockDec, new Color32 (250, 190, 60, 255), 28, TextAnchor.UpperLeft);
				}
				
				if(Button(891,325,loadImage("shop_btn_help"))){
					isTreasureDescription = true;
				}
				
				
			}else{
				Rect position = drawImage (480 - 3, 332, loadImage ("shop_bg2_3"));
				if(Button(891,325, loadImage("shop_btn_back"))){
					isTreasureDescription = false;
				}
				// Help text is chosen in priority order: TreasureDec if owned, TreasureLockDec if
				// any clue was found, otherwise a fixed message.
				if(selectTreauseUnLock){
					Label (new Rect (515, 388, position.width * 0.9f, 130), Singleton<GlobalTable>.Instance.mTreasure.Find(x=>x.TreasureID == selectTreasure).TreasureDec, new Color32 (250, 190, 60, 255), 28, TextAnchor.UpperLeft);
				}else if(clue1unlocked || clue2unlocked || clue3unlocked){
					Label (new Rect (515, 388, position.width * 0.9f, 130), Singleton<GlobalTable>.Instance.mTreasure.Find(x=>x.TreasureID == selectTreasure).TreasureLockDec, new Color32 (250, 190, 60, 255), 28, TextAnchor.UpperLeft);
				}else{
					Label (new Rect (515, 388, position.width * 0.9f, 130), "繼續努力在各關卡發現線索喔!!", new Color32 (250, 190, 60, 255), 28, TextAnchor.UpperLeft);
				}
			}
			
			
			Label(503, 522, "寶物線索全部收集完\n成，可裝備使用了~", 25, new Color(1f, 0.34f, 0.18f));
			// Equipping is offered when all three clues are found, or in the next branch for an
			// owned TreasureType 2. The ID equipped is taken from the selected flag index, not
			// from selectTreasure.
			if(clue1unlocked && clue2unlocked && clue3unlocked){
				Label (new Rect (470, 335, 460, 50), Singleton<GlobalTable>.Instance.mTreasure.Find(x=>x.TreasureID == selectTreasure).TreasureName, new Color(1f, 1f, 1f), 28, TextAnchor.MiddleCenter);
				for (int i = 0; i < isSelectTreasure.Length; i++) {
					if (isSelectTreasure [i]) {
						bool equiped = false;
						for (int j = 0; j < Singleton<GameData>.Instance.TreasureEquipmentsArray.Count; j++){
							if (Singleton<GameData>.Instance.TreasureEquipmentsArray [j] == Singleton<UserInfo>.Instance.UserTreasure [i].TreasureID) {
								equiped = true;
								drawImage (746, 516, loadImage ("shop_btn_equipoff"));
								break;
							}
						}
						if (!equiped) {
							if (Button (746, 516, loadImage ("shop_btn_equip"))) {
								// Treasures and awards share a cap of 3 in the combined list. This
								// break only leaves the flag loop.
								if(Singleton<GameData>.Instance.Treasure_and_Award_EquipmentsArray.Count >= 3){
									Singleton<GameData>.Instance.msgType = GameData.MSG_SHOP_TREASURE_FULL;
									openView("MsgView");
									break;
								}
								Singleton<GameData>.Instance.TreasureEquipmentsArray.Add (Singleton<UserInfo>.Instance.UserTreasure [i].TreasureID);
								TreasureAndAward temp = new TreasureAndAward ();
								temp.id = Singleton<UserInfo>.Instance.UserTreasure [i].TreasureID;
								temp.type = 1;
								Singleton<GameData>.Instance.Treasure_and_Award_EquipmentsArray.Add (temp);
								Debug.Log ("Selected Item:" + i);
							}
						} else {
							
						}
					}
				}
			}else if(clue1unlocked || clue2unlocked || clue3unlocked){
				// With some clues found but not all, the button has no action.
				Label (new Rect (470, 335, 460, 50), "未湊齊線索", new Color(1f, 1f, 1f), 28, TextAnchor.MiddleCenter);
				if (Button (746, 516, loadImage ("shop_btn_unfinished"))) {
				}
			}else if(Singleton<UserInfo>.Instance.UserTreasure.Find(y=>y.TreasureID == selectTreasure).Count > 0 && Singleton<GlobalTable>.Instance.mTreasure.Find(y=>y.TreasureID == selectTreasure).TreasureType == 2)
			{
				Label (new Rect (470, 335, 460, 50), Singleton<GlobalTable>.Instance.mTreasure.Find(x=>x.TreasureID == selectTreasure).TreasureName, new Color(1f, 1f, 1f), 28, TextAnchor.MiddleCenter);
				for (int i = 0; i < isSelectTreasure.Length; i++) {
					if (isSelectTreasure [i]) {
						bool equiped = false;
						for (int j = 0; j < Singleton<GameData>.Instance.TreasureEquipmentsArray.Count; j++){
							if (Singleton<GameData>.Instance.TreasureEquipmentsArray [j] == Singleton<UserInfo>.Instance.UserTreasure [i].TreasureID) {
								equiped = true;
								drawImage (746, 516, loadImage ("shop_btn_equipoff"));
								break;
							}
						}
						if (!equiped) {
							if (Button (746, 516, loadImage ("shop_btn_equip"))) {
								if(Singleton<GameData>.Instance.Treasure_and_Award_EquipmentsArray.Count >= 3){
									Singleton<GameData>.Instance.msgType = GameData.MSG_SHOP_TREASURE_FULL;
									openView("MsgView");
									break;
								}
								Singleton<GameData>.Instance.TreasureEquipmentsArray.Add (Singleton<UserInfo>.Instance.UserTreasure [i].TreasureID);
								TreasureAndAward temp = new TreasureAndAward ();
								temp.id = Singleton<UserInfo>.Instance.UserTreasure [i].TreasureID;
								temp.type = 1;
								Singleton<GameData>.Instance.Treasure_and_Award_EquipmentsArray.Add (temp);
								Debug.Log ("Selected Item:" + i);
							}
						} else {
							
						}
					}
				}
			}else {
				// With no clues found, the button is likewise only a placeholder.
				Label (new Rect (470, 335, 460, 50), "未發現的寶物", new Color(1f, 1f, 1f), 28, TextAnchor.MiddleCenter);
				if (Button (746, 516, loadImage ("shop_btn_notfound"))) {
				}
			}

			break;
			
		case 2: {
			drawImage (480 - 3, 165, loadImage ("shop_bg2_1"));
			BeginScrollView (scrollFrame_tab3, contentSize_tab3, itemSize_tab3);
			// A level-up item counts as discovered if the user has any unused or used units.
			for (int i = 0; i < Singleton<UserInfo>.Instance.UserLevelUpItem.Count; i++) {
				drawImage (14 + 136 * i, 15, loadImage ("shop_item_bg2"));
				if (Singleton<UserInfo>.Instance.UserLevelUpItem [i].Count > 0 || Singleton<UserInfo>.Instance.UserLevelUpItem [i].UsedCount > 0) {
					if (Button (14 + 136 * i, 15, loadImage ("shop_props3_bg"))) {
						selectLvUpItem = Singleton<UserInfo>.Instance.UserLevelUpItem [i].LevelUpItemID;
						selectOnly (i, isSelectAward);
					}
					drawImage (28 + 136 * i, 30, loadImage ("lvupitem_" + (i + 1), "lvupitem"));
					// The highlight and the icon both use i + 1 rather than the entry's
					// LevelUpItemID.
					if(selectLvUpItem == i + 1){
						drawImage (10 + 136 * i, 12, loadImage ("select_pick"));
					}
				} else {
					// Undiscovered cells draw shop_item_bg1 over the shop_item_bg2 drawn above.
					drawImage (14 + 136 * i, 15, loadImage ("shop_item_bg1"));
				}
				
			}
			EndScrollView ();
			
			drawImage (480 - 3, 332, loadImage ("shop_bg3"));
			// Find returns null when selectLvUpItem is missing from mLevelUpItem, and the reads
			// below would then throw.
			LevelUpItem choosedLvUpItem = Singleton<GlobalTable>.Instance.mLevelUpItem.Find(x=>x.LevelUpItemID == selectLvUpItem);
			
			// Progress is UsedCount divided by the required LevelUpItemUsedCount, clamped to 1.
			// For example, 3/4 gives 0.75, a bar 157.5 px wide and the label "75%"; a required
			// count of 0 with UsedCount > 0 gives infinity, which clamps to 1.
			float progress = (float)Singleton<UserInfo>.Instance.UserLevelUpItem.Find(x=>x.LevelUpItemID == selectLvUpItem).UsedCount / (float)choosedLvUpItem.LevelUpItemUsedCount;
			if (progress >= 1) {
				progress = 1f;
			}
			drawImage (16 + 447 + 35, 192 + 355 - 23, loadImage ("shop_upgradebar_bg"));
			// The group clips the full bar image to 210 × progress pixels wide.
			GUI.BeginGroup (new Rect (505, 531, 210 * progress, 34));
			drawImage (0 , 0, loadImage ("shop_upgradebar"));
			GUI.EndGroup ();
			Label (new Rect (610, 550, 0, 0), (int)(progress * 100) + "%", new Color(1f, 1f, 1f), 28, TextAnchor.MiddleCenter);
			
			if (!isLVUPItemAwardDescription) {
				if (Button (891, 325, loadImage ("shop_btn_help"))){
					isLVUPItemAwardDescription = true;
				}
				// In normal mode a discovered item shows LevelUpItemDec; in help mode it shows
				// AwardDec; an undiscovered item shows the same fixed hint in both modes.
				string deClearedProgress = choosedLvUpItem.LevelUpItemDec;
				if (Singleton<UserInfo>.Instance.UserLevelUpItem.Find(x=>x.LevelUpItemID == choosedLvUpItem.LevelUpItemID).Count > 0 || Singleton<UserInfo>.Instance.UserLevelUpItem.Find(x=>x.LevelUpItemID == choosedLvUpItem.LevelUpItemID).UsedCount > 0) {
					Label (new Rect (470, 335, 460, 50), choosedLvUpItem.LevelUpItemName, new Color (1f, 1f, 1f), 28, TextAnchor.MiddleCenter);
					Label (new Rect (525, 390, 390, 0), deClearedProgress, new Color(0.98f, 0.75f, 0.24f), 28, TextAnchor.UpperLeft);
				} else {
					Label (new Rect (515, 388, 385, 130), "每隻喵喵都有自己需要的升級道具!在關卡中踢破寶箱來獲得!升級到100%才能得到獎品裝備喔!", new Color(0.98f, 0.75f, 0.24f), 26, TextAnchor.UpperLeft);
				}
			} else {
				if (Button (891, 325, loadImage ("shop_btn_back"))){
					isLVUPItemAwardDescription = false;
				}
				if (Singleton<UserInfo>.Instance.UserLevelUpItem.Find(x=>x.LevelUpItemID == choosedLvUpItem.LevelUpItemID).Count > 0 || Singleton<UserInfo>.Instance.UserLevelUpItem.Find(x=>x.LevelUpItemID == choosedLvUpItem.LevelUpItemID).UsedCount > 0) {
					Label (new Rect (470, 335, 460, 50), choosedLvUpItem.LevelUpItemName, new Color (1f, 1f, 1f), 28, TextAnchor.MiddleCenter);
					Label (new Rect (515, 388, 415.8f, 130), choosedLvUpItem.AwardDec, new Color (0.98f, 0.75f, 0.24f), 28, TextAnchor.UpperLeft);
				} else {
					Label (new Rect (515, 388, 385, 130), "每隻喵喵都有自己需要的升級道具!在關卡中踢破寶箱來獲得!升級到100%才能得到獎品裝備喔!", new Color(0.98f, 0.75f, 0.24f), 26, TextAnchor.UpperLeft);
				}
			}
			// Equipping an award is offered only at full progress. It shares the cap of 3 with
			// treasures and uses the selected flag index to pick the LevelUpItemID.
			if(progress == 1){
				for (int i = 0; i < isSelectAward.Length; i++) {
					if(isSelectAward [i]){
						bool equiped = false;
						for (int j = 0; j < Singleton<GameData>.Instance.AwardEquipmentsArray.Count; j++){
							if (Singleton<GameData>.Instance.AwardEquipmentsArray [j] == Singleton<UserInfo>.Instance.UserLevelUpItem [i].LevelUpItemID) {
								equiped = true;
								drawImage (746, 516, loadImage ("shop_btn_equipoff"));
								break;
							}
						}
						if (!equiped) {
							if (Button (749, 512, loadImage ("shop_btn_equip"))) {
								if(Singleton<GameData>.Instance.Treasure_and_Award_EquipmentsArray.Count >= 3){
									Singleton<GameData>.Instance.msgType = GameData.MSG_SHOP_TREASURE_FULL;
									openView("MsgView");
									break;
								}
								Singleton<GameData>.Instance.AwardEquipmentsArray.Add (Singleton<UserInfo>.Instance.UserLevelUpItem [i].LevelUpItemID);
								TreasureAndAward temp = new TreasureAndAward ();
								temp.id = Singleton<UserInfo>.Instance.UserLevelUpItem [i].LevelUpItemID;
								temp.type = 2;
								Singleton<GameData>.Instance.Treasure_and_Award_EquipmentsArray.Add (temp);
								Debug.Log ("Selected Item:" + i);
							}
						} else {
							
						}
					}
				}
			}else{
				// Below full progress this is only an image, not a button.
				drawImage (749, 512, loadImage ("shop_btn_upgrade"));
			}
			break;
		}
		default:
			Debug.Log ("There may be something wrong.");
			break;
		}
	}
	
	/// <summary>
	/// Clears every flag and then sets only index k; k must be below the array length or the
	/// assignment throws.
	/// </summary>
	void selectOnly(int k, bool[] selectArray){
		for (int i = 0; i < selectArray.Length; i++) {
			selectArray[i] = false;
		}
		selectArray [k] = true;
	}

}
