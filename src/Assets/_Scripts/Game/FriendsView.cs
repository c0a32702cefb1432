/*
 * Draws a friends screen with a gift-point meter and three clickable tabs: a scrolling friend list
 * with per-friend gift buttons and cooldowns, a nine-digit keypad for adding a friend by ID, and a
 * display of the player's own ID. drawView runs each GUI pass, draws the shared frame, then calls
 * drawFriendPanel for the tab's content. The friend-list rows are drawn afterwards in screen
 * coordinates. Friend data, the gift-popup flag and the reward flag live in shared singletons,
 * which server calls fill in while MsgView is shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendsView : BasicView {
	public const int ADD_FRIEND_SUCCESS = 34;
	public const int ADD_FRIEND_ERR = 35;

	#region public variables
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no instance is alive.
	/// </summary>
	public static FriendsView _FriendsView = null;

	public int[] adjustX = new int[5];
	public int[] adjustY = new int[5];

	#endregion

	#region private variables

	private List<Texture2D> tabBG;
	private Texture2D currentTabBG;
	private Rect scrollFrame = new Rect(50f, 218f, 960f, 384f);
	private Vector2 contentSize = new Vector2(845f, 200f); // ---- adjus by data length/ default = 2 rows ---
	private Vector2 itemSize = new Vector2(845f, 1f);
	private int ActivatedTabIndex;
	private float maxGiftPoint = 100f;

	private float googleSliderValue = 1f;
	private float fbSliderValue = 1f;

	private bool isLoginInFB;
	private bool isLoginInGooglePlus;

	/// <summary>
	/// Digits typed on the keypad tab, at most nine, in typing order.
	/// </summary>
	private List<int> friendIDList = new List<int>();
	/// <summary>
	/// Seconds left for the gift popup in showMessage; reset to 2 once it runs out.
	/// </summary>
	private float timer = 2.0f;

	#endregion

	#region public function
	public static FriendsView delegates(){
		return _FriendsView;
	}

	/// <summary>
	/// The popup flag is cleared first so a stale flag never shows the popup on entry. Try-play
	/// skips the server request. If the list is still null, a fetch is requested and MsgView is
	/// opened while waiting.
	/// </summary>
	void Start () {
		Singleton<FriendsInfo>.Instance.isDisplayColumn = false;
		if (Singleton<GameData>.Instance.isTryPlay)
			return;

		if (Singleton<FriendsInfo>.Instance.mFriendsInfo == null) {
			// --- 要求Server好友名單 今天還剩餘addfriend count ---
			Singleton<SFS2XServer>.Instance.getFriendList();
			openView ("MsgView");
		}
	}

	#endregion
	
	#region private function
	void Awake(){
        image_folder = "gift";
		backgroundSrc = string.Empty;
		_FriendsView = this;
		ActivatedTabIndex = 0;
		// Preloaded backgrounds, indexed by the tab number that drawFriendPanel switches on.
		tabBG = new List<Texture2D>(){loadImage("friend_bg1"),loadImage("friend_bg2"),loadImage("friend_bg3"),loadImage("friend_bg4")};
		isLoginInFB = false;
		isLoginInGooglePlus = false;

	}
	
	void Update () {
		base.Update ();
 	}
	
	#endregion
	
	#region Messages
	
	protected override void OnDestroy() {
		_FriendsView = null;
	}
	
	#endregion Messages
	
	public override void drawView() {

		// The mask is offset by half the screen size so that, at scale 2, it covers the whole
		// screen behind the panel.
		drawImage(-screenWidth/2,-screenHeight/2, loadImage("main_mask","global"), 0, 2);
		
		// Coordinates inside this group are relative to the panel's top-left corner until the
		// matching EndGroup.
		GUI.BeginGroup(drawImage(25,78,loadImage("friend_bg")));

		drawImage( new Rect(0, 0, 912, 556), loadImage("friend_bg" + (ActivatedTabIndex + 1)));
		
		for(int i = 0; i < 3; i++)
		{
			// Tabs are spaced 174 px apart, and the image suffix is 1 for the active tab and 0
			// otherwise.
			if(Button( 88 + (174 * (i)), 10, loadImage("friend_tabs" + (i + 1) + "_" + ( (ActivatedTabIndex == i)? 1 : 0) ) ) ){
				ActivatedTabIndex = i;
			}
		}
		
		if(Button( 624, 0, loadImage("friend_gift") )){
			openView("GiftView");
		}
		
		// The label shows GiftPoint divided by 100, and the bar below fills with the remainder.
		// For example, 250 points shows 2 and a half-filled bar.
		Label(drawImage(680, 4, loadImage("main_circle_bg", "menu")), string.Format("{0}", Singleton<UserInfo>.Instance.GiftPoint/100), Color.white, 26, TextAnchor.MiddleCenter);
		
		float giftBarRatio = Singleton<UserInfo>.Instance.GiftPoint%100/100f;
		Rect giftBarRect = drawImage(new Vector2(626,66), loadImage("friend_giftbar1"));
		// Clipping a group to the ratio times the bar width shows only that fraction of the full
		// bar image.
		GUI.BeginGroup(new Rect(giftBarRect.x, giftBarRect.y, giftBarRect.width * giftBarRatio, giftBarRect.height));
		drawImage(0,0, loadImage("friend_giftbar2"));
		GUI.EndGroup();
		
		
		//===========================================================
		//---------------  Draw different Content ------------------
		//===========================================================
		drawFriendPanel(ActivatedTabIndex);
		
		// The panel group closes here, so the scroll view and rows below use screen coordinates.
		GUI.EndGroup();
		//===========================================================

		if(ActivatedTabIndex == 0)
		{
			if(Singleton<FriendsInfo>.Instance.mFriendsInfo != null)
			{
				// Each friend row is 100 px high, so the scrollable height grows with the list.
				contentSize = new Vector2(845f, 100f * Singleton<FriendsInfo>.Instance.mFriendsInfo.Count);
				if(Singleton<FriendsInfo>.Instance.mFriendsInfo.Count == 0)
					drawImage((960 - loadImage("friend_no").width)/2, 220f, loadImage("friend_no"));
			}
			else{
				drawImage((960 - loadImage("friend_no").width)/2, 220f, loadImage("friend_no"));
			}
			BeginScrollView (scrollFrame, contentSize, itemSize);
			
			if(Singleton<FriendsInfo>.Instance.mFriendsInfo == null){
				;
			}
			else{
				for(int i=0; i<Singleton<FriendsInfo>.Instance.mFriendsInfo.Count;i++ ){
					
					//  DRAW BG
					if(i % 2 == 0) drawImage( 24, 200 * (i/2), loadImage("friend_bg_grid"));
					
					//  DRAW CAT
					
					drawImage(150f, 45 +  100*i, loadImage("friend_cat" + Singleton<FriendsInfo>.Instance.mFriendsInfo[i].CatID.ToString("00"),"cat"), 0f, 0.8f, TextAnchor.MiddleLeft);
					
					//  DRAW ICON
					if(Singleton<FriendsInfo>.Instance.mFriendsInfo[i].Image != null)
					{
						// A SocialType of "1" or "2" uses the friend's own image at a different
						// scale. Any other type, or a missing image, falls back to a cat portrait
						// based on CatID.
						if(Singleton<FriendsInfo>.Instance.mFriendsInfo[i].SocialType == "1")
							drawImage(48, 45 +  100*i, loadImage(Singleton<FriendsInfo>.Instance.mFriendsInfo[i].Image), 0f, 0.8f, TextAnchor.MiddleLeft);
						else if(Singleton<FriendsInfo>.Instance.mFriendsInfo[i].SocialType == "2")
							drawImage(48 , 45 +  100*i, loadImage(Singleton<FriendsInfo>.Instance.mFriendsInfo[i].Image), 0f, 1.4f, TextAnchor.MiddleLeft);
						else drawImage(5, 45 +  100*i, loadImage("roleroom_cat" + Singleton<FriendsInfo>.Instance.mFriendsInfo[i].CatID.ToString("00"),"cat"), 0f, 0.8f, TextAnchor.MiddleLeft);
					}else{
						drawImage(5, 45 +  100*i, loadImage("roleroom_cat" + Singleton<FriendsInfo>.Instance.mFriendsInfo[i].CatID.ToString("00"),"cat"), 0f, 0.8f, TextAnchor.MiddleLeft);
					}	
					Label(drawImage(193, 6 +  100*i, loadImage("friend_levelbg")) , ""+Singleton<FriendsInfo>.Instance.mFriendsInfo[i].LV, Color.white, 22, TextAnchor.MiddleCenter);
					//  DRAW TEXT
					Label(new Rect(240f, 50 +  100*i, 0f, 0f), Singleton<FriendsInfo>.Instance.mFriendsInfo[i].NickName, new Color(0.56f, 0f, 0.14f),35, TextAnchor.MiddleLeft);
					
					// A TimeLeft of 0 makes the gift button active. Pressing it records the target
					// friend, sends the cookie request and shows MsgView.
					if(Singleton<FriendsInfo>.Instance.mFriendsInfo[i].TimeLeft == 0)
					{
						if(Button(new Vector2(697, 50 +  100*i), loadImage("friend_gift_on"), TextAnchor.MiddleLeft,true	))
						{
							//---- 如果cookie為0 表示沒送過朋友Cookie (冷卻時間)---
							Singleton<FriendsInfo>.Instance.sendCookieFriendID = Singleton<FriendsInfo>.Instance.mFriendsInfo[i].UserID;
							Debug.Log("FriendID:"+Singleton<FriendsInfo>.Instance.sendCookieFriendID);
							Singleton<SFS2XServer>.Instance.sendEnergyCookie(Singleton<FriendsInfo>.Instance.sendCookieFriendID);
							openView("MsgView");
						}
					}
					else{
						if(Button(new Vector2(697, 50 +  100*i), loadImage("friend_gift_off"), TextAnchor.MiddleLeft,false)){
						}
						
						Label(new Rect(698, 15 +  100*i, 118, 39), "冷卻倒數", Color.white, 21, TextAnchor.MiddleCenter);
						// countDown also sets TimeLeft to 0 once the time runs out, so the next
						// pass draws the active button instead.
						Label(new Rect(698, 46 +  100*i, 118, 39), countDown(i), Color.white, 21, TextAnchor.MiddleCenter);
					}
					
					
				}
			}
			EndScrollView();
			
			// The gift popup is drawn after the scroll view so it sits on top of the rows.
			if(Singleton<FriendsInfo>.Instance.isDisplayColumn)
				showMessage();
			
			if(Singleton<FriendsInfo>.Instance.mFriendsInfo != null){
				Label(new Rect(60f, 190f, 864f, 0f), "目前好友數:" + Singleton<FriendsInfo>.Instance.mFriendsInfo.Count + 
								" 待回覆好友數:"+Singleton<FriendsInfo>.Instance.waitAddFriendCount+
								" 好友上限為:200" , 
						      new Color(0.98f,0.85f,0.28f), 26, TextAnchor.MiddleCenter);				
			}

		}

		if(Button(880f, 70f, loadImage("play_btn_close","global"), TextAnchor.UpperLeft)){
			exitView();
		}

		// The two checks keep MsgMutiView from being reopened on every GUI pass while the reward
		// flag stays set. It opens only when no instance exists or the existing one is not marked
		// open.
		if(Singleton<GameData>.Instance.isGetFriendCountReward){
			if(MsgMutiView._MsgMutiView == null){
				Debug.Log("Open MsgView");
				openView("MsgMutiView");
				MsgMutiView._MsgMutiView.isOpen = true;
			}else if(!MsgMutiView._MsgMutiView.isOpen){
				MsgMutiView._MsgMutiView.isOpen = true;
				Debug.Log("Open MsgView");
				openView("MsgMutiView");
			}
		}
	}

    private void drawFriendPanel(int tabIndex)
    {
        switch (tabIndex)
		{
		case 0:
			// Each case first picks the background texture for its tab.
			currentTabBG = tabBG[0];
			break;
		case 1:
			currentTabBG = tabBG[1];
			//---- 麻將牌樣式啦 ---
				
				for(int i =0; i < friendIDList.Count; i ++ )
				{
					// Typed digits are laid out in three groups of three, starting at x 63, 352
					// and 638, with 83 px between digits.
					if(i < 3){
						drawFrameImage(63 + (i * 83), 184, loadImage("play_report_num_2","report"), friendIDList[i], 10 );
					}else if( i >= 3 && i < 6){
						drawFrameImage(352 + ((i-3)* 83), 184, loadImage("play_report_num_2","report"), friendIDList[i], 10 );
					}else if(i >= 6 && i < 9){
						drawFrameImage(638 + ((i-6)* 83), 184, loadImage("play_report_num_2","report"), friendIDList[i], 10 );
					}
				}
				
				for(int i = 0; i < 10; i++)
				{					
					// Key i appends the digit i, and presses beyond nine digits are ignored.
					if(Button(40 + (i* 83), 340, loadImage("friend_btn_0")))
					{
						if(friendIDList.Count < 9)
						friendIDList.Add(i);
					}
				}
				
				// This loop draws the digit faces over the keys placed by the loop above.
				for(int i = 0; i < 10; i++)
				{
					Rect tempBtn = drawFrameImage(40 + (i* 83), 340, loadImage("friend_btn_1"),i, 10 );
					if(Button(tempBtn)){
					}
				}
				
			  	// This key removes the last typed digit and does nothing on an empty list.
			  	if(Button(730f, 444f, loadImage("friend_btn_2")) )
				{
					if(friendIDList.Count > 0)
						friendIDList.RemoveAt(friendIDList.Count-1);
				}
				
				if(Button(480f, 482f, loadImage("btn_ok","global"), TextAnchor.MiddleCenter)){
					
					if(Singleton<GameData>.Instance.isTryPlay){
						Singleton<GameData>.Instance.msgType = 68;
						openView("MsgView");
					}else if(friendIDList.Count == 9){
						// The nine digits are joined as "ddd-ddd-ddd". For example, keys 1 to 9
						// give "123-456-789". The result is compared with the player's own UserID
						// before any request is sent.
						string tempUserId = friendIDList[0] + "" + friendIDList[1] + "" + friendIDList[2] + "-"+
											friendIDList[3] + "" + friendIDList[4] + "" + friendIDList[5] + "-"+
											friendIDList[6] + "" + friendIDList[7] + "" + friendIDList[8];
						if(tempUserId.Equals(Singleton<UserInfo>.Instance.UserID)){
							Singleton<GameData>.Instance.msgType = 32;
							openView("MsgView");
							friendIDList.Clear();
						}else{	
							Debug.Log("friendID:" + tempUserId);
							Singleton<SFS2XServer>.Instance.addFriend(tempUserId);
							openView("MsgView");
							friendIDList.Clear();
						}
					}
					else{
						Singleton<GameData>.Instance.msgType = 33;
						openView("MsgView");
					}
				}
			
			break;
		case 2:
			currentTabBG = tabBG[2];
			for(int i = 0; i < 3; i++)
				{
					// UserID is expected in the "ddd-ddd-ddd" form, with digits at positions 0-2,
					// 4-6 and 8-10. The dashes at 3 and 7 are skipped, and a non-digit at a read
					// position makes int.Parse throw.
					drawFrameImage(63 + (i* 83), 184, loadImage("play_report_num_2","report"),int.Parse(Singleton<UserInfo>.Instance.UserID.Substring(i,1)), 10);
				}	
				
				for(int i = 0; i < 3; i++)
				{
					drawFrameImage(352 + (i* 83), 184, loadImage("play_report_num_2","report"), int.Parse(Singleton<UserInfo>.Instance.UserID.Substring(i+4,1)), 10);
				}
				
				for(int i = 0; i < 3; i++)
				{
					drawFrameImage(638 + (i* 83), 184, loadImage("play_report_num_2","report"), int.Parse(Singleton<UserInfo>.Instance.UserID.Substring(i+8,1)), 10);
				}		
			break;
		case 3:
			currentTabBG = tabBG[3];
			drawImage(100f, 194f, "friend_google2", TextAnchor.UpperLeft);
			drawImage(100f, 320f, "friend_fb2", TextAnchor.UpperLeft);

			googleSliderValue = Slider(new Rect(590f, 198f, 165f, 57f), googleSliderValue, 
			                     loadImage("setting_off_bg","setting"), loadImage("setting_on_bg","setting"), 
			                     loadImage("setting_btn_s0","setting") );
			                           
			// The slider value is snapped to match a toggle. While ON, any drag below 0.9 switches
			// it OFF and snaps to 0. While OFF, any drag above 0.1 switches it ON and snaps to 1.
			if( Singleton<GameData>.Instance.isGoogleFriendsListON && googleSliderValue < 0.9f ){
				googleSliderValue = 0.0f;
				Singleton<GameData>.Instance.isGoogleFriendsListON = false;
			}else if( !Singleton<GameData>.Instance.isGoogleFriendsListON && googleSliderValue > 0.1f){
				googleSliderValue = 1f;
				Singleton<GameData>.Instance.isGoogleFriendsListON = true;
			}
			
			fbSliderValue = Slider(new Rect(590f, 324f, 165f, 57f), fbSliderValue, 
			                     loadImage("setting_off_bg","setting"), loadImage("setting_on_bg","setting"), 
			                     loadImage("setting_btn_s0","setting") );
			if( Singleton<GameData>.Instance.isFBFriendsListON && fbSliderValue < 0.9f ){
				fbSliderValue = 0f;
				Singleton<GameData>.Instance.isFBFriendsListON = false;
			}else if( !Singleton<GameData>.Instance.isFBFriendsListON && fbSliderValue > 0.1f){
				fbSliderValue = 1f;
				Singleton<GameData>.Instance.isFBFriendsListON = true;
			}
			
            break;
        default:
            Debug.Log("You got wrong index: " + tabIndex);
            break;
        }
    }
    
	private string countDown(int i)
	{
		// TimeLeft is taken as milliseconds and converted to seconds, then the seconds elapsed
		// since currentTime are subtracted. For example, 90000 with 15.2 s elapsed leaves 74.8 s,
		// which rounds up to 75 and shows "00:01:15".
		float remaining = (Singleton<FriendsInfo>.Instance.mFriendsInfo[i].TimeLeft / 1000L) - (Time.time - Singleton<FriendsInfo>.Instance.mFriendsInfo[i].currentTime);
		if (remaining <= 0.0)
		{
			Singleton<FriendsInfo>.Instance.mFriendsInfo[i].TimeLeft = 0;
		}

		int totalSeconds = Mathf.CeilToInt(remaining);
		int seconds = totalSeconds % 60;
		int minutes = (totalSeconds / 60) % 60;
		int hours = totalSeconds / 3600;
		return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
	}

	private void showMessage()
	{
		// OnGUI can run several times per frame, so time is subtracted only on Repaint to count
		// down once per frame.
		if (Event.current.type == EventType.Repaint)
			timer -= Time.deltaTime;
		if (timer > 0)
		{
			Rect rect = drawImage(114, 300, loadImage("friend_bg5"));
			GUI.BeginGroup(rect);
			Label(new Rect(0, -26, rect.width, rect.height), "恭喜你獲得禮物點數3點!!", Color.white, 30, TextAnchor.MiddleCenter);
			Label(new Rect(0, 21, rect.width, rect.height), "目前擁有" + Singleton<UserInfo>.Instance.GiftPoint + "點", Color.white, 30, TextAnchor.MiddleCenter);
			GUI.EndGroup();
		}
		else
		{
			// When time is up, the popup flag is cleared and the timer is reset for the next gift.
			Singleton<FriendsInfo>.Instance.isDisplayColumn = false;
			timer = 2.0f;
		}
	}

	private IEnumerator displayColumn()
	{
		if (Singleton<FriendsInfo>.Instance.isDisplayColumn)
			drawImage(58f, 222f, loadImage("friend_bg5"));
		yield return new WaitForSeconds(3.0f * Time.time);
	}
}
