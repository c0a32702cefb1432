/*
 * Draws the stage-select panel for the stage chosen in GameData and starts play from it, using
 * BasicView's immediate-mode GUI calls, so drawView repeats every frame and button presses are
 * handled inline. In try-play mode the panel shows fixed text and images, and its start button
 * loads the stage and the Game scene directly. Otherwise it reads the stage from GlobalTable and
 * the player's medals and clues from UserInfo, and its start button checks energy, loads the
 * stage, deducts energy through SFS2XServer and opens MsgView. The isStart flag stops a second
 * start from running, and a friend ranking strip from FriendsInfo is drawn below the panel; Awake
 * records startTime for the blinking images and registers the instance in the static field that
 * delegates() returns, which OnDestroy clears.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities.Data;
using System.Collections.Generic;

public class SelectPlayView : BasicView{
	public const int ENERGY_NO_OPEN_ERR = 39;
	public const int ENERGY_LESS_OPEN_ERR = 40;
	public const int STAGR_RANK_ERR = 66;

	//******for tween
	private bool isFoldIn = false;
	
	private float left_FoldIn_x = 70;
	private float right_FoldIn_x = 445;
	private float foldIn_x_target = 245;
	
	//******for tween end
	
	private GUISkin skin;
	private GUIStyle style;	
	
	private int startTime;
	
	//******for scrollview
	private int start_x;  
	private int start_y; 
	private bool isStart = false;
	private Touch touch;
	private float deltaPos;
	private float lastPos;
	
	
	private Vector2 scrollPosition = Vector2.zero; 
	private Rect scrollFrame = new Rect(465, 205, 388, 380);
	private Vector2 contentSize = new Vector2(388, 960);
	private Vector2 itemSize = new Vector2(389, 1);
	
	public int adjustX = 100;
	public int adjustY = 32;
	public int adjustSize = 28;
	
	
	//******for scrollview	
	
	
	public static SelectPlayView _SelectPlayView = null;
    /// <summary>
    /// Returns the instance registered in Awake, or null before Awake runs or after OnDestroy.
    /// </summary>
    public static SelectPlayView delegates()
    {
        return _SelectPlayView;
    }
	
	/// <summary>
	/// Starts a stage without the button's energy check: isStart is set at once, one frame passes
	/// through yield return null, then the stage is loaded with day scene 0, energy is deducted and
	/// MsgView is opened.
	/// </summary>
	IEnumerator waitStartGameAnimation(){
		isStart = true;
		yield return null;
		int dayscence = 0;
		
		int stageindex = Singleton<GameData>.Instance.StageIndex;
		int mapid = Singleton<GameData>.Instance.MapID;
		Debug.Log("mapid: " + mapid + ",stageindex: " + stageindex);
		
		
		Singleton<StageData>.Instance.loadStage(mapid,stageindex,dayscence);
		Singleton<SFS2XServer>.Instance.minusEnergy();
		
		openView("MsgView");
		
	}
	/// <summary>
	/// Runs waitStartGameAnimation as a coroutine on this MonoBehaviour, so its steps continue
	/// after this call has returned.
	/// </summary>
	public void StartGameAnimation(){
		StartCoroutine(waitStartGameAnimation());
	}
	
	/// <summary>
	/// Draws the whole view for one GUI pass; everything from the background to the rank arrows
	/// sits in a group at 60,105, so coordinates inside it are relative to that corner.
	/// </summary>
	public override void drawView(){
		// The full-screen mask is drawn first so the panel and ranking strip are painted over it.
		drawImage(-screenWidth/2,-screenHeight/2, loadImage("main_mask" , "global") , 0f ,2);
		drawUpperInfoBars();	
		GUI.BeginGroup(new Rect(60,105,838,520));
		drawImage(0,0,loadImage("select_bg1"));
		
		// Try-play shows a fixed stage: level-up items 3 and 4, three empty medal slots, clues 1
		// to 3 always dimmed, and a start button that neither checks nor deducts energy.
		if(Singleton<GameData>.Instance.isTryPlay){
			//******map name
			Label(new Rect(74,22,332,44),"喵喵大草原",Color.white, 30 , TextAnchor.MiddleCenter);
			
				
			//******lv up item
			int lvupitem_x = 355;
			int lvupitem_y = 102;
			Label(new Rect(lvupitem_x,lvupitem_y,120,54),"可獲得\n升級道具",new Color(0.52156862f, 0.2666667f, 0.1254902f, 1), 26 , TextAnchor.MiddleCenter);
			
			int lvupitem_ix = 524;
			int lvupitem_iy = 96;
			drawImage(lvupitem_ix,lvupitem_iy, loadImage("lvupitem_" + 3, "lvupitem") , 0f , 0.62f , TextAnchor.UpperCenter);
			drawImage(lvupitem_ix + 94,lvupitem_iy, loadImage("lvupitem_" + 4,"lvupitem") , 0f , 0.62f , TextAnchor.UpperCenter);
			
			
		
			//******Medals
			int medals_x = 522;
			int medals_y = 24;		
			// Three empty medal slots 96 px apart; in the normal branch, earned medals are drawn
			// over them.
			for(int i =0 ;i < 3;i++){
				drawImage( medals_x+96*i, medals_y, loadImage("select_i_reward0"), 0f , 1 , TextAnchor.UpperCenter);
			}
			
			
			//******stage image
			drawImage(225,188, loadImage("map" + Singleton<GameData>.Instance.MapID + "stage" + Singleton<GameData>.Instance.StageIndex) , TextAnchor.UpperCenter);
			
			
			//******Info
			Label(new Rect(430 , 204 , 338 , 158),"前方是一望無際的寬闊大草原，曾經是喵國王的勇士們努力捍衛保護的土地，讓喵喵們可安心無虞地奔馳在此。", Color.black , 26);
			
			//******clue
			int clue_x = 140;
			int clue_y = 100;	
			for(int i =0 ; i < 3 ;i++){
					// The colour is saved and restored around each dim draw so only that image is
					// tinted 0.2 grey.
					Color prevColor = GUI.color;
					GUI.color = new Color(0.2f, 0.2f, 0.2f, 1);
					drawImage(clue_x+76*i,clue_y,loadImage("clue_" + (i+1), "clue" ) ,0f ,0.52f , TextAnchor.UpperCenter);
					GUI.color = prevColor;						
			}
		
			
			
			
			//******into btn
			
			int btn_x = 648;
			int btn_y = 386;
			// Blinks the start button between its _0 and _1 images every quarter second: at 0.3 s
			// past startTime, 0.3*4 = 1.2 and 1.2 % 2 = 1.2, cast to 1; at 0.6 s it is 2.4 % 2 =
			// 0.4, cast to 0.
			int isShowNew = (int)((Time.time-startTime)*4 % 2);
			if(Button(btn_x,btn_y, loadImage("select_btn_into_" + isShowNew), TextAnchor.UpperCenter)){
							
			
				int dayscence = 0;
				
				int stageindex = Singleton<GameData>.Instance.StageIndex;
				int mapid = Singleton<GameData>.Instance.MapID;
				Debug.Log("mapid: " + mapid + ",stageindex: " + stageindex);
				
				Singleton<StageData>.Instance.loadStage(mapid,stageindex,dayscence);
				
				// Switches straight to the Game scene after loading the stage data, without going
				// through MsgView.
				Application.LoadLevel ("Game");
			}
			
		}
		else{		
			//******map name
			
			
			
			
			Stage stageChoose =  Singleton<GlobalTable>.Instance.mMapStage.Find(x => x.MapID == Singleton<GameData>.Instance.MapID).StageList.Find(x => x.StageID == Singleton<GameData>.Instance.StageID);
			
			
			// stageChoose is the stage whose StageID matches GameData, inside the map whose MapID
			// matches; its name, description, level-up items, clues and type drive the rest of
			// this branch.
			Label(new Rect(74,22,332,44),"" + stageChoose.StageName,Color.white, 30 , TextAnchor.MiddleCenter);
			
			
			//******lv up item
			int lvupitem_x = 355;
			int lvupitem_y = 102;
			Label(new Rect(lvupitem_x,lvupitem_y,120,54),"可獲得\n升級道具",new Color(0.52156862f, 0.2666667f, 0.1254902f, 1), 26 , TextAnchor.MiddleCenter);
			
			int lvupitem_ix = 524;
			int lvupitem_iy = 96;
			// Two level-up item slots 94 px apart; a null array skips both, and an ID of 0 leaves
			// that slot empty, so {0, 5} draws only lvupitem_5, in the second slot.
			for(int i =0 ;i < 2 ;i++){
				if(stageChoose.BoxLVUpItemID == null){
					continue;
				}
				if(stageChoose.BoxLVUpItemID[i] == 0){
					continue;
				}
				int _lvUpItemID = stageChoose.BoxLVUpItemID[i];
				
				drawImage(lvupitem_ix+94*i,lvupitem_iy, loadImage("lvupitem_" + _lvUpItemID, "lvupitem") , 0f , 0.62f , TextAnchor.UpperCenter);
			}
		
			//******Medals
			int medals_x = 522;
			int medals_y = 24;		
			for(int i =0 ;i < 3;i++){
				drawImage( medals_x+96*i, medals_y, loadImage("select_i_reward0"), 0f , 1 , TextAnchor.UpperCenter);
			}
			// The Medals value of the player's UserStage entry for this stage sets how many slots
			// are overlaid; slot i gets select_i_reward(i+1), so 2 draws reward1 and reward2 over
			// the first two empty slots.
			int medalCount = Singleton<UserInfo>.Instance.UserStage.Find(x => x.StageID == Singleton<GameData>.Instance.StageID).Medals;			
			for(int i = 0 ; i <  medalCount  ; i++ ){
				drawImage( medals_x+96*i, medals_y, loadImage("select_i_reward" + (i+1)), 0f , 1 , TextAnchor.UpperCenter);
			}

			
			
			
			//******stage image
			drawImage(225,188, loadImage("map" + Singleton<GameData>.Instance.MapID + "stage" + Singleton<GameData>.Instance.StageIndex) , TextAnchor.UpperCenter);
			
			
			//******Info
			Label(new Rect(430 , 204 , 338 , 158), stageChoose.StageDec, Color.black , 26);
			
			
			//******shop btn
			int shopBtn_x = 674;
			int shopBtn_y = 96;
			if(Button(shopBtn_x,shopBtn_y, loadImage("select_btn_shop"))){
				openView("ShopView");	
			}
			int isShowNew = (int)((Time.time-startTime)*4 % 2);
			int newBadge_y = 72;
			// The badge above the shop button bobs 7 px in step with the blinking start button
			// while getNewTreasure or getNewLVUpItem is set.
			if(Singleton<GameData>.Instance.getNewTreasure || Singleton<GameData>.Instance.getNewLVUpItem){
				drawImage(shopBtn_x,newBadge_y + ( 7 * isShowNew),loadImage("new"));
			}
			
			
			//******clue
			int clue_x = 140;
			int clue_y = 100;	
			// Only clues the player has a UserClue record for are drawn; stages of type 2 hide
			// them, clues with Count 0 are drawn dimmed and the rest at full colour.
			for(int i =0 ; i < 3 ;i++){
				if(stageChoose.Clue == null){
					continue;
				}
				
				
				int stageClueID = stageChoose.Clue[i];
				if(Singleton<UserInfo>.Instance.UserClue.Find(x => x.ClueID == stageClueID) != null){
					
					
					if(stageChoose.StageType == 2){
						continue;
					}
					
					
					if(Singleton<UserInfo>.Instance.UserClue.Find(x => x.ClueID == stageClueID).Count != 0){
						drawImage(clue_x+76*i,clue_y,loadImage("clue_" + stageClueID, "clue" ) ,0f ,0.52f , TextAnchor.UpperCenter);
					
					}
					else{
						Color prevColor = GUI.color;
						GUI.color = new Color(0.2f, 0.2f, 0.2f, 1);
						drawImage(clue_x+76*i,clue_y,loadImage("clue_" + stageClueID, "clue" ) ,0f ,0.52f , TextAnchor.UpperCenter);
						GUI.color = prevColor;					
					}

				}				
			}
		

			
			//******into btn
			
			int btn_x = 710;
			int btn_y = 386;
			
			
			
			
			
			// Type 4 stages are time-limited: the start button appears only while time remains,
			// and a closing message replaces the countdown once it runs out.
			if(stageChoose.StageType == 4){
				// The limited-stage entry is matched by TaskValue2 equal to StageID, and its
				// TaskValue1 string is parsed as a count of seconds before limitTimerCount is
				// subtracted.
				string duringtime = Singleton<ActivityInfo>.Instance.LimitStageList.Find(x => x.TaskValue2 == Singleton<GameData>.Instance.StageID).TaskValue1;
				long duringtimelong = long.Parse(duringtime) - Singleton<GameData>.Instance.limitTimerCount;
				System.TimeSpan t = System.TimeSpan.FromSeconds(duringtimelong);
				
				if(duringtimelong <= 0){
					Label(new Rect(60,320,320,0),"" + "限時關卡結束~下回請早唷!!", Color.black , 25 , TextAnchor.UpperCenter);	
				
				}
				else{
					// Formats the remaining seconds as hours, minutes and seconds: 3725 shows
					// 01:02:05; TimeSpan.Hours leaves out whole days, so 90000 seconds shows
					// 01:00:00.
					Label(new Rect(60,320,320,0), "限時倒數" + string.Format("{0:00}:{1:00}:{2:00}", t.Hours, t.Minutes, t.Seconds ) , Color.black , 25 , TextAnchor.UpperCenter);
					if(Button(btn_x,btn_y, loadImage("select_btn_into_" + isShowNew), TextAnchor.UpperCenter)){
						
						// Either kind of energy above zero lets play start; with none, MsgView
						// opens with msgType set to MSG_NO_COOKIE_FROM_BUY instead.
						if(Singleton<UserInfo>.Instance.ExtraEnergy > 0 || Singleton<UserInfo>.Instance.Energy > 0){
							// isStart stays true once set, so later presses close the group opened
							// at the top and return, skipping the rest of this frame's drawing;
							// the EndGroup keeps the GUI group calls balanced.
							if(isStart){
								GUI.EndGroup();
								return ;	
							}
							Debug.Log("GC BasicView...");

							isStart = true;
							
							int dayscence = 0;							
							int stageindex = Singleton<GameData>.Instance.StageIndex;
							int mapid = Singleton<GameData>.Instance.MapID;
							Debug.Log("mapid: " + mapid + ",stageindex: " + stageindex);
							
							// Stage data is loaded first, then GameData's rank ID lists are
							// cleared, and only after that is energy deducted and MsgView opened.
							Singleton<StageData>.Instance.loadStage(mapid,stageindex,dayscence);
							
							
							Singleton<GameData>.Instance.getRankListStageID.Clear();
							Singleton<GameData>.Instance.getRankListMapID.Clear();
							
							// showAdCount grows by one for each stage started from this button.
							Singleton<GameData>.Instance.showAdCount = Singleton<GameData>.Instance.showAdCount + 1 ;
							if(Singleton<GameData>.Instance.isTryPlay){
								//什麼都不做
							}
							else if( Singleton<GameData>.Instance.showAdCount % 2 == 0 && (Singleton<UserInfo>.Instance.BlueDiamond > 0 || Singleton<UserInfo>.Instance.HadPay == 1)){
							} 
								
							Singleton<SFS2XServer>.Instance.minusEnergy();
							openView("MsgView");
							
							BasicView.gc();
						}
						else{
							Singleton<GameData>.Instance.msgType = GameData.MSG_NO_COOKIE_FROM_BUY;
							openView("MsgView");						
						}					
					}
				}
				
			}
			else{
				// Stages that are not time-limited run the same start sequence as the limited
				// branch above, with no time check.
				if(Button(btn_x,btn_y, loadImage("select_btn_into_" + isShowNew), TextAnchor.UpperCenter)){				   
					if(Singleton<UserInfo>.Instance.ExtraEnergy > 0 || Singleton<UserInfo>.Instance.Energy > 0){
						if(isStart){
							GUI.EndGroup();
							return ;	
						}
						Debug.Log("GC BasicView...");

						
						isStart = true;
						
						int dayscence = 0;						
						int stageindex = Singleton<GameData>.Instance.StageIndex;
						int mapid = Singleton<GameData>.Instance.MapID;
						Debug.Log("mapid: " + mapid + ",stageindex: " + stageindex);						
						Singleton<StageData>.Instance.loadStage(mapid,stageindex,dayscence);
						
						Singleton<GameData>.Instance.getRankListStageID.Clear();
						Singleton<GameData>.Instance.getRankListMapID.Clear();
						
						Singleton<GameData>.Instance.showAdCount = Singleton<GameData>.Instance.showAdCount + 1 ;
						if(Singleton<GameData>.Instance.isTryPlay){
							//什麼都不做
						}
						else if( Singleton<GameData>.Instance.showAdCount % 2 == 0 && (Singleton<UserInfo>.Instance.BlueDiamond > 0 || Singleton<UserInfo>.Instance.HadPay == 1)){
						} 
							
						Singleton<SFS2XServer>.Instance.minusEnergy();
						openView("MsgView");
						
						BasicView.gc();
					}
					else{
						Singleton<GameData>.Instance.msgType = GameData.MSG_NO_COOKIE_FROM_BUY;
						openView("MsgView");	
					}					
				}
			}
			
			
			//******watch rank	
			if(Singleton<FriendsInfo>.Instance.mFriendStageRank != null) {
				if(Singleton<FriendsInfo>.Instance.mFriendStageRank.Find(x => x.StageID == Singleton<GameData>.Instance.StageID) != null) {
				
						
						// The arrows appear only when this stage's friend rank list has more than
						// two entries, the same threshold as the strip drawn below.
						if(Singleton<FriendsInfo>.Instance.mFriendStageRank.Find(x => x.StageID == Singleton<GameData>.Instance.StageID).mFriendRankInfo.Count > 2){
							int rankBtn_x = 30;
							int rankBtnr_x = 585;
							int rankBtn_y = 370;
							
							
							if(Button(rankBtn_x, rankBtn_y, loadImage("select_arrl_1") , TextAnchor.UpperCenter , true)){	
								// The left arrow calls resetScrollView with no arguments; the
								// right arrow passes an offset.
								resetScrollView();					
							}
							
							if(Button(rankBtnr_x,rankBtn_y, loadImage("select_arrr_1") , TextAnchor.UpperCenter , true)){			
								Debug.Log("FriendsInfo.Instance.mFriendStageRank.Count:"+Singleton<FriendsInfo>.Instance.mFriendStageRank.Find(x => x.StageID == Singleton<GameData>.Instance.StageID).mFriendRankInfo.Count);							
								// The count is capped at 10, like the strip's panel count, and the
								// offset passed is -count*130+390: 5 entries give -260, and 12
								// entries, capped to 10, give -910.
								int countNum = Singleton<FriendsInfo>.Instance.mFriendStageRank.Find(x => x.StageID == Singleton<GameData>.Instance.StageID).mFriendRankInfo.Count;
								//如果countNum大於10 direction要是10
								if(countNum>10){
									countNum = 10;
								}
																
								resetScrollView(-1*countNum*130+390 , 0);
							}							
						}
					
					
				}
			}
			
			
		
		
		}
		
		
		// Closes the group opened at the start of drawView; the ranking strip and close button
		// below use coordinates that are not offset by 60,105.
		GUI.EndGroup();

		
		if(Singleton<FriendsInfo>.Instance.mFriendStageRank != null) {
			if(Singleton<FriendsInfo>.Instance.mFriendStageRank.Find(x => x.StageID == Singleton<GameData>.Instance.StageID) != null) {
				
				// friendRankInfoCount is the full list size, while friendRankInfoCountForControl
				// caps the panels at 10, so 14 entries draw only the first 10 on a scroll content
				// 1300 px wide.
				int friendRankInfoCount = Singleton<FriendsInfo>.Instance.mFriendStageRank.Find(x => x.StageID == Singleton<GameData>.Instance.StageID).mFriendRankInfo.Count;
				
				Texture2D panel = loadImage("select_rank_bg1" , "stage");
				string myNickname = "";
				string myValue = "";
				int myRank = 0;
				int panelImageWidth = 82;
				int panelImageHeight = 82;
		
				
				int friendRankInfoCountForControl = friendRankInfoCount;
				if(friendRankInfoCount > 10){
					friendRankInfoCountForControl = 10;
				}
				
				if(friendRankInfoCount > 2){	
					Rect wPos = new Rect(113,477,380,130);
			        Vector2 wSize = new Vector2(130*friendRankInfoCountForControl,130);
			        Vector2 wOffset = new Vector2(5, 130);
			        BeginScrollView(wPos, wSize, wOffset);  
					
					
					// Searches the whole list, not only the first 10, for the current user's
					// entry; the first match sets name, score and rank, and if none matches,
					// myRank stays 0 and both texts stay empty.
					for(int i = 0 ; i < friendRankInfoCount ; i++){
						FriendRankInfo mFriendRankInfoItem = Singleton<FriendsInfo>.Instance.mFriendStageRank.Find(x => x.StageID == Singleton<GameData>.Instance.StageID).mFriendRankInfo[i];
						
						if(Singleton<UserInfo>.Instance.UserID == mFriendRankInfoItem.UserID){
							myNickname = mFriendRankInfoItem.NickName;
							myValue = mFriendRankInfoItem.Score.ToString();
							myRank = mFriendRankInfoItem.Rank;
							
							break;
						}
					}
					
					for(int i = 0 ; i < friendRankInfoCountForControl ; i++){
						// Each panel is a button at 129 px spacing with no action on press;
						// avatars are centred by subtracting the 82 px image size from the panel
						// size and halving the result.
						if(Button(129*i, 0, panel , TextAnchor.UpperLeft , 1, 0, Color.white , true)){		
						}
						FriendRankInfo friendRankInfoItem = Singleton<FriendsInfo>.Instance.mFriendStageRank.Find(x => x.StageID == Singleton<GameData>.Instance.StageID).mFriendRankInfo[i];
						Label( new Rect(129*i , 3 ,panel.width ,20) , friendRankInfoItem.NickName , Color.black , 20 , TextAnchor.UpperCenter  );
						
						FriendsTable friendtable = Singleton<FriendsInfo>.Instance.mFriendsInfo.Find(x => x.UserID == friendRankInfoItem.UserID) ;
						// The player's own entry uses UserInfo.Image when SocialType is 1 or 2 and
						// an image exists, else the cat sprite for catID padded to two digits, as
						// in friend_cat07; friends use their FriendsTable entry the same way, with
						// SocialType as a string and scale 1 for type 1.
						if(friendRankInfoItem.UserID.Equals(Singleton<UserInfo>.Instance.UserID)){
							Texture2D rank_cat = loadImage("friend_cat" + Singleton<GameData>.Instance.catID.ToString("00") , "cat");
							if( Singleton<SFS2XServer>.Instance.SocialType == 1 && Singleton<UserInfo>.Instance.Image != null){								
								drawImage(129*i + (panel.width - panelImageWidth)/2, (panel.height - panelImageHeight)/2, Singleton<UserInfo>.Instance.Image, 0f ,1.6f , TextAnchor.UpperLeft);
							} else if( Singleton<SFS2XServer>.Instance.SocialType == 2 && Singleton<UserInfo>.Instance.Image != null){								
								drawImage(129*i + (panel.width - panelImageWidth)/2, (panel.height - panelImageHeight)/2, Singleton<UserInfo>.Instance.Image, 0f ,1.6f , TextAnchor.UpperLeft);
							} else {
								drawImage(129*i + (panel.width - panelImageWidth)/2, (panel.height - panelImageHeight)/2, rank_cat);
							}							
						}
						else {
							Texture2D rank_cat = loadImage("friend_cat" + friendtable.CatID.ToString("00") , "cat");
							if(friendtable.SocialType == "1" && friendtable.Image != null){								
								drawImage(129*i + (panel.width - panelImageWidth)/2, (panel.height - panelImageHeight)/2, friendtable.Image, 0f ,1 , TextAnchor.UpperLeft);
							}
							else if(friendtable.SocialType == "2" && friendtable.Image != null){
								drawImage(129*i + (panel.width - panelImageWidth)/2, (panel.height - panelImageHeight)/2, friendtable.Image, 0f ,1.6f , TextAnchor.UpperLeft);
							}
							else{
								drawImage(129*i + (panel.width - panelImageWidth)/2, (panel.height - panelImageHeight)/2, rank_cat);
							}		
						}
						
						
						Texture2D rankPlaceImage = loadImage("rank_place1", "stage");
						// Ranks 1 to 3 get their own place image; any other rank uses rank_place4,
						// and the rank number is drawn over it.
						if(friendRankInfoItem.Rank < 4){
							drawImage(129*i + (panel.width - panelImageWidth)/2 -rankPlaceImage.width/3, (panel.height - panelImageHeight)/2, loadImage("rank_place" + friendRankInfoItem.Rank, "stage"), 0f ,0.8f , TextAnchor.UpperLeft);							
						} else {
							drawImage(129*i + (panel.width - panelImageWidth)/2 -rankPlaceImage.width/3, (panel.height - panelImageHeight)/2, loadImage("rank_place4", "stage"), 0f ,0.8f , TextAnchor.UpperLeft);							
						}
						
						Label(new Rect(129*i + (panel.width - panelImageWidth)/2 -rankPlaceImage.width/3+5, (panel.height - panelImageHeight)/2+10, 30, 30), friendRankInfoItem.Rank.ToString(), Color.black, 22, TextAnchor.UpperCenter); 

						Label(new Rect(129*i, panel.height-22, panel.width ,50) , friendRankInfoItem.Score.ToString() , new Color32(0 , 101 , 145 , 255) , 22 , TextAnchor.UpperCenter); 
					}
					
					EndScrollView();
					
					//***my pic and data***					
					int wposX = 500;
					int wposY = 477;
					if(Button(wposX, wposY, loadImage("select_rank_bg2", "stage") , TextAnchor.UpperLeft , 1, 0, Color.white , true)){			
					}
					Texture2D the_cat = loadImage("friend_cat" + Singleton<GameData>.Instance.catID.ToString("00") , "cat");
					Label( new Rect(wposX ,wposY + 3 ,panel.width ,20) , myNickname , Color.white , 20 , TextAnchor.UpperCenter  );
					
					
					if( Singleton<SFS2XServer>.Instance.SocialType == 1 && Singleton<UserInfo>.Instance.Image != null){						
						drawImage(wposX + (panel.width - panelImageWidth)/2, wposY + (panel.height - panelImageHeight)/2, Singleton<UserInfo>.Instance.Image, 0f ,1.6f , TextAnchor.UpperLeft);
					} else if( Singleton<SFS2XServer>.Instance.SocialType == 2 && Singleton<UserInfo>.Instance.Image != null){						
						drawImage(wposX + (panel.width - panelImageWidth)/2, wposY + (panel.height - panelImageHeight)/2, Singleton<UserInfo>.Instance.Image, 0f ,1.6f , TextAnchor.UpperLeft);
					} else {
						drawImage(wposX + (panel.width - the_cat.width)/2 , wposY + (panel.height - the_cat.height)/2, the_cat);
					}
					
					
					
					Texture2D placeImage = loadImage("rank_place4", "stage");
					// A myRank of 0 means the player was not in the list, so, as with ranks above
					// 3, it shows rank_place4, with the number 0 on it.
					if(myRank>3 || myRank == 0){
						placeImage = loadImage("rank_place4", "stage");
					}
					else{
						placeImage = loadImage("rank_place" + myRank, "stage");
					}
					drawImage(wposX + (panel.width - the_cat.width)/2 -placeImage.width/3, wposY + (panel.height - the_cat.height)/2, placeImage, 0f ,0.8f , TextAnchor.UpperLeft);							
					
					Label(new Rect(wposX + (panel.width - the_cat.width)/2 -placeImage.width/3+5, wposY + (panel.height - the_cat.height)/2+10, 30, 30), myRank.ToString(), Color.black, 22, TextAnchor.UpperCenter); 
					
					Label(new Rect(wposX, wposY + panel.height-22, panel.width ,50) , myValue , new Color32(255 , 218 , 99 , 255) , 22 , TextAnchor.UpperCenter); 				
				}						
			}
		}
		
		// The close button at the top right calls exitView.
		if(Button(912,98, loadImage("play_btn_close" , "global") , TextAnchor.UpperRight)){
			exitView();	
		}
		
		
		//******for scrollview

		//******for scrollview
	}
	void Awake() {
		
		// The frame-rate target follows the quality setting in GameData.
		if(Singleton<GameData>.Instance.highQualityOn){
			Application.targetFrameRate = ConstantParam.HIGH_FPS;			
		}
		else{
			Application.targetFrameRate = ConstantParam.LOW_FPS;		
		}
		image_folder = "stage";
		_SelectPlayView = this;
		
		// startTime is truncated to a whole second, and the blink phase counts from it.
		startTime = (int)Time.time;
		
	}
	
	protected override void OnDestroy(){
		// Clears the static field so delegates() no longer returns a destroyed view.
		_SelectPlayView = null;
	}
	
	void Update(){		
	}
	
	
}
