/*
 * Unity GUI page that lists the catalogue cats, shows details for the one picked, and lets the
 * player cycle skins, choose the active cat, and buy locked cats with coins or diamonds. Awake
 * builds the grade-ordered catalogue list and the owned list, and takes the picked cat from
 * GameData. Each GUI pass, drawView draws the animated cat, its description, a status-driven
 * operation panel, the filter buttons and a horizontal strip of cat buttons. Purchases and
 * selection go to SFS2XServer and then open MsgView; UpdateCats rebuilds the lists afterwards. The
 * shared state is currentCat, currentCatSkin, listCat, charFilterBtnState and
 * GameData.Instance.catID/skinIndex.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * CharSelectView
 * UI Page for selecting, buying and changing skins of the character.
 */
public class CharSelectView : BasicView
{
	public const int CAT_BUY_ERR = 27;
	public const int CAT_USE_ERR = 28;
	
	/// <summary>
	/// Set to the previously active cat when the select button is pressed; the back button compares
	/// it with GameData.Instance.catID to decide whether to send selectCat. Stays 0 until a
	/// selection is made.
	/// </summary>
	public int
		lastSelectCatID;
	
	/** Adjustment value. */
	public int
		adjustX = 100,
		adjustY = 32,
		adjustSize = 28;
	
	/** System start time. */
	int
		startTime;
	
	/** The sort state of the button group, defalult = 0. */
	int[]
		charFilterBtnState = new int[] {0, 1};
	
	/** The list of available cats. */
	List<int>
		listCat;
	
	/** The list of owned cat. */
	List<int>
		ownedListCat,
		allListCat;
	
	/** The index number of current selected ikastone. */
	int
		currentCat,currentCatSkin;
	
	/** The frame texture of character intimacy level. */
	List<Texture2D>
		catFrameGrade;
	
	/** The frame of the scrollview component. */
	Rect
		scrollFrame = new Rect(0, 462, Screen.width, 190);
	
	/** The content size of the scrollview component. */
	Vector2
		contentSize,
		itemSize = new Vector2(1, 180);
	
	/// <summary>
	/// Filled only for cats whose Status is 1, so every entry is 1 and entries line up with
	/// ownedListCat.
	/// </summary>
	List<int>		statusOfCat; 
	
	/// <summary>
	/// Assigned in Awake, so delegates() returns null until an instance has woken, and the last
	/// instance to wake after that.
	/// </summary>
	public static CharSelectView _CharSelectView = null;
	public static CharSelectView delegates()
	{
		return _CharSelectView;
	}

	/** Initialization. */
	void Start ()
	{
		// Whole seconds only; drawView subtracts this from Time.time to drive the two-frame
		// animation.
		startTime = (int)Time.time;
		
	}
	
	/** Invoked every frame. */
	void Update ()
	{
		base.Update();
	}
	
	protected override void OnDestroy ()
	{
		// Lets textures that loadImage pulled in for this page be unloaded once nothing references
		// them.
		Resources.UnloadUnusedAssets();
	}
	
	void Awake(){
	
		_CharSelectView = this;
		
		// Set before the texture loads below, which come from this background and image folder.
		backgroundSrc = "roleroom_bg";
		image_folder = "room";
		
		
		// Load required texture.
		catFrameGrade = new List<Texture2D> ()
		{
			loadImage ("roleroom_grade"+4),
			loadImage ("roleroom_grade"+3),
			loadImage ("roleroom_grade"+2),
			loadImage ("roleroom_grade"+1),
		};
		
		allListCat = new List<int> ();
		
		// Scanning grades 0 to 4 in order sorts cats by grade and keeps catalogue order within a
		// grade. For example, IDs 5, 7, 9 with grades 2, 1, 2 give 7, 5, 9. Cats with other grades
		// are left out.
		for (int i = 0; i < 5; i ++) {
			for(int j = 0; j < GlobalTable.Instance.mCat.Count; j ++){
				if(GlobalTable.Instance.mCat[j].CatGrade == i){
					allListCat.Add(GlobalTable.Instance.mCat[j].CatID);	
				}	
			}
		}
		
		// A copy, so the list starts in the "all" filter state and later edits don't touch
		// allListCat.
		listCat = new List<int>(allListCat);
		
		ownedListCat = new List<int> ();
		
		statusOfCat = new List<int>();
		
		for(int i = 0; i < allListCat.Count; i++){
			int tmpCatID = allListCat[i];
			// Owned means Status 1. currentCat is only set when the active GameData cat is owned;
			// otherwise it keeps its default of 0.
			if(UserInfo.Instance.UserCat.Find(x=>x.CatID == tmpCatID).Status ==1){
				ownedListCat.Add(tmpCatID);
				
				statusOfCat.Add(UserInfo.Instance.UserCat.Find(x=>x.CatID == tmpCatID).Status);
				
				if(tmpCatID == GameData.Instance.catID){
					currentCat = tmpCatID;
					
					currentCatSkin = UserInfo.Instance.UserCat.Find(x=>x.CatID == currentCat).UseSkin;
				}	
			}
		}
		
	
		
		// Each cat button is 200 px wide in drawView, so six cats give a 1200-px content width.
		contentSize = new Vector2 (200 * listCat.Count, 180);
		
	}
	
	
	/// <summary>
	/// Rebuilds the same lists as Awake after a server change but leaves currentCat and
	/// currentCatSkin alone. If the owned filter is on (charFilterBtnState[1] == 0), it is
	/// reapplied so the strip keeps the current filter.
	/// </summary>
	public void UpdateCats(){
		
		Debug.Log("UpdateCats....");
		
		allListCat = new List<int> ();
		
		statusOfCat = new List<int>();
		for (int i = 0; i < 5; i ++) {
			for(int j = 0; j < GlobalTable.Instance.mCat.Count; j ++){
				if(GlobalTable.Instance.mCat[j].CatGrade == i){
					allListCat.Add(GlobalTable.Instance.mCat[j].CatID);	
				}	
			}
		}
		
		listCat = new List<int>(allListCat);
		
		ownedListCat = new List<int> ();
		
		for(int i = 0; i < allListCat.Count; i++){
			int tmpCatID = allListCat[i];
			if(UserInfo.Instance.UserCat.Find(x=>x.CatID == tmpCatID).Status ==1){
				ownedListCat.Add(tmpCatID);
				
				statusOfCat.Add(UserInfo.Instance.UserCat.Find(x=>x.CatID == tmpCatID).Status);
			}	
		}
		
		if(charFilterBtnState[1] == 0){
			listCat = ownedListCat;
		}
		contentSize = new Vector2 (200 * listCat.Count, 180);
	}
	
	/**
	 * Draws the view.
	 */
	public override void drawView ()
	{
		drawUpperInfoBars();
		
		// The current cat image, which is showing "working" animation(2 frames).
		int n = (int)((Time.time - startTime) * 3 % 2);
		
		// The cast gives n as 0 or 1, with each frame lasting a third of a second. For example,
		// 1.5 s elapsed gives 4.5 % 2 = 0.5, so n = 0 and frame 1. Skinned images add "_skin" and
		// the skin index to the two-digit cat ID.
		if(currentCatSkin != 0){
			if (Button(480, 210, loadImage("main_role_cat" + currentCat.ToString("00")+ "_skin" + currentCatSkin + "_" + (n + 1), "cat"), TextAnchor.MiddleCenter, 0.8f, 0, Color.white)
					&& currentCat == GameData.Instance.catID)
			{

					// Clicking the big image only cycles skins for the active cat. The loop steps
					// to the next index with SkinOwn 1; a missing index yields null and is
					// skipped. Past the skin count it wraps to 0, the plain look. With three skins
					// and only skin 3 owned, 0 goes to 3, then 3 goes to 0.
					int TmpCatSkin = (currentCatSkin+1);
					while(UserInfo.Instance.UserCat.Find(x=>x.CatID == currentCat).UserCatSkin.Find(x=>x.SkinIndex == TmpCatSkin)?.SkinOwn != 1){
						TmpCatSkin += 1;
						
						if( TmpCatSkin > UserInfo.Instance.UserCat.Find(x=>x.CatID == currentCat).UserCatSkin.Count){
							TmpCatSkin = 0;
							break;
						}
					}
					currentCatSkin = TmpCatSkin;
					// Stored so the back button sends this skin with selectCat.
					GameData.Instance.skinIndex = currentCatSkin;
			}
		}else{
			if (Button(480, 210, loadImage("main_role_cat" + currentCat.ToString("00")+ "_" + (n + 1), "cat"), TextAnchor.MiddleCenter, 0.8f, 0, Color.white)
				&& currentCat == GameData.Instance.catID)
			{
				// Same skin search as the skinned branch, starting from the plain look.
				int TmpCatSkin = (currentCatSkin+1);
				while(UserInfo.Instance.UserCat.Find(x=>x.CatID == currentCat).UserCatSkin.Find(x=>x.SkinIndex == TmpCatSkin)?.SkinOwn != 1){
					TmpCatSkin += 1;
					
					if( TmpCatSkin > UserInfo.Instance.UserCat.Find(x=>x.CatID == currentCat).UserCatSkin.Count){
						TmpCatSkin = 0;
						break;
					}
				}

				currentCatSkin = TmpCatSkin;
				GameData.Instance.skinIndex = currentCatSkin;
			}			
		}
		// Ikastone's descriptions.
		Rect layout1 = drawImage(0, 96, loadImage("roleroom_bg2"),TextAnchor.MiddleLeft);

		GUI.BeginGroup(layout1);
		// The name of the ikastone.
		Label (new Rect(0, -118, layout1.width, layout1.height - 20),  GlobalTable.Instance.mCat.Find(x=> x.CatID == currentCat).CatName, new Color(1f, 0.93f, 0.76f), 30, TextAnchor.MiddleCenter);
		string tmpStr = GlobalTable.Instance.mCat.Find(x=> x.CatID == currentCat).CatSkill[0].SkillName;
		string[] skillNamesArray;
		// Without a comma, one is appended so Split always yields at least two parts. "Fire" gives
		// ["Fire", ""], so skillNamesArray[1] is safe to read.
		if(tmpStr.Contains(","))
		{
			skillNamesArray = tmpStr.Split(',');
		}else{
			tmpStr+=",";
			skillNamesArray = tmpStr.Split(',');
		}
		
		// The description of the ikastone.
		if(GameData.Instance.isTryPlay){
			Debug.Log("isTryPlay........");
			Debug.Log("currentCat:"+currentCat);
			Debug.Log("GameData.Instance.catID:"+GameData.Instance.catID);
			// In trial play only the active cat counts as unlocked; any other cat shows its locked
			// description.
			if(currentCat != GameData.Instance.catID){
				Label (new Rect(30, 80, layout1.width - 46, layout1.height), GlobalTable.Instance.mCat.Find (x => x.CatID == currentCat).CatLockDec+"\n\n技能:"+ skillNamesArray[0] +"("+ skillNamesArray[1] +")", new Color(1f, 0.93f, 0.76f), 26, TextAnchor.UpperLeft);
			}else{
				if(currentCat == GameData.Instance.catID){
					Label (new Rect(30, 80, layout1.width - 46, layout1.height), GlobalTable.Instance.mCat.Find (x => x.CatID == currentCat).CatDec, new Color(1f, 0.93f, 0.76f), 26, TextAnchor.UpperLeft);
				}else{
					
				}
				Label (new Rect(30, 80, layout1.width - 46, layout1.height), GlobalTable.Instance.mCat.Find (x => x.CatID == currentCat).CatDec+"\n\n技能:"+ skillNamesArray[0] +"("+ skillNamesArray[1] +")", new Color(1f, 0.93f, 0.76f), 26, TextAnchor.UpperLeft);
			}
		}else{
			// Status -1 shows the locked text; other statuses show the full description with the
			// skill.
			if(UserInfo.Instance.UserCat.Find(x=> x.CatID == currentCat).Status == -1){
				Label (new Rect(30, 80, layout1.width - 46, layout1.height), GlobalTable.Instance.mCat.Find (x => x.CatID == currentCat).CatLockDec+"\n\n技能:"+ skillNamesArray[0] +"("+ skillNamesArray[1] +")", new Color(1f, 0.93f, 0.76f), 26, TextAnchor.UpperLeft);
			}else{
				if(UserInfo.Instance.UserCat.Find(x=> x.CatID == currentCat).Status == 1){
					Label (new Rect(30, 80, layout1.width - 46, layout1.height), GlobalTable.Instance.mCat.Find (x => x.CatID == currentCat).CatDec, new Color(1f, 0.93f, 0.76f), 26, TextAnchor.UpperLeft);
				}else{
					
				}
				Label (new Rect(30, 80, layout1.width - 46, layout1.height), GlobalTable.Instance.mCat.Find (x => x.CatID == currentCat).CatDec+"\n\n技能:"+ skillNamesArray[0] +"("+ skillNamesArray[1] +")", new Color(1f, 0.93f, 0.76f), 26, TextAnchor.UpperLeft);
			}
		
		}
		
		GUI.EndGroup();
		
		// Trial play forces the panel state to 1 for the active cat and -1 for the rest, ignoring
		// the user's real statuses.
		if(GameData.Instance.isTryPlay){
			
			
			
			if(currentCat == GameData.Instance.catID){
				charOperationPanel(1);
				

			}else{
				charOperationPanel(-1);
			}
			
		}else{
			charOperationPanel(UserInfo.Instance.UserCat.Find(x=> x.CatID == currentCat).Status);
		}
		
		// back button
		if (Button(-frameAdjust.x, 80, loadImage("equip_btn_back", "global"))){
			if(GameData.Instance.isTryPlay){
				
			}else{
				// Outside trial play, the choice is sent to the server only when the active cat
				// differs from lastSelectCatID. exitView runs in every case.
				if(lastSelectCatID != GameData.Instance.catID){
					SFS2XServer.Instance.selectCat(GameData.Instance.catID,GameData.Instance.skinIndex);
					openView("MsgView");
					
				}				
			}

			exitView();
		}
		
		// Top filter buttons.
		drawImage(new Vector2(-frameAdjust.x, 416), loadImage("roleroom_bg1"), 0, new Vector2(1.5f, 1), new Vector2(0, 0));
		// Either button toggles both states, so the two entries always stay opposite. {0,1} shows
		// all cats, {1,0} shows owned only, and the state picks each button's image.
		for(int i = 0; i<2; i++){
			if (Button(20 + 128 * i, 418, loadImage("roleroom_sort" + (i + 1) + "_" + charFilterBtnState[i])))
			{
				for (int j = 0; j<2; j++)
				{
					charFilterBtnState[j] = (charFilterBtnState[j] + 1) % 2;
				}
				
				if(charFilterBtnState[1] == 0){
					// Shares the owned list itself rather than a copy, and resets the scroll
					// position so the shorter list starts at its beginning.
					listCat = ownedListCat;
					resetScrollView();
				}else{
					listCat = allListCat;
				}			
				contentSize = new Vector2 (200 * listCat.Count, 180);
			}
		}
				
		// Recomputed each pass. Screens up to 960 px wide use a fixed 960-px frame; wider ones
		// span the screen plus frameAdjust.x on both sides.
		if(Screen.width <=960){
			scrollFrame  = new Rect(0, 462, 960, 190);
		}else{
			scrollFrame  = new Rect(-frameAdjust.x, 462, screenWidth + 2*frameAdjust.x, 190);
		}

		BeginScrollView(scrollFrame, contentSize, itemSize);
		
		// Draws the available cats on the screen
		for(int i = 0; i < listCat.Count; i++)
		{
			int y = 0;
			
			int gradeIdx = GlobalTable.Instance.mCat.Find (x => x.CatID == listCat[i]).CatGrade;
			
			
			// Frames are indexed by grade minus 1 in a reversed list, so grade 1 uses
			// "roleroom_grade4" and grade 4 uses "roleroom_grade1". Clicking picks the cat and its
			// saved skin.
			if (Button(10 + 200 * i, y, catFrameGrade[gradeIdx - 1])){
				
				currentCat = listCat[i];
				
				currentCatSkin = UserInfo.Instance.UserCat.Find (x => x.CatID == currentCat).UseSkin;
				
			}
			
			
			
			
			drawImage(12 + 200 * i, 4, loadImage("roleroom_cat" + listCat[i].ToString("00"), "cat"));
			//draw name
			Label(new Rect(108 + 200 * i, 148, 0, 0), GlobalTable.Instance.mCat[listCat[i] - 1].CatName, Color.white, 28, TextAnchor.MiddleCenter);
			
			// Marks the cat that is currently active in GameData.
			if (listCat[i] == GameData.Instance.catID)
			{
				drawImage(10+200*i, 0, loadImage("roleroom_lable3"));
			}
		}
		
		EndScrollView();
	}
	

	/// <summary>
	/// state is the cat's status code: 1 shows stats, level-up and select; -1 shows the lock; 0
	/// offers coin and diamond purchases; 2 shows a test button; 3 shows a timer and price. Any
	/// other value is only logged.
	/// </summary>
	private void charOperationPanel(int state){
		
		string tmpStr = GlobalTable.Instance.mCat.Find(x=> x.CatID == currentCat).CatSkill[0].SkillName;
		string[] skillNamesArray;
		if(tmpStr.Contains(","))
		{
			skillNamesArray = tmpStr.Split(',');
		}else{
			tmpStr+=",";
			skillNamesArray = tmpStr.Split(',');
		}
		
		switch(state){
		case 1:
			
			GUI.BeginGroup(drawImage(604, 44, loadImage("roleroom_bg4")));
			
			if (GameData.Instance.catID == currentCat && Button(100, 250, loadImage("roleroom_btn_levelup")))
			{
				GameData.Instance.lvUP_catID = currentCat;
				openView("CharLevelUpView");
			}
			
			//Draw HP Information
			Label(new Rect(135, 105, 0, 0), "體力", new Color(0.52f, 0.17f, 0.04f), 30);
			Label(new Rect(135, 160, 0, 0), string.Empty, new Color(0.52f, 0.17f, 0.04f), 28);
			
			int HP = 0;
			if(GameData.Instance.isTryPlay){
				// Trial play reads the level-1 HP row; otherwise the row matching the user's HPLV.
				HP = GlobalTable.Instance.mCat.Find(x => x.CatID == currentCat).CatHP.Find(y=>y.LV == 1).HP;
			}else{
				HP = GlobalTable.Instance.mCat.Find(x => x.CatID == currentCat).CatHP.Find(y=>y.LV == UserInfo.Instance.UserCat.Find (z => z.CatID == currentCat).HPLV).HP;

			}
			Label(new Rect(195, 105, 0, 0), string.Empty + HP, new Color(0.52f, 0.17f, 0.04f), 28);

			//Draw skill information.
			if(GameData.Instance.isTryPlay){
				Label(new Rect(105, 160, 0, 0), skillNamesArray[0] + " LV" + 1, new Color(0.52f, 0.17f, 0.04f), 28, TextAnchor.MiddleLeft);
				Label(new Rect(67, 180, 240, 60), GlobalTable.Instance.mCat.Find(x => x.CatID == currentCat).CatSkill[0].SkillEffect[0].SkillDec, new Color(0.52f, 0.17f, 0.04f), 20, TextAnchor.MiddleCenter);
			}else{
				Label(new Rect(105, 160, 0, 0), skillNamesArray[0] + " LV" + UserInfo.Instance.UserCat.Find (x => x.CatID == currentCat).UserCatSkill.Find(x=>x.SkillIndex == 1).SkillLV, new Color(0.52f, 0.17f, 0.04f), 28, TextAnchor.MiddleLeft);
				// Effects are indexed by level minus 1, so skill level 1 reads SkillEffect[0].
				// Trial play always shows level 1.
				Label(new Rect(67, 180, 240, 60), GlobalTable.Instance.mCat.Find(x => x.CatID == currentCat).CatSkill[0].SkillEffect[(UserInfo.Instance.UserCat.Find (x => x.CatID == currentCat).UserCatSkill[0].SkillLV)-1].SkillDec, new Color(0.52f, 0.17f, 0.04f), 20, TextAnchor.MiddleCenter);
			}
				
			
			GUI.EndGroup();

			//choose cat
			
			if (currentCat ==GameData.Instance.catID)
			{
				drawImage(374, 334, loadImage("roleroom_selected"));
			}
			else if (Button(356, 334, loadImage("roleroom_btn_select")))
			{
				// The old active cat is saved before being overwritten, then the viewed skin is
				// copied. The intro clip "Audio/intro/cat<ID>_intro" is played only for owned
				// cats.
				lastSelectCatID = GameData.Instance.catID;
				GameData.Instance.catID = currentCat;
				GameData.Instance.skinIndex = currentCatSkin;
				
				if(UserInfo.Instance.UserCat.Find(x=>x.CatID == currentCat).Status == 1){
					GameData.Instance.catClip = (AudioClip)Resources.Load("Audio/intro/cat"+currentCat+"_intro");
					audio.PlayOneShot(GameData.Instance.catClip);
				}
				
			}
			
			break;
			
		case -1:
				drawImage(674, 88, loadImage("roleroom_t_buy"));
				drawDiamondBuyButton();
				
				drawImage(374, 344, loadImage("roleroom_lock"));
				break;
			
		case 3:
				drawImage(332, 84, loadImage("roleroom_lable2_l"));
				
				GUI.BeginGroup(drawImage(374, 344, loadImage("roleroom_bg3")));
				Label(new Rect(102, 27, 0, 0), "剩餘時間：24:00", Color.white, 24, TextAnchor.MiddleCenter);
				GUI.EndGroup();
				
				
				
				
				drawImage(674, 88, loadImage("roleroom_t_buy"));
			
					drawDiamondBuyButton();
					
					int coinNum = GlobalTable.Instance.mCat.Find(x => x.CatID == currentCat).CatBuyCoin;
					if (Button(650, 312, loadImage("roleroom_btn_buy3")))
					{
					}
					
					
					// Draw number on button
					// "shop_num_0.png"  "shop_num_1.png" ... "shop_num_9.png"
					drawCustomText(""+coinNum,"shop_num_","shop",890,350);
					
				
			
			break;
			
		case 2:
				drawImage(674, 88, loadImage("roleroom_t_buy"));
				drawDiamondBuyButton();
				
				if (Button(356, 334, loadImage("roleroom_btn_test")))
				{
				}
			break;
			
		case 0:
				drawImage(674, 88, loadImage("roleroom_t_buy"));
				drawDiamondBuyButton();
				
				// This coinNum is the variable declared in the case-3 section, since switch
				// sections share one scope. It is assigned afresh here.
				coinNum = GlobalTable.Instance.mCat.Find(x => x.CatID == currentCat).CatBuyCoin;
				if (Button(670, 246, loadImage("roleroom_btn_buy3")))
				{

					// Coins are checked locally before buyCat is sent. The coin path passes 1 and
					// the diamond path passes 2; a shortfall sets the no-coin message type
					// instead.
					if (UserInfo.Instance.Coin >= coinNum)
					{
						SFS2XServer.Instance.buyCat(currentCat,1);
						openView("MsgView");
						

					}
					else
					{
						GameData.Instance.msgType = GameData.MSG_NO_COIN_FROM_BUY;
						openView("MsgView");
						Debug.Log ("need coin");
					}
				}
				
				// Draw number on button
				// "shop_num_0.png"  "shop_num_1.png" ... "shop_num_9.png"
				drawCustomText(""+coinNum,"shop_num_","shop",890,281);
			
			break;
			
			default:
				Debug.Log("The state is "+state);
				break;
			
		}
	
	}
	
	private void drawDiamondBuyButton(){
		int diamondNum = GlobalTable.Instance.mCat.Find(x => x.CatID == currentCat).CatBuyDiamond;
		
		if (Button(670, 150, loadImage("roleroom_btn_buy")))
		{
					// Blue and red diamonds are pooled against the price.
					if ((UserInfo.Instance.BlueDiamond + UserInfo.Instance.RedDiamond) >= diamondNum)
					{
						SFS2XServer.Instance.buyCat(currentCat,2);
						openView("MsgView");
					}
					else
					{
						GameData.Instance.msgType = GameData.MSG_NO_DIAMOND_FROM_BUY;
						openView("MsgView");
						Debug.Log ("need dd");
					}
				}
				
	
		
		
		// Draw number on button
		// "shop_num_0.png"  "shop_num_1.png" ... "shop_num_9.png"
		drawCustomText(""+diamondNum,"shop_num_","shop",800,200);
	}
	
	/// <summary>
	/// Draws a number from per-character images named fileName plus the character, right-anchored
	/// and spaced 22 px apart. For "150" at x 890, the digits are placed at 824, 846 and 868.
	/// </summary>
	private void drawCustomText(string text,string fileName,string folderName,int x,int y){
		
		char[] charAry = text.ToCharArray();
		int nunOfChar = charAry.Length;
		
		
		for(int i = 0;i < charAry.Length;i++){
			drawImage(new Vector2(x-22*(nunOfChar-i),y),loadImage(fileName+charAry[i],folderName),TextAnchor.MiddleRight);
		}
		
	}
	
}
