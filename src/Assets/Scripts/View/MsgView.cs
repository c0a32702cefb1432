/*
 * Draws a modal message screen that is chosen each GUI pass from the shared GameData singleton:
 * its ErrorCode first, then its msgType value. drawView is immediate-mode code, so every branch
 * draws its background, label and buttons again on each call and acts only on the pass where a
 * Button call returns true. A pressed button does one of three things. It closes the view and sets
 * msgType to MSG_CHECK, or it loads the Login (or Egg) scene, or it moves msgType to another case
 * that the next pass will draw. Awake registers the instance in a static field that delegates()
 * exposes and OnDestroy clears.
 */
using System;
using UnityEngine;
using Sfs2X.Requests;
using Sfs2X.Entities.Variables;


/// <summary>
/// Extends BasicView and relies on its drawImage, Label, Button, loadImage, openView, exitView and
/// frameAdjust members. All text and layout uses fixed coordinates.
/// </summary>
public class MsgView : BasicView {

	/// <summary>
	/// Whole seconds of Time.time captured in Start. The loading animation measures its elapsed
	/// time from this value.
	/// </summary>
	int startTime;
	/// <summary>
	/// Picks which cat sprite set the loading animation uses. It holds a value from 1 to 11,
	/// formatted as two digits into the texture name.
	/// </summary>
	int randomshowcat;

	/// <summary>
	/// Dark brown text colour (RGB 88, 45, 22) used by almost every message label.
	/// </summary>
	Color msgColor = new Color32 (88, 45, 22, 255);
	int count;

	/// <summary>
	/// Top-left corner of the standard error_bg panel. Most close buttons are positioned relative
	/// to this point.
	/// </summary>
	float MSG_BG_X = 155f;
	float MSG_BG_Y = 128f;

	/// <summary>
	/// Position of the alternate error_bg1 panel, used only by the MSG_AUTO_BIND screen.
	/// </summary>
	float MSG_BG2_X = 155f;
	float MSG_BG2_Y = 146f;

	/// <summary>
	/// Y position of most single message labels. It sits above the panel's top at MSG_BG_Y, and the
	/// tall 348-pixel rect centres the text over the panel.
	/// </summary>
	float MSG_LABEL_Y = 95f;
	/// <summary>
	/// Font size for the loading caption, the default panel text and the smaller text used for long
	/// purchase and login messages.
	/// </summary>
	float MSG_LOAD_FONT_SIZE = 26f;
	float MSG_BG_FONT_SIZE = 32f;
	float MSG_BG_FONT_SIZE2 = 30f;

	/// <summary>
	/// Set when the player closes the MSG_AUTO_BIND notice, after which the mask, panel and close
	/// button are no longer drawn. Nothing shown here resets it, so it stays set for this
	/// instance's lifetime.
	/// </summary>
	bool closeNotice;

	/// <summary>
	/// Runs before Start and before any drawView call. It applies the frame-rate setting and
	/// publishes this instance through the static accessor.
	/// </summary>
	void Awake(){
		// The high-quality flag in GameData chooses between the two frame-rate constants.
		if (Singleton<GameData>.Instance.highQualityOn == true){
			Application.targetFrameRate =ConstantParam.HIGH_FPS;
		}else{
			Application.targetFrameRate =ConstantParam.LOW_FPS;
		}

		// Stores the live instance so other code can reach it through delegates(). A later
		// MsgView's Awake would replace this reference.
		_MsgView = this;

		// Clears two inherited path fields. Every loadImage call in this class names its folder
		// explicitly.
		image_folder = string.Empty;
		backgroundSrc = string.Empty;
	}

	/// <summary>
	/// Fixes the cat sprite set and the animation start time once per instance.
	/// </summary>
	void Start ()
	{
		// The integer overload of Random.Range excludes its upper bound, so this yields 1 to 11.
		// The checks below keep the value inside that same range.
		randomshowcat = UnityEngine.Random.Range (1, 12);
		if (randomshowcat < 1) {
			randomshowcat = 1;
		}
		if (randomshowcat >11) {
			randomshowcat = 11;
		}
		// The fractional part of Time.time is dropped here. The elapsed time used by the loading
		// animation can therefore be up to a second larger than the time since Start.
		startTime = (int)Time.time;
	}

	/// <summary>
	/// Static handle to the current MsgView. It is null before Awake and after OnDestroy.
	/// </summary>
	public static MsgView _MsgView = null;
	
	/// <summary>
	/// Returns the registered instance, or null when no MsgView is alive.
	/// </summary>
	public static MsgView delegates() {
		return _MsgView;
	}
	
	/// <summary>
	/// Clears the static handle so delegates() does not return a destroyed object.
	/// </summary>
	protected override void OnDestroy () {
		_MsgView = null;
	}
	
	
	/// <summary>
	/// Public entry that lets outside code close the view through the inherited exitView.
	/// </summary>
	public void closeView() {
		exitView ();
	}

	/// <summary>
	/// Draws one frame of the message screen. The ErrorCode check takes precedence over every
	/// msgType case. A msgType value that matches no case draws nothing.
	/// </summary>
	public override void drawView() {

		// An ErrorCode equal to the literal SHUT0001 forces the server-shutdown screen, whatever
		// msgType currently holds.
		if (Singleton<GameData>.Instance.ErrorCode.Equals ("SHUT0001")) {
			// Hides the banner ad before the full-screen error panel is drawn. The other screens
			// that send the player back to Login do the same.
			AdMobObserver.hideAd();
			drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
			Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"遊戲伺服器進行停機，請重新登入!!\n" , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

			// Single-button layouts put OK at x 367. Two-button layouts use 472 for OK and 262 for
			// cancel.
			if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
				// Clearing ErrorCode first keeps this branch from taking over again. Setting
				// msgType to MSG_OK means the next MsgView does not reopen an old error on the
				// Login scene.
				Singleton<GameData>.Instance.ErrorCode = string.Empty;
				Singleton<GameData>.Instance.msgType = GameData.MSG_OK;
				Application.LoadLevel("Login");
			}
		}else{


			switch (Singleton<GameData>.Instance.msgType){

			// A screen that has been dismissed lands here. It clears the pending loading caption
			// and closes the view on the next pass.
			case GameData.MSG_CHECK:
				Singleton<GameData>.Instance.getAPIStr = string.Empty;
				exitView();
				break;
				
			// Loading screen: an animated spinner, an animated cat, and either a default caption
			// or the text left in getAPIStr.
			case GameData.MSG_LOADING:

				// A lost connection during loading switches the screen to MSG_CONNECT_ERROR.
				// Nothing is drawn on this pass, and the error panel appears on the next one.
				if (Singleton<GameData>.Instance.hadLostConnection == true){

					Singleton<GameData>.Instance.msgType = GameData.MSG_CONNECT_ERROR;

				}else{

					// The spinner advances ten frames per second through six images. For example,
					// 1.37 s elapsed gives 13 % 6 = 1, which loads loading_2.
					int loadIndex = (int)((Time.time - startTime) * 10) % 6;
					drawImage(350, 190 , loadImage("loading_"+(loadIndex+1), "global"));

					// The cat cycles three frames at the same rate. With 1.37 s elapsed, 13 % 3 =
					// 1, and with randomshowcat 7 the texture is cat07_2 from the cat folder.
					int index = (int)((Time.time - startTime) * 10) % 3;
					drawImage(415, 223 , loadImage("cat"+randomshowcat.ToString("00")+"_"+(index+1), "cat"));

					// An empty getAPIStr shows the default "loading data" caption. Otherwise the
					// caller's own status text is shown.
					if(Singleton<GameData>.Instance.getAPIStr.Equals(string.Empty)){

						Label(new Rect(MSG_BG_X , MSG_BG_Y, 650, 600) , "資料讀取中" , Color.black, MSG_LOAD_FONT_SIZE, TextAnchor.MiddleCenter);

					}else{

						Label(new Rect(MSG_BG_X , MSG_BG_Y, 650, 600) , Singleton<GameData>.Instance.getAPIStr, Color.black, MSG_LOAD_FONT_SIZE, TextAnchor.MiddleCenter);

					}
				}

	    		break;
	        
			// Maintenance notice. The title and body come from ShutDownTitle and ShutDownContent,
			// and OK quits the application without returning to Login.
			case GameData.MSG_SHUTDOWN:

				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));

				string title = Singleton<GameData>.Instance.ShutDownTitle;
				string content = Singleton<GameData>.Instance.ShutDownContent;

				// The title and body rects overlap vertically. Middle-centre anchoring keeps the
				// short title near the top while the body fills the taller rect.
				Label(new Rect(180,125, 600, 100) , title , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				Label(new Rect(180,135, 600, 300) , content , msgColor, 28f, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					Application.Quit();
				}
				
				break;
				
				
			// Same notice as MSG_SHUTDOWN, but OK first opens the game's store listing through a
			// market URL and then quits.
			case GameData.MSG_SHUTDOWN_UPDATE:

				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));
				
				string title1 = Singleton<GameData>.Instance.ShutDownTitle;
				string content1 = Singleton<GameData>.Instance.ShutDownContent;
				
				Label(new Rect(180,125, 600, 100) , title1 , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				Label(new Rect(180,135, 600, 300) , content1 , msgColor, 28f, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					
					Application.OpenURL("market://details?id=com.brisavan.cattrip");
					Application.Quit();
				}
				
				break;

			// Shown when the connection to the game server drops. The text depends on whether
			// ErrorMsg mentions "idle".
			case GameData.MSG_CONNECT_ERROR:
				
				AdMobObserver.hideAd();
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));	
				
				string userDisplay = string.Empty;
				
				// ErrorMsg is searched for the substring "idle", so any message containing it
				// selects the idle-timeout text.
				if (Singleton<GameData>.Instance.ErrorMsg.Contains("idle") == true){
					userDisplay = "閒置過久與遊戲伺器服斷線了，請重新登入";
				}else{
					userDisplay = "與遊戲伺器服斷線，請重新登入";
				}
				
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	userDisplay , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){

					Singleton<GameData>.Instance.msgType = GameData.MSG_OK;
					// Resetting hadLostConnection matters. If it stayed true, the next loading
					// screen would jump straight back to this error.
					Singleton<GameData>.Instance.hadLostConnection = false;
					Application.LoadLevel("Login");
				}
	            
				break;
				
			// Network-unavailable notice. Unlike the other return-to-Login errors, it does not
			// hide the ad.
			case GameData.MSG_LINK_ERROR:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"請確認您的網路連線順暢, 才能進行遊戲登入唷!!\n" , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					Singleton<GameData>.Instance.msgType = GameData.MSG_OK;
					Application.LoadLevel("Login");
				}
	            
				break;
				
			// Failure to connect to the game server. OK returns to the Login scene.
			case GameData.MSG_SERVERE_ERROR:

				AdMobObserver.hideAd();
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348), "連線遊戲伺服器失敗，請重新登入!!\n" , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f, loadImage("btn_ok", "global"))){
					Singleton<GameData>.Instance.msgType = GameData.MSG_OK;
					Application.LoadLevel("Login");
				}
	            
				break;

			// Login failure. An ErrorMsg containing "full" selects the server-full apology, and
			// anything else selects a generic retry message.
			case GameData.MSG_LOGIN_ERROR:
				
				AdMobObserver.hideAd();
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		

				string loginStr1 = string.Empty;

				if (Singleton<GameData>.Instance.ErrorMsg.Contains("full") == true){
					loginStr1 ="遊戲伺器服目前人數過多，感謝大家支持!!\n喵喵Run開發團隊正在處理中，敬請請見諒!!";
				}else{
					loginStr1 = "登入失敗，請重新登入";
				}

				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	loginStr1 , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 367f, 364f, loadImage("btn_ok", "global"))){

					Singleton<GameData>.Instance.msgType = GameData.MSG_OK;
					Application.LoadLevel("Login");
				}
	            
				break;
				
			// Asks whether to buy more coins. OK opens the store on tab 1, except for try-play
			// accounts, which are redirected to the account-binding prompt.
			case GameData.MSG_NO_COIN_FROM_BUY:

				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"金幣不足!!\n前往商店購買嗎？" , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 472, 364,loadImage("btn_ok", "global"))){

					// msgType is set to MSG_CHECK before the branch. The try-play path then
					// overwrites it so the next pass draws MSG_TRY_PLAY_BIND instead of closing.
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;

					if (Singleton<GameData>.Instance.isTryPlay == true){
						Singleton<GameData>.Instance.msgType = GameData.MSG_TRY_PLAY_BIND;
					}else{
						Singleton<GameData>.Instance.STORE_TAB = 1;
						openView("StoreView");
					}
				}
				
				// Cancel closes the view and also clears goToStore. The OK path leaves goToStore
				// untouched.
				if(Button( 262, 364,loadImage("btn_cancel", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
					Singleton<GameData>.Instance.goToStore = false;
				}
	            
				break;
				
			// Same prompt for diamonds, with the store opening on tab 0.
			case GameData.MSG_NO_DIAMOND_FROM_BUY:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"鑽石不足!!\n前往商店購買嗎？", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 472, 364, loadImage("btn_ok", "global"))){
					
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;

					if (Singleton<GameData>.Instance.isTryPlay == true){
						Singleton<GameData>.Instance.msgType = GameData.MSG_TRY_PLAY_BIND;
					}else{
						Singleton<GameData>.Instance.STORE_TAB = 0;
						openView("StoreView");
					}
				}
				
				if(Button( 262, 364,loadImage("btn_cancel", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
					Singleton<GameData>.Instance.goToStore = false;
				}
	            
				break;
				
			// Identical in behaviour to MSG_NO_DIAMOND_FROM_BUY: the same text, tab 0, and the
			// same try-play redirect.
			case GameData.MSG_NO_DIAMOND:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"鑽石不足!!\n前往商店購買嗎？", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 472, 364, loadImage("btn_ok", "global"))){
					
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
					
					if (Singleton<GameData>.Instance.isTryPlay == true){
						Singleton<GameData>.Instance.msgType = GameData.MSG_TRY_PLAY_BIND;
					}else{
						Singleton<GameData>.Instance.STORE_TAB = 0;
						openView("StoreView");
					}
				}
				
				if(Button( 262, 364,loadImage("btn_cancel", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
					Singleton<GameData>.Instance.goToStore = false;
				}
				
				break;
				
			// Cookie shortage prompt. OK opens the store on tab 2 directly, with no isTryPlay
			// check, unlike the coin and diamond prompts.
			case GameData.MSG_NO_COOKIE_FROM_BUY:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"餅乾不足!!\n前往商店購買嗎？", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 472, 364, loadImage("btn_ok", "global"))){
					
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
					Singleton<GameData>.Instance.STORE_TAB = 2;
					openView("StoreView");
				}
				
				if(Button( 262, 364,loadImage("btn_cancel", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
					Singleton<GameData>.Instance.goToStore = false;
				}
				
				break;
				
			// Upgrade items are missing. A single OK closes the view.
			case GameData.MSG_ITEM_NO_MATCH:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));

				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"所需升級道具不足!!\n請努力闖關獲得喔!!", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
	            
				break;
	            
			// Server-side errors like this one show a prefix, then ErrorCode and ErrorMsg on
			// separate lines, and close on OK.
			case GameData.MSG_ITEM_UPGRADE_ERROR:

				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"錯誤代號:\n" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 367f, 364f, loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;

				}
	            
				break;
	            
			case GameData.MSG_GET_COOKIE_ERROR:

				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"錯誤代號:\n" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
	            
				break;
				
			case GameData.MSG_MINUS_COOKIE_ERROR:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"錯誤代號:\n" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				
				break;

			// Case labels may come from constants on other views. Because they share the switch
			// with GameData values, every label must be distinct at compile time.
			case CharSelectView.CAT_USE_ERR:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"選喵喵錯誤代號:\n" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				
				break;

			case PetLevelUpView.PET_LVUP_ERR:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"錯誤代號:\n" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				
				break;

			// Shows the error code and message. OK also loads the Egg scene instead of only
			// closing.
			case 30:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"錯誤代號:\n" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
					Application.LoadLevel("Egg");
				}
				
				break;

			case PetView.PET_USE_ERR:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"選寵物錯誤代號:\n" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				
				break;

			// Rejects adding oneself as a friend. This is a fixed message with no error code.
			case 32:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"不可加自己為好友", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				
				break;

			// Friend ID input was invalid. This is a fixed message.
			case 33:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"請輸入正確的好友ID", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				
				break;

			// Confirms that a friend invitation was sent.
			case FriendsView.ADD_FRIEND_SUCCESS:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"邀請朋友成功!等待朋友回覆!", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				
				break;

			// When ErrorMsg has text, only that text is shown. When it is empty, the code line is
			// shown instead, followed by the empty message.
			case FriendsView.ADD_FRIEND_ERR:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		

				if (!Singleton<GameData>.Instance.ErrorMsg.Equals(string.Empty)){
					Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"加好友錯誤:\n\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				}else{
					Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"加好友錯誤代號:\n\n" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				}
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				
				break;

			case GiftView.GET_GIFT_ERR:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"抽禮物錯誤代號:\n" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				
				break;

			// Not enough points to draw a new gift. This is a fixed message.
			case 36:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"點數不足! 無法抽新的禮物喔!!", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				
				break;

			case GiftboxView.GET_GIFTBOX_ERR:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"領取禮物錯誤代號:\n" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				
				break;

			// The two energy errors show fixed text about reading or deducting cookie data, not
			// the server's code.
			case SelectPlayView.ENERGY_NO_OPEN_ERR:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"取得餅乾資訊錯誤", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				
				break;

			case SelectPlayView.ENERGY_LESS_OPEN_ERR:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"扣除餅乾資訊錯誤", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				
				break;

			// A revive failure shows ErrorMsg under the fixed text. OK sends the player back to
			// Login.
			case GameData.MSG_GAME_REVIVE_ERROR:

				AdMobObserver.hideAd();
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"復活發生錯誤，請重新登入\n" + Singleton<GameData>.Instance.ErrorMsg, msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					Singleton<GameData>.Instance.msgType = GameData.MSG_OK;
					Application.LoadLevel("Login");
				}                               
				
				break;


			// A general game failure, handled the same way as the revive error.
			case GameData.MSG_GAME_BACK_ERROR:
				
				AdMobObserver.hideAd();
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"遊戲發生錯誤，請重新登入\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					Singleton<GameData>.Instance.msgType = GameData.MSG_OK;
					Application.LoadLevel("Login");
				}                               
				
				break;

			// Inventory-full notices for items and for treasures. Each closes on OK.
			case GameData.MSG_SHOP_ITEM_FULL:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"道具裝備已滿囉!!", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}         
				break;

			case GameData.MSG_SHOP_TREASURE_FULL:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"寶物/獎品裝備已滿囉!!", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}         
				break;

			case GameData.MSG_BUY_ITEM_ERROR:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"購買道具錯誤代號:\n" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 367f, 364f, loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;

			// A settlement error. Before returning to Login, OK zeroes OpenGameLogID and passes
			// it, along with zero and false values, to SaveRunData.
			case GameData.MSG_GAME_OVER_ERROR:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"結算錯誤代號:" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					// OpenGameLogID is assigned before the SaveRunData call reads it, so the call
					// receives 0.
					Singleton<GameData>.Instance.OpenGameLogID = 0;
					Singleton<GameData>.Instance.SaveRunData(Singleton<GameData>.Instance.OpenGameLogID,false,0,0,0,false,0);
					Singleton<GameData>.Instance.msgType = GameData.MSG_OK;
					Application.LoadLevel("Login");
				}                               
				
				break;

			case GameData.MSG_BUY_DIAMOND_ERROR:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"購買鑽石錯誤代號:\n" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			case GameData.MSG_BUY_COIN_ERROR:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"購買金幣錯誤代號:\n" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg, msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			case GameData.MSG_BUY_COOKIE_ERROR:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"購買餅乾錯誤代號:\n" + Singleton<GameData>.Instance.ErrorCode +"\n" + Singleton<GameData>.Instance.ErrorMsg , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			case GameData.MSG_BUY_SUCCESS:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				// buyStoreItemDec is appended directly after the congratulation text with no
				// separator.
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"購買成功!!恭喜獲得" + Singleton<GameData>.Instance.buyStoreItemDec , msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;

			// The device does not support in-app purchase.
			case GameData.MSG_STORE_NOT_AVAIL:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"您的手機不支援線上購買", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;

			// The two product-info errors below are identical: fixed text, hide the ad, then go
			// back to Login.
			case GameData.MSG_EXET_INFO_ERROR:
				AdMobObserver.hideAd();
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));

				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"商品資訊錯誤， 將重新登入", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;

					Application.LoadLevel("Login");
				}
				break;
				
			case GameData.MSG_EXET_RECEIPT_INFO_ERROR:
				AdMobObserver.hideAd();
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));
				
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"商品資訊錯誤， 將重新登入", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
					
					Application.LoadLevel("Login");
				}
				break;

			// The two cancel cases below show the same no-charge message and close on OK.
			case GameData.MSG_CONSUME_ERROR_AND_CANCEL:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));

				string resultStr135 = "購買取消，不會扣你的款項，\n 請稍後再試， 謝謝!!";
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	resultStr135, msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);

				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			case GameData.MSG_PURCHASE_USER_CANCEL:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));
				
				string resultStr13 = "購買取消，不會扣你的款項，\n 請稍後再試， 謝謝!!";
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	resultStr13, msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;

			// An empty seeid means no order exists, so the no-charge cancel text is shown.
			// Otherwise the order number is shown with the prefix GP, followed by the player's
			// UserID, for reporting.
			case GameData.MSG_CONSUME_ERROR:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));
				
				string resultStr2 = string.Empty;
				
				if (Singleton<GameData>.Instance.seeid.Equals(string.Empty)){
					resultStr2 = "購買取消了，不會扣你的款項，\n 請稍後再試， 謝謝!!";
				}else{
					// The order line reads GP followed by seeid. For example, a seeid of 123 shows
					// GP123 above "my ID" and the UserID.
					resultStr2 = "購買發生錯誤，\n請至粉絲團將訂單編號跟ID傳給小編\n訂單代號:\nGP"+ Singleton<GameData>.Instance.seeid + "\n我的ID:"+Singleton<UserInfo>.Instance.UserID;
				}
				
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	resultStr2, msgColor, MSG_BG_FONT_SIZE2, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			// Same pattern as MSG_CONSUME_ERROR, but the order number uses the prefix AP.
			case GameData.MSG_PURCHASE_SETUP_FAIL:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));
				
				string resultStr1 = string.Empty;
				
				if (Singleton<GameData>.Instance.seeid.Equals(string.Empty)){
					resultStr1 = "購買取消了，不會扣你的款項，\n 請稍後再試， 謝謝!!";
				}else{
					resultStr1 = "購買發生錯誤，\n請至粉絲團將訂單編號跟ID傳給小編\n訂單代號:\nAP"+ Singleton<GameData>.Instance.seeid + "\n我的ID:"+Singleton<UserInfo>.Instance.UserID;
				}
				
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	resultStr1, msgColor, MSG_BG_FONT_SIZE2, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			// With no seeid, shows a purchase-error text. With a seeid, shows the order number
			// with prefix C. In both cases OK returns to Login.
			case GameData.MSG_SHOW_ERROR_EXET:
				
				AdMobObserver.hideAd();
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				
				string resultStr = string.Empty;
				
				if (Singleton<GameData>.Instance.seeid.Equals(string.Empty)){
					resultStr = "購買發生錯誤了， 將重新登入";
				}else{
					resultStr = "購買發生錯誤了，\n請至粉絲團將訂單編號跟ID傳給小編\n訂單代號:\nC"+ Singleton<GameData>.Instance.seeid + "\n我的ID:"+Singleton<UserInfo>.Instance.UserID;
				}
				
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	resultStr , msgColor, MSG_BG_FONT_SIZE2, TextAnchor.MiddleCenter);

				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
					Application.LoadLevel("Login");
				}
				break;
				
			// Same texts as MSG_SHOW_ERROR_EXET, but the wording for the order-number case
			// differs, and OK only closes the view.
			case GameData.MSG_SHOW_ERROR_EXET2:
				
				AdMobObserver.hideAd();
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));				
				string resultStr22 = string.Empty;
				
				if (Singleton<GameData>.Instance.seeid.Equals(string.Empty)){
					resultStr22 = "購買發生錯誤了， 將重新登入";
				}else{
					resultStr22 = "購買取消或失敗，\n若有疑問請至粉絲團將訂單編號跟ID傳給小編\n訂單代號:\nC"+ Singleton<GameData>.Instance.seeid + "\n我的ID:"+Singleton<UserInfo>.Instance.UserID;
				}

				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	resultStr22 , msgColor, MSG_BG_FONT_SIZE2, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			// Despite the cookie-style names, the three cases below report ranking failures:
			// friend stage ranking, friend map ranking and all-player ranking.
			case GameData.MSG_BUY_COOKIE_ERROR_D:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"好友關卡排行發生錯誤", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			case GameData.MSG_BUY_COOKIE_ERROR_C:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"好友地圖排行發生錯誤", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			case GameData.MSG_BUY_COOKIE_ERROR_E:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"全玩家排行發生錯誤", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			// Try-play prompts: OK resets isLoginAnimationFinish and loads Login, and cancel
			// closes. This one is about the friends feature.
			case GameData.MSG_TRY_PLAY:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				
				string loginStr2 = "請進行登入才能使用好友功能唷!!";
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	loginStr2, msgColor, MSG_BG_FONT_SIZE2, TextAnchor.MiddleCenter);
				
				if(Button( 472, 364,loadImage("btn_ok", "global"))){

					Singleton<GameData>.Instance.msgType = GameData.MSG_OK;
					Singleton<GameData>.Instance.isLoginAnimationFinish = false;
					Application.LoadLevel("Login");
				}
				
				if(Button( 262, 364,loadImage("btn_cancel", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;

			case GameData.MSG_TRY_PLAY_BIND:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));
				
				// Storing value requires binding a social account. The coin and diamond prompts
				// redirect here for try-play accounts.
				string loginStr3 = "請先進行帳號綁定(Google+或Facebook帳號登入)才能進行儲值動作唷!";
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	loginStr3, msgColor, MSG_BG_FONT_SIZE2, TextAnchor.MiddleCenter);
				
				if(Button( 472f, 364f,loadImage("btn_ok", "global"))){
					
					Singleton<GameData>.Instance.msgType = GameData.MSG_OK;
					Singleton<GameData>.Instance.isLoginAnimationFinish = false;
					Application.LoadLevel("Login");
				}
				
				if(Button( 262f, 364f,loadImage("btn_cancel", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			// A general prompt to log in for more cats and stages. The buttons behave the same as
			// in the other try-play prompts.
			case GameData.MSG_TRY_PLAY_ALL:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));
				
				string loginStr4 = "進行登入才能玩\n更多可愛的喵喵跟有趣的關卡唷!!\n\n前往進行登入吧!!";
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	loginStr4, msgColor, MSG_BG_FONT_SIZE2, TextAnchor.MiddleCenter);
				
				if(Button( 472f, 364f,loadImage("btn_ok", "global"))){
					
					Singleton<GameData>.Instance.msgType = GameData.MSG_OK;
					Singleton<GameData>.Instance.isLoginAnimationFinish = false;
					Application.LoadLevel("Login");
				}
				
				if(Button( 262f, 364f,loadImage("btn_cancel", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			// A login prompt for the ranking feature. The buttons behave the same as above.
			case GameData.MSG_TRY_PLAY_RANK:
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				
				string loginStr5 = "請進行登入才能使用排行榜功能功能唷!!";
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	loginStr5, msgColor, MSG_BG_FONT_SIZE2, TextAnchor.MiddleCenter);
				
				if(Button( 472f, 364f,loadImage("btn_ok", "global"))){
					
					Singleton<GameData>.Instance.msgType = GameData.MSG_OK;
					Singleton<GameData>.Instance.isLoginAnimationFinish = false;
					Application.LoadLevel("Login");
				}
				
				if(Button( 262f, 364f,loadImage("btn_cancel", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;

			// Bind success. The body names the linked account only when SocialType is 1 or 2; any
			// other value leaves the sentence without an account name.
			case GameData.MSG_SOCIAL_BIND:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				
				string contentStr =  "帳號綁定";
				string contentStr2 = "玩家遊戲 ID: "+ Singleton<UserInfo>.Instance.UserID + "\n\n遊戲帳號已經成功綁定";
				
				if (Singleton<SFS2XServer>.Instance.SocialType == 1) {
					contentStr2 = contentStr2 +  "Facebook帳號";
				}
				
				if (Singleton<SFS2XServer>.Instance.SocialType == 2) {
					contentStr2 = contentStr2 +  "Google+帳號";
				}
				
				Label(new Rect(180,125, 600, 100) , contentStr , msgColor, 32f, TextAnchor.MiddleCenter);
				Label(new Rect(180,135, 600, 300) , contentStr2 , msgColor, MSG_BG_FONT_SIZE2, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			// Suggests binding a guest account. The two social buttons call CallLoginWeb with 1 or
			// 2 and true, and a close button dismisses the prompt.
			case GameData.MSG_GUEST_BIND:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				
				string contentStr1 =  "帳號綁定";
				string contentStr3 = "玩家遊戲 ID: "+ Singleton<UserInfo>.Instance.UserID + "\n\n建議玩家進行Facebook或Google+登入綁定，\n確保遊戲資料跟購買商品的保存。";
				
				Label(new Rect(180,125, 600, 100) , contentStr1 , msgColor, 32f, TextAnchor.MiddleCenter);
				Label(new Rect(180,135, 600, 300) , contentStr3 , msgColor, MSG_BG_FONT_SIZE2, TextAnchor.MiddleCenter);
				
				// This prompt places the social buttons at x 512 and 262, because the single-OK
				// position is unused here.
				if(Button( 512f, 364f,loadImage("splash_btn_fb", "splash"))){
					Singleton<GameData>.Instance.CallLoginWeb(1, true);
					
				}
				
				if(Button( 262f, 364f,loadImage("splash_btn_g", "splash"))){
					Singleton<GameData>.Instance.CallLoginWeb(2, true);
				}
				
				// The close button sits 20 pixels past the right edge of error_bg, anchored upper
				// right. With a panel 650 wide, x is 155 + 650 + 20 = 825 and y is 123.
				if (Button(MSG_BG_X + loadImage("error_bg", "global").width + 20f ,MSG_BG_Y - 5f  ,loadImage("play_btn_close", "global") ,TextAnchor.UpperRight)){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;

			// Login choice with an optional notice panel. The three login buttons are drawn on
			// every pass, even after the notice is closed.
			case GameData.MSG_AUTO_BIND:

				if (closeNotice == true){

				}else{
					// Offsetting by negative frameAdjust places the mask at the true screen
					// origin, covering any letterbox margin.
					drawImage(-frameAdjust.x, -frameAdjust.y, loadImage("main_mask", "global"), 0, 2f);
					drawImage(MSG_BG2_X, MSG_BG2_Y, loadImage("error_bg1", "global"));
				}
				

				// The two social buttons clear isTryPlay before starting the login with false as
				// the second argument. The third button passes 3 and leaves isTryPlay as it is.
				if(Button( 100f, 560f,loadImage("splash_btn_fb", "splash"))){
					Singleton<GameData>.Instance.isTryPlay = false;
					Singleton<GameData>.Instance.CallLoginWeb(1, false);
					
				}
				
				if(Button( 300f, 560f,loadImage("splash_btn_g", "splash"))){
					Singleton<GameData>.Instance.isTryPlay = false;
					Singleton<GameData>.Instance.CallLoginWeb(2, false);
				}

				if(Button( 500f, 560f,loadImage("demo_btn", "splash"))){
					Singleton<GameData>.Instance.CallLoginWeb(3, false);
				}

				if (closeNotice == true){

				}else{

					// This close button uses the error_bg width and position even though the panel
					// drawn here is error_bg1 at MSG_BG2_X/Y.
					if (Button(MSG_BG_X + loadImage("error_bg", "global").width + 20f ,MSG_BG_Y - 5f  ,loadImage("play_btn_close", "global") ,TextAnchor.UpperRight)){
						// Only hides the notice. msgType stays MSG_AUTO_BIND, so the login buttons
						// keep showing.
						closeNotice = true;
					}
				}
				
				break;
			// Confirms a successful bind and shows the player's game ID.
			case GameData.MSG_AUTO_BIND_SUCCESS:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				
				string contentStr4 =  "帳號綁定";
				string contentStr5 = "玩家遊戲 ID: "+ Singleton<UserInfo>.Instance.UserID + "\n\n恭喜你綁定成功!";
				
				Label(new Rect(180,125, 600, 100) , contentStr4 , msgColor, 32f, TextAnchor.MiddleCenter);
				Label(new Rect(180,135, 600, 300) , contentStr5 , msgColor, 26f, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			// The four bind-failure cases differ only in the numbered code and the explanation
			// embedded in their text. Each closes on OK.
			case GameData.MSG_AUTO_BIND_ERROR_1:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		

				string contentStr6 =  "帳號綁定";
				string contentStr7 = "綁定失敗(錯誤代號#4)玩家遊戲 ID: "+ Singleton<UserInfo>.Instance.UserID + "\n請重新再試!或回報客服信箱或至喵喵Run粉絲團留下你的遊戲ID，協助處理你的帳號問題唷!";
				
				Label(new Rect(180,125, 600, 100) , contentStr6 , msgColor, 32f, TextAnchor.MiddleCenter);
				Label(new Rect(180,135, 600, 300) , contentStr7 , msgColor, 26f, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			case GameData.MSG_AUTO_BIND_ERROR_2:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				
				string contentStr8 =  "帳號綁定";
				string contentStr9 = "綁定失敗了(錯誤代號#3)玩家遊戲 ID: "+ Singleton<UserInfo>.Instance.UserID + "\n請重新再試!或回報客服信箱或至喵喵Run粉絲團留下你的遊戲ID，協助處理你的帳號問題唷!";
				
				Label(new Rect(180,125, 600, 100) , contentStr8 , msgColor, 32f, TextAnchor.MiddleCenter);
				Label(new Rect(180,135, 600, 300) , contentStr9 , msgColor, 26f, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			case GameData.MSG_AUTO_BIND_ERROR_3:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				
				string contentStr10 =  "帳號綁定";
				string contentStr11 = "綁定失敗了(錯誤代號#5)玩家遊戲 ID: "+ Singleton<UserInfo>.Instance.UserID + "\n因為你登入的社群帳號已經綁定了其他的ID，因此無法再綁定，請使用其他未綁定帳號來進行綁定動作唷!若有疑問請回報客服信箱或至喵喵Run粉絲團留下你的遊戲ID，協助處理你的帳號問題唷!";
				
				Label(new Rect(180,125, 600, 100) , contentStr10 , msgColor, 32f, TextAnchor.MiddleCenter);
				Label(new Rect(180,135, 600, 300) , contentStr11 , msgColor, 26f, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;
				
			case GameData.MSG_AUTO_BIND_ERROR_4:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				
				string contentStr12 =  "帳號綁定";
				string contentStr13 = "綁定失敗了(錯誤代號#6)玩家遊戲 ID: "+ Singleton<UserInfo>.Instance.UserID + "\n此帳號已經做了帳號綁定了，不用再做綁定的動作!若有疑問請回報客服信箱或至喵喵Run粉絲團留下你的遊戲ID，協助處理你的帳號問題唷!";
				
				Label(new Rect(180,125, 600, 100) , contentStr12 , msgColor, 32f, TextAnchor.MiddleCenter);
				Label(new Rect(180,135, 600, 300) , contentStr13 , msgColor, 26f, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;

			// Shown when the forest area is still locked. The text states the boss and level
			// requirement.
			case GameData.MSG_LIMIT_FOREST:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				
				string contentStr14 =  "喵森";
				string contentStr15 = "打敗米裘斯並且等級達到LV10\n\n才能進入喵森探索唷!!";
				
				Label(new Rect(180,125, 600, 100) , contentStr14 , msgColor, 32f, TextAnchor.MiddleCenter);
				Label(new Rect(180,135, 600, 300) , contentStr15 , msgColor, 26f, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;

			// Exit confirmation over a full-screen mask. Back hides the ad and closes the view,
			// and OK quits the application.
			case GameData.MSG_EXIT_GAME:
				
				drawImage(-frameAdjust.x, -frameAdjust.y, loadImage("main_mask", "global"), 0, 2f);
				

				Label(new Rect(631f, 280f, 500f, 100f) , "確定要離開遊戲?",Color.white , 32, TextAnchor.UpperLeft);
				
				if(Button( 631f, 326f,loadImage("btn_back", "global"))){
					AdMobObserver.hideAd();
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				
				if(Button( 631f, 426f,loadImage("btn_ok", "global"))){
					Application.Quit();
				}
				
				break;

			// Tells the player that video or app-install rewards arrive in the mailbox after
			// server verification. The free-reward screen switches here after starting an offer.
			case GameData.MSG_VDO_YES:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				
				string contentStr16 =  "看影片或安裝APP的獎勵發送";
				string contentStr17 = "因遊戲伺服器需要時間驗證，\n大約5分鐘左右會出現在信箱!\n在此期間可以再多跑幾關唷，\n謝謝喵喵們的耐心等候!";
				
				Label(new Rect(180,125, 600, 100) , contentStr16 , msgColor, 32f, TextAnchor.MiddleCenter);
				Label(new Rect(180,135, 600, 300) , contentStr17 , msgColor, 26f, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}
				break;

			// Announces a reward. OK also requests a fresh gift box list from the server so the
			// reward can appear.
			case GameData.MSG_STORE_NUMBER:
				
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg", "global"));		
				
				Label(new Rect(MSG_BG_X, MSG_LABEL_Y, 650, 348),	"恭喜獲得獎勵紅鑽石，請至信箱領取唷!", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				
				if(Button( 367f, 364f,loadImage("btn_ok", "global"))){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
					Singleton<SFS2XServer>.Instance.getGiftBoxList();
				}

				break;

			// Free-reward menu: a centred panel with four stacked buttons at y 130, 230, 330 and
			// 430, plus a close button.
			case GameData.MSG_STORE_FREE:
				drawImage(-frameAdjust.x, -frameAdjust.y, loadImage("main_mask", "global"), 0, 2f);

				Texture2D bgImg = loadImage("store_free_bg", "store");

				// Centres the panel on a 960x640 layout. A 700x500 image gives x1 = 130 and y1 =
				// 70.
				int x1 = (960 - bgImg.width) / 2;
				int y1 = (640 - bgImg.height) / 2;
				
				drawImage(x1, y1, bgImg);

				// Horizontal offset that centres the buttons inside the panel. The first button's
				// width stands in for all four, so buttons of different widths would not all be
				// centred.
				int newx1 = (bgImg.width - loadImage("store_free_btn1_1", "store").width) / 2;

				// When a video is ready, the active button tags the viewer with UserID, plays it,
				// and moves to MSG_VDO_YES. Otherwise an inactive image is drawn, and pressing it
				// only writes a log line.
				if (AdColony.IsVideoAvailable("YOUR_ADCOLONY_ZONE_ID") == true){
					if (Button(x1 + newx1	, 130, loadImage("store_free_btn1_1", "store"))) {
						Debug.Log ("" + gameObject.name + " triggered playing a video ad.");
						
						AdColony.SetCustomID(Singleton<UserInfo>.Instance.UserID);
						AdColony.ShowV4VC(false, "YOUR_ADCOLONY_ZONE_ID");
						Singleton<GameData>.Instance.msgType = GameData.MSG_VDO_YES;
					}
				}else{
					if (Button(x1 + newx1 , 130, loadImage("store_free_btn1_2", "store"))) {
						Debug.Log ("" + gameObject.name + " tried to trigger playing an ad, but the video is not available yet.");
					}
				}
				
				// The offer wall is always available. UserID is set before showing it, and the
				// screen then switches to the reward-pending notice.
				if (Button(x1 + newx1 , 230, loadImage("store_free_btn2_1", "store"))) {
					TapjoyPlugin.SetUserID(Singleton<UserInfo>.Instance.UserID);
					TapjoyPlugin.ShowOffers();
					Singleton<GameData>.Instance.msgType = GameData.MSG_VDO_YES;
				}

				// A FBLike of 0 allows one claim. The button reports reward 1 to the server, marks
				// the local flag, and opens the fan page. After that the inactive image is drawn
				// and does nothing.
				if (Singleton<UserInfo>.Instance.FBLike == 0){
					if (Button(x1 + newx1 , 330, loadImage("store_free_btn3_1", "store"))) {
						Singleton<SFS2XServer>.Instance.setRewardAd(1);
						Singleton<UserInfo>.Instance.FBLike = 1;
						Application.OpenURL("https://www.facebook.com/dnaxcatrun");
					}
				}else{
					if (Button(x1 + newx1 , 330, loadImage("store_free_btn3_2", "store"))) {

					}
				}
				
				// Same one-time pattern for rating the app: it reports reward 2, sets StoreRate,
				// and opens the market listing.
				if (Singleton<UserInfo>.Instance.StoreRate == 0){
					if (Button(x1 + newx1 , 430, loadImage("store_free_btn4_1", "store"))) {
						Singleton<SFS2XServer>.Instance.setRewardAd(2);
						Singleton<UserInfo>.Instance.StoreRate = 1;
						Application.OpenURL("market://details?id=com.brisavan.cattrip");
					}
				}else{
					if (Button(x1 + newx1 , 430, loadImage("store_free_btn4_2", "store"))) {
						
					}
				}

				// The close button sits at the panel's top-right corner, anchored upper right.
				if (Button(x1 + bgImg.width 	,y1	  ,loadImage("play_btn_close", "global")  ,TextAnchor.UpperRight)){
					exitView();
					Singleton<GameData>.Instance.msgType = GameData.MSG_CHECK;
				}

				break;
			}
			
		}
	}

	void hideAd() {
	}
}
