/*
 * Holds app-wide game state in one singleton: settings, current selections, purchase, activity and
 * reward flags, data version numbers, and the message codes kept in msgType. It also runs two
 * timers: a per-second counter started by Invoke and a coroutine that refills energy. Social login
 * goes through an embedded web view: CallLoginWeb calls ActivateWebView to load a provider URL,
 * and the page's reply comes back through WebViewCallBack or iOSCallBack. Both parse the reply and
 * pass it to WebViewResult, which sets msgType, stores or clears guest credentials, or starts the
 * login, and then hides the web view. The last run's result is saved to and restored from
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameData : Singleton< GameData > 
{
	/// <summary>
	/// Codes stored in msgType to pick which message is shown. The numbers have gaps (for example
	/// 4, 18 and 28 to 40 are unused), so treat them as distinct ids rather than a continuous
	/// range.
	/// </summary>
	public const int MSG_OK = 0;
	public const int MSG_CHECK = 1;
	public const int MSG_SOCIAL_BIND = 2;
	public const int MSG_GUEST_BIND = 3;
	public const int MSG_AUTO_BIND_SUCCESS = 5;
	public const int MSG_AUTO_BIND_ERROR_1 = 6;
	public const int MSG_AUTO_BIND_ERROR_2 = 7;
	public const int MSG_AUTO_BIND_ERROR_3 = 8;
	public const int MSG_AUTO_BIND_ERROR_4 = 9;
	public const int MSG_AUTO_BIND = 10;
	public const int MSG_LOADING = 11;
	public const int MSG_SHUTDOWN = 12;
	public const int MSG_SHUTDOWN_UPDATE = 13;
	public const int MSG_CONNECT_ERROR = 14;
	public const int MSG_LINK_ERROR = 15;
	public const int MSG_SERVERE_ERROR = 16;
	public const int MSG_LOGIN_ERROR = 17;
	public const int MSG_EXIT_GAME = 19;
	public const int MSG_NO_COIN_FROM_BUY = 20;
	public const int MSG_NO_DIAMOND_FROM_BUY = 21;
	public const int MSG_NO_COOKIE_FROM_BUY = 22;
	public const int MSG_NO_DIAMOND = 23;
	public const int MSG_ITEM_NO_MATCH = 24;
	public const int MSG_ITEM_UPGRADE_ERROR = 25;
	public const int MSG_GET_COOKIE_ERROR = 26;
	public const int MSG_MINUS_COOKIE_ERROR = 27;
	public const int MSG_GAME_BACK_ERROR = 41;
	public const int MSG_GAME_REVIVE_ERROR = 42;
	public const int MSG_SHOP_ITEM_FULL = 43;
	public const int MSG_SHOP_TREASURE_FULL = 44;
	public const int MSG_BUY_ITEM_ERROR = 46;
	public const int MSG_GAME_OVER_ERROR = 47;
	public const int MSG_STORE_NOT_AVAIL = 49;
	public const int MSG_EXET_INFO_ERROR = 50;
	public const int MSG_SHOW_ERROR_EXET = 51;
	public const int MSG_PURCHASE_USER_CANCEL = 52;
	public const int MSG_CONSUME_ERROR = 53;
	public const int MSG_SHOW_ERROR_EXET2 = 54;
	public const int MSG_EXET_RECEIPT_INFO_ERROR = 55;
	public const int MSG_PURCHASE_SETUP_FAIL = 56;
	public const int MSG_CONSUME_ERROR_AND_CANCEL = 57;
	public const int MSG_BUY_SUCCESS = 58;
	public const int MSG_BUY_COIN_ERROR = 59;
	public const int MSG_BUY_DIAMOND_ERROR = 60;
	public const int MSG_BUY_COOKIE_ERROR = 61;
	public const int MSG_STORE_FREE = 62;
	public const int MSG_STORE_NUMBER = 63;
	public const int MSG_VDO_YES = 64;
	public const int MSG_BUY_COOKIE_ERROR_C = 65;
	public const int MSG_BUY_COOKIE_ERROR_D = 66;
	public const int MSG_BUY_COOKIE_ERROR_E = 67;
	public const int MSG_TRY_PLAY = 68;
	public const int MSG_TRY_PLAY_BIND = 69;
	public const int MSG_TRY_PLAY_ALL = 70;
	public const int MSG_TRY_PLAY_RANK = 71;
	public const int MSG_LIMIT_FOREST = 72;
	/// <summary>
	/// Error and response text is kept here as strings, starting empty rather than null.
	/// </summary>
	public string ErrorCode = string.Empty;
	public string ErrorMsg = string.Empty;

	//Response from API
	public string ResponseMsg = string.Empty;

	public float lvUpEx;

	//Purchase
	public int redDiamond;
	public int blueDiamond;
	/// <summary>
	/// Lists and arrays of equipment for the current run; Awake allocates the first four lists and
	/// gives the two arrays a fixed length of 5.
	/// </summary>
	public List<int> ConsumeItemEquipmentsArray;
	public List<int> TreasureEquipmentsArray;
	public List<int> AwardEquipmentsArray;
	public List<TreasureAndAward> Treasure_and_Award_EquipmentsArray;
	public int[] numOfEachEquipment;
	public string[] equipmentDescriptions;
	public bool[] isSelectEquipment;
	public int lvUP_catID;
	public int lvUP_petID;

	public int catID;
	public int skinIndex;
	public int petID;
	public int MapID;
	public int StageID;
	public int StageIndex;
	public int enterEggIndex = 1; //enterEggIndex = 1 start first time, enterEggIndex = 0 start  kick
	/// <summary>
	/// These lists are not created in Awake, so they stay null until something assigns them.
	/// </summary>
	public List<int> consumeItemList;
	public List<int> treasureList;
	public List<int> lvupItemList;
	public List<int> numOfLvupItemList;

	// setting
	public bool bgMusicOn;
	public bool soundOn;
	public bool pushOn;
	public bool highQualityOn;
	public int operationMode;//0:slide, 1:touch

	public bool hadSeeTutorial;

	//Login
	public int SelectSocialType;  //1:fb, 2:google, 3:guest
	public bool isGoogleFriendsListON;
	public bool isFBFriendsListON;
	public int availableGift;

	//Check network is lose
	public bool hadLostConnection;
	/// <summary>
	/// Last login result text: set to "type,id" by iOSCallBack and overwritten by WebViewResult.
	/// </summary>
	string userInfo = string.Empty;

	public int OpenGameOK;
	public int OpenGameLogID;

	public int storeIndex;

	public string lastView = string.Empty;

	/// <summary>
	/// Milliseconds left until the next energy point; EnergyCounter takes 1000 off every second and
	/// resets it to 300000 (300 seconds) after each point added.
	/// </summary>
	public long energyCounter = 0;
	/// <summary>
	/// True while EnergyCounter is meant to run; it guards startEnergyCounter against starting a
	/// second copy and ends the coroutine's loop.
	/// </summary>
	public bool isCounter = false;

	public long energyNowTime = 0;
	public bool energyChange = true;

	public bool inappstoreInit;
	public string developerPayload = string.Empty;
	public int storeid;

	public bool waitLVUP;
	public bool playLVUPAudio;

	public string seeid = string.Empty;

	public int msgType;
	public string buyStoreItemDec = string.Empty;

	public bool refreshGiftBox;
	public int seeGiftBox;

	public bool waitdrawPet;
	public int drawPetID;
	public bool drawPetLVUP;
	public int drawCoin;

	public bool isUserLVUP = false;
	
	public int UnlockMapID = 0;
	public int UnlockStageID = 0;
	public int UnlockCatID = 0;

	public bool isGetFriendCountReward;
	public bool isGetLoginReward;
	public bool isGetLoginContinueReward;
	public bool isGetTreasureReward;
	public bool isGetPassStageReward;

	public bool isLoginAnimationFinish;

	public string AcitivtyImgUrl = string.Empty;
	public Texture2D activityBtnImage;

	//--Activity ------
	public bool goToStore;
	public int[] clueList;
	public int[] clueownList;
	public List<int> eatclue_id;
	public bool getNewTreasure;
	public bool getNewLVUpItem;


	public bool purchaseOK;
	public string platform = string.Empty;
	/// <summary>
	/// Seconds counted by IncreaseTime since startLimitCounter; it is never reset in this class.
	/// </summary>
	public int limitTimerCount;
	public int loadbarprocess=0;
	public string purchaseplatform = string.Empty;
	public string purchaseID = string.Empty;
	public string productid = string.Empty;
	public bool checkTimeOut;
	public int checkTimeOutCount;
	public string ShutDownTitle;
	public string ShutDownContent;

	public bool isFirstEnter = true;
	public bool hadOpenAcitivity = false;

	public bool isApplicationPause;

	//GetAll
	public string getAPIStr = string.Empty;
	public bool getAllLevels = true;
	public bool getAllCats = true;
	public bool getAllPets = true;
	public bool getAllConsumeItems = true;
	public bool getAllLevelUpItems = true;
	public bool getAllTreasures = true;
	public bool getAllClues = true;
	public bool getAllMaps = true;

	/// <summary>
	/// Version numbers for each data table; getJson writes all eight of them out.
	/// </summary>
	public int LevelV;
	public int CatV;
	public int PetV;
	public int ConsumeItemV;
	public int LVUPItemV;
	public int TreasureV;
	public int ClueV;
	public int MapV;

	//Log
	public int showAdCount = 0;

	//Pass Sound
	public AudioClip catClip;

	public int activityIndex;

	//RankList
	public List<int> getRankListStageID;
	public List<int> getRankListMapID;
	public List<int> getAllUserRankListMapID;

	public bool surpassFriend;
	public int MyRank;
	public int MyLastRank;

	//collect
	public bool hasCollectActivity;
	public float CollectPro;
	public bool collectShow;
	public int collectCount;

	public bool isTryPlay;
	public bool HadTryPlay;
	public bool GuestBindOK;
	public bool HideLoginButton;

	public bool showActivityBar;

	public bool showTaipeiStage;

	public bool showActivityNextTime = true;
	public int STORE_TAB;

	/// <summary>
	/// Creates the collections that other code adds to right away. The two arrays get a fixed
	/// length of 5, so indexes 0 to 4 are the only valid slots.
	/// </summary>
	void Awake() {
		Debug.Log("Awake");
		energyChange = true;
		ConsumeItemEquipmentsArray = new List<int>();
		isSelectEquipment = new bool[5];
		numOfEachEquipment = new int[5];
		TreasureEquipmentsArray = new List<int>();
		AwardEquipmentsArray = new List<int>();
		Treasure_and_Award_EquipmentsArray = new List<TreasureAndAward>();

		eatclue_id = new List<int>();
		getRankListStageID = new List<int>();
		getRankListMapID = new List<int>();
		getAllUserRankListMapID = new List<int>();
	}

	//-------function
	public void startLimitCounter( ) {
		// Cancelling first means calling this again restarts the repeat instead of adding a second
		// one that would count twice per second.
		CancelInvoke("IncreaseTime");
		// Starts after 1 second and repeats every 1 second, so limitTimerCount rises by one each
		// second.
		InvokeRepeating("IncreaseTime", 1, 1);
	}
	public void IncreaseTime() {
		limitTimerCount++;
	}
	public void startEnergyCounter( ) {
		// Returns early if a counter is already running, so only one EnergyCounter coroutine is
		// live at a time.
		if (isCounter) {
			return;
		}

		isCounter = true;
		// Started by name so that stopEnergyCounter can stop it with StopCoroutine by the same
		// name.
		StartCoroutine( "EnergyCounter" );
	}
	public void stopEnergyCounter() {
		StopCoroutine("EnergyCounter");
		isCounter = false;
	}

	/// <summary>
	/// Ticks once per second and adds one energy point each time energyCounter reaches zero,
	/// stopping when energy hits UserInfo.maxEnergy. Example with max 5: energy 3 and counter 0
	/// gives energy 4 and counter 300000; after 300 ticks the counter is back at 0, energy becomes
	/// 5, and the loop stops.
	/// </summary>
	public IEnumerator EnergyCounter() {
		Debug.Log("energyCounter:"+energyCounter);
		while (isCounter) {
			// The check runs before the wait, so a counter at zero or below when the coroutine
			// starts adds a point right away.
			if( energyCounter <= 0 ) {
				if(Singleton< UserInfo >.Instance.Energy >= UserInfo.maxEnergy){
					Debug.Log("Energy full");
					energyCounter = 0;
					isCounter = false;
				}else{
					Debug.Log("add Energy");
					Singleton< UserInfo >.Instance.Energy++;
					if(Singleton< UserInfo >.Instance.Energy >= UserInfo.maxEnergy){
						energyCounter = 0;
						isCounter = false;
					}else{
						energyCounter = 300000;
					}

				}

			}
			// After isCounter is cleared, the loop still waits once more and subtracts 1000 before
			// it exits, so the counter ends at -1000 rather than 0.
			yield return new WaitForSeconds(1);
			energyCounter = energyCounter - 1000;
		}
	}


	/// <summary>
	/// Sets both flags; the level-up display and its sound read and clear them.
	/// </summary>
	public void startLVUP(){
		playLVUPAudio = true;
		waitLVUP = true;
	}

	/// <summary>
	/// Builds the settings JSON by hand. Booleans go in as quoted C# strings such as "True" or
	/// "False", and integers go in bare; for example MapID 3 and soundOn true give "MapID":3 and
	/// "soundOn":"True".
	/// </summary>
	public string getJson(){
		string tempJson = "{\"MapID\":"+MapID+",\"SelectSocialType\":"+SelectSocialType+",\"hadSeeTutorial\":\""+hadSeeTutorial+"\",\"pushOn\":\""+pushOn+"\",\"soundOn\":\""+soundOn+"\",\"bgMusicOn\":\""+bgMusicOn+"\",\"highQualityOn\":\""+highQualityOn+"\",\"operationMode\":"+operationMode+"," +
			"\"LevelV\":"+LevelV+",\"CatV\":"+CatV+",\"PetV\":"+PetV+",\"ConsumeItemV\":"+ConsumeItemV+",\"LVUPItemV\":"+LVUPItemV+",\"TreasureV\":"+TreasureV+",\"ClueV\":"+ClueV+",\"MapV\":"+MapV+"}";


		return tempJson;
	}



	/// <summary>
	/// LoginType is 1, 2 or 3 for the social, Google-style and guest paths in ActivateWebView;
	/// isBind picks the URL that carries the current server credentials.
	/// </summary>
	public void CallLoginWeb(int LoginType,bool isBind){
		Singleton<GameData>.Instance.isTryPlay = false;
		Debug.Log("Call...."+ LoginType);
		// The web view bridge must exist before ActivateWebView loads a URL into it.
		if (WebMediator.instance == null) {
			Debug.Log("new WebMediator");
			WebMediator.Install();
		}else {
			Debug.Log("~~WebMediator~~");
		}
		ActivateWebView(LoginType,isBind);

		// Shows the loading message from whichever login or settings view is open, trying the
		// login view first; if neither exists, no message is shown.
		if (SocialLogin._SocialLogin != null) {
			Singleton<GameData>.Instance.msgType=MSG_LOADING;
			SocialLogin._SocialLogin.openView("MsgView");
		}else if (SettingView._SettingView != null) {
			Singleton<GameData>.Instance.msgType=MSG_LOADING;
			SettingView._SettingView.openView("MsgView");
		}

		Singleton<GameData>.Instance.HideLoginButton = true;

	}

	/// <summary>
	/// Loads the login page for the chosen type into the full-screen web view; a LoginType other
	/// than 1, 2 or 3 does nothing. In each branch LoadUrl comes before SetMargin, Show and
	/// OpenUrl.
	/// </summary>
	void ActivateWebView(int LoginType,bool isBind){
		string attachedGameObject = "Main Camera";

		if (LoginType == 1) {
			// Binding adds the current SFS2XServer social ID, token and type to the OAuth state,
			// joined by "@", so the result page can tie the new account to the existing one.
			if(isBind){
				Debug.Log("Online Bind FB");
				WebMediator.LoadUrl(attachedGameObject, "https://www.facebook.com/v2.0/dialog/oauth?client_id=YOUR_FACEBOOK_APP_ID&redirect_uri=https://social.example/CatTrip/SocialResult&state=2xxfacebook@" + Singleton< SFS2XServer >.Instance.SocialID+ "@" + Singleton< SFS2XServer >.Instance.SocialToken+ "@" + Singleton< SFS2XServer >.Instance.SocialType+ "@2");
			}else{
				Debug.Log("Online No Bind FB");
				WebMediator.LoadUrl(attachedGameObject, "https://www.facebook.com/v2.0/dialog/oauth?client_id=YOUR_FACEBOOK_APP_ID&redirect_uri=https://social.example/CatTrip/SocialResult&state=2xxfacebook");
			}

			WebMediator.SetMargin(0, 0, 0, 0);
			WebMediator.Show();
			WebMediator.OpenUrl();
		} else if (LoginType == 2) {
			if(isBind){
				Debug.Log("Online Bind G+");
				WebMediator.LoadUrl(attachedGameObject, "https://accounts.google.com/o/oauth2/auth?response_type=code&scope=email%20https://www.googleapis.com/auth/plus.login%20https://www.googleapis.com/auth/plus.circles.read%20&redirect_uri=https://social.example/CatTrip/SocialResult&client_id=YOUR_GOOGLE_CLIENT_ID&state=google@" + Singleton< SFS2XServer >.Instance.SocialID+ "@" + Singleton< SFS2XServer >.Instance.SocialToken);
			}else{
				Debug.Log("Online No Bind G+");
				WebMediator.LoadUrl(attachedGameObject, "https://accounts.google.com/o/oauth2/auth?response_type=code&scope=email%20https://www.googleapis.com/auth/plus.login%20https://www.googleapis.com/auth/plus.circles.read%20&redirect_uri=https://social.example/CatTrip/SocialResult&client_id=YOUR_GOOGLE_CLIENT_ID&state=google");
			}
			
			WebMediator.SetMargin(0, 0, 0, 0);
			WebMediator.Show();
			WebMediator.OpenUrl();
		} else if ( LoginType == 3) {
			// A guest with no stored social ID, or with SocialType 0, is sent to register;
			// otherwise the stored token and ID are passed as code and state to log in.
			if(Singleton< SFS2XServer >.Instance.SocialID.Equals(string.Empty) || Singleton< SFS2XServer >.Instance.SocialType == 0){
				Debug.Log("Guest Register");
				Debug.Log("Online Guest Register");
				WebMediator.LoadUrl(attachedGameObject, "https://social.example/CatTrip/SocialResult?code=&state=&Login=false&Register=true");
				WebMediator.SetMargin(0, 0, 0, 0);
				WebMediator.Show();
				WebMediator.OpenUrl();
			}else{
				Debug.Log("Guest Login");
				Debug.Log("Online Guest Login");
				WebMediator.LoadUrl(attachedGameObject, "https://social.example/CatTrip/SocialResult?code=" + Singleton< SFS2XServer >.Instance.SocialToken + "&state=" + Singleton< SFS2XServer >.Instance.SocialID+ "&Login=true&Register=false");
				WebMediator.SetMargin(0, 0, 0, 0);
				WebMediator.Show();
				WebMediator.OpenUrl();
			}
		}
	}

	/// <summary>
	/// Loading a blank page after hiding clears the login page, so it is not still shown the next
	/// time the view is used.
	/// </summary>
	public void DeactivateWebView(){
		WebMediator.Hide();
		WebMediator.LoadUrl(string.Empty, "about:blank");
	}

	/// <summary>
	/// Handles the web view's reply, which comes as a path with an optional query string.
	/// </summary>
	public void WebViewCallBack(string result){
		// Only the part before '?' is logged, so the query values do not reach the log.
		Debug.Log("WebViewCallBack......" + (result != null && result.IndexOf('?') >= 0 ? result.Substring(0, result.IndexOf('?')) : result));

		// "/close" means the user quit the page: the web view is hidden, the login button comes
		// back and the message view closes. "/login_close" does not contain "/close" because of
		// the underscore, so the two branches do not overlap.
		if( result.Contains("/close") ) {
			Singleton<GameData>.Instance.DeactivateWebView();
			Singleton<GameData>.Instance.HideLoginButton = false;
			Singleton<GameData>.Instance.msgType = MSG_OK;
			MsgView._MsgView.closeView();
		}else if( result.Contains("/login_close") ) {
			string query=result.Replace("/login_close?", string.Empty);

			// Parts are read by position, so the query must list Result, SocialType, SocialToken
			// and SocialID in that order, all four present. For example
			// "/login_close?Result=1&SocialType=google&SocialToken=t&SocialID=7" gives Result "1",
			// SocialType "google", SocialToken "t" and SocialID "7".
			string[] temp=query.Split('&');
			string tempResult=temp[0];
			string tempSocialType=temp[1];
			string tempsocialToken=temp[2];
			string tempSocialID=temp[3];

			string Result=tempResult.Replace("Result=", string.Empty);
			string SocialToken=tempsocialToken.Replace("SocialToken=", string.Empty);
			string SocialID=tempSocialID.Replace("SocialID=", string.Empty);
			string SocialType=tempSocialType.Replace("SocialType=", string.Empty);

			WebViewResult(Result,SocialType, SocialID, SocialToken);
		}

	}

	/// <summary>
	/// Same role as WebViewCallBack, but the reply comes as a message whose args dictionary is read
	/// by key instead of by position.
	/// </summary>
	public void iOSCallBack(string msg){
		WebMediator.WebMediatorMessage message = new WebMediator.WebMediatorMessage(msg);
		if (message == null) {
			Debug.Log("message null");
		}
		// The token is logged only as being present, never by value.
		if (message.args.ContainsKey("SocialToken")) {
			Debug.Log("message.args[SocialToken] received");
		}
		if (message.args.ContainsKey("SocialID")) {
			Debug.Log("message.args[SocialID] " + message.args["SocialID"]);
		}
		if (message.args.ContainsKey("Result")) {
			Debug.Log("message.args[Result] " + message.args["Result"]);
		}
		if (message.args.ContainsKey("SocialType")) {
			Debug.Log("message.args[SocialType] " + message.args["SocialType"]);
		}

		// The four keys are read directly, so a "/login_close" message must carry all of them.
		if (message.path == "/login_close") {		
			userInfo = message.args["SocialType"] + "," + message.args["SocialID"];
			string Result = message.args["Result"].ToString();
			string SocialToken = message.args["SocialToken"].ToString();
			string SocialID = message.args["SocialID"].ToString();
			string SocialType = message.args["SocialType"].ToString();

			WebViewResult(Result, SocialType, SocialID, SocialToken);
			DeactivateWebView();
			

		}

	}

	/// <summary>
	/// Turns the page's result code into app state. "0" and any unknown code show the login error
	/// and bring back the login button; "1" starts a login; "2" marks the guest bind as successful;
	/// "3" to "6" each set a different bind error. Every case ends with the web view hidden.
	/// </summary>
	void WebViewResult(string Result, string SocialType, string SocialID, string SocialToken){
		Debug.Log("WebViewResult :" + Result);
		switch (Result) {
			case ("0"):
				Debug.Log("Login Failed-----");
				userInfo = "Login Faield";
				Singleton<GameData>.Instance.HideLoginButton = false;
				Singleton<GameData>.Instance.msgType = MSG_LOGIN_ERROR;
				break;
			case ("1"):
				Debug.Log("Login OK");
				userInfo = SocialToken + " ID:" + SocialID+ "\n Token," + SocialToken;
				
				int LoginType = 1;

				// Any type other than facebook or google counts as a guest (3), and only guest
				// credentials are written to PlayerPrefs so they are kept across restarts.
				if(SocialType.Equals("facebook")){
					LoginType = 1;
				}else if(SocialType.Equals("google")){
					LoginType = 2;
				}else{
					LoginType = 3;
					PlayerPrefs.SetInt("SocialType", LoginType);
					PlayerPrefs.SetString("SocialID",SocialID);
					PlayerPrefs.SetString("SocialToken",SocialToken);
					PlayerPrefs.Save();
				}

				// Needs the social login view to exist, since the login goes on from there.
				SocialLogin._SocialLogin.StartLogin(SocialID, LoginType, SocialToken);
				break;
			case ("2"):
				Debug.Log("Guest_Bind_OK");
				Singleton<GameData>.Instance.msgType = MSG_AUTO_BIND_SUCCESS;
				// After a successful bind the saved guest credentials are cleared (type 0, empty
				// ID and token), which sends a later guest login down the register branch.
				PlayerPrefs.SetInt("SocialType", 0);
				PlayerPrefs.SetString("SocialID",string.Empty);
				PlayerPrefs.SetString("SocialToken",string.Empty);
				PlayerPrefs.Save();
				GuestBindOK = true;
				Debug.Log("Bind Type:"+SocialType);
				break;
			// The result codes do not map to the error constants in order: 3 gives ERROR_2, 4
			// gives ERROR_1, 5 gives ERROR_3 and 6 gives ERROR_4.
			case ("3"):
				Debug.Log("Guest_Bind_Failed_NoSocialID");
				Singleton<GameData>.Instance.msgType = MSG_AUTO_BIND_ERROR_2;
				break;
			case ("4"):
				Debug.Log("Guest_Bind_Failed");
				Singleton<GameData>.Instance.msgType = MSG_AUTO_BIND_ERROR_1;
				break;
			case ("5"):
				Debug.Log("Guest_Bind_Failed_SocialIDBind");
				Singleton<GameData>.Instance.msgType = MSG_AUTO_BIND_ERROR_3;
				break;
			case ("6"):
				Debug.Log("Guest_Bind_Failed_UserIDBind");
				Singleton<GameData>.Instance.msgType = MSG_AUTO_BIND_ERROR_4;
				break;
			default:
				Debug.Log("Unkown-----");
				userInfo = "Login Faield";
				Singleton<GameData>.Instance.HideLoginButton = false;
				Singleton<GameData>.Instance.msgType = MSG_LOGIN_ERROR;
				break;
		}
		DeactivateWebView();
		return;

	}


	/// <summary>
	/// Loads the last run written by SaveRunData into ReportData; the keys must match the ones used
	/// there. A missing key reads as 0, which becomes false or zero.
	/// </summary>
	public void LoadRunData(){
		Debug.Log("-------------Load Run Data!!!!-------------");
		Singleton<GameData>.Instance.OpenGameLogID = PlayerPrefs.GetInt("LogID");

		// Flags are stored as 1 or 0 because PlayerPrefs has no boolean type.
		if(PlayerPrefs.GetInt("isPass")==1){
			Singleton<ReportData>.Instance.isClearStage = true;
		}else{
			Singleton<ReportData>.Instance.isClearStage = false;
		}

		Singleton<ReportData>.Instance.runLength = PlayerPrefs.GetInt("runLength");
		Singleton<ReportData>.Instance.Score = PlayerPrefs.GetInt("runScore");
		Singleton<ReportData>.Instance.Coin = PlayerPrefs.GetInt("runCoin");

		if(PlayerPrefs.GetInt("isKickBox")==1){
			Singleton<ReportData>.Instance.isKickTreasure = true;
		}else{
			Singleton<ReportData>.Instance.isKickTreasure = false;
		}

		Singleton<ReportData>.Instance.stageItem = PlayerPrefs.GetInt("stageitemCount");
	}
	/// <summary>
	/// Stores one run's outcome under fixed PlayerPrefs keys, turning booleans into 1 or 0, so that
	/// LoadRunData can rebuild it later.
	/// </summary>
	public void SaveRunData(int LogID, bool isPass, int runLength, int runScore, int runCoin, bool isKickBox, int stageitemCount) {
		Debug.Log("Save Run Data!!!!");
		PlayerPrefs.SetInt("LogID", LogID);
		if(isPass){
			PlayerPrefs.SetInt("isPass",1);
		}else{
			PlayerPrefs.SetInt("isPass",0);
		}
		PlayerPrefs.SetInt("runLength", runLength);
		PlayerPrefs.SetInt("runScore", runScore);
		PlayerPrefs.SetInt("runCoin", runCoin);
		if(isKickBox){
			PlayerPrefs.SetInt("isKickBox",1);
		}else{
			PlayerPrefs.SetInt("isKickBox",0);
		}
		PlayerPrefs.SetInt("stageitemCount", stageitemCount);
	}
}
