/*
 * Keeps one SmartFox connection for the game. It connects, logs in with social credentials, sends
 * named extension commands, and writes each reply into shared singletons such as UserInfo,
 * GameData, GlobalTable, FriendsInfo and ActivityInfo. Requests go out through ServerAPI, which
 * marks an API message as pending and arms a timeout. Replies come back through
 * onExtensionResponse, which cancels the timeout and one second later runs waitRun, a large switch
 * on the command name. Several reply handlers send the next request themselves, so on first entry
 * login chains through global tables, activities, login reward, gift points, task reward, gift box
 * and friend list before the UI scene loads. FixedUpdate must keep draining the client's event
 * queue, or no handler runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using MiniJSON;
using Sfs2X.Logging;//

/// <summary>
/// Other scripts reach the shared instance through Singleton&lt;SFS2XServer&gt;.Instance, as the
/// friend-list reply handler does when it resubmits a pending run. The class calls StartCoroutine,
/// Invoke and CancelInvoke and relies on FixedUpdate, so the Singleton base has to be a
/// MonoBehaviour living on a scene object.
/// </summary>
public class SFS2XServer : Singleton<SFS2XServer>{
	/// <summary>
	/// Created only in init. ServerAPI and FixedUpdate check it for null, so a request made before
	/// init sets msgType but is neither sent nor given a timeout.
	/// </summary>
	private SmartFox smartFox;
	/// <summary>
	/// Set to true on every LOGIN event, before the login result is checked, and cleared when the
	/// connection is lost or the user logs out.
	/// </summary>
	private bool isLoggedIn;
	private bool isJoining;

	/// <summary>
	/// Public, so it shows in the Inspector, but init overwrites it with a fixed host before Login
	/// passes it to Connect.
	/// </summary>
	public string serverName = string.Empty;
	/// <summary>
	/// Passed to Connect together with serverName when Login runs.
	/// </summary>
	public int serverPort = 9933;
	/// <summary>
	/// Set in init and sent with the LoginRequest. The login sends empty literals for user name and
	/// password, so the username and password fields take no part in it, and the player is
	/// identified only by the social parameters.
	/// </summary>
	private string zone = string.Empty;
	private string username = string.Empty;
	private string password = string.Empty;
	private string loginErrorMessage = string.Empty;
	private string serverConnectionStatusMessage = string.Empty;
	/// <summary>
	/// Set by the caller before Login and sent in the login and several social requests. The values
	/// 1 and 2 choose which profile endpoint OnLogin queries for the avatar and how
	/// getMyImageURLProcess reads the JSON reply. Any other value skips the avatar download.
	/// </summary>
	public int SocialType;
	public string SocialID = string.Empty;
	/// <summary>
	/// Added as "SocialToken" to most requests. It must be set before Login, because OnConnection
	/// copies it into the login parameters, and OnLogin appends it to the avatar lookup URL.
	/// </summary>
	public string SocialToken = string.Empty;
	/// <summary>
	/// Written by the getAllClues reply handler with the same fixed text once per returned clue.
	/// </summary>
	public string log = string.Empty;

	/// <summary>
	/// Looked up by name each time StorePurchaseProduct takes the "mycard" branch. The scene must
	/// contain a GameObject named MyCardSDK that carries the plugin component, or the GetComponent
	/// calls run on null.
	/// </summary>
	private GameObject MyCardInstance;

	/// <summary>
	/// Empty on purpose. All setup happens in init, which must run before Login or any request.
	/// </summary>
	public SFS2XServer(){
	}

	//----------------SFS2X--------------------
	//initial
	public void init(){
		// In the SmartFox API, true turns on the client's debug mode. In Unity, events such as
		// CONNECTION are queued and dispatched only when ProcessEvents is called, which
		// FixedUpdate does every physics step.
		smartFox = new SmartFox(true);
		//---監聽事件---------
		smartFox.AddEventListener(SFSEvent.CONNECTION, OnConnection);
		smartFox.AddEventListener(SFSEvent.CONNECTION_LOST, OnConnectionLost);
		smartFox.AddEventListener(SFSEvent.LOGIN, OnLogin);
		smartFox.AddEventListener(SFSEvent.ROOM_JOIN, OnRoomJoin);
		smartFox.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
		smartFox.AddEventListener(SFSEvent.LOGOUT, OnLogout);
		// Every command reply, whatever its name, comes in through this one listener and is routed
		// by name inside waitRun. CONNECTION triggers the login request, and LOGIN loads the user
		// data and starts the global-table chain.
		smartFox.AddEventListener(SFSEvent.EXTENSION_RESPONSE, onExtensionResponse);
		// Debug-level messages go to OnDebugMessage, which only reads the message text.
		smartFox.AddLogListener(LogLevel.DEBUG, OnDebugMessage);

		//---連線網址-----------
		serverName = "game-server.example";
		zone = "CatTrip";
	}

	//event listener
	public void OnRoomJoin(BaseEvent evt){
		Debug.Log ("OnRoomJoin---");
	}

	/// <summary>
	/// Starts the connect-then-login sequence. The result arrives later through OnConnection, not
	/// as a return value. isFirstEnter is set first because the getActivityList, getUserGiftPoint
	/// and getFriendList replies branch on it to keep the startup chain going. The closing block of
	/// waitRun also checks it and leaves the waiting view open until the friend list arrives.
	/// </summary>
	public void Login(){
		Singleton<GameData>.Instance.isFirstEnter = true;
		// Connect to SFS2X
		smartFox.Connect(serverName, serverPort);
		// Arms the connect timeout. OnConnection cancels it on both success and failure, so
		// checkTimeOut fires only if no CONNECTION event arrives within TimeOutMax seconds.
		checkTimeOutStart (ConstantParam.TimeOutMax);
		Debug.Log ("connect--");
	}

	//---------呼叫Server API,不用等待方式----------
	public void ServerAPI(string cmd,ISFSObject inObj){
		// msgType is set to View.API before anything else. The closing block of waitRun later
		// closes the waiting view only if no reply handler replaced this value with a message of
		// its own. Requests are sent only for command names listed in the switch below.
		Singleton<GameData>.Instance.msgType = View.API;
		if(smartFox==null){
			return;
		}
		Debug.Log ("call api name:" + cmd);
		switch(cmd){
		case "getAllClues":
			// getAllClues ignores inObj and always sends a new empty object.
			ISFSObject outObj=SFSObject.NewInstance();
			smartFox.Send (new ExtensionRequest(cmd, outObj));
			break;
		//-----需參數版本
		case "getGlobalTable"://取得遊戲中的常用靜態資料
		case "SingleRunStart":
		case "SingleRunEnd":
		case "RunRevive":
		case "getActivityImage":
		case "getActivityList":	//取得目前活動的資訊
		case "getEnergy":			//取得目前能量(包含現在時間)
		case "minusEnergy":		//減少能量(包含現在時間)
		case "BuyCat":				//購買貓咪
		case "CatHPLevelUP":		//貓咪HP升級
		case "CatSkillLevelUP":	//貓咪技能升級
		case "PetSkillLevelUP":	//寵物技能升級
		case "getFriendList":		//取得好友清單
		case "sendEnergyCookie":	//贈送能量餅乾
		case "getUserGiftPoint":	//取得贈點
		case "drawGift":			//抽禮物
		case "getGiftBoxList":		//取得禮物盒
		case "getGift":			//開取禮物
		case "addFriend":			//加好友
		case "BuyConsumeItem":		//購買道具
		case "BuyCoin":			//購買金幣
		case "BuyEnergy":			//購買能量
		case "BuyDiamond":			//購買寶石
		case "CachaPet":			//扭蛋
		case "loginReward":		//登錄送禮物
		case "taskReward":			//完成任務送禮物
		case "UseCat":				//選貓咪
		case "UsePet":				//選寵物
		case "getStoreList":		//取得商店列表
		case "getPurchaseID":		//取得購買的序號
		case "getStageFriendRank"://取得好友關卡排名
		case "getMapFriendRank":	//取得好友地圖排名
		case "getMapAllUserRank"://取得玩家地圖世界排名
		case "getGameCollectCount"://取得遊戲集點數 
		case "setNotShowName"://設定自己名字呈現不出來
		case "setRewardAd": //設定觀看廣告後確認庫存
		case "checkBilling":   //檢查待付款項目
		case "addPushDevice":	//加入推送裝置	
			// These commands pass the caller's object through unchanged. waitRun matches the reply
			// by the same command name, so renaming a command here means renaming its case there
			// too.
			smartFox.Send (new ExtensionRequest(cmd, inObj));
			break;
	    case "drawEgg":
			// Sent like the others, but waitRun has no case for "drawEgg". Its reply therefore
			// only cancels the timeout and runs the shared closing block.
			smartFox.Send(new ExtensionRequest("drawEgg",inObj));
			break;
		}
		// The friend-list request gets a 240-second timeout instead of TimeOutMax. Each Invoke
		// adds another pending call rather than replacing the earlier one, but checkTimeOutEnd
		// cancels them all, so any single reply clears every timeout still pending.
		if (cmd.Equals ("getFriendList")) {
			checkTimeOutStart (240);
		} else {
			checkTimeOutStart (ConstantParam.TimeOutMax);
		}
	}

	//event listener
	public void onExtensionResponse(BaseEvent evt){

		// Any extension reply cancels every pending timeout, including ones armed for other
		// commands still waiting for their own reply. Handling is then deferred to the waitRun
		// coroutine, so the effects of a reply appear one second after it arrives.
		checkTimeOutEnd ();
		StartCoroutine (waitRun (evt));
	}

	/// <summary>
	/// Applies one extension reply after a one-second pause. evt.Params["cmd"] selects the case and
	/// evt.Params["params"] carries the data. Most cases compare result with "success". On failure
	/// they copy ErrorCode and ErrorMsg into GameData, set msgType and open the message box of a
	/// specific view, which must exist at that moment. After the switch, a shared block closes the
	/// waiting view and may open the multi-message view.
	/// </summary>
	IEnumerator waitRun(BaseEvent evt){

		yield return new WaitForSeconds (1);
		string cmd = (string)evt.Params["cmd"];
		ISFSObject dataObj=(ISFSObject)evt.Params["params"];
		Debug.Log ("onExtensionResponse:" + cmd);
		switch (cmd) {
		// Logs each achieved TaskType. Only the friend-count task raises isGetFriendCountReward;
		// the treasure-count and stage-pass types just log. Whatever the outcome, even for an
		// empty or failed reply, the gift box and friend list are requested next. During first
		// entry this moves the startup chain on to the getFriendList reply.
		case "taskReward":
			if (dataObj != null && dataObj.Size () > 0) {
				ISFSArray actList = dataObj.GetSFSArray ("ActivityList");

				// Any result other than the exact string "failed" counts as success here. Most
				// other cases instead test for "success".
				if (dataObj.GetUtfString ("result").Equals ("failed")) {
					Debug.Log ("---failed---");
				} else {
					Debug.Log ("---success---");
					for (int i = 0; i < actList.Size (); i++) {
						Debug.Log ("--TaskType acheive---" + actList.GetSFSObject (i).GetUtfString ("TaskType"));
						//取得朋友集換餅乾成就獲得禮物
						if (Activity.TASK_TYPE_FRIEND_COUNT.Equals (actList.GetSFSObject (i).GetUtfString ("TaskType"))) {
							Debug.Log ("--TaskType.FRINEDCOUNT---");
							Singleton<GameData>.Instance.isGetFriendCountReward = true;
						} else if (Activity.TASK_TYPE_TREASURE_COUNT.Equals (actList.GetSFSObject (i).GetUtfString ("TaskType"))) {
							Debug.Log ("--TaskType.TREASURE_COUNT---");
						} else if (Activity.TASK_TYPE_STAGE_PASS.Equals (actList.GetSFSObject (i).GetUtfString ("TaskType"))) {
							Debug.Log ("--TaskType.STAGE_PASS---");
						}
					}
				}
			}
			getGiftBoxList ();
			getFriendList();
			break;
		// isGetLoginReward is raised when any returned activity has the login TaskType. The
		// continuous-login type only logs here.
		case "loginReward":
			Debug.Log("---loginReward---");
			if (dataObj != null && dataObj.Size () > 0) {
				ISFSArray logActList = dataObj.GetSFSArray ("ActivityList");

				if (dataObj.GetUtfString ("result").Equals ("failed")) {
					Debug.Log ("---failed---");
				} else {
					Debug.Log ("---success---");
					for (int i = 0; i < logActList.Size (); i++) {
						if (logActList.GetSFSObject(i).GetUtfString ("TaskType").Equals (Activity.TASK_TYPE_LOGIN)) {
							Debug.Log ("--TaskType.LOGIN---");
							Singleton<GameData>.Instance.isGetLoginReward = true;
						}
						if (logActList.GetSFSObject(i).GetUtfString ("TaskType").Equals (Activity.TASK_TYPE_LOGIN_CONTINUE)) {
							Debug.Log ("--TaskType.LOGIN C---");
						}
					}
				}
			}
			// With a login reward, every local activity's "activity_dialog" plus ID preference is
			// reset to 0. Without one, showActivityBar is raised instead. The flag is read from
			// GameData and not cleared here, so a value left true earlier also takes the first
			// branch.
			if (Singleton<GameData>.Instance.isGetLoginReward) {
				for (int i = 0; i < Singleton<ActivityInfo>.Instance.ActivityList.Count; i++) {					
					PlayerPrefs.SetInt ("activity_dialog" + Singleton<ActivityInfo>.Instance.ActivityList [i].ID, 0);
				}
			} else {
				//若沒抽到LoginReward,重新進入遊戲手動彈出領取禮物窗
				Singleton<GameData>.Instance.showActivityBar = true;
			}
			// Gift points are requested whatever the outcome. During first entry, that reply sends
			// taskReward, continuing the startup chain.
			getUserGiftPoint ();
			break;
		//----getAllClues-----
		case "getAllClues":
			// Only logs each clue's id, name and description. Nothing is stored apart from the log
			// field.
			ISFSArray allClueArray = dataObj.GetSFSArray ("ClueList");
			for (int i = 0; i < allClueArray.Size (); i++) {
				log = "getAllClues OK";
				Debug.Log (	"ClueID :" + allClueArray.GetSFSObject (i).GetInt ("ClueID") + 
					"ClueName :" + allClueArray.GetSFSObject (i).GetUtfString ("ClueName") +
					"ClueDec :" + allClueArray.GetSFSObject (i).GetUtfString ("ClueDec"));
			}
			break;
		//----getGlobalTable-----
		case "getGlobalTable":
			// Each table block below runs only when the server sent that list. getGlobalTable asks
			// for a list only when a GameData flag forces it or the local copy failed to load.
			// Each block appends parsed entries to the GlobalTable list that getGlobalTable
			// emptied. It then saves the server's ready-made JSON string, such as "LevelListJson",
			// through SaveData so that the next login can load it locally.
			Debug.Log("getGlobalTable...");
			if (!dataObj.IsNull ("LevelList")) {
				ISFSArray levelListArray = dataObj.GetSFSArray ("LevelList");
				for (int i = 0; i < levelListArray.Size (); i++) {
					LevelExp temp = new LevelExp ();

					temp.Level = levelListArray.GetSFSObject (i).GetInt ("Level");
					temp.Exp = levelListArray.GetSFSObject (i).GetInt ("Exp");
					Singleton<GlobalTable>.Instance.mLevelExp.Add (temp);
				}
				Debug.Log ("Load Server & save Local");
				SaveData.SaveLevel (dataObj.GetUtfString ("LevelListJson"));
			}
			// Each cat is built from nested objects: good-partner and good-pet effects, unlock
			// rules with a nested UnlockStage, per-level HP rows, and skills whose SkillEffect
			// rows hold per-level text and upgrade cost. Each nested object is dereferenced
			// straight away, so all of them must be present in every cat entry.
			if (!dataObj.IsNull ("CatList")) {
				ISFSArray catListArray = dataObj.GetSFSArray ("CatList");
				for (int i = 0; i < catListArray.Size (); i++) {
					ISFSObject catObj = catListArray.GetSFSObject (i);
					Cat temp = new Cat ();

					temp.CatID = catObj.GetInt ("CatID");
					temp.CatName = catObj.GetUtfString ("CatName");
					temp.CatDec = catObj.GetUtfString ("CatDec");
					temp.CatLockDec = catObj.GetUtfString ("CatLockDec");
					temp.CatGrade = catObj.GetInt ("CatGrade");
					temp.CatLVUPItemID = catObj.GetInt ("CatLVUPItemID");
					temp.CatBuyCoin = catObj.GetInt ("CatBuyCoin");
					temp.CatBuyDiamond = catObj.GetInt ("CatBuyDiamond");
					temp.CatGoodPartner = new CatGoodPartner ();
					temp.CatGoodPartner.GoodPartnerID = catObj.GetSFSObject ("CatGoodPartner").GetInt ("GoodPartnerID");
					temp.CatGoodPartner.GoodPartnerEffectName = catObj.GetSFSObject ("CatGoodPartner").GetUtfString ("GoodPartnerEffectName");
					temp.CatGoodPartner.GoodPartnerEffectDec = catObj.GetSFSObject ("CatGoodPartner").GetUtfString ("GoodPartnerEffectDec");
					temp.CatGoodPet = new CatGoodPet ();
					temp.CatGoodPet.GoodPetID = catObj.GetSFSObject ("CatGoodPet").GetInt ("GoodPetID");
					temp.CatGoodPet.GoodPetEffectName = catObj.GetSFSObject ("CatGoodPet").GetUtfString ("GoodPetEffectName");
					temp.CatGoodPet.GoodPetEffectDec = catObj.GetSFSObject ("CatGoodPet").GetUtfString ("GoodPetEffectDec");
					temp.CatUnlock = new CatUnlock ();
					temp.CatUnlock.UnlockUserLV = catObj.GetSFSObject ("CatUnlock").GetInt ("UnlockUserLV");
					temp.CatUnlock.UnlockFriendCount = catObj.GetSFSObject ("CatUnlock").GetInt ("UnlockFriendCount");
					// These two keys are spelled "UnlcokTreasureID" and "UnlcokTreasureCount",
					// unlike the neighbouring "Unlock" keys. The lookups match only if the reply
					// uses exactly this spelling.
					temp.CatUnlock.UnlockTreasureID = catObj.GetSFSObject ("CatUnlock").GetInt ("UnlcokTreasureID");
					temp.CatUnlock.UnlockTreasureCount = catObj.GetSFSObject ("CatUnlock").GetInt ("UnlcokTreasureCount");
					temp.CatUnlock.UnlockTreasureBoxCount = catObj.GetSFSObject ("CatUnlock").GetInt ("UnlockTreasureBoxCount");
					temp.CatUnlock.UnlockGetCatCount = catObj.GetSFSObject ("CatUnlock").GetInt ("UnlockGetCatCount");
					temp.CatUnlock.UnlockGetPetCount = catObj.GetSFSObject ("CatUnlock").GetInt ("UnlockGetPetCount");
					temp.CatUnlock.UnlockStage =new UnlockStage();
					temp.CatUnlock.UnlockStage.UnlockStageID=catObj.GetSFSObject ("CatUnlock").GetSFSObject ("UnlockStage").GetInt ("UnlockStageID");
					temp.CatUnlock.UnlockStage.UnlockStageScore=catObj.GetSFSObject ("CatUnlock").GetSFSObject ("UnlockStage").GetInt ("UnlockStageScore");
					//----貓咪HP-----
					ISFSArray catHPObjArray = catObj.GetSFSArray ("CatHP");
					temp.CatHP = new System.Collections.Generic.List<CatHP> ();
					// HP rows are added in the order the reply lists them; nothing here sorts them
					// by LV.
					for (int k = 0; k < catHPObjArray.Size (); k++) {
						CatHP catHPTemp = new CatHP ();
						catHPTemp.LV = catHPObjArray.GetSFSObject (k).GetInt ("LV");
						catHPTemp.HP = catHPObjArray.GetSFSObject (k).GetInt ("HP");
						catHPTemp.LVUpCoin = catHPObjArray.GetSFSObject (k).GetInt ("LVUpCoin");
						temp.CatHP.Add (catHPTemp);
					}
					//-----貓咪技能----
					ISFSArray catSkillObjArray = catObj.GetSFSArray ("CatSkill");
					temp.CatSkill = new System.Collections.Generic.List<CatSkill> ();
					for (int k = 0; k < catSkillObjArray.Size (); k++) {
						CatSkill catSkillTemp = new CatSkill ();

						catSkillTemp.SkillIndex = catSkillObjArray.GetSFSObject (k).GetInt ("SkillIndex");
						catSkillTemp.SkillName = catSkillObjArray.GetSFSObject (k).GetUtfString ("SkillName");
						catSkillTemp.SkillEffect = new System.Collections.Generic.List<SkillEffect> ();
						ISFSArray catSkillEffectArray = catSkillObjArray.GetSFSObject (k).GetSFSArray ("SkillEffect");
						for (int j = 0; j < catSkillEffectArray.Size (); j++) {
							SkillEffect catSkillEffectTemp = new SkillEffect ();
							catSkillEffectTemp.SkillLV = catSkillEffectArray.GetSFSObject (j).GetInt ("SkillLV");
							catSkillEffectTemp.SkillDec = catSkillEffectArray.GetSFSObject (j).GetUtfString ("SkillDec");
							catSkillEffectTemp.LVUpCoin = catSkillEffectArray.GetSFSObject (j).GetInt ("LVUpCoin");
							catSkillTemp.SkillEffect.Add (catSkillEffectTemp);
						}
						temp.CatSkill.Add (catSkillTemp);
					}
					Singleton<GlobalTable>.Instance.mCat.Add (temp);
				}
				Debug.Log ("Load Server & save Local");
				SaveData.SaveCat (dataObj.GetUtfString ("CatListJson"));
			}
			// Pets follow the same pattern as cats, but have a single PetSkill whose SkillEffect
			// list holds one row per skill level.
			if (!dataObj.IsNull ("PetList")) {
				ISFSArray petListArray = dataObj.GetSFSArray ("PetList");
				for (int i = 0; i < petListArray.Size (); i++) {
					ISFSObject petListObj = petListArray.GetSFSObject (i);
					Pet temp = new Pet ();
					temp.PetID = petListObj.GetInt ("PetID");
					temp.PetName = petListObj.GetUtfString ("PetName");
					temp.PetDec = petListObj.GetUtfString ("PetDec");
					temp.PetGrade = petListObj.GetInt ("PetGrade");
					temp.PetBuyDiamond = petListObj.GetInt ("PetBuyDiamond");
					temp.PetSkill = new PetSkill ();
					temp.PetSkill.SkillName = petListObj.GetSFSObject ("PetSkill").GetUtfString ("SkillName");
					temp.PetSkill.SkillEffect = new System.Collections.Generic.List<SkillEffect> ();
					ISFSArray petSkillEffectArray = petListObj.GetSFSObject ("PetSkill").GetSFSArray ("SkillEffect");
					for (int j = 0; j < petSkillEffectArray.Size (); j++) {
						SkillEffect petSkillEffectTemp = new SkillEffect ();
						petSkillEffectTemp.SkillLV = petSkillEffectArray.GetSFSObject (j).GetInt ("SkillLV");
						petSkillEffectTemp.SkillDec = petSkillEffectArray.GetSFSObject (j).GetUtfString ("SkillDec");
						petSkillEffectTemp.LVUpCoin = petSkillEffectArray.GetSFSObject (j).GetInt ("LVUpCoin");
						temp.PetSkill.SkillEffect.Add (petSkillEffectTemp);
					}
					Singleton<GlobalTable>.Instance.mPet.Add (temp);
				}
				SaveData.SavePet (dataObj.GetUtfString ("PetListJson"));
			}
			if (!dataObj.IsNull ("ConsumeItemList")) {
				ISFSArray consumeItemListArray = dataObj.GetSFSArray ("ConsumeItemList");
				// Unlike the other tables, the consume-item list is replaced here rather than in
				// getGlobalTable. It therefore holds only what this reply adds, and is left as it
				// was when the reply has no ConsumeItemList.
				Singleton<GlobalTable>.Instance.mConsumeItem = new System.Collections.Generic.List<ConsumeItem> ();
				for (int i = 0; i < consumeItemListArray.Size (); i++) {
					ConsumeItem temp = new ConsumeItem ();
					ISFSObject consumeItemListObj = consumeItemListArray.GetSFSObject (i);

					temp.ConsumeItemID = consumeItemListObj.GetInt ("ConsumeItemID");
					temp.ConsumeItemName = consumeItemListObj.GetUtfString ("ConsumeItemName");
					temp.ConsumeItemDec = consumeItemListObj.GetUtfString ("ConsumeItemDec");
					temp.ConsumeItemUnlockUserLV = consumeItemListObj.GetInt ("ConsumeItemUnlockUserLV");
					temp.ConsumeItemMax = consumeItemListObj.GetInt ("ConsumeItemMax");
					temp.ConsumeItemBuyCoin = consumeItemListObj.GetInt ("ConsumeItemBuyCoin");
					//寶石不先放進商店裡
					if (temp.ConsumeItemUnlockUserLV > 0) {
						// Items with ConsumeItemUnlockUserLV above 0 are kept out of the in-memory
						// list. The saved ConsumeItemListJson string still comes whole from the
						// server. For example, an item with level 0 is added, while one with level
						// 5 is skipped.
						continue;
					}
					Singleton<GlobalTable>.Instance.mConsumeItem.Add (temp);
				}
				SaveData.SaveConsumeItem (dataObj.GetUtfString ("ConsumeItemListJson"));
			}
			if (!dataObj.IsNull ("LevelUpItemList")) {
				ISFSArray lvupItemListArray = dataObj.GetSFSArray ("LevelUpItemList");
				for (int i = 0; i < lvupItemListArray.Size (); i++) {
					LevelUpItem temp = new LevelUpItem ();
					ISFSObject lvupItemListObj = lvupItemListArray.GetSFSObject (i);

					temp.LevelUpItemID = lvupItemListObj.GetInt ("LevelUpItemID");
					temp.LevelUpItemName = lvupItemListObj.GetUtfString ("LevelUpItemName");
					temp.LevelUpItemDec = lvupItemListObj.GetUtfString ("LevelUpItemDec");
					temp.LevelUpItemMax = lvupItemListObj.GetInt ("LevelUpItemMax");
					temp.LevelUpItemUsedCount = lvupItemListObj.GetInt ("LevelUpItemUsedCount");
					temp.AwardID = lvupItemListObj.GetInt ("AwardID");
					temp.AwardName = lvupItemListObj.GetUtfString ("AwardName");
					temp.AwardDec = lvupItemListObj.GetUtfString ("AwardDec");
					Singleton<GlobalTable>.Instance.mLevelUpItem.Add (temp);
				}
				SaveData.SaveLVUPItem (dataObj.GetUtfString ("LevelUpItemListJson"));
			}
			if (!dataObj.IsNull ("TreasureList")) {
				ISFSArray treasureListArray = dataObj.GetSFSArray ("TreasureList");
				for (int i = 0; i < treasureListArray.Size (); i++) {
					Treasure temp = new Treasure ();
					ISFSObject treasureListObj = treasureListArray.GetSFSObject (i);

					temp.TreasureID = treasureListObj.GetInt ("TreasureID");
					temp.TreasureName = treasureListObj.GetUtfString ("TreasureName");
					temp.TreasureDec = treasureListObj.GetUtfString ("TreasureDec");
					temp.TreasureLockDec = treasureListObj.GetUtfString ("TreasureLockDec");
					temp.TreasureType = treasureListObj.GetInt ("TreasureType");
					temp.TreasureClue1ID = treasureListObj.GetInt ("TreasureClue1ID");
					temp.TreasureClue1Count = treasureListObj.GetInt ("TreasureClue1Count");
					temp.TreasureClue2ID = treasureListObj.GetInt ("TreasureClue2ID");
					temp.TreasureClue2Count = treasureListObj.GetInt ("TreasureClue2Count");
					temp.TreasureClue3ID = treasureListObj.GetInt ("TreasureClue3ID");
					temp.TreasureClue3Count = treasureListObj.GetInt ("TreasureClue3Count");
					Singleton<GlobalTable>.Instance.mTreasure.Add (temp);
				}
				SaveData.SaveTreasure (dataObj.GetUtfString ("TreasureListJson"));
			}
			if (!dataObj.IsNull ("ClueList")) {
				ISFSArray clueListArray = dataObj.GetSFSArray ("ClueList");
				for (int i = 0; i < clueListArray.Size (); i++) {
					Clue temp = new Clue ();
					ISFSObject clueListObj = clueListArray.GetSFSObject (i);

					temp.ClueID = clueListObj.GetInt ("ClueID");
					temp.ClueName = clueListObj.GetUtfString ("ClueName");
					temp.ClueDec = clueListObj.GetUtfString ("ClueDec");
					Singleton<GlobalTable>.Instance.mClue.Add (temp);
				}
				SaveData.SaveClue (dataObj.GetUtfString ("ClueListJson"));
				// Clue data is loaded back through SaveData right after it is saved; no other
				// table in this reply does that.
				SaveData.LoadClue ();
			}
			// Each map carries its own StageList. The SingleRunEnd handler later scans these lists
			// to find which map a newly unlocked stage belongs to.
			if (!dataObj.IsNull ("MapList")) {
				
				ISFSArray mapListArray = dataObj.GetSFSArray ("MapList");
				Debug.Log("MapList:"+mapListArray.Size());
				for (int i = 0; i < mapListArray.Size (); i++) {
					MapStage mapTemp = new MapStage ();
					ISFSObject mapListObj = mapListArray.GetSFSObject (i);
					//Map
					mapTemp.MapID = mapListObj.GetInt ("MapID");
					mapTemp.MapName = mapListObj.GetUtfString ("MapName");
					mapTemp.MapDec = mapListObj.GetUtfString ("MapDec");
					// MapStatus is read from the key "MapUnlcok". The lookup succeeds only if the
					// reply uses exactly this spelling.
					mapTemp.MapStatus = mapListObj.GetInt ("MapUnlcok");
					mapTemp.StageList = new System.Collections.Generic.List<Stage> ();
					ISFSArray stageArray = mapListObj.GetSFSArray ("StageList");
					//Stage
					for (int j = 0; j < stageArray.Size (); j++){
						Stage stageTemp = new Stage ();
						ISFSObject stageObj = stageArray.GetSFSObject (j);
						stageTemp.StageIndex = stageObj.GetInt ("StageIndex");
						stageTemp.StageID = stageObj.GetInt ("StageID");
						stageTemp.StageName = stageObj.GetUtfString ("StageName");
						stageTemp.StageDec = stageObj.GetUtfString ("StageDec");
						stageTemp.StageType = stageObj.GetInt ("StageType");
						stageTemp.isCoWork = stageObj.GetInt ("isCoWork");
						// Clue, BoxTreasure and BoxLVUpItem are read as plain int arrays, not as
						// SFS arrays of objects.
						stageTemp.Clue = stageObj.GetIntArray ("Clue");
						stageTemp.BossName = stageObj.GetUtfString ("BossName");
						stageTemp.BossDec = stageObj.GetUtfString ("BossDec");
						stageTemp.BossHP = stageObj.GetInt ("BossHP");
						stageTemp.BoxTreasureID = stageObj.GetIntArray ("BoxTreasure");
						stageTemp.BoxLVUpItemID = stageObj.GetIntArray ("BoxLVUpItem");
						stageTemp.BoxCoin = stageObj.GetInt ("BoxCoin");
						mapTemp.StageList.Add (stageTemp);
					}
					Singleton<GlobalTable>.Instance.mMapStage.Add (mapTemp);
				}
				SaveData.SaveMap (dataObj.GetUtfString ("MapListJson"));
			}
			// SaveData.Save runs after all table blocks, whether or not any list came from the
			// server. A stored LV of 0 is raised to 1 before the progress lookups below, which
			// search mLevelExp by level number.
			SaveData.Save ();
			if (Singleton<UserInfo>.Instance.LV == 0) {
				Singleton<UserInfo>.Instance.LV = 1;
			}
			Debug.Log ("LV:" + Singleton<UserInfo>.Instance.LV + 
				"User Exp:" + Singleton<UserInfo>.Instance.Exp
				+ "Exp:" + Singleton<GlobalTable>.Instance.mLevelExp.Find (x => x.Level == (Singleton<UserInfo>.Instance.LV)).Exp);
			//lvUpEx
			if (Singleton<GlobalTable>.Instance.mLevelExp != null) {
				// lvUpEx is the fraction of progress from the previous level's Exp threshold to
				// the current level's. At LV 1 it is Exp divided by level 1's threshold. At LV 3,
				// with thresholds of 100 for level 2 and 250 for level 3 and an Exp of 175, it is
				// (175 − 100) / (250 − 100) = 0.5. If mLevelExp has no row for a level, Find
				// returns null and reading .Exp throws.
				if (Singleton<UserInfo>.Instance.LV == 1) {
					int nextlvExp = Singleton<GlobalTable> .Instance.mLevelExp.Find (x => x.Level == (Singleton<UserInfo>.Instance.LV)).Exp;
					Singleton<GameData>.Instance.lvUpEx = (float)Singleton<UserInfo>.Instance.Exp / (float)nextlvExp;
				} else {
					int currentLvExp = Singleton<GlobalTable> .Instance.mLevelExp.Find (x => x.Level == (Singleton<UserInfo> .Instance.LV - 1)).Exp;
					int nextlvExp = Singleton<GlobalTable> .Instance.mLevelExp.Find (x => x.Level == (Singleton<UserInfo>.Instance.LV)).Exp;
					Singleton<GameData>.Instance.lvUpEx = (float)(Singleton<UserInfo>.Instance.Exp - currentLvExp) / (float)(nextlvExp - currentLvExp);
				}
			}
			Debug.Log ("lvUpEx:" + Singleton<GameData>.Instance.lvUpEx);
			//鑽石
			Singleton<GameData>.Instance.redDiamond =  Singleton<UserInfo>.Instance.RedDiamond;
			Singleton<GameData>.Instance.blueDiamond = Singleton<UserInfo>.Instance.BlueDiamond;

			// Continues the startup chain. During first entry, the activity-list reply sends
			// loginReward.
			getActivityList ();
			break;
		//----RunRevive----
		case "RunRevive":
			// On success, the currency fields and the one returned consumable count overwrite the
			// local values, then the game camera runs the revive. On failure, the revive error
			// goes to the game camera's message view. An empty reply does neither, so no revive
			// starts.
			Debug.Log("-----reviveRun-----");
			if (dataObj != null && dataObj.Size () > 0) {
				string result = dataObj.GetUtfString ("result");
				if (result.Equals ("success")) {
					if (!dataObj.IsNull ("Coin")) {
						int addCoin = dataObj.GetInt ("addCoin");
						Singleton<UserInfo>.Instance.Coin=dataObj.GetInt ("Coin");
					}
					if (!dataObj.IsNull ("BlueDiamond")) {
						Singleton<UserInfo>.Instance.BlueDiamond = dataObj.GetInt ("BlueDiamond");
					}
					if (!dataObj.IsNull ("RedDiamond")) {
						Singleton<UserInfo>.Instance.RedDiamond = dataObj.GetInt ("RedDiamond");
					}
					if (!dataObj.IsNull ("UserConsumeItem")) {
						if (dataObj.GetSFSObject ("UserConsumeItem").Size () > 0) {
							UserConsumeItem updateUserConsumeItem = new UserConsumeItem ();
							updateUserConsumeItem.ConsumeItemID = dataObj.GetSFSObject ("UserConsumeItem").GetInt ("ConsumeItemID");
							updateUserConsumeItem.Count = dataObj.GetSFSObject ("UserConsumeItem").GetInt ("Count");
							// The item must already be in UserConsumeItem. Otherwise Find returns
							// null and the chained assignment throws.
							Singleton<UserInfo>.Instance.UserConsumeItem.Find (x => x.ConsumeItemID == updateUserConsumeItem.ConsumeItemID).Count = updateUserConsumeItem.Count;
						}
					}
					GameCamera._GameCamera.goRevive ();
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = GameCamera.REVIVE_ERR;
					GameCamera._GameCamera.OpenMsgView ();
				}
			}
			break;
		//----SingleRunStart-----
		case "SingleRunStart":
			// Unlike most cases, this one does not check dataObj for null or size. Every key in
			// the reply is logged before the result is tested.
			Debug.Log ("-----SingleRunStartRes-----");
			string startResult = dataObj.GetUtfString ("result");
			Debug.Log ("result : " + startResult);
			//Key
			string[] dataKeys = dataObj.GetKeys ();
			for (int i = 0; i < dataKeys.Length; i++) {
				string temp = dataKeys [i];
				Debug.Log ("key : " + temp);
			}
			// On success, the run's LogID is saved through SaveRunData with zeroed results. This
			// keeps a record of a run that is started but not yet reported: on the next first
			// entry the getFriendList reply calls LoadRunData, and a non-zero OpenGameLogID makes
			// it resubmit that run through ReportGame.
			if (startResult.Equals ("success")) {
				Singleton<GameData>.Instance.OpenGameOK = 1;
				Singleton<GameData>.Instance.clueList=null;
				Singleton<GameData>.Instance.clueList = dataObj.GetIntArray ("Clue");
				for (int i = 0; i < Singleton<GameData>.Instance.clueList.Length; i++) {
					Debug.Log ("server show Clue : " + Singleton<GameData>.Instance.clueList[i]);
				}
				Singleton<GameData>.Instance.OpenGameLogID = dataObj.GetInt ("LogID");
				Singleton<GameData>.Instance.SaveRunData (Singleton<GameData>.Instance.OpenGameLogID, false, 0, 0, 0, false, 0);
				Singleton<StageData>.Instance.RunData = dataObj.GetUtfString ("RunData");
				ISFSObject runEffObj = dataObj.GetSFSObject ("RunEffect");

				// Each key in RunEffect becomes one Effect holding that key plus its value,
				// trigger time and keep time, narrowed from double to float. The list is replaced,
				// so effects from an earlier run do not carry over.
				Singleton<RunEffect>.Instance.mEffect = new System.Collections.Generic.List<Effect> ();
				string[] keys = runEffObj.GetKeys ();
				for (int i = 0; i < keys.Length; i++) {
					string key = keys [i];
					Effect temp = new Effect ();
					temp.key = key;
					temp.value = (float)runEffObj.GetSFSObject (key).GetDouble ("EffectValue");
					temp.triggerTime = (float)runEffObj.GetSFSObject (key).GetDouble ("EffectTriggerTime");
					temp.keepTime = (float)runEffObj.GetSFSObject (key).GetDouble ("EffectKeepTime");
					Singleton<RunEffect>.Instance.mEffect.Add (temp);
				}
				for (int i = 0; i < dataObj.GetSFSArray ("UserConsumeItem").Size (); i++) {
					UserConsumeItem updateUserConsumeItem = new UserConsumeItem ();
					updateUserConsumeItem.ConsumeItemID = dataObj.GetSFSArray ("UserConsumeItem").GetSFSObject (i).GetInt ("ConsumeItemID");
					updateUserConsumeItem.Count = dataObj.GetSFSArray ("UserConsumeItem").GetSFSObject (i).GetInt ("Count");
					Singleton<UserInfo>.Instance.UserConsumeItem.Find (x => x.ConsumeItemID == updateUserConsumeItem.ConsumeItemID).Count = updateUserConsumeItem.Count;
				}
				// startGame waits half a second twice and then loads the run scene, unless the
				// connection was lost in the meantime.
				StartCoroutine (startGame ());
			} else {
				Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
				Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
				Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
				Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
				// Start errors are shown through LoadGame's message view, so LoadGame._LoadGame
				// must be set when this reply arrives.
				Singleton<GameData>.Instance.msgType = LoadGame.LOAD_START_ERR;
				LoadGame._LoadGame.OpenMsgView ();
			}
			break;
		//----SingleRunEnd-----
		case "SingleRunEnd":
			// Applies a finished run. Success saves a zero OpenGameLogID so the run is no longer
			// pending. Each optional reward or progress field present is then copied into
			// ReportData for the report scene and into UserInfo, rank data is rebuilt, and
			// GameReport loads. A failure or an empty reply keeps the LogID and appends it to the
			// error text.
			Debug.Log ("-----SingleRunEndRes-----");
			if (dataObj != null && dataObj.Size () > 0) {
				string endResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + endResult);
				if (endResult.Equals ("success")) {
					Singleton<GameData>.Instance.OpenGameLogID = 0;
					Singleton<GameData>.Instance.SaveRunData (Singleton<GameData>.Instance.OpenGameLogID, false, 0, 0, 0, false, 0);
					// The activity list is requested before the reward fields below are read.
					// waitRun always waits a second first, so that reply's handling comes after
					// this one finishes.
					getActivityList ();
					if (!dataObj.IsNull ("addEXP")) {					
						Debug.Log ("addEXP : " + dataObj.GetInt ("addEXP"));
						Singleton<ReportData>.Instance.addEXP = dataObj.GetInt ("addEXP");
					}
					if (!dataObj.IsNull ("addCoin")) {
						Debug.Log ("addCoin :" + dataObj.GetInt ("addCoin"));
						Singleton<ReportData>.Instance.addCoin = dataObj.GetInt ("addCoin");
					}
					if (!dataObj.IsNull ("BoxCoin")) {
						Debug.Log ("BoxCoin :" + dataObj.GetInt ("BoxCoin"));
						Singleton<ReportData>.Instance.BoxCoin = dataObj.GetInt ("BoxCoin");
						// A positive BoxCoin resets treasure_id to 0. A UserTreasure entry further
						// down sets it again, so the order of these blocks decides the final
						// value.
						if(Singleton<ReportData>.Instance.BoxCoin > 0){
							Singleton<ReportData>.Instance.treasure_id = 0;
						}
					}
					if (!dataObj.IsNull ("eatScore")) {						
						Debug.Log ("eatScore : " + dataObj.GetInt ("eatScore"));
						Singleton<ReportData>.Instance.eatScore = dataObj.GetInt ("eatScore");
					}
					if (!dataObj.IsNull ("Medals")) {						
						Debug.Log ("Medals : " + dataObj.GetInt ("Medals"));
						Singleton<ReportData>.Instance.getMedals = dataObj.GetInt ("Medals");
					}
					if (!dataObj.IsNull ("isLevelUP")) {
						Debug.Log ("isLevelUP : " + dataObj.GetBool ("isLevelUP"));	
						Singleton<ReportData>.Instance.isLVUP=dataObj.GetBool ("isLevelUP");
						Singleton<GameData>.Instance.isUserLVUP = dataObj.GetBool ("isLevelUP");
						// A level-up adds 5 red diamonds to the local count. This reply is not
						// read for a RedDiamond value.
						if (Singleton<GameData>.Instance.isUserLVUP) {
							Singleton<UserInfo>.Instance.RedDiamond = Singleton<UserInfo>.Instance.RedDiamond + 5;
						}
					}
					if (!dataObj.IsNull ("LV")) {
						Debug.Log ("LV : " + dataObj.GetInt ("LV"));	
						Singleton<UserInfo>.Instance.LV = dataObj.GetInt ("LV");
					}
					if (!dataObj.IsNull ("EXP")) {						
						Debug.Log ("Exp : " + dataObj.GetInt ("EXP"));	
						Singleton<UserInfo>.Instance.Exp = dataObj.GetInt ("EXP");
					}
					if (!dataObj.IsNull ("Coin")) {
						Debug.Log ("Coin : " + dataObj.GetInt ("Coin"));	
						Singleton<UserInfo>.Instance.Coin = dataObj.GetInt ("Coin");
					}

					// Each returned cat replaces the HP level, status and skill levels of the
					// matching local cat. UnlockCatID ends up as the last cat in the array. Every
					// Find, including the nested skill lookup by SkillIndex, must match an
					// existing entry, or the chained assignment throws.
					if (!dataObj.IsNull ("UserCat")) {
						if (dataObj.GetSFSArray ("UserCat").Size () > 0) {
							for (int i = 0; i < dataObj.GetSFSArray ("UserCat").Size (); i++) {
								UserCat updateUserCat = new UserCat ();
								updateUserCat.CatID = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("CatID");
								updateUserCat.HPLV = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("HPLV");
								updateUserCat.Status = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("Status");
								Debug.Log (	"CatID :" + dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("CatID") +
									"HPLV  :" + dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("HPLV") +
									"Status:" + dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("Status"));
								Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).HPLV = updateUserCat.HPLV;
								Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).Status = updateUserCat.Status;
								ISFSArray userCatSkillArray = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetSFSArray ("UserCatSkill");
								for (int j = 0; j < userCatSkillArray.Size (); j++) {
									Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).UserCatSkill.Find (y => y.SkillIndex == userCatSkillArray.GetSFSObject (j).GetInt ("SkillIndex")).SkillLV = userCatSkillArray.GetSFSObject (j).GetInt ("SkillLV");
									Debug.Log (	"SkillIndex :" + userCatSkillArray.GetSFSObject (j).GetInt ("SkillIndex") +
										"SkillLV : " + userCatSkillArray.GetSFSObject (j).GetInt ("SkillLV"));
								}
								Singleton<GameData>.Instance.UnlockCatID = updateUserCat.CatID;
							}

						}
					}

					// Level-up items and treasures are updated only when a local entry already
					// exists. The report id is set either way, so with several entries it ends up
					// as the last one.
					if (!dataObj.IsNull ("UserLevelUpItem")) {
						if (dataObj.GetSFSArray ("UserLevelUpItem").Size () > 0) {
							for (int i = 0; i < dataObj.GetSFSArray ("UserLevelUpItem").Size (); i++) {
								UserLevelUpItem updateUserLevelUpItem = new UserLevelUpItem ();
								updateUserLevelUpItem.LevelUpItemID = dataObj.GetSFSArray ("UserLevelUpItem").GetSFSObject (i).GetInt ("LevelUpItemID");
								updateUserLevelUpItem.Count = dataObj.GetSFSArray ("UserLevelUpItem").GetSFSObject (i).GetInt ("Count");
								updateUserLevelUpItem.UsedCount = dataObj.GetSFSArray ("UserLevelUpItem").GetSFSObject (i).GetInt ("UsedCount");
								updateUserLevelUpItem.isRedeemAward = dataObj.GetSFSArray ("UserLevelUpItem").GetSFSObject (i).GetInt ("isRedeemAward");
								if(Singleton<UserInfo>.Instance.UserLevelUpItem.Find (x => x.LevelUpItemID == updateUserLevelUpItem.LevelUpItemID) != null){
								Singleton<UserInfo>.Instance.UserLevelUpItem.Find (x => x.LevelUpItemID == updateUserLevelUpItem.LevelUpItemID).Count = updateUserLevelUpItem.Count;
								Singleton<UserInfo>.Instance.UserLevelUpItem.Find (x => x.LevelUpItemID == updateUserLevelUpItem.LevelUpItemID).UsedCount = updateUserLevelUpItem.UsedCount;
								Singleton<UserInfo>.Instance.UserLevelUpItem.Find (x => x.LevelUpItemID == updateUserLevelUpItem.LevelUpItemID).isRedeemAward = updateUserLevelUpItem.isRedeemAward;
								}
								Singleton<ReportData>.Instance.lvupitem_id = updateUserLevelUpItem.LevelUpItemID;
								Debug.Log("Report LevelUpItemID:"+updateUserLevelUpItem.LevelUpItemID);
							}
						}
					}
					if (!dataObj.IsNull ("UserTreasure")) {
						if (dataObj.GetSFSArray ("UserTreasure").Size () > 0) {
							for (int i = 0; i < dataObj.GetSFSArray ("UserTreasure").Size (); i++) {
								UserTreasure updateUserTreasure = new UserTreasure ();
								updateUserTreasure.TreasureID = dataObj.GetSFSArray ("UserTreasure").GetSFSObject (i).GetInt ("TreasureID");
								updateUserTreasure.Count = dataObj.GetSFSArray ("UserTreasure").GetSFSObject (i).GetInt ("Count");
								if(Singleton<UserInfo>.Instance.UserTreasure.Find (x => x.TreasureID == updateUserTreasure.TreasureID) != null){
								Singleton<UserInfo>.Instance.UserTreasure.Find (x => x.TreasureID == updateUserTreasure.TreasureID).Count = updateUserTreasure.Count;
								}
								Singleton<ReportData>.Instance.treasure_id = updateUserTreasure.TreasureID;
								Singleton<GameData>.Instance.getNewTreasure = true;
								Debug.Log("Report TreasureID:"+updateUserTreasure.TreasureID);
							}
							Debug.Log ("check if treasure pass");
							// A treasure list with at least one entry is followed by a single
							// taskReward request with zero arguments.
							taskReward (0, 0, 0, string.Empty);
						}
					}
					if (!dataObj.IsNull ("UserClue")) {
						if (dataObj.GetSFSArray ("UserClue").Size () > 0) {	
							// clue_id becomes a new list holding every clue id in this reply. When
							// the reply has no clues, the existing list is left untouched.
							Singleton<ReportData>.Instance.clue_id = new System.Collections.Generic.List<int>();
							for (int i = 0; i < dataObj.GetSFSArray ("UserClue").Size (); i++) {
								UserClue updateUserClue = new UserClue ();
								updateUserClue.ClueID = dataObj.GetSFSArray ("UserClue").GetSFSObject (i).GetInt ("ClueID");
								updateUserClue.Count = dataObj.GetSFSArray ("UserClue").GetSFSObject (i).GetInt ("Count");
								if(Singleton<UserInfo>.Instance.UserClue.Find (x => x.ClueID == updateUserClue.ClueID) != null){
								Singleton<UserInfo>.Instance.UserClue.Find (x => x.ClueID == updateUserClue.ClueID).Count = updateUserClue.Count;
									}
								Debug.Log("Report ClueID:"+updateUserClue.ClueID);
								Singleton<ReportData>.Instance.clue_id.Add(updateUserClue.ClueID);
							}
						}
					}
					if (!dataObj.IsNull ("UserMap")) {
						if (dataObj.GetSFSArray ("UserMap").Size () > 0) {
							for (int i = 0; i < dataObj.GetSFSArray ("UserMap").Size (); i++) {
								UserMap updateUserMap = new UserMap ();
								updateUserMap.MapID = dataObj.GetSFSArray ("UserMap").GetSFSObject (i).GetInt ("MapID");
								updateUserMap.Status = dataObj.GetSFSArray ("UserMap").GetSFSObject (i).GetInt ("Status");
								Singleton<UserInfo>.Instance.UserMap.Find (x => x.MapID == updateUserMap.MapID).Status = updateUserMap.Status;
								Debug.Log ("Unlock Map:" + updateUserMap.MapID+",status:"+updateUserMap.Status);
							}
						}
					}
					// For each returned stage, the all-user rank map ids are cleared, a Status of
					// 2 sends a taskReward request, and medals plus best score and best length are
					// copied to the local stage, which must exist.
					if (!dataObj.IsNull ("UserStage")) {
						if (dataObj.GetSFSArray ("UserStage").Size () > 0) {
							for (int i = 0; i < dataObj.GetSFSArray ("UserStage").Size (); i++) {
								UserStage updateUserStage = new UserStage ();
								updateUserStage.StageID = dataObj.GetSFSArray ("UserStage").GetSFSObject (i).GetInt ("StageID");
								updateUserStage.Status = dataObj.GetSFSArray ("UserStage").GetSFSObject (i).GetInt ("Status");
								updateUserStage.Medals = dataObj.GetSFSArray ("UserStage").GetSFSObject (i).GetInt ("Medals");
								updateUserStage.SingleMaxScore = dataObj.GetSFSArray ("UserStage").GetSFSObject (i).GetInt("SingleMaxScore");
								updateUserStage.SingleMaxLength = dataObj.GetSFSArray ("UserStage").GetSFSObject (i).GetInt("SingleMaxLength");
								Singleton<GameData>.Instance.getAllUserRankListMapID.Clear ();
								if (updateUserStage.Status == 2) {
									Debug.Log ("check if stage pass:" + updateUserStage.StageID);
									taskReward (0, 0, 0, string.Empty);
								}
								Debug.Log ("StageID:" + updateUserStage.StageID+",status:"+updateUserStage.Status
									+",medals:" + updateUserStage.Medals+
									"Max Score:" + updateUserStage.SingleMaxScore+",MaxLength:"+updateUserStage.SingleMaxLength);
								Singleton<UserInfo>.Instance.UserStage.Find (x => x.StageID == updateUserStage.StageID).Medals = updateUserStage.Medals;
								Singleton<UserInfo>.Instance.UserStage.Find (x => x.StageID == updateUserStage.StageID).SingleMaxScore = updateUserStage.SingleMaxScore;
								Singleton<UserInfo>.Instance.UserStage.Find (x => x.StageID == updateUserStage.StageID).SingleMaxLength = updateUserStage.SingleMaxLength;

								// Status is overwritten in both branches. The difference is that
								// when the local status was not 1 and the new status is 1, the
								// stage's map is found in GlobalTable and UnlockMapID and
								// UnlockStageID are set. Those two ids later open the
								// multi-message view.
								if (Singleton<UserInfo>.Instance.UserStage.Find (y => y.StageID == updateUserStage.StageID).Status != 1) {
									Singleton<UserInfo>.Instance.UserStage.Find (x => x.StageID == updateUserStage.StageID).Status = updateUserStage.Status;
									//---解BOSS關
									if (updateUserStage.Status == 1) {
										// Setting y to the map count before break ends both loops
										// at the first matching stage, so only one map is
										// recorded.
										for (int y = 0; y < Singleton<GlobalTable>.Instance.mMapStage.Count; y++) {
											for (int x = 0; x < Singleton<GlobalTable>.Instance.mMapStage [y].StageList.Count; x++) {
												if (Singleton<GlobalTable>.Instance.mMapStage [y].StageList [x].StageID == updateUserStage.StageID) {
													Singleton<GameData>.Instance.UnlockMapID = Singleton<GlobalTable>.Instance.mMapStage [y].MapID;
													Singleton<GameData>.Instance.UnlockStageID = updateUserStage.StageID;
													y = Singleton<GlobalTable>.Instance.mMapStage.Count;
													break;
												}
											}
										}
									}
								} else {
									// When the local status is already 1, the stage is located
									// through the map table and its status set from the server
									// value, but no unlock ids are set. A stage that no map lists
									// keeps its local status.
									for (int y = 0; y < Singleton<GlobalTable>.Instance .mMapStage.Count; y++) {
										for (int x = 0; x < Singleton<GlobalTable>.Instance .mMapStage [y].StageList.Count; x++) {
											if (Singleton<GlobalTable>.Instance.mMapStage [y].StageList [x].StageID == updateUserStage.StageID) {
												Singleton<UserInfo>.Instance.UserStage.Find (y1 => y1.StageID == Singleton<GlobalTable>.Instance.mMapStage [y].StageList [x].StageID).Status = updateUserStage.Status;
												y = Singleton<GlobalTable>.Instance.mMapStage.Count;
												break;
											}
										}
									}
								}
							}
						}
					}
						
					//依關卡排名
					ISFSArray stageFriendArray = dataObj.GetSFSArray ("StageFriendRankList");
					// MyLastRank, MyRank, WinCount and the StageFriendRankList array are read on
					// every successful reply. The array is dereferenced at once, so the reply must
					// carry it.
					int myLastRank = dataObj.GetInt ("MyLastRank");
					int myRank = dataObj.GetInt ("MyRank");
					int winCatCount = dataObj.GetInt ("WinCount");
					// The stage's friend ranking is stored only when the list has more than two
					// entries, and the stage id comes from the first entry. An existing bucket for
					// that stage is cleared and refilled; a missing one is added first.
					if (stageFriendArray.Size () > 2) {
						int stageID = stageFriendArray.GetSFSObject (0).GetInt ("StageID");
						//--add map--
						if (Singleton<FriendsInfo>.Instance.mFriendStageRank == null) {
							Singleton<FriendsInfo>.Instance.mFriendStageRank = new System.Collections.Generic.List<FriendStageRank> ();
							if (Singleton<FriendsInfo>.Instance.mFriendStageRank.Find (x => x.StageID == stageID) == null) {
								FriendStageRank tempFriendStageRank = new FriendStageRank ();
								tempFriendStageRank.StageID = stageID;
								tempFriendStageRank.mFriendRankInfo = new System.Collections.Generic.List<FriendRankInfo> ();
								Singleton<FriendsInfo>.Instance.mFriendStageRank.Add (tempFriendStageRank);
							}
						} else {
							if (Singleton<FriendsInfo>.Instance.mFriendStageRank.Find (x => x.StageID == stageID) == null) {
								FriendStageRank tempFriendStageRank = new FriendStageRank ();
								tempFriendStageRank.StageID = stageID;
								tempFriendStageRank.mFriendRankInfo = new System.Collections.Generic.List<FriendRankInfo> ();
								Singleton<FriendsInfo>.Instance.mFriendStageRank.Add (tempFriendStageRank);
							} else {
								Singleton<FriendsInfo>.Instance.mFriendStageRank.Find (x => x.StageID == stageID).mFriendRankInfo.Clear ();
							}
						}
						//-------		
						Debug.Log("-----------StageID:"+stageID+"------------");
						int size = stageFriendArray.Size ();
						for (int j = 0; j < size; j++) {
							FriendRankInfo tempFriendRankInfo = new FriendRankInfo ();
							stageID = stageFriendArray.GetSFSObject (j).GetInt ("StageID");						
							int friendLastRank = stageFriendArray.GetSFSObject (j).GetInt ("LastRank");
							int friendRank = stageFriendArray.GetSFSObject (j).GetInt ("Rank");
							int friendCatID = stageFriendArray.GetSFSObject (j).GetInt ("CatID");
							int friendSingleMaxScore = stageFriendArray.GetSFSObject (j).GetInt ("SingleMaxScore");
							int friendLv = stageFriendArray.GetSFSObject (j).GetInt ("LV");
							int friendPetID = stageFriendArray.GetSFSObject (j).GetInt ("PetID");
							string friendUserId = stageFriendArray.GetSFSObject (j).GetUtfString ("UserID");
							tempFriendRankInfo.UserID = friendUserId;
							tempFriendRankInfo.NickName = stageFriendArray.GetSFSObject (j).GetUtfString ("Nickname");
							tempFriendRankInfo.LastRank = friendLastRank;
							tempFriendRankInfo.Rank = friendRank;
							tempFriendRankInfo.LV = friendLv;
							tempFriendRankInfo.CatID = friendCatID;
							tempFriendRankInfo.PetID = friendPetID;
							tempFriendRankInfo.Score = friendSingleMaxScore;
							Singleton<FriendsInfo>.Instance.mFriendStageRank.Find (x => x.StageID == stageID).mFriendRankInfo.Add (tempFriendRankInfo);
						}
						// The stage id is appended to getRankListStageID on each such reply, with
						// no check for duplicates.
						Singleton<GameData>.Instance.getRankListStageID.Add (stageID);
						//是否超越好友
						Singleton<GameData>.Instance.MyLastRank = myLastRank;
						Singleton<GameData>.Instance.MyRank = myRank;
						// With no previous rank (MyLastRank of 0), surpassFriend is true only when
						// WinCount is above 0. Otherwise it is true when the rank number went
						// down. For example, a last rank of 4 and a new rank of 2 gives true,
						// while 2 and 2 gives false.
						if (myLastRank == 0) {
							if (winCatCount == 0) {
								Debug.Log ("You do not win any one");
								Singleton<GameData>.Instance.surpassFriend = false;
							} else {
								Singleton<GameData>.Instance.surpassFriend = true;
								Debug.Log ("You win"+winCatCount+"cats");
							}
						} else if (myRank < myLastRank) {
							Singleton<GameData>.Instance.surpassFriend = true;
							Debug.Log ("You win"+winCatCount+"cats");
						} else {
							Singleton<GameData>.Instance.surpassFriend = false;
							Debug.Log ("You do not win any one");
						}
					}
					//傳送遊戲收集品
					if (Singleton<GameData> .Instance.hasCollectActivity) {
						// With a game-collect activity, this run's eatCollect is sent through
						// taskReward, and two seconds later the collect count is requested. If
						// hasCollectActivity is set but no activity of that TaskType is in the
						// list, Find returns null and reading .ID throws.
						int tempActivityID = Singleton<ActivityInfo> .Instance.ActivityList.Find (x => x.TaskType.Equals (Activity.TASK_TYPE_GAME_COLLECT)).ID;
						if (tempActivityID != 0) {
							Debug.Log ("update activity collect count"+tempActivityID);
							taskReward (tempActivityID, Singleton<ReportData>.Instance.eatCollect, 0, string.Empty);
							StartCoroutine (getGameCollectCountProcess (tempActivityID));
						} else {
						}
					}
						
					// The ad is hidden and the report scene is requested, then energyChange is
					// raised.
					AdMobObserver.hideAd ();
					Application.LoadLevel ("GameReport");
					Singleton<GameData>.Instance.energyChange = true;
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg")+" Run ID:" + Singleton<GameData>.Instance.OpenGameLogID;
					Singleton<GameData>.Instance.msgType = GameCamera.END_RUN_ERR;
					// The error goes to SocialLogin's view when that object exists, and otherwise
					// to the game camera's message view, which must then exist.
					if (SocialLogin._SocialLogin != null) {
						SocialLogin._SocialLogin.openView (View.MSG);
					} else {
						GameCamera._GameCamera.OpenMsgView ();
					}
				}
			} else {
				Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
				Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg")+" Run ID:" + Singleton<GameData>.Instance.OpenGameLogID;
				Singleton<GameData>.Instance.msgType = GameCamera.END_RUN_ERR;
				if (SocialLogin._SocialLogin != null) {
					SocialLogin._SocialLogin.openView (View.MSG);
				} else {
					GameCamera._GameCamera.OpenMsgView ();
				}
			}
			break;
			//----getActivityList
		case "getActivityList":
			// The local activity list is rebuilt only when none exists or when the server's count
			// differs from TotalCount. TotalCount stores the full server count, inactive entries
			// included, while only entries with Active equal to 1 are kept. For example, 5 sent
			// with 3 active gives a TotalCount of 5 and 3 stored entries, and a later reply with 5
			// entries changes nothing.
			bool isActivityListUpdate = false;

			ISFSArray aList = dataObj.GetSFSArray ("ActivityList");
			Debug.Log ("server Activity  count:" + aList.Size ());
			if (Singleton<ActivityInfo>.Instance.ActivityList != null) {
				Debug.Log ("local Activity  count:"+Singleton<ActivityInfo>.Instance.TotalCount);
				//長度不同直接更新
				if (Singleton<ActivityInfo>.Instance.TotalCount != aList.Size ()) {
					Singleton<ActivityInfo>.Instance.ActivityList.Clear ();
					Singleton<ActivityInfo> .Instance.LimitStageList.Clear ();
					Singleton<ActivityInfo>.Instance.ActivityList = new System.Collections.Generic.List<Activity> ();
					Singleton<ActivityInfo> .Instance.LimitStageList = new System.Collections.Generic.List<Activity> ();
					Singleton<ActivityInfo>.Instance.TotalCount = aList.Size ();
					isActivityListUpdate = true;
				} else {

					isActivityListUpdate = false;
				}
			} else {
				isActivityListUpdate = true;
				Singleton<ActivityInfo>.Instance.ActivityList = new System.Collections.Generic.List<Activity> ();
				Singleton<ActivityInfo> .Instance.LimitStageList = new System.Collections.Generic.List<Activity> ();
				Singleton<ActivityInfo>.Instance.TotalCount = aList.Size ();
			}
			if (dataObj.IsNull ("ActivityList")) {
				Debug.Log ("Testing & Using wrong zone");
			} else {
				if (isActivityListUpdate) {
					Debug.Log ("Activity  Update");
					for (int i = 0; i < aList.Size (); i++) {						
						// Entries whose Active is anything other than 1 are skipped entirely, so
						// they get no image, limit counter or collect setup.
						if (aList.GetSFSObject(i).GetInt ("Active") == 1) {
							Activity tempActivity = new Activity ();
							tempActivity.ID = aList.GetSFSObject (i).GetInt ("ID");
							tempActivity.Name = aList.GetSFSObject (i).GetUtfString ("Name");
							tempActivity.Type = aList.GetSFSObject (i).GetUtfString ("Type");
							tempActivity.URL = aList.GetSFSObject (i).GetUtfString ("URL");
							tempActivity.Done = aList.GetSFSObject (i).GetBool ("Done");
							tempActivity.TaskType = aList.GetSFSObject (i).GetUtfString ("TaskType");
							tempActivity.TaskValue1 = aList.GetSFSObject (i).GetUtfString ("TaskValue1");
							tempActivity.TaskValue2 = aList.GetSFSObject (i).GetInt ("TaskValue2");
							Singleton<ActivityInfo>.Instance.ActivityList.Add (tempActivity);
							//取得活動的圖
							if(tempActivity.URL!=null && !tempActivity.URL.Equals(string.Empty)){
								// Each active activity with a non-empty URL downloads its image in
								// its own coroutine, which writes the texture into the matching
								// list entry when the download finishes.
								StartCoroutine (getActivityListImageProcess(tempActivity.ID,tempActivity.URL));								
							}else{
							}
							//取得關卡時限任務
							if(tempActivity.TaskType.Equals(Activity.TASK_TYPE_LIMIT_STAGE)){
								// Every limit-stage activity starts GameData's limit counter again
								// and joins LimitStageList.
								Singleton<GameData> .Instance.startLimitCounter ();
								Singleton<ActivityInfo> .Instance.LimitStageList.Add (tempActivity);									
							}
							//遊戲收集品
							if(tempActivity.TaskType.Equals(Activity.TASK_TYPE_GAME_COLLECT)){
								// A game-collect activity requests its current count, sets
								// hasCollectActivity and parses TaskValue1 as a float into
								// CollectPro. A TaskValue1 that is not a number makes float.Parse
								// throw.
								getGameCollectCount (tempActivity.ID);
								Singleton<GameData> .Instance.hasCollectActivity=true;
								Singleton<GameData> .Instance.CollectPro = float.Parse(tempActivity.TaskValue1);
							}
						}
					}
				} else {
					Debug.Log ("Activity not Update");
				}
			}
		
			// During first entry this reply moves the startup chain on to loginReward.
			if (Singleton<GameData>.Instance.isFirstEnter) {
				loginReward ();
			}
			break;
		//----getEnergy-----
		case "getEnergy":
			// A result of 0 refreshes energy from "Energy Detail", and 1 opens the energy error in
			// the menu view. Any other value changes nothing.
			int getRes = dataObj.GetInt ("result");
			if (getRes == 0) {
				ISFSArray getEnergyArray = dataObj.GetSFSArray ("Energy Detail");
				for (int i = 0; i < getEnergyArray.Size (); i++) {
					ISFSObject getEnergyObj = (ISFSObject)getEnergyArray.GetElementAt (0);
					long tempEnergyTime = getEnergyObj.GetLong ("EnergyTime");
					Singleton<UserInfo>.Instance.Energy = getEnergyObj.GetInt ("Energy");
					Singleton<UserInfo>.Instance.ExtraEnergy = getEnergyObj.GetInt ("ExtraEnergy");
					Singleton<UserInfo>.Instance.EnergyTime = getEnergyObj.GetLong ("EnergyTime");					
					long nowTime= getEnergyObj.GetLong ("NowTime");
					Singleton<GameData>.Instance.energyNowTime = getEnergyObj.GetLong ("NowTime");
					long temp = nowTime - Singleton<UserInfo>.Instance.EnergyTime;

					// The recharge counter is 300000 minus the time elapsed since EnergyTime, in
					// the same units as NowTime. For example, a NowTime of 1,000,000 and an
					// EnergyTime of 880,000 give 300000 − 120,000 = 180,000. A gap of zero or
					// less, or energy at UserInfo.maxEnergy, sets the counter to 0 without
					// starting it.
					if (temp <= 0 ||Singleton<UserInfo>.Instance.Energy == UserInfo.maxEnergy) {
						Singleton<GameData>.Instance.energyCounter = 0; 
					} else {
						Singleton<GameData> .Instance.energyCounter = 300000 - (nowTime - Singleton<UserInfo>.Instance.EnergyTime);
						Singleton<GameData> .Instance.startEnergyCounter ();
					}
				}
			} else if (getRes == 1) {
				Singleton<GameData>.Instance.msgType = SelectPlayView.ENERGY_NO_OPEN_ERR;
				MenuView._MenuView.OpenMsgView ();
			}
			break;
		//----minusEnergy-----
		case "minusEnergy":
			// Results 0 and 2 both apply the returned energy. Then 0 loads the GameLoad scene,
			// while 2 shows a low-energy message instead. Result 1 sets a fixed error code and
			// message. SelectPlayView._SelectPlayView must exist for both message paths.
			int getMinusRes = dataObj.GetInt ("result");
			if (getMinusRes == 0 || getMinusRes == 2) {
				ISFSArray getMinusEnergyArray = dataObj.GetSFSArray ("Energy Detail");
				for (int i = 0; i < getMinusEnergyArray.Size (); i++) {
					ISFSObject getMinusEnergyObj = (ISFSObject)getMinusEnergyArray.GetElementAt (0);
					Debug.Log ("En : " + getMinusEnergyObj.GetInt ("Energy"));
					Debug.Log ("Extra En : " + getMinusEnergyObj.GetInt ("ExtraEnergy"));
					long tempEnergyTime = getMinusEnergyObj.GetLong ("EnergyTime");
					Debug.Log ("Extra En : " + getMinusEnergyObj.GetInt ("ExtraEnergy"));
					Singleton<UserInfo>.Instance.Energy = getMinusEnergyObj.GetInt ("Energy");
					Singleton<UserInfo>.Instance.ExtraEnergy = getMinusEnergyObj.GetInt ("ExtraEnergy");
					Singleton<UserInfo>.Instance.EnergyTime = getMinusEnergyObj.GetLong ("EnergyTime");					
					long nowTime= getMinusEnergyObj.GetLong ("NowTime");
					long temp = nowTime - Singleton<UserInfo>.Instance.EnergyTime;
					// Unlike getEnergy, this case stops the counter when energy is full and never
					// starts it; a partial counter only has its value replaced.
					if (temp <= 0 || Singleton<UserInfo>.Instance.Energy == UserInfo.maxEnergy) {
						Singleton<GameData>.Instance.energyCounter = 0; 
						Singleton<GameData>.Instance.stopEnergyCounter ();
					} else {
						Singleton<GameData> .Instance.energyCounter = 300000 - (nowTime - Singleton<UserInfo>.Instance.EnergyTime);
					}
				}
				if (getMinusRes == 2) {
					Singleton<GameData>.Instance.msgType = SelectPlayView.ENERGY_LESS_OPEN_ERR;
					SelectPlayView._SelectPlayView.OpenMsgView ();
				}else{
					Application.LoadLevel("GameLoad");
				}
			} else if (getMinusRes == 1) {
				Singleton<GameData>.Instance.ErrorCode="EE002";
				Singleton<GameData>.Instance.ErrorMsg="能量 - 錯誤";
				Singleton<GameData>.Instance.msgType = GameData.MSG_MINUS_COOKIE_ERROR;
				SelectPlayView._SelectPlayView.OpenMsgView ();
			}
			break;

		//----BuyCat-----
		case "BuyCat":
			// Optional currency fields replace the local values. For returned cats, UnlockCatID is
			// set only when Status is 0, whereas SingleRunEnd and CachaPet set it for every
			// returned cat.
			if (dataObj != null && dataObj.Size () > 0) {
				string buyCatResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + buyCatResult);					
				//--success--
				if (buyCatResult.Equals ("success")) {
					if (!dataObj.IsNull ("Coin")) {
						int updateCoin = dataObj.GetInt ("Coin");
						Debug.Log ("Coin:" + updateCoin);
						Singleton<UserInfo>.Instance.Coin = updateCoin;
					}
					if (!dataObj.IsNull ("BlueDiamond")) {
						int updateBlueDiamond = dataObj.GetInt ("BlueDiamond");
						Debug.Log ("BlueDiamond:" + updateBlueDiamond);  
						Singleton<UserInfo>.Instance.BlueDiamond = updateBlueDiamond;
					}
					if (!dataObj.IsNull ("RedDiamond")) {
						int updateRedDiamond = dataObj.GetInt ("RedDiamond");
						Debug.Log ("RedDiamond:" + updateRedDiamond);  
						Singleton<UserInfo>.Instance.RedDiamond = updateRedDiamond;
					}			
					if (!dataObj.IsNull ("UserCat")) {
						if (dataObj.GetSFSArray ("UserCat").Size () > 0) {
							for (int i = 0; i < dataObj.GetSFSArray ("UserCat").Size (); i++) {
								UserCat updateUserCat = new UserCat ();
								updateUserCat.CatID = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("CatID");
								updateUserCat.HPLV = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("HPLV");
								updateUserCat.Status = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("Status");
								Debug.Log (	"CatID :" + dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("CatID") +
									"HPLV  :" + dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("HPLV") +
									"Status:" + dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("Status"));
								Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).HPLV = updateUserCat.HPLV;
								Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).Status = updateUserCat.Status;
								ISFSArray userCatSkillArray = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetSFSArray ("UserCatSkill");
								for (int j = 0; j < userCatSkillArray.Size (); j++) {
									Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).UserCatSkill.Find (y => y.SkillIndex == userCatSkillArray.GetSFSObject (j).GetInt ("SkillIndex")).SkillLV = userCatSkillArray.GetSFSObject (j).GetInt ("SkillLV");
									Debug.Log (	"SkillIndex :" + userCatSkillArray.GetSFSObject (j).GetInt ("SkillIndex") +
										"SkillLV : " + userCatSkillArray.GetSFSObject (j).GetInt ("SkillLV"));
								}
								if (updateUserCat.Status == 0) {
									Singleton<GameData>.Instance.UnlockCatID = updateUserCat.CatID;
								}
							}
						}
					}
					// The cat selection view is refreshed after a successful purchase, so
					// CharSelectView._CharSelectView must exist at that point.
					CharSelectView._CharSelectView.UpdateCats ();
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = CharSelectView.CAT_BUY_ERR;
					CharSelectView._CharSelectView.OpenMsgView ();
				}
			}
			break; 
		//----CatHPLevelUP----
		case "CatHPLevelUP":
			// Expects a single UserCat object rather than an array. The matching local cat's HP
			// level, status and skill levels are replaced, then GameData.startLVUP runs.
			if (dataObj != null && dataObj.Size () > 0) {
				string lvupCatHPResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + lvupCatHPResult);					
				//--success--
				if (lvupCatHPResult.Equals ("success")) {
					if (!dataObj.IsNull ("Coin")) {
						int updateCoin = dataObj.GetInt ("Coin");
						Debug.Log ("Coin:" + updateCoin);
						Singleton<UserInfo>.Instance.Coin = updateCoin;
					}
					ISFSObject updateUserCatObj=dataObj.GetSFSObject ("UserCat");
					UserCat updateUserCat = new UserCat ();
					updateUserCat.CatID = updateUserCatObj.GetInt ("CatID");
					updateUserCat.HPLV = updateUserCatObj.GetInt ("HPLV");
					updateUserCat.Status = updateUserCatObj.GetInt ("Status");
					Debug.Log (	"CatID :" + updateUserCatObj.GetInt ("CatID") +
						"HPLV  :" + updateUserCatObj.GetInt ("HPLV") +
						"Status:" + updateUserCatObj.GetInt ("Status"));
					Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).HPLV = updateUserCat.HPLV;
					Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).Status = updateUserCat.Status;
					ISFSArray userCatSkillArray = updateUserCatObj.GetSFSArray ("UserCatSkill");
					for (int j = 0; j < userCatSkillArray.Size (); j++) {
						Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).UserCatSkill.Find (y => y.SkillIndex == userCatSkillArray.GetSFSObject (j).GetInt ("SkillIndex")).SkillLV = userCatSkillArray.GetSFSObject (j).GetInt ("SkillLV");
						Debug.Log (	"SkillIndex :" + userCatSkillArray.GetSFSObject (j).GetInt ("SkillIndex") +
							"SkillLV : " + userCatSkillArray.GetSFSObject (j).GetInt ("SkillLV"));
					}
					Singleton<GameData>.Instance.startLVUP ();
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = CharLevelUpView.CAT_LVUP_ERR;
					CharLevelUpView._CharLevelUpView.OpenMsgView ();
				}
			}		
			break;
		//----CatSkillLevelUP----
		case "CatSkillLevelUP":
			// Works like the HP upgrade, plus one UserLevelUpItem object whose counts replace the
			// matching local entry, which must exist. An isRedeemAward of 1 raises getNewLVUpItem.
			if (dataObj != null && dataObj.Size () > 0) {
				string lvupCatSklResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + lvupCatSklResult);					
						//--success--
				if (lvupCatSklResult.Equals ("success")) {
					if (!dataObj.IsNull ("Coin")) {
						int updateCoin = dataObj.GetInt ("Coin");
						Debug.Log ("Coin:" + updateCoin);
						Singleton<UserInfo>.Instance.Coin = updateCoin;
					}
					ISFSObject updateUserCatObj=dataObj.GetSFSObject ("UserCat");
					UserCat updateUserCat = new UserCat ();
					updateUserCat.CatID = updateUserCatObj.GetInt ("CatID");
					updateUserCat.HPLV = updateUserCatObj.GetInt ("HPLV");
					updateUserCat.Status = updateUserCatObj.GetInt ("Status");
					Debug.Log (	"CatID :" + updateUserCatObj.GetInt ("CatID") +
						"HPLV  :" + updateUserCatObj.GetInt ("HPLV") +
						"Status:" + updateUserCatObj.GetInt ("Status"));
					Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).HPLV = updateUserCat.HPLV;
					Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).Status = updateUserCat.Status;
					ISFSArray userCatSkillArray = updateUserCatObj.GetSFSArray ("UserCatSkill");
					for (int j = 0; j < userCatSkillArray.Size (); j++) {
						Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).UserCatSkill.Find (y => y.SkillIndex == userCatSkillArray.GetSFSObject (j).GetInt ("SkillIndex")).SkillLV = userCatSkillArray.GetSFSObject (j).GetInt ("SkillLV");
						Debug.Log (	"SkillIndex :" + userCatSkillArray.GetSFSObject (j).GetInt ("SkillIndex") +
							"SkillLV : " + userCatSkillArray.GetSFSObject (j).GetInt ("SkillLV"));
					}
					ISFSObject updateUserLevelUpItemObj = dataObj.GetSFSObject ("UserLevelUpItem");
					UserLevelUpItem updateUserLevelUpItem = new UserLevelUpItem ();
					updateUserLevelUpItem.LevelUpItemID = updateUserLevelUpItemObj.GetInt ("LevelUpItemID");
					updateUserLevelUpItem.Count = updateUserLevelUpItemObj.GetInt ("Count");
					updateUserLevelUpItem.UsedCount = updateUserLevelUpItemObj.GetInt ("UsedCount");
					updateUserLevelUpItem.isRedeemAward = updateUserLevelUpItemObj.GetInt ("isRedeemAward");
					Debug.Log (	"updateUserLevelUpItemID :" + updateUserLevelUpItemObj.GetInt ("LevelUpItemID") +
						"updateUserLevelUpItem.Count  :" + updateUserLevelUpItemObj.GetInt ("Count") +
						"updateUserLevelUpItem.UsedCount :" + updateUserLevelUpItemObj.GetInt ("UsedCount"));					
					Singleton<UserInfo>.Instance.UserLevelUpItem.Find (x => x.LevelUpItemID == updateUserLevelUpItem.LevelUpItemID).Count = updateUserLevelUpItem.Count;
					Singleton<UserInfo>.Instance.UserLevelUpItem.Find (x => x.LevelUpItemID == updateUserLevelUpItem.LevelUpItemID).UsedCount = updateUserLevelUpItem.UsedCount;
					Singleton<UserInfo>.Instance.UserLevelUpItem.Find (x => x.LevelUpItemID == updateUserLevelUpItem.LevelUpItemID).isRedeemAward = updateUserLevelUpItem.isRedeemAward;
					if (updateUserLevelUpItem.isRedeemAward == 1) {
						Singleton<GameData>.Instance.getNewLVUpItem = true;
					}
					Singleton<GameData>.Instance.startLVUP ();
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = CharLevelUpView.SKILL_LVUP_ERR;
					CharLevelUpView._CharLevelUpView.OpenMsgView ();
				}
			}		
			break; 
		//----PetSkillLevelUP----
		case "PetSkillLevelUP":
			// Replaces the matching local pet's skill level and status from the single UserPet
			// object, then runs GameData.startLVUP.
			if (dataObj != null && dataObj.Size () > 0) {
				string lvupPetSklResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + lvupPetSklResult);					
				//--success--
				if (lvupPetSklResult.Equals ("success")) {
					if (!dataObj.IsNull ("Coin")) {
						int updateCoin = dataObj.GetInt ("Coin");
						Debug.Log ("Coin:" + updateCoin);
						Singleton<UserInfo>.Instance.Coin = updateCoin;
					}
					ISFSObject updateUserPetObj = dataObj.GetSFSObject ("UserPet");
					UserPet updateUserPet = new UserPet ();
					updateUserPet.PetID = updateUserPetObj.GetInt ("PetID");
					updateUserPet.PetSkillLV = updateUserPetObj.GetInt ("PetSkillLV");
					updateUserPet.Status = updateUserPetObj.GetInt ("Status");
					Debug.Log (	"PetID :" + updateUserPetObj.GetInt ("CatID") +
						"PetSkillLV  :" + updateUserPetObj.GetInt ("PetSkillLV") +
						"Status:" + updateUserPetObj.GetInt ("Status"));
					Singleton<UserInfo>.Instance.UserPet.Find (x => x.PetID == updateUserPet.PetID).PetSkillLV = updateUserPet.PetSkillLV;
					Singleton<UserInfo>.Instance.UserPet.Find (x => x.PetID == updateUserPet.PetID).Status = updateUserPet.Status;

					Singleton<GameData>.Instance.startLVUP ();
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = PetLevelUpView.PET_LVUP_ERR;
					PetLevelUpView._PetLevelUpView.OpenMsgView ();
				}
			}		
			break; 
		//----getFriendList-----
		case "getFriendList":
			// Replaces the whole friend list on success and reads waitAddFriendCount from the
			// reply.
			Debug.Log ("-----getFriendListRes-----");
			if (dataObj != null && dataObj.Size () > 0) {		
				string getFriendResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + getFriendResult);				
						//--success--
				if (getFriendResult.Equals ("success")) {			
					ISFSArray friendArray = dataObj.GetSFSArray ("FriendList");		
					Singleton<FriendsInfo>.Instance.waitAddFriendCount=dataObj.GetInt ("waitAddFriendCount");
					Singleton<FriendsInfo> .Instance.mFriendsInfo = new System.Collections.Generic.List<FriendsTable> ();
					for (int i = 0; i < friendArray.Size (); i++) {
						ISFSObject tempObj = friendArray.GetSFSObject (i);
						FriendsTable temp = new FriendsTable ();
						temp.UserID = tempObj.GetUtfString ("UserID");
						temp.LV = tempObj.GetInt ("LV");
						temp.NotShowName = tempObj.GetInt ("NotShowName");
						temp.SocialType = tempObj.GetUtfString ("SocialType");
						// When NotShowName is 1, the nickname becomes a fixed prefix followed by
						// the friend's UserID.
						if(temp.NotShowName==1){
							temp.NickName = "喵喵"+temp.UserID;
						}else{
							temp.NickName = tempObj.GetUtfString ("Nickname");
						}
						temp.ImageURL = tempObj.GetUtfString ("ImageURL");
						// CatID arrives as a string and is parsed, so a value that is not a number
						// makes int.Parse throw.
						temp.CatID=int.Parse(tempObj.GetUtfString ("CatID"));
						temp.TimeLeft = tempObj.GetLong ("TimeLeft");
						// currentTime stores Time.time next to TimeLeft at the moment the list is
						// built.
						temp.currentTime = Time.time;
						if(temp.ImageURL!=null && !temp.ImageURL.Equals(string.Empty)){
							StartCoroutine (getFriendImageProcess (temp.UserID, temp.ImageURL));
						}else{
						}

						Singleton<FriendsInfo>.Instance.mFriendsInfo.Add (temp);
					}
					// This is the end of the first-entry chain: the waiting view is closed,
					// isFirstEnter is cleared, the ad is hidden and the saved run data is loaded.
					// SocialLogin._SocialLogin and MsgView._MsgView must exist here.
					if (Singleton<GameData>.Instance.isFirstEnter) {
						Singleton<GameData>.Instance.energyChange = true;
						Singleton<GameData>.Instance.msgType = View.NO;
						MsgView._MsgView.exitView();
						Singleton<GameData>.Instance.isFirstEnter = false;
						Singleton<GameData>.Instance.getAPIStr = "進入遊戲";
						SocialLogin._SocialLogin.GCView ();
						AdMobObserver.hideAd ();
						//開啟遊戲
						Singleton<GameData>.Instance.LoadRunData ();
						// A non-zero OpenGameLogID means a run was started but never reported. It
						// is resubmitted through ReportGame with the stored ReportData values and
						// a zero-filled array of three clue ids. Otherwise the UI scene loads.
						if (Singleton<GameData>.Instance.OpenGameLogID != 0) {
							Singleton<SFS2XServer>.Instance.ReportGame (Singleton<ReportData>.Instance.isClearStage, Singleton<ReportData>.Instance.runLength,
								Singleton<ReportData>.Instance.Score, Singleton<ReportData>.Instance.Coin, Singleton<ReportData>.Instance.isKickTreasure, Singleton<ReportData>.Instance.stageItem, new int[3]);
						} else {
							Application.LoadLevel ("UI");
						}
					}
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = GameData.MSG_GET_COOKIE_ERROR;
					FriendsView._FriendsView.OpenMsgView ();
				}
			}
			break;
		//----sendEnergyCookie------
		case "sendEnergyCookie":
			// The friend updated on success is the one matching FriendsInfo.sendCookieFriendID,
			// not a value taken from the reply. The caller must set that id before sending, and
			// the friend must be in mFriendsInfo.
			Debug.Log ("-----getFriendListRes-----");
			if (dataObj != null && dataObj.Size () > 0) {		
				string sendCookieResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + sendCookieResult);				
				//--success--
				if (sendCookieResult.Equals ("success")) {
					Debug.Log ("friendID: "+Singleton<FriendsInfo>.Instance.mFriendsInfo.Find(x=>x.UserID== Singleton<FriendsInfo>.Instance.sendCookieFriendID).UserID);
					// TimeLeft becomes 1000·60·60·6 = 21,600,000, and currentTime is stamped with
					// Time.time as its base.
					Singleton<FriendsInfo>.Instance.mFriendsInfo.Find(x=>x.UserID== Singleton<FriendsInfo>.Instance.sendCookieFriendID).TimeLeft=1000*60*60*6;
					Singleton<FriendsInfo>.Instance.mFriendsInfo.Find(x=>x.UserID== Singleton<FriendsInfo>.Instance.sendCookieFriendID).currentTime=Time.time;
					Singleton<FriendsInfo>.Instance.isDisplayColumn=true;
					Singleton<UserInfo>.Instance.GiftPoint=dataObj.GetInt("GiftPoint");
					Debug.Log ("GiftPoint : " + Singleton<UserInfo>.Instance.GiftPoint);	
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = GameData.MSG_GET_COOKIE_ERROR;
					FriendsView._FriendsView.OpenMsgView ();
				}
			}
			break;
		//----getUserGiftPoint
		case "getUserGiftPoint":
			// A failure only records the error and opens no view.
			Debug.Log("getUserGiftPointRes\u00AD\u00AD\u00AD\u00AD\u00AD");
			if (dataObj != null && dataObj.Size () > 0) {
				string getGiftPointResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + getGiftPointResult);					
				//--success--
				if (getGiftPointResult.Equals ("success")) {
					Singleton<UserInfo>.Instance.GiftPoint = dataObj.GetInt ("GiftPoint");
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
				}
			}
			// During first entry, a taskReward request with zero arguments follows whatever the
			// result, continuing the startup chain.
			if (Singleton<GameData>.Instance.isFirstEnter) {
				taskReward (0, 0, 0, string.Empty);
			}
			break;	
		//----drawGift
		case "drawGift":
			// On success, the drawable gift set is replaced with DrawingSet, and GiftPoint and
			// DrawingNumber are recorded. Each gift's image name and display name come from its
			// giftType.
			Debug.Log("drawGift\u00AD\u00AD\u00AD\u00AD\u00AD");
			if (dataObj != null && dataObj.Size () > 0) {
				string drawGiftResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + drawGiftResult);
				//--success--
				if (drawGiftResult.Equals ("success")) {
					//清空
					Singleton<GiftInfo>.Instance.mGiftInfo=new System.Collections.Generic.List<Gift>();
					Singleton<GiftInfo>.Instance.mGiftInfo.Clear();
					Singleton<UserInfo>.Instance.GiftPoint = dataObj.GetInt ("GiftPoint");
					Singleton<GiftInfo>.Instance.drawNumber = dataObj.GetInt ("DrawingNumber");
					//fill info
					ISFSArray drawingSetArray = dataObj.GetSFSArray ("DrawingSet");
					for (int i = 0; i < drawingSetArray.Size (); i++) {
						Gift temp = new Gift ();
						ISFSObject tempObj = drawingSetArray.GetSFSObject (i);
						temp.giftType = tempObj.GetUtfString ("GiftType");
						temp.giftID = tempObj.GetUtfString ("GiftID");
						temp.GiftCount = tempObj.GetInt ("GiftCount");
						temp.Ratio = tempObj.GetInt ("Ratio");
						temp.setImageName (temp.giftType);
						temp.setShowName (temp.giftType);
						Singleton<GiftInfo>.Instance.mGiftInfo.Add (temp);
					}
					// Gift points and the gift box are requested before sorting. Their later
					// replies update GiftPoint and mGiftBox, not mGiftInfo.
					getUserGiftPoint ();
					getGiftBoxList ();
					Singleton<GiftInfo>.Instance.sortGift ();
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = GiftView.GET_GIFT_ERR;
					GiftView._GiftView.OpenMsgView ();
				}
			}
			break;
		//----getGiftBoxList
		case "getGiftBoxList":
				// Success here depends on UserGiftList being present, not on a result string. Each
				// gift starts unpicked and gets its image and display name from its giftType.
				if (!dataObj.IsNull("UserGiftList")) {
					ISFSArray userGiftArray = dataObj.GetSFSArray ("UserGiftList");
					Singleton<GiftBoxInfo> .Instance.mGiftBox = new System.Collections.Generic.List<Gift> ();
					Singleton<GiftBoxInfo>.Instance.mGiftBox.Clear();
					for (int i = 0; i < userGiftArray.Size (); i++) {
						Gift temp = new Gift ();
						temp.isPick = false;
						temp.id= userGiftArray.GetSFSObject(i).GetInt("id");
						temp.SourceID=userGiftArray.GetSFSObject(i).GetUtfString("SourceID");
						temp.SourceType=userGiftArray.GetSFSObject(i).GetUtfString("SourceType");
						temp.SourceName=userGiftArray.GetSFSObject(i).GetUtfString("SourceName");
						temp.giftType = userGiftArray.GetSFSObject (i).GetUtfString ("GiftType");
						temp.giftID = userGiftArray.GetSFSObject (i).GetUtfString ("GiftID");							
						// GiftCount arrives as a string. An empty string becomes 0, and anything
						// else goes through int.Parse, which throws on text that is not a number.
						string temStrCount=userGiftArray.GetSFSObject (i).GetUtfString ("GiftCount");
						if(temStrCount.Equals(string.Empty)){
							temp.GiftCount=0;
						}else{
							temp.GiftCount=int.Parse(temStrCount);
						}
						temp.GiftName=userGiftArray.GetSFSObject (i).GetUtfString ("GiftName");
						temp.setImageName (temp.giftType);
						temp.setShowName(temp.giftType);
						Singleton<GiftBoxInfo> .Instance.mGiftBox.Add (temp);
					}
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = GiftboxView.GET_GIFTBOX_ERR;
					GiftboxView._GiftboxView.OpenMsgView ();
				}
			break;
		//-----getGift-----
		case "getGift":
			// All reply keys are logged. Nothing happens unless result is "success" and SendGift
			// is true, and a failure opens no view.
			Debug.Log("getGift\u00AD\u00AD\u00AD\u00AD\u00AD-----");
			if (dataObj != null && dataObj.Size () > 0) {
				string getGiftResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + getGiftResult);	
				string[]keys = dataObj.GetKeys ();
				for (int i = 0; i < keys.Length; i++) {
					string temp = keys [i];
					Debug.Log("...................key:"+temp);
				}	
				if (getGiftResult.Equals ("success")) {
					// GiftType decides what is refreshed. COIN, BDD and RDD replace one currency.
					// CONSUMEITEM updates one item count. ENERGY and GIFTPOINT send fresh
					// requests. LVUPITEM and TREASURE change nothing. ADDFRIEND and SKIN update
					// returned cats, skins included.
					bool sendGift = dataObj.GetBool ("SendGift");
					if (sendGift) {
						string updateType = dataObj.GetUtfString ("GiftType");
						Debug.Log ("updateType:------" + updateType);
						switch(updateType) {
						case "COIN":
							Singleton<UserInfo>.Instance.Coin = dataObj.GetInt ("Coin");
							break;
						case "BDD":
							Singleton<UserInfo>.Instance.BlueDiamond = dataObj.GetInt ("BlueDiamond");	
							break;
						case "RDD":
							Singleton<UserInfo>.Instance.RedDiamond = dataObj.GetInt ("RedDiamond");
							break;					
						case "CONSUMEITEM":
							Debug.Log("get CONSUMEITEM....");
							UserConsumeItem updateConsumeItem = new UserConsumeItem ();
							updateConsumeItem.ConsumeItemID = dataObj.GetSFSObject ("UserConsumeItem").GetInt ("ConsumeItemID");
							updateConsumeItem.Count = dataObj.GetSFSObject ("UserConsumeItem").GetInt ("Count");
							Singleton<UserInfo>.Instance.UserConsumeItem.Find(x => x.ConsumeItemID==updateConsumeItem.ConsumeItemID).Count=updateConsumeItem.Count;
							// Clearing ConsumeItemEquipmentsArray empties the equipped set that
							// OpenGame copies into the next run-start request.
							Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.Clear ();
							break;
						case "LVUPITEM":	
						case "TREASURE":
							break;
						case "ENERGY":
							getUserEnergy ();
							break;
						case "GIFTPOINT":
							getUserGiftPoint ();
							break;
						case "ADDFRIEND":
							if (!dataObj.IsNull ("UserCat")) {
								if (dataObj.GetSFSArray ("UserCat").Size () > 0) {
									for (int i = 0; i < dataObj.GetSFSArray ("UserCat").Size (); i++) {
										UserCat updateUserCat = new UserCat ();
										updateUserCat.CatID = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("CatID");
										updateUserCat.HPLV = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("HPLV");
										updateUserCat.Status = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("Status");
										Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).HPLV = updateUserCat.HPLV;
										Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).Status = updateUserCat.Status;
										ISFSArray userCatSkinArray = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetSFSArray ("UserCatSkin");
										for (int j = 0; j < userCatSkinArray.Size (); j++) {
											Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).UserCatSkin.Find (y => y.SkinIndex == userCatSkinArray.GetSFSObject (j).GetInt ("SkinIndex")).SkinOwn = userCatSkinArray.GetSFSObject (j).GetInt ("SkinOwn");		
										}
										ISFSArray userCatSkillArray = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetSFSArray ("UserCatSkill");
										for (int j = 0; j < userCatSkillArray.Size (); j++) {
											Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).UserCatSkill.Find (y => y.SkillIndex == userCatSkillArray.GetSFSObject (j).GetInt ("SkillIndex")).SkillLV = userCatSkillArray.GetSFSObject (j).GetInt ("SkillLV");		
										}
										if (updateUserCat.Status == 0) {
											Singleton<GameData>.Instance.UnlockCatID = updateUserCat.CatID;
										} 
									}
								}
							}
							// ADDFRIEND also refreshes friends, sends taskReward with zero
							// arguments, and clears all three lists of rank ids already loaded for
							// stages and maps.
							getFriendList ();	
							taskReward (0, 0, 0, string.Empty);
							Singleton<GameData>.Instance.getAllUserRankListMapID.Clear ();
							Singleton<GameData>.Instance.getRankListMapID.Clear ();
							Singleton<GameData>.Instance.getRankListStageID.Clear ();
							break;
						case "SKIN":
							if (!dataObj.IsNull ("UserCat")) {
								if (dataObj.GetSFSArray ("UserCat").Size () > 0) {
									for (int i = 0; i < dataObj.GetSFSArray ("UserCat").Size (); i++) {
										UserCat updateUserCat = new UserCat ();
										updateUserCat.CatID = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("CatID");
										updateUserCat.HPLV = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("HPLV");
										updateUserCat.Status = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("Status");
										Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).HPLV = updateUserCat.HPLV;
										Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).Status = updateUserCat.Status;
										ISFSArray userCatSkinArray = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetSFSArray ("UserCatSkin");
										for (int j = 0; j < userCatSkinArray.Size (); j++) {
											Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).UserCatSkin.Find (y => y.SkinIndex == userCatSkinArray.GetSFSObject (j).GetInt ("SkinIndex")).SkinOwn = userCatSkinArray.GetSFSObject (j).GetInt ("SkinOwn");		
										}
										ISFSArray userCatSkillArray = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetSFSArray ("UserCatSkill");
										for (int j = 0; j < userCatSkillArray.Size (); j++) {
											Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).UserCatSkill.Find (y => y.SkillIndex == userCatSkillArray.GetSFSObject (j).GetInt ("SkillIndex")).SkillLV = userCatSkillArray.GetSFSObject (j).GetInt ("SkillLV");		
										}
										if (updateUserCat.Status == 0) {
											Singleton<GameData>.Instance.UnlockCatID = updateUserCat.CatID;
										} 
									}
								}
							}
							break;
						}
						// refreshGiftBox is raised after any gift type, including those that
						// change nothing.
						Singleton<GameData>.Instance.refreshGiftBox = true;
					} else {
					}
				} else {
				}
			}
			break;
	//加好友(送出好友申請邀請)
		case "addFriend":
			// Success raises waitAddFriendCount by one locally and sets a success message type.
			// Because msgType then no longer equals View.API, the closing block of waitRun leaves
			// the message view open for that message.
			Debug.Log("addFriend\u00AD\u00AD\u00AD\u00AD\u00AD");
			if (dataObj != null && dataObj.Size () > 0) {		
				string addFriendResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + addFriendResult);					
				//--success--
				if (addFriendResult.Equals ("success")) {
					Singleton<GameData>.Instance.msgType=FriendsView.ADD_FRIEND_SUCCESS;
					//等待好友人數+1
					Singleton<FriendsInfo>.Instance.waitAddFriendCount = Singleton<FriendsInfo>.Instance.waitAddFriendCount + 1;
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType=FriendsView.ADD_FRIEND_ERR;
					FriendsView._FriendsView.OpenMsgView ();
				}
			}							
			break;
		//----BuyConsumeItem-----
		case "BuyConsumeItem":
			// Coin and the bought item's count are replaced by the server totals. The item must
			// already be in UserConsumeItem.
			Debug.Log("-----BuyConsumeItemRes-----");				
			if (dataObj != null && dataObj.Size () > 0) {
				string buyCIResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + buyCIResult);					
				//--success--
				if (buyCIResult.Equals ("success")) {
					Singleton<UserInfo>.Instance.Coin = dataObj.GetInt ("Coin");
					UserConsumeItem updateUserConsumeItem = new UserConsumeItem ();
					updateUserConsumeItem.ConsumeItemID = dataObj.GetSFSObject ("UserConsumeItem").GetInt ("ConsumeItemID");
					updateUserConsumeItem.Count = dataObj.GetSFSObject ("UserConsumeItem").GetInt ("Count");
					Singleton<UserInfo>.Instance.UserConsumeItem.Find (x => x.ConsumeItemID == updateUserConsumeItem.ConsumeItemID).Count = updateUserConsumeItem.Count;

				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = ShopView.CI_BUY_ERR;
					ShopView._ShopView.OpenMsgView ();
				}
			}
			break;
		//----BuyCoin-----
		case "BuyCoin":
			// Both diamond counts and Coin are replaced, then the store shows COIN_GET_OK.
			// StoreView._StoreView must exist for both outcomes.
			Debug.Log("-----BuyCoinRes-----");				
			if (dataObj != null && dataObj.Size () > 0) {
				string buyCoinResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + buyCoinResult);	
				//--success--
				if (buyCoinResult.Equals ("success")) {
					Singleton<UserInfo>.Instance.RedDiamond = dataObj.GetInt ("RedDiamond");
					Singleton<UserInfo>.Instance.BlueDiamond = dataObj.GetInt ("BlueDiamond");
					Singleton<UserInfo>.Instance.Coin = dataObj.GetInt ("Coin");
					Singleton<GameData>.Instance.msgType = StoreView.COIN_GET_OK;
					StoreView._StoreView.OpenMsgView ();
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = StoreView.COIN_GET_ERR;
					StoreView._StoreView.OpenMsgView ();
				}
			}
			break;
		//----BuyEnergy-----
		case "BuyEnergy":
			// Handles energy the same way as getEnergy, but reads only the first element of
			// UserEnergy and also replaces both diamond counts. Success shows COIN_GET_OK in the
			// store.
			Debug.Log("-----BuyEnergyRes-----");		
			if (dataObj != null && dataObj.Size () > 0) {
				string buyEnergyResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + buyEnergyResult);	
				//--success--
				if (buyEnergyResult.Equals ("success")) {
					int updateBlueDiamond = dataObj.GetInt ("BlueDiamond");
					int updateRedDiamond = dataObj.GetInt ("RedDiamond");
					Singleton<UserInfo>.Instance.RedDiamond = dataObj.GetInt ("RedDiamond");
					Singleton<UserInfo>.Instance.BlueDiamond = dataObj.GetInt ("BlueDiamond");
					ISFSArray getEnergyArray = dataObj.GetSFSArray ("UserEnergy");

					ISFSObject getEnergyObj = (ISFSObject)getEnergyArray.GetElementAt (0);
					Debug.Log ("En : " + getEnergyObj.GetInt ("Energy"));
					Debug.Log ("Extra En : " + getEnergyObj.GetInt ("ExtraEnergy"));
					long tempEnergyTime = getEnergyObj.GetLong ("EnergyTime");
					Debug.Log ("Extra En : " + getEnergyObj.GetInt ("ExtraEnergy"));

					Singleton<UserInfo>.Instance.Energy = getEnergyObj.GetInt ("Energy");
					Singleton<UserInfo>.Instance.ExtraEnergy = getEnergyObj.GetInt ("ExtraEnergy");
					Singleton<UserInfo>.Instance.EnergyTime = getEnergyObj.GetLong ("EnergyTime");					
					long nowTime= getEnergyObj.GetLong ("NowTime");
					Singleton<GameData>.Instance.energyNowTime = getEnergyObj.GetLong ("NowTime");

					long temp = nowTime - Singleton<UserInfo>.Instance.EnergyTime;
					if (temp <= 0 || Singleton<UserInfo>.Instance.Energy == UserInfo.maxEnergy) {
						Singleton<GameData>.Instance.energyCounter = 0; 
					} else {
						Singleton<GameData> .Instance.energyCounter = 300000 - (nowTime - Singleton<UserInfo>.Instance.EnergyTime);
						Singleton<GameData> .Instance.startEnergyCounter ();
					}
					Singleton<GameData>.Instance.msgType = StoreView.COIN_GET_OK;
					StoreView._StoreView.OpenMsgView ();
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = StoreView.ENERGY_GET_ERR;
					StoreView._StoreView.OpenMsgView ();
				}
			}
			break; 
		//----BuyDiamond-----
		case "BuyDiamond":
			// Success stores BlueDiamond, sets HadPay to 1, and clears developerPayload and seeid,
			// which getPurchaseID had filled.
			Debug.Log("-----BuyDiamondRes-----");
			if (dataObj != null && dataObj.Size () > 0) {
				string buyDiamondResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + buyDiamondResult);	
				//--success--
				if (buyDiamondResult.Equals ("success")) {
					Singleton<UserInfo>.Instance.BlueDiamond = dataObj.GetInt ("BlueDiamond");	
					Singleton<UserInfo>.Instance.HadPay = 1;
					Singleton<GameData>.Instance.msgType = StoreView.COIN_GET_OK;
					StoreView._StoreView.OpenMsgView ();
					Singleton<GameData>.Instance.developerPayload=string.Empty;
					Singleton<GameData>.Instance.seeid=string.Empty;
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					// On failure, the "mycard" platform also clears purchaseID and shows BUY_ERR;
					// other platforms show DIAMOND_GET_ERR.
					if(Singleton<GameData>.Instance.purchaseplatform.Equals("mycard")){
						Singleton<GameData>.Instance.purchaseID=string.Empty;
						Singleton<GameData>.Instance.msgType=StoreView.BUY_ERR;
					}else{
						Singleton<GameData>.Instance.msgType=StoreView.DIAMOND_GET_ERR;
					}
					StoreView._StoreView.OpenMsgView ();
				}
			}
			break;
		// Starts a platform purchase once the server has issued a purchase id.
		case "getPurchaseID":
			Debug.Log("-----getPurchaseID-----");
			if (dataObj != null && dataObj.Size () > 0) {
				string result = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + result);	
				//--success--
				if (result.Equals ("success")) {
					// The server's PurchaseID becomes both purchaseID and developerPayload, SeeID
					// is stored, and StorePurchaseProduct starts the purchase one second later.
					string purchaseID = dataObj.GetUtfString ("PurchaseID");
					Singleton<GameData>.Instance.purchaseID=purchaseID;
					string seeid=dataObj.GetUtfString("SeeID");
					Singleton<GameData>.Instance.developerPayload=purchaseID;
					Singleton<GameData>.Instance.seeid=seeid;
					Debug.Log("PurchaseID : " + purchaseID+",SeeID:"+seeid);
					StartCoroutine(StorePurchaseProduct(purchaseID));
				}else{				
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = StoreView.DIAMOND_GET_ERR;
					StoreView._StoreView.OpenMsgView ();
				}
			}
			break;  
		//----CachaPet-----
		case "CachaPet":
			// All reply keys are logged, and on success both diamond counts are always taken from
			// the reply.
			Debug.Log("-----CachaPetRes-----");		
			if (dataObj != null && dataObj.Size () > 0) {
				string[]keys = dataObj.GetKeys ();
				for (int i = 0; i < keys.Length; i++) {
					string temp = keys [i];
					Debug.Log("...................key:"+temp);
				}
				string cachaPetResult = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + cachaPetResult);					
				//--success--
				if (cachaPetResult.Equals ("success")) {
					Singleton<UserInfo>.Instance.RedDiamond = dataObj.GetInt ("RedDiamond");
					Singleton<UserInfo>.Instance.BlueDiamond = dataObj.GetInt ("BlueDiamond");
					Debug.Log ("RedDiamond:" + dataObj.GetInt ("RedDiamond"));
					Debug.Log ("BlueDiamond:" + dataObj.GetInt ("BlueDiamond"));
					// Coin is replaced only when the reply's value is not 0, while drawCoin always
					// takes addCoin when Coin is present.
					if (!dataObj.IsNull ("Coin")) {
						//不是ad beacon
						if (dataObj.GetInt ("Coin") != 0) {
							Singleton<UserInfo>.Instance.Coin = dataObj.GetInt ("Coin");
						} 
						Singleton<GameData>.Instance.drawCoin = dataObj.GetInt ("addCoin");
						Debug.Log ("Coin:" + dataObj.GetInt ("Coin"));
						Debug.Log ("Coin:" + dataObj.GetInt ("addCoin"));
					}
					if (!dataObj.IsNull ("UserPet")) {
						UserPet updateUserPet = new UserPet ();
						updateUserPet.PetID = dataObj.GetSFSObject ("UserPet").GetInt ("PetID");
						updateUserPet.PetSkillLV = dataObj.GetSFSObject ("UserPet").GetInt ("PetSkillLV");
						updateUserPet.Status = dataObj.GetSFSObject ("UserPet").GetInt ("Status");
						Debug.Log ("updateUserPet.PetID :" + updateUserPet.PetID);
						Debug.Log ("updateUserPet.PetSkillLV :" + updateUserPet.PetSkillLV);
						Debug.Log ("updateUserPet.Status :" + updateUserPet.Status);
						// Status 1 together with a local status of 0 is a first draw: drawPetLVUP
						// becomes false and the local pet is updated. The second test then
						// compares against the value just written, so it fires only for a pet that
						// was already owned when the server's skill level is higher, and that sets
						// drawPetLVUP to true. Both paths set drawCoin to 0. A Status other than 1
						// changes nothing.
						if (updateUserPet.Status == 1) {
							//第一次抽到這隻寵物
							if (Singleton<UserInfo>.Instance.UserPet.Find (x => x.PetID == updateUserPet.PetID).Status == 0) {
								Singleton<GameData>.Instance.drawPetLVUP=false;
								Singleton<GameData>.Instance.drawPetID=updateUserPet.PetID;
								Singleton<GameData>.Instance.drawCoin=0;
								Singleton<UserInfo>.Instance.UserPet.Find(x=>x.PetID ==updateUserPet.PetID).Status=updateUserPet.Status;
								Singleton<UserInfo>.Instance.UserPet.Find(x=>x.PetID ==updateUserPet.PetID).PetSkillLV=updateUserPet.PetSkillLV;
							}
							//曾經抽到這隻升級過
							if (Singleton<UserInfo>.Instance.UserPet.Find(x=>x.PetID ==updateUserPet.PetID).PetSkillLV < updateUserPet.PetSkillLV) {
								// Example: local PetSkillLV 2 and server 3 for an owned pet sets
								// drawPetLVUP to true and stores 3.
								Singleton<GameData>.Instance.drawPetLVUP=true;
								Singleton<GameData>.Instance.drawPetID=updateUserPet.PetID;
								Singleton<GameData>.Instance.drawCoin=0;
								Singleton<UserInfo>.Instance.UserPet.Find(x=>x.PetID ==updateUserPet.PetID).Status=updateUserPet.Status;
								Singleton<UserInfo>.Instance.UserPet.Find(x=>x.PetID ==updateUserPet.PetID).PetSkillLV=updateUserPet.PetSkillLV;
							}
						} else {
							//全部寵物都有了
						}
					}
					if (!dataObj.IsNull ("UserCat")) {
						if (dataObj.GetSFSArray ("UserCat").Size () > 0) {
							for (int i = 0; i < dataObj.GetSFSArray ("UserCat").Size (); i++) {
								UserCat updateUserCat = new UserCat ();
								updateUserCat.CatID = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("CatID");
								updateUserCat.HPLV = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("HPLV");
								updateUserCat.Status = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("Status");
								Debug.Log (	"CatID :" + dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("CatID") +
									"HPLV  :" + dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("HPLV") +
									"Status:" + dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetInt ("Status"));
								Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).HPLV = updateUserCat.HPLV;
								Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).Status = updateUserCat.Status;
								ISFSArray userCatSkillArray = dataObj.GetSFSArray ("UserCat").GetSFSObject (i).GetSFSArray ("UserCatSkill");
								for (int j = 0; j < userCatSkillArray.Size (); j++) {
									Singleton<UserInfo>.Instance.UserCat.Find (x => x.CatID == updateUserCat.CatID).UserCatSkill.Find (y => y.SkillIndex == userCatSkillArray.GetSFSObject (j).GetInt ("SkillIndex")).SkillLV = userCatSkillArray.GetSFSObject (j).GetInt ("SkillLV");
									Debug.Log (	"SkillIndex :" + userCatSkillArray.GetSFSObject (j).GetInt ("SkillIndex") +
										"SkillLV : " + userCatSkillArray.GetSFSObject (j).GetInt ("SkillLV"));
								}
								// UnlockCatID ends up as the last cat in the returned array.
								Singleton<GameData>.Instance.UnlockCatID = updateUserCat.CatID;
							}
						}
					}
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
				}
			} 
			// waitdrawPet is cleared after every reply to this command, whether it succeeded,
			// failed or came back empty.
			Singleton<GameData>.Instance.waitdrawPet = false;
			break; 

		//----UseCat-----
		case "UseCat":
			// Success only stores the returned CatID in GameData; UserInfo's isUse flags are not
			// changed here.
			Debug.Log ("-----UseCatRes-----");		
			if (dataObj != null && dataObj.Size () > 0) {				
				string useCatResult = dataObj.GetUtfString ("result");
				if (useCatResult.Equals ("success")) {					
					ISFSObject cObj = dataObj.GetSFSObject ("UserCat");
					Debug.Log (	"CatID :" + cObj.GetInt ("CatID") +
						"HPLV  :" + cObj.GetInt ("HPLV") +
						"Status:" + cObj.GetInt ("Status")+
						"isUse:" +cObj.GetInt("isUse"));
					Singleton<GameData>.Instance.catID=cObj.GetInt ("CatID");
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = CharSelectView.CAT_USE_ERR;
					CharSelectView._CharSelectView.OpenMsgView ();
				}
			} 
			break; 
		//----UsePet-----
		case "UsePet":
			// Success only stores the returned PetID in GameData; UserInfo's pet list is not
			// changed here.
			Debug.Log ("-----UsePetRes-----");		
			if (dataObj != null && dataObj.Size () > 0) {				
				string usePetResult = dataObj.GetUtfString ("result");
				if (usePetResult.Equals ("success")) {					
					ISFSObject pObj = dataObj.GetSFSObject ("UserPet");
					Debug.Log (	"PetID :" + pObj.GetInt ("PetID") +
						"Status:" + pObj.GetInt ("Status")+
						"isUse:" +pObj.GetInt("isUse"));
					Singleton<GameData>.Instance.petID=pObj.GetInt ("PetID");
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = PetView.PET_USE_ERR;
					PetView._PetView.OpenMsgView ();
				}
			} 
			break; 

		//getStoreList
		case "getStoreList":
			// On success the four store lists are replaced.
			Debug.Log("-----getStoreList-----");		
			if (dataObj != null && dataObj.Size () > 0) {
				string getStoreResult = dataObj.GetUtfString ("result");
				if (getStoreResult.Equals ("success")) {
					ISFSArray storeList = dataObj.GetSFSArray ("StoreList");
					Singleton<StoreInfo>.Instance.DDStoreList = new System.Collections.Generic.List<StoreItem> ();
					Singleton<StoreInfo>.Instance.CoinStoreList = new System.Collections.Generic.List<StoreItem> ();
					Singleton<StoreInfo>.Instance.EnergyStoreList = new System.Collections.Generic.List<StoreItem> ();
					Singleton<StoreInfo>.Instance.MyCardStoreList = new System.Collections.Generic.List<StoreItem> ();

					for (int i = 0; i < storeList.Size (); i++) {
						StoreItem tempStoreItem = new StoreItem ();
						tempStoreItem.StoreID = storeList.GetSFSObject (i).GetInt ("StoreID");
						tempStoreItem.ProductID = storeList.GetSFSObject (i).GetUtfString ("ProductID");
						tempStoreItem.ProductName = storeList.GetSFSObject (i).GetUtfString ("ProductName");
						//儲值類型   1:DD   2:Coin    3:Energy
						tempStoreItem.type = storeList.GetSFSObject (i).GetInt ("type");
						//原始計價
						tempStoreItem.origin_count = storeList.GetSFSObject (i).GetInt ("origin_count");
						//轉型計算
						tempStoreItem.exchange_count = storeList.GetSFSObject (i).GetDouble ("exchange_count");
						//增加方式  routine:常態   percent
						tempStoreItem.isIncrementTime = storeList.GetSFSObject (i).GetInt ("isIncrementTime");
						//增加百分比
						tempStoreItem.increment_percent = storeList.GetSFSObject (i).GetInt ("increment_percent");
						//增加數量
						tempStoreItem.incremnet_count = storeList.GetSFSObject (i).GetInt ("increment_count");
						// Items are sorted into four lists by type, 1 to 4; an item of any other
						// type is dropped.
						if (tempStoreItem.type == 1) {
							Singleton<StoreInfo>.Instance.DDStoreList.Add (tempStoreItem);
						} else if (tempStoreItem.type == 2) {
							Singleton<StoreInfo>.Instance.CoinStoreList.Add (tempStoreItem);
						} else if (tempStoreItem.type == 3) {
							Singleton<StoreInfo>.Instance.EnergyStoreList.Add (tempStoreItem);
						} else if (tempStoreItem.type == 4) {
							Singleton<StoreInfo>.Instance.MyCardStoreList.Add (tempStoreItem);
						}
					}
					// msgType is set back to View.API, so the closing block of waitRun closes the
					// view just opened, unless first entry is still in progress. Billing is
					// initialised after each successful store list.
					Singleton<GameData>.Instance.msgType = View.API;
					StoreView._StoreView.OpenMsgView ();
					StoreInAPPInit ();
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					StoreView._StoreView.OpenMsgView ();

				}
			} 
			break; 
		// Rebuilds a stage's friend ranking as the SingleRunEnd handler does: only lists with more
		// than two entries are stored, and an existing bucket is cleared and refilled.
		case "getStageFriendRank":
			Debug.Log("-----getStageFriendRank-----");
			if (dataObj != null && dataObj.Size () > 0) {
				string getSRResult = dataObj.GetUtfString ("result");
				//Key
				string[]keys = dataObj.GetKeys ();
				for (int i = 0; i < keys.Length; i++) {
					string temp = keys [i];
					Debug.Log ("key : " + temp);
				}
				if (getSRResult.Equals ("success")) {				
					ISFSArray rankFriendStageArray = dataObj.GetSFSArray ("StageFriendRankList");
					if (rankFriendStageArray.Size () > 2) {
						int stageID = rankFriendStageArray.GetSFSObject (0).GetInt ("StageID");
						//--add Stage--
						if (Singleton<FriendsInfo>.Instance.mFriendStageRank == null) {
							Singleton<FriendsInfo>.Instance.mFriendStageRank = new System.Collections.Generic.List<FriendStageRank> ();
							if (Singleton<FriendsInfo>.Instance.mFriendStageRank.Find (x => x.StageID == stageID) == null) {
								FriendStageRank tempFriendStageRank = new FriendStageRank ();
								tempFriendStageRank.StageID = stageID;
								tempFriendStageRank.mFriendRankInfo = new System.Collections.Generic.List<FriendRankInfo> ();
								Singleton<FriendsInfo>.Instance.mFriendStageRank.Add (tempFriendStageRank);
							}
						} else {
							if (Singleton<FriendsInfo>.Instance.mFriendStageRank.Find (x => x.StageID == stageID) == null) {
								FriendStageRank tempFriendStageRank = new FriendStageRank ();
								tempFriendStageRank.StageID = stageID;
								tempFriendStageRank.mFriendRankInfo = new System.Collections.Generic.List<FriendRankInfo> ();
								Singleton<FriendsInfo>.Instance.mFriendStageRank.Add (tempFriendStageRank);
							} else {
								Singleton<FriendsInfo>.Instance.mFriendStageRank.Find (x => x.StageID == stageID).mFriendRankInfo.Clear ();
							}
						}
						//-------		
						Debug.Log("-----------StageID:"+stageID+"------------");
						int size = rankFriendStageArray.Size ();
						for (int j = 0; j < size; j++) {
							FriendRankInfo tempFriendRankInfo = new FriendRankInfo ();
							stageID = rankFriendStageArray.GetSFSObject (j).GetInt ("StageID");
							int StageLastRank = rankFriendStageArray.GetSFSObject (j).GetInt ("LastRank");
							int friendRank = rankFriendStageArray.GetSFSObject (j).GetInt ("Rank");
							int friendCatID = rankFriendStageArray.GetSFSObject (j).GetInt ("CatID");
							int friendSingleMaxScore = rankFriendStageArray.GetSFSObject (j).GetInt ("SingleMaxScore");
							int friendLv = rankFriendStageArray.GetSFSObject (j).GetInt ("LV");
							int friendPetID = rankFriendStageArray.GetSFSObject (j).GetInt ("PetID");
							string friendUserId = rankFriendStageArray.GetSFSObject (j).GetUtfString ("UserID");
							int friendNotShowName = rankFriendStageArray.GetSFSObject (j).GetInt ("NotShowName");
							string friendNickname = string.Empty;	
							// Another user with NotShowName 1 is shown as a fixed prefix plus
							// their UserID; the player's own entry always keeps its nickname.
							if (friendNotShowName == 1 && friendUserId != Singleton<UserInfo>.Instance.UserID) {
								friendNickname = "喵喵" + friendUserId;
							} else {
								friendNickname = rankFriendStageArray.GetSFSObject (j).GetUtfString ("Nickname");
							}
							tempFriendRankInfo.UserID = friendUserId;
							tempFriendRankInfo.NickName = friendNickname;
							tempFriendRankInfo.LastRank = StageLastRank;
							tempFriendRankInfo.Rank = friendRank;
							tempFriendRankInfo.LV = friendLv;
							tempFriendRankInfo.NotShowName = friendNotShowName;
							tempFriendRankInfo.CatID = friendCatID;
							tempFriendRankInfo.PetID = friendPetID;
							tempFriendRankInfo.Score = friendSingleMaxScore;
							Singleton<FriendsInfo>.Instance.mFriendStageRank.Find (x => x.StageID == stageID).mFriendRankInfo.Add (tempFriendRankInfo);
							//自己
							if (Singleton<UserInfo>.Instance.UserID == friendUserId) {
								// The entry whose UserID equals the player's sets MyRank and
								// MyLastRank.
								Singleton<GameData>.Instance.MyRank = friendRank;
								Singleton<GameData>.Instance.MyLastRank = StageLastRank;
							}
						}
						Singleton<GameData>.Instance.getRankListStageID.Add (stageID);
					}	
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = SelectPlayView.STAGR_RANK_ERR;
					SelectPlayView._SelectPlayView.OpenMsgView ();
				}
			}
			break;
		// Map friend rankings are stored whenever at least one entry comes back, and the first
		// entry's MapID picks the bucket that is created or cleared.
		case "getMapFriendRank":
			Debug.Log("-----getMapFriendRank-----");
			if (dataObj != null && dataObj.Size () > 0) {
				string getMRResult = dataObj.GetUtfString ("result");
				//Key
				string[]keys = dataObj.GetKeys ();
				for (int i = 0; i < keys.Length; i++) {
					string temp = keys [i];
					Debug.Log ("key : " + temp);
				}
				if (getMRResult.Equals ("success")) {				
					ISFSArray rankFriendMapArray = dataObj.GetSFSArray ("MapFriendRankList");
					if (rankFriendMapArray.Size () > 0) {
						int mapID = rankFriendMapArray.GetSFSObject (0).GetInt ("MapID");
						//--add Map--
						if (Singleton<FriendsInfo>.Instance.mFriendMapRank == null) {
							Singleton<FriendsInfo>.Instance.mFriendMapRank = new System.Collections.Generic.List<FriendMapRank> ();
							if (Singleton<FriendsInfo>.Instance.mFriendMapRank.Find (x => x.MapID == mapID) == null) {
								FriendMapRank tempFriendMapRank = new FriendMapRank ();
								tempFriendMapRank.MapID = mapID;
								tempFriendMapRank.mFriendRankInfo = new System.Collections.Generic.List<FriendRankInfo> ();
								Singleton<FriendsInfo>.Instance.mFriendMapRank.Add (tempFriendMapRank);
							}
						} else {
							if (Singleton<FriendsInfo>.Instance.mFriendMapRank.Find (x => x.MapID == mapID) == null) {
								FriendMapRank tempFriendMapRank = new FriendMapRank ();
								tempFriendMapRank.MapID = mapID;
								tempFriendMapRank.mFriendRankInfo = new System.Collections.Generic.List<FriendRankInfo> ();
								Singleton<FriendsInfo>.Instance.mFriendMapRank.Add (tempFriendMapRank);
							} else {
								Singleton<FriendsInfo>.Instance.mFriendMapRank.Find (x => x.MapID == mapID).mFriendRankInfo.Clear ();
							}
						}
						//-------		
						Debug.Log("-----------MapID:"+mapID+"------------");
						for (int j = 0; j < rankFriendMapArray.Size (); j++) {
							FriendRankInfo tempFriendRankInfo = new FriendRankInfo ();
							// Each entry goes into the bucket of its own MapID, which must already
							// exist. Entries for a different map than the first would make Find
							// return null.
							mapID = rankFriendMapArray.GetSFSObject (j).GetInt ("MapID");
							int friendRank = rankFriendMapArray.GetSFSObject (j).GetInt ("Rank");
							int friendCatID = rankFriendMapArray.GetSFSObject (j).GetInt ("CatID");
							int friendTotalScore = rankFriendMapArray.GetSFSObject (j).GetInt ("TotalScore");
							int friendLv = rankFriendMapArray.GetSFSObject (j).GetInt ("LV");
							int friendPetID = rankFriendMapArray.GetSFSObject (j).GetInt ("PetID");
							string friendUserId = rankFriendMapArray.GetSFSObject (j).GetUtfString ("UserID");
							int friendNotShowName = rankFriendMapArray.GetSFSObject (j).GetInt ("NotShowName");
							string friendNickname = string.Empty;	
							if (friendNotShowName == 1 && friendUserId != Singleton<UserInfo>.Instance.UserID) {
								friendNickname = "喵喵" + friendUserId;
							} else {
								friendNickname = rankFriendMapArray.GetSFSObject (j).GetUtfString ("Nickname");
							}	
							tempFriendRankInfo.UserID = friendUserId;
							tempFriendRankInfo.NickName = friendNickname;
							tempFriendRankInfo.Rank = friendRank;
							tempFriendRankInfo.LV = friendLv;
							tempFriendRankInfo.NotShowName = friendNotShowName;
							tempFriendRankInfo.CatID = friendCatID;
							tempFriendRankInfo.PetID = friendPetID;
							tempFriendRankInfo.Score = friendTotalScore;
							Debug.Log("FriendNickName:"+friendNickname);
							Debug.Log("Rank:"+friendRank);
							Singleton<FriendsInfo>.Instance.mFriendMapRank.Find (x => x.MapID == mapID).mFriendRankInfo.Add (tempFriendRankInfo);
						}
						Singleton<GameData>.Instance.getRankListMapID.Add (mapID);
					}	
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType = RankView.MAP_RANK_ERR;
					RankView._RankView.OpenMsgView ();
				}
			}
			break;
		// Stored in mAllUserMapRank in the same way as map friend ranks, and the map id is
		// appended to getAllUserRankListMapID.
		case "getMapAllUserRank":
			Debug.Log("-----getMapAllUserRank-----");
			if (dataObj != null && dataObj.Size () > 0) {
				string getMRResult = dataObj.GetUtfString ("result");
				//Key
				string[]keys = dataObj.GetKeys ();
				for (int i = 0; i < keys.Length; i++) {
					string temp = keys [i];
					Debug.Log ("key : " + temp);
				}
				if (getMRResult.Equals ("success")) {				
					ISFSArray allUserMapArray = dataObj.GetSFSArray ("MapAllUserRankList");
					if (allUserMapArray.Size () > 0) {
						int mapID = allUserMapArray.GetSFSObject (0).GetInt ("MapID");
						//--add Map--
						if (Singleton<FriendsInfo>.Instance.mAllUserMapRank == null) {
							Singleton<FriendsInfo>.Instance.mAllUserMapRank = new System.Collections.Generic.List<FriendMapRank> ();
							if (Singleton<FriendsInfo>.Instance.mAllUserMapRank.Find (x => x.MapID == mapID) == null) {
								FriendMapRank tempAllUserMapRank = new FriendMapRank ();
								tempAllUserMapRank.MapID = mapID;
								tempAllUserMapRank.mFriendRankInfo = new System.Collections.Generic.List<FriendRankInfo> ();
								Singleton<FriendsInfo>.Instance.mAllUserMapRank.Add (tempAllUserMapRank);
							}
						} else {
							if (Singleton<FriendsInfo>.Instance.mAllUserMapRank.Find (x => x.MapID == mapID) == null) {
								FriendMapRank tempAllUserMapRank = new FriendMapRank ();
								tempAllUserMapRank.MapID = mapID;
								tempAllUserMapRank.mFriendRankInfo = new System.Collections.Generic.List<FriendRankInfo> ();
								Singleton<FriendsInfo>.Instance.mAllUserMapRank.Add (tempAllUserMapRank);
							} else {
								Singleton<FriendsInfo>.Instance.mAllUserMapRank.Find (x => x.MapID == mapID).mFriendRankInfo.Clear ();
							}
						}
						//-------		
						Debug.Log("-----------MapID:"+mapID+"------------");
						for (int j = 0; j < allUserMapArray.Size (); j++) {
							FriendRankInfo tempFriendRankInfo = new FriendRankInfo ();
							mapID = allUserMapArray.GetSFSObject (j).GetInt ("MapID");
							int friendRank = allUserMapArray.GetSFSObject (j).GetInt ("Rank");
							int friendCatID = allUserMapArray.GetSFSObject (j).GetInt ("CatID");
							int friendTotalScore = allUserMapArray.GetSFSObject (j).GetInt ("TotalScore");
							int friendLv = allUserMapArray.GetSFSObject (j).GetInt ("LV");
							int friendPetID = allUserMapArray.GetSFSObject (j).GetInt ("PetID");
							string friendUserId = allUserMapArray.GetSFSObject (j).GetUtfString ("UserID");
							int friendNotShowName = allUserMapArray.GetSFSObject (j).GetInt ("NotShowName");
							string friendNickname = string.Empty;	
							// Hidden players other than the user show a fixed prefix plus " No."
							// and their rank rather than their id. A hidden player at rank 7 ends
							// with " No.7".
							if (friendNotShowName == 1 && friendUserId != Singleton<UserInfo>.Instance.UserID) {
								friendNickname = "喵喵 No."+friendRank;
							} else {
								friendNickname = allUserMapArray.GetSFSObject (j).GetUtfString ("Nickname");
							}	
							tempFriendRankInfo.UserID = friendUserId;
							tempFriendRankInfo.NickName = friendNickname;
							tempFriendRankInfo.Rank = friendRank;
							tempFriendRankInfo.LV = friendLv;
							tempFriendRankInfo.NotShowName = friendNotShowName;
							tempFriendRankInfo.CatID = friendCatID;
							tempFriendRankInfo.PetID = friendPetID;
							tempFriendRankInfo.Score = friendTotalScore;
							Singleton<FriendsInfo>.Instance.mAllUserMapRank.Find (x => x.MapID == mapID).mFriendRankInfo.Add (tempFriendRankInfo);
						}
						Singleton<GameData>.Instance.getAllUserRankListMapID.Add (mapID);
					}	
				} else {
					Debug.Log ("ErrorCode : " + dataObj.GetUtfString ("ErrorCode"));		
					Debug.Log ("ErrorMsg : " + dataObj.GetUtfString ("ErrorMsg"));
					Singleton<GameData>.Instance.ErrorCode = dataObj.GetUtfString ("ErrorCode");
					Singleton<GameData>.Instance.ErrorMsg = dataObj.GetUtfString ("ErrorMsg");
					Singleton<GameData>.Instance.msgType =RankView.ALL_RANK_ERR;
					RankView._RankView.OpenMsgView ();
				}
			}
			break;
		// dataObj is only checked for null. On success, CurrentCount replaces collectCount.
		case "getGameCollectCount":
			Debug.Log("-----getGameCollectCount-----");		
			if (dataObj != null ) {
				string getCCCResult = dataObj.GetUtfString ("result");
				//Key
				string[]keys = dataObj.GetKeys ();
				for (int i = 0; i < keys.Length; i++) {
					string temp = keys [i];
					Debug.Log ("key : " + temp);
				}
				if (getCCCResult.Equals ("success")) {								
						Singleton<GameData>.Instance.collectCount=dataObj.GetInt("CurrentCount");
				}
			}
			break;
		// On success, the server's NotShowName value replaces the user's setting.
		case "setNotShowName":
		if (dataObj != null) {
				string getSNSResult = dataObj.GetUtfString ("result");
				//Key
				string[] keys = dataObj.GetKeys ();
				for (int i = 0; i < keys.Length; i++) {
					string temp = keys [i];
				}
				if (getSNSResult.Equals ("success")) {	
					Singleton<UserInfo>.Instance.NotShowName=dataObj.GetInt("NotShowName");
				}
			}
			break;
		// rewardAdCode and result are read together.
		case "setRewardAd":
			if(dataObj!=null){
				string getSRAResult = dataObj.GetUtfString ("result");
				int rewardAdCode=dataObj.GetInt("rewardAdCode");
				//Key
				string[] keys = dataObj.GetKeys ();
				for (int i = 0; i < keys.Length; i++) {
					string temp = keys [i];
				}
				if (getSRAResult.Equals ("success")) {	
					// A code of 1 sets REWARD_AD_OK as the message type, which also keeps the
					// closing block from closing the view. Codes 0 and −1 only log.
					if(rewardAdCode==1){
						Debug.Log("get reward....");
						Singleton<GameData>.Instance.msgType=StoreView.REWARD_AD_OK;
					}else if(rewardAdCode==0){
						Debug.Log("had get reward....");
					}else if(rewardAdCode==-1){
						Debug.Log("insert reward failed");
					}
				}
			}
			break;
		// On success the gift box list is requested again; any other result does nothing.
		case "checkBilling":
			if(dataObj!=null){
				string getSBResult = dataObj.GetUtfString ("result");
				//Key
				string[] keys = dataObj.GetKeys ();
				for (int i = 0; i < keys.Length; i++) {
					string temp = keys [i];
						Debug.Log ("key : " + temp);
				}
				if (getSBResult.Equals ("success")) {	
					getGiftBoxList();
				}else{
				}	
			}
			break;
		// On success, "GCMRegistered" is stored as 1 in PlayerPrefs.
		case "addPushDevice":
			Debug.Log("-----addPushDevice-----");
			if (dataObj != null) {
				string result = dataObj.GetUtfString ("result");
				Debug.Log ("result : " + result);	

				if (result.Equals ("success")) {
					PlayerPrefs.SetInt ("GCMRegistered",1);
				}
			}else{
				Debug.Log("-----addPushDevice-----null");
			}
			break;
		}
		//一切動作後結束
		if(!Singleton<GameData>.Instance.isFirstEnter && Singleton<GameData>.Instance.msgType==View.API){
			// Runs after every case. Outside first entry, a msgType still equal to View.API means
			// the handler set no message of its own, so the waiting view is closed. During first
			// entry the view stays open until the getFriendList reply closes it.
			Singleton<GameData>.Instance.msgType = View.NO;
			if(MsgView._MsgView!=null){
				MsgView._MsgView.closeView();
			}
		}
		// && binds tighter than ||, so the map and stage pair counts only when both ids are
		// non-zero, while any one of the other flags is enough. This block resets none of them, so
		// each later reply reopens the view while one stays set, and only when MenuView._MenuView
		// exists.
		if(Singleton<GameData>.Instance.isGetLoginReward || Singleton<GameData>.Instance.isGetLoginContinueReward 
			|| Singleton<GameData>.Instance.isUserLVUP
			|| Singleton<GameData>.Instance.UnlockMapID!=0 && Singleton<GameData>.Instance.UnlockStageID!=0
			|| Singleton<GameData>.Instance.UnlockCatID!=0){

			if(MenuView._MenuView!=null){
				MenuView._MenuView.OpenMsgMutiView();
			}
		}
	}

	/// <summary>
	/// Dispatches the SmartFox events queued since the last step. Every listener, including
	/// onExtensionResponse, runs from here on Unity's main thread.
	/// </summary>
	void FixedUpdate(){
		if(smartFox!=null){
			smartFox.ProcessEvents();
		}
	}

	//event listener
	public void OnConnection(BaseEvent evt){
		// The connect timeout is cancelled for both outcomes.
		checkTimeOutEnd ();
		bool success = (bool)evt.Params["success"];
		string errorMessage = (string)evt.Params["errorMessage"];
		if (success) {
			serverConnectionStatusMessage = "Connection successful!--start Login";
			ISFSObject loginObj = new SFSObject ();
			loginObj.PutInt ("SocialType", SocialType);
			loginObj.PutUtfString ("SocialID", SocialID);
			loginObj.PutUtfString ("SocialToken", SocialToken);
			int isJailbreak = 0;
			int deviceType = 0;
			// The app version comes from the text asset at Resources/version/appversion, which
			// must exist. platform is set to "google" and device type to 2 on every successful
			// connect, and IsJailbreak is always sent as 0.
			TextAsset versionAsset = (TextAsset)Resources.Load ("version/appversion", typeof(TextAsset));
			string appVersion = versionAsset.text;
			Singleton<GameData>.Instance.platform = "google";
			deviceType = 2;
			Debug.Log ("AppVersion----:" + appVersion);
			loginObj.PutInt ("DeviceType", deviceType);
			string osVersion = SystemInfo.operatingSystem;
			string deviceName = SystemInfo.deviceModel;
			loginObj.PutUtfString ("DeviceOSVersion", osVersion);
			loginObj.PutUtfString ("DeviceName", deviceName);
			loginObj.PutInt ("IsJailbreak", isJailbreak);
			loginObj.PutUtfString ("AppVersion", appVersion);
			// The user name and password are empty, so the server identifies the player only
			// through loginObj. The 15-second timeout is cancelled when OnLogin runs.
			smartFox.Send (new LoginRequest (string.Empty, string.Empty, zone, loginObj));
			checkTimeOutStart (15);
		} else {
			// A failed connect only stores LINK_ERR and the error text; no view is opened here.
			Singleton<GameData>.Instance.msgType = GetWWW.LINK_ERR;
			Singleton<GameData>.Instance.ErrorMsg = errorMessage;
		}
	}

	/// <summary>
	/// Saves the current run state with the live ReportData values, so an open run can be
	/// resubmitted on the next first entry. It then records the reason and sets hadLostConnection,
	/// which also stops startGame from switching scenes.
	/// </summary>
	public void OnConnectionLost(BaseEvent evt){
		checkTimeOutEnd ();
		Debug.Log ("OnConnectionLost");
		Singleton<GameData>.Instance.SaveRunData (Singleton<GameData>.Instance.OpenGameLogID, Singleton<ReportData>.Instance.isClearStage, Singleton<ReportData>.Instance.runLength,
			Singleton<ReportData>.Instance.Score, Singleton<ReportData>.Instance.Coin, Singleton<ReportData>.Instance.isKickTreasure, Singleton<ReportData>.Instance.stageItem);
		isLoggedIn = false;
		isJoining = false;
		serverConnectionStatusMessage = "Connection lost; reason: " + (string)evt.Params["reason"];
		Debug.Log ("OnConnectionLost:" + serverConnectionStatusMessage);
		Singleton<GameData>.Instance.msgType = GetWWW.LINK_LOST_ERR;
		Singleton<GameData>.Instance.ErrorMsg = (string)evt.Params["reason"];
		Singleton<GameData>.Instance.hadLostConnection = true;
	}

	/// <summary>
	/// isLoggedIn is set and the timeout cancelled before the result is checked. UserInfo is read
	/// from the reply whatever the result.
	/// </summary>
	public void OnLogin(BaseEvent evt){
		isLoggedIn = true;
		checkTimeOutEnd ();
		ISFSObject dataObj = (ISFSObject)evt.Params["data"];
		string result = dataObj.GetUtfString ("result");
		ISFSObject userInfoObj = dataObj.GetSFSObject ("UserInfo");
		if (result.Equals ("success")) {
			string userID = userInfoObj.GetUtfString ("UserID");
			string nickName = userInfoObj.GetUtfString ("NickName");
			int lv = userInfoObj.GetInt ("LV");
			int exp = userInfoObj.GetInt ("Exp");
			int energy = userInfoObj.GetInt ("Energy");
			int extraEnergy = userInfoObj.GetInt ("ExtraEnergy");
			long energyTime = userInfoObj.GetLong ("EnergyTime");
			int coin = userInfoObj.GetInt ("Coin");
			int blueDiamond = userInfoObj.GetInt ("BlueDiamond");
			int redDiamond = userInfoObj.GetInt ("RedDiamond");
			int hadPay = userInfoObj.GetInt ("HadPay");
			int fbLike = userInfoObj.GetInt ("FBLike");
			int storeRate = userInfoObj.GetInt ("StoreRate");
			int notShowName = userInfoObj.GetInt ("NotShowName");
			Singleton<UserInfo>.Instance.UserID = userID;
			Singleton<UserInfo>.Instance.Nickname = nickName;
			Singleton<UserInfo>.Instance.LV = lv;
			Singleton<UserInfo>.Instance.Exp = exp;
			Singleton<UserInfo>.Instance.Energy = energy;
			Singleton<UserInfo>.Instance.ExtraEnergy = extraEnergy;
			Singleton<UserInfo>.Instance.EnergyTime = energyTime;
			Singleton<UserInfo>.Instance.Coin = coin;
			Singleton<UserInfo>.Instance.BlueDiamond = blueDiamond;
			Singleton<UserInfo>.Instance.RedDiamond = redDiamond;
			Singleton<UserInfo>.Instance.FBLike = fbLike;
			Singleton<UserInfo>.Instance.StoreRate = storeRate;
			Singleton<UserInfo>.Instance.NotShowName = notShowName;
			// Image is cleared first; the avatar coroutines fill it once both downloads finish.
			Singleton<UserInfo>.Instance.Image = null;
			// SocialType 1 and 2 use different profile endpoints, with the token appended to the
			// query. getMyImageURLProcess reads the picture URL out of the returned JSON and then
			// downloads it.
			if (SocialType == 1) {
				Singleton<UserInfo>.Instance.ImageURL = "https://graph.facebook.com//v2.0/me?fields=picture{url}&access_token=" + SocialToken;
				Debug.Log ("me load image" + Singleton<UserInfo>.Instance.ImageURL);
				StartCoroutine (getMyImageURLProcess (Singleton<UserInfo>.Instance.UserID, Singleton<UserInfo>.Instance.ImageURL));
			} else if (SocialType == 2) {
				Singleton<UserInfo>.Instance.ImageURL = "https://www.googleapis.com/plus/v1/people/me?access_token=" + SocialToken;
				Debug.Log ("me load image" + Singleton<UserInfo>.Instance.ImageURL);
				StartCoroutine (getMyImageURLProcess (Singleton<UserInfo>.Instance.UserID, Singleton<UserInfo>.Instance.ImageURL));
			}
			Singleton<UserInfo>.Instance.HadPay = hadPay;
			ISFSArray userCatArray = userInfoObj.GetSFSArray ("UserCat");
			ISFSArray userPetArray = userInfoObj.GetSFSArray ("UserPet");
			ISFSArray userConsumeItemArray = userInfoObj.GetSFSArray ("UserConsumeItem");
			ISFSArray userLevelUpItemArray = userInfoObj.GetSFSArray ("UserLevelUpItem");
			ISFSArray userTreasureArray = userInfoObj.GetSFSArray ("UserTreasure");
			ISFSArray userClueArray = userInfoObj.GetSFSArray ("UserClue");
			ISFSArray userMapArray = userInfoObj.GetSFSArray ("UserMap");
			ISFSArray userStageArray = userInfoObj.GetSFSArray ("UserStage");
			//----貓咪-----
			Singleton<UserInfo>.Instance.UserCat = new System.Collections.Generic.List<UserCat> ();
			for (int i = 0; i < userCatArray.Size (); i++) {
				UserCat tempUserCat = new UserCat ();
				tempUserCat.CatID = userCatArray.GetSFSObject (i).GetInt ("CatID");
				tempUserCat.HPLV = userCatArray.GetSFSObject (i).GetInt ("HPLV");
				tempUserCat.Status = userCatArray.GetSFSObject (i).GetInt ("Status");
				tempUserCat.isUse = userCatArray.GetSFSObject (i).GetInt ("isUse");
				tempUserCat.UseSkin = userCatArray.GetSFSObject (i).GetInt ("UseSkin");
				// If several cats have isUse 1, the last one wins. If none do, catID and skinIndex
				// keep their earlier values.
				if (tempUserCat.isUse == 1) {
					Singleton<GameData>.Instance.catID = tempUserCat.CatID;
					Singleton<GameData>.Instance.skinIndex = tempUserCat.UseSkin;
					Debug.Log ("----User Use CatID:" + Singleton<GameData>.Instance.catID + ",Skin Index:" + Singleton<GameData>.Instance.skinIndex + "-----");
				}
				tempUserCat.UserCatSkin = new System.Collections.Generic.List<UserCatSkin> ();
				ISFSArray userCatSkinArray = userCatArray.GetSFSObject (i).GetSFSArray ("UserCatSkin");
				for (int j = 0; j < userCatSkinArray.Size (); j++) {
					UserCatSkin tempUserCatSkin = new UserCatSkin ();
					tempUserCatSkin.SkinIndex = userCatSkinArray.GetSFSObject (j).GetInt ("SkinIndex");
					tempUserCatSkin.SkinOwn = userCatSkinArray.GetSFSObject (j).GetInt ("SkinOwn");
					tempUserCat.UserCatSkin.Add (tempUserCatSkin);
				}
				tempUserCat.UserCatSkill = new System.Collections.Generic.List<UserCatSkill> ();
				ISFSArray userCatSkillArray = userCatArray.GetSFSObject (i).GetSFSArray ("UserCatSkill");
				for (int j = 0; j < userCatSkillArray.Size (); j++) {
					UserCatSkill tempUserCatSkill = new UserCatSkill ();
					tempUserCatSkill.SkillIndex = userCatSkillArray.GetSFSObject (j).GetInt ("SkillIndex");
					tempUserCatSkill.SkillLV = userCatSkillArray.GetSFSObject (j).GetInt ("SkillLV");
					tempUserCat.UserCatSkill.Add (tempUserCatSkill);
				}
				Singleton<UserInfo>.Instance.UserCat.Add (tempUserCat);
			}
			//----寵物-----
			Singleton<UserInfo>.Instance.UserPet = new System.Collections.Generic.List<UserPet> ();
			for (int i = 0; i < userPetArray.Size (); i++) {
				UserPet tempUserPet = new UserPet ();
				tempUserPet.PetID = userPetArray.GetSFSObject (i).GetInt ("PetID");
				tempUserPet.PetSkillLV = userPetArray.GetSFSObject (i).GetInt ("PetSkillLV");
				tempUserPet.Status = userPetArray.GetSFSObject (i).GetInt ("Status");
				tempUserPet.isUse = userPetArray.GetSFSObject (i).GetInt ("isUse");
				// Same rule for pets: the last pet with isUse 1 sets petID.
				if (tempUserPet.isUse == 1) {
					Singleton<GameData>.Instance.petID = tempUserPet.PetID;
				}
				Singleton<UserInfo>.Instance.UserPet.Add (tempUserPet);
			}
			//----道具-----
			Singleton<UserInfo>.Instance.UserConsumeItem = new System.Collections.Generic.List<UserConsumeItem> ();
			for (int i = 0; i < userConsumeItemArray.Size (); i++) {
				UserConsumeItem tempUserConsumeItem = new UserConsumeItem ();
				tempUserConsumeItem.ConsumeItemID = userConsumeItemArray.GetSFSObject (i).GetInt ("ConsumeItemID");
				tempUserConsumeItem.Count = userConsumeItemArray.GetSFSObject (i).GetInt ("Count");
				Singleton<UserInfo>.Instance.UserConsumeItem.Add (tempUserConsumeItem);
			}
			Singleton<UserInfo>.Instance.UserLevelUpItem = new System.Collections.Generic.List<UserLevelUpItem> ();
			for (int i = 0; i < userLevelUpItemArray.Size (); i++) {
				UserLevelUpItem tempUserLevelUpItem = new UserLevelUpItem ();
				tempUserLevelUpItem.LevelUpItemID = userLevelUpItemArray.GetSFSObject (i).GetInt ("LevelUpItemID");
				tempUserLevelUpItem.Count = userLevelUpItemArray.GetSFSObject (i).GetInt ("Count");
				tempUserLevelUpItem.UsedCount = userLevelUpItemArray.GetSFSObject (i).GetInt ("UsedCount");
				tempUserLevelUpItem.isRedeemAward = userLevelUpItemArray.GetSFSObject (i).GetInt ("isRedeemAward");
				Singleton<UserInfo>.Instance.UserLevelUpItem.Add (tempUserLevelUpItem);
			}
			Singleton<UserInfo>.Instance.UserTreasure = new System.Collections.Generic.List<UserTreasure> ();
			for (int i = 0; i < userTreasureArray.Size (); i++) {
				UserTreasure tempUserTreasure = new UserTreasure ();
				tempUserTreasure.TreasureID = userTreasureArray.GetSFSObject (i).GetInt ("TreasureID");
				tempUserTreasure.Count = userTreasureArray.GetSFSObject (i).GetInt ("Count");
				Singleton<UserInfo>.Instance.UserTreasure.Add (tempUserTreasure);
			}
			Singleton<UserInfo>.Instance.UserClue = new System.Collections.Generic.List<UserClue> ();
			for (int i = 0; i < userClueArray.Size (); i++) {
				UserClue tempUserClue = new UserClue ();
				tempUserClue.ClueID = userClueArray.GetSFSObject (i).GetInt ("ClueID");
				tempUserClue.Count = userClueArray.GetSFSObject (i).GetInt ("Count");
				Singleton<UserInfo>.Instance.UserClue.Add (tempUserClue);
			}
			Singleton<UserInfo>.Instance.UserMap = new System.Collections.Generic.List<UserMap> ();
			for (int i = 0; i < userMapArray.Size (); i++) {
				UserMap tempUserMap = new UserMap ();
				tempUserMap.MapID = userMapArray.GetSFSObject (i).GetInt ("MapID");
				tempUserMap.Status = userMapArray.GetSFSObject (i).GetInt ("Status");
				Singleton<UserInfo>.Instance.UserMap.Add (tempUserMap);
			}
			Singleton<UserInfo>.Instance.UserStage = new System.Collections.Generic.List<UserStage> ();
			for (int i = 0; i < userStageArray.Size (); i++) {
				UserStage tempUserStage = new UserStage ();
				tempUserStage.StageID = userStageArray.GetSFSObject (i).GetInt ("StageID");
				tempUserStage.Status = userStageArray.GetSFSObject (i).GetInt ("Status");
				tempUserStage.Medals = userStageArray.GetSFSObject (i).GetInt ("Medals");
				tempUserStage.SingleMaxScore = userStageArray.GetSFSObject (i).GetInt ("SingleMaxScore");
				tempUserStage.SingleMaxLength = userStageArray.GetSFSObject (i).GetInt ("SingleMaxLength");
				Singleton<UserInfo>.Instance.UserStage.Add (tempUserStage);
			}
			// Continues the startup chain. The getGlobalTable reply fills GlobalTable and requests
			// the activity list.
			getGlobalTable ();
		} else {
			// A failed login only records a fixed code and message, and the chain stops here.
			Singleton<GameData>.Instance.ErrorCode = "222";
			Singleton<GameData>.Instance.ErrorMsg = "Login Failed";
		}
	}

	//----------getGlobalTable
	public void getGlobalTable(){
		// Empties six GlobalTable lists before requesting, so the reply blocks, which append,
		// start from empty lists. mConsumeItem is not reset here; its own reply block replaces it.
		Singleton<GlobalTable>.Instance.mLevelExp = new System.Collections.Generic.List<LevelExp> ();
		Singleton<GlobalTable>.Instance.mCat = new System.Collections.Generic.List<Cat> ();
		Singleton<GlobalTable>.Instance.mPet = new System.Collections.Generic.List<Pet> ();
		Singleton<GlobalTable>.Instance.mLevelUpItem = new System.Collections.Generic.List<LevelUpItem> ();
		Singleton<GlobalTable>.Instance.mTreasure = new System.Collections.Generic.List<Treasure> ();
		Singleton<GlobalTable>.Instance.mClue = new System.Collections.Generic.List<Clue> ();
		Singleton<GlobalTable>.Instance.mMapStage = new System.Collections.Generic.List<MapStage> ();
		ISFSObject outObj = new SFSObject ();
		// For each of the seven tables, the server copy is requested when its GameData getAll flag
		// is set or the local SaveData load returns false; otherwise the key is left out. For
		// example, with getAllCats false and LoadCat true, no "getAllCats" key is sent.
		if (Singleton<GameData>.Instance.getAllLevels) {
			outObj.PutBool ("getAllLevels", true);
			Debug.Log ("Load Level Server");
		} else if (SaveData.LoadLevel ()) {
			Debug.Log ("Load Level Local");
		} else {
			outObj.PutBool ("getAllLevels", true);
			Debug.Log ("Load Level Server");
		}
		if (Singleton<GameData>.Instance.getAllCats) {
			outObj.PutBool ("getAllCats", true);
			Debug.Log ("Load Cat Server");
		} else if (SaveData.LoadCat ()) {
			Debug.Log ("Load Cat Local");
		} else {
			outObj.PutBool ("getAllCats", true);
			Debug.Log ("Load Cat Server");
		}
		if (Singleton<GameData>.Instance.getAllPets) {
			outObj.PutBool ("getAllPets", true);
			Debug.Log ("Load Pet Server");
		} else if (SaveData.LoadPet ()) {
			Debug.Log ("Load Pet Local");
		} else {
			outObj.PutBool ("getAllPets", true);
			Debug.Log ("Load Pet Server");
		}
		if (Singleton<GameData>.Instance.getAllConsumeItems) {
			outObj.PutBool ("getAllConsumeItems", true);
			Debug.Log ("Load ConsumeItem Server");
		} else if (SaveData.LoadConsumeItem ()) {
			Debug.Log ("Load ConsumeItem Local");
		} else {
			outObj.PutBool ("getAllConsumeItems", true);
			Debug.Log ("Load ConsumeItem Server");
		}
		if (Singleton<GameData>.Instance.getAllLevelUpItems) {
			outObj.PutBool ("getAllLevelUpItems", true);
			Debug.Log ("Load LVUPItem Server");
		} else if (SaveData.LoadLVUPItem ()) {
			Debug.Log ("Load LVUPItem Local");
		} else {
			outObj.PutBool ("getAllLevelUpItems", true);
			Debug.Log ("Load LVUPItem Server");
		}
		if (Singleton<GameData>.Instance.getAllTreasures) {
			outObj.PutBool ("getAllTreasures", true);
			Debug.Log ("Load Treasure Server");
		} else if (SaveData.LoadTreasure ()) {
			Debug.Log ("Load Treasure Local");
		} else {
			outObj.PutBool ("getAllTreasures", true);
			Debug.Log ("Load Treasure Server");
		}
		if (Singleton<GameData>.Instance.getAllClues) {
			outObj.PutBool ("getAllClues", true);
			Debug.Log ("Load Clue Server");
		} else if (SaveData.LoadClue ()) {
			Debug.Log ("Load Clue Local");
		} else {
			outObj.PutBool ("getAllClues", true);
			Debug.Log ("Load Clue Server");
		}
		if (Singleton<GameData>.Instance.getAllMaps) {
			outObj.PutBool ("getAllMaps", true);
			Debug.Log ("Load Map Server");
		} else if (SaveData.LoadMap ()) {
			Debug.Log ("Load Map Local");
		} else {
			outObj.PutBool ("getAllMaps", true);
			Debug.Log ("Load Map Server");
		}
		// The request goes out even when every table loaded locally. The reply then carries no
		// lists, every block is skipped, and the chain still moves on to getActivityList.
		ServerAPI ("getGlobalTable", outObj);
	}
	//----------OpenGame
	public void OpenGame(int Type){
		// Clears the last run's report, then sends the stage, cat and pet choices. The equipped
		// consumables, treasures and awards are copied from GameData's collections into int arrays
		// of matching length.
		Singleton<ReportData>.Instance.ReportClear ();
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		Debug.Log ("!!!!!!!!!StageData.Instance.StageID ------:" + Singleton<StageData>.Instance.StageID);
		outObj.PutInt ("StageID", Singleton<StageData>.Instance.StageID);
		outObj.PutInt ("CatID", Singleton<GameData>.Instance.catID);
		outObj.PutInt ("PetID", Singleton<GameData>.Instance.petID);
		int[] consumeItems = new int[Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.Count];
		int[] treasures = new int[Singleton<GameData>.Instance.TreasureEquipmentsArray.Count];
		int[] awards = new int[Singleton<GameData>.Instance.AwardEquipmentsArray.Count];
		int consumeIndex = 0;
		foreach (int consumeItemID in Singleton<GameData>.Instance.ConsumeItemEquipmentsArray) {
			Debug.Log ("-----------------consumeItem[" + consumeItemID + "]-----------------------");
			consumeItems [consumeIndex] = consumeItemID;
			consumeIndex++;
			Debug.Log ("consuitem id:" + consumeItemID);
		}
		int treasureIndex = 0;
		foreach (int treasureID in Singleton<GameData>.Instance.TreasureEquipmentsArray) {
			Debug.Log ("Treasure[" + treasureID + "]");
			treasures [treasureIndex] = treasureID;
			treasureIndex++;
			Debug.Log ("Treasure id:" + treasureID);
		}
		int awardIndex = 0;
		foreach (int awardID in Singleton<GameData>.Instance.AwardEquipmentsArray) {
			Debug.Log ("AwardList[" + awardID + "]");
			awards [awardIndex] = awardID;
			awardIndex++;
			Debug.Log ("AwardList id:" + awardID);
		}
		// Empty collections are sent as empty arrays; the reply's SingleRunStart case stores the
		// LogID that later reports and revives refer to.
		outObj.PutIntArray ("ConsumeItem", consumeItems);
		outObj.PutIntArray ("Treasure", treasures);
		outObj.PutIntArray ("Award", awards);
		ServerAPI ("SingleRunStart", outObj);
	}
	//----------ReportGame
	public void ReportGame(bool isClearStage,int runLength,int runScore,int runCoin,bool isKickBox,int stageitemCount,int[] findClue){
		// The run result is saved locally before sending. If the reply never comes, OpenGameLogID
		// stays non-zero and the next first entry resubmits these values. A successful
		// SingleRunEnd reply clears it.
		Singleton<GameData>.Instance.SaveRunData (Singleton<GameData>.Instance.OpenGameLogID, isClearStage, runLength, runScore, runCoin, isKickBox, stageitemCount);
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("LogID", Singleton<GameData>.Instance.OpenGameLogID);
		outObj.PutBool ("Clear", isClearStage);
		outObj.PutInt ("Length", runLength);
		outObj.PutInt ("Score", runScore);
		outObj.PutInt ("Coin", runCoin);
		outObj.PutIntArray ("Clue", findClue);
		outObj.PutBool ("Box", isKickBox);
		outObj.PutInt ("StageItem", stageitemCount);
		ServerAPI ("SingleRunEnd", outObj);
	}
	//----------reviveRun
	public void reviveRun(int reviveType){
		// Sends the revive type with the open run's log id under the key "RunLog".
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("reviveType", reviveType);
		outObj.PutInt ("RunLog", Singleton<GameData>.Instance.OpenGameLogID);
		Debug.Log ("reviveType" + reviveType);
		Debug.Log ("LogID:" + Singleton<GameData>.Instance.OpenGameLogID);
		ServerAPI ("RunRevive", outObj);
	}
	//----------getActivityList
	public void getActivityList(){
		// The reply rebuilds the activity list and, during first entry, sends loginReward.
		Singleton<GameData>.Instance.getAPIStr = "取得活動資料";
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		ServerAPI ("getActivityList", outObj);
	}
	//----------getUserEnergy
	public void getUserEnergy(){
		// The reply is handled by the "getEnergy" case.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		ServerAPI ("getEnergy", outObj);
	}
	//----------minusEnergy
	public void minusEnergy(){
		// The reply decides between loading GameLoad and showing an energy message.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		ServerAPI ("minusEnergy", outObj);
	}
	//----------buyCat
	public void buyCat(int buyCatID,int buyType){
		// buyType is passed through unchanged; the reply updates currencies and returned cats.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("CatID", buyCatID);
		outObj.PutInt ("buyType", buyType);
		ServerAPI ("BuyCat", outObj);
	}
	//----------lvUpCatHP
	public void lvUpCatHP(int lvUpCatID){
		// The reply expects a single UserCat object back.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("CatID", lvUpCatID);
		ServerAPI ("CatHPLevelUP", outObj);
	}
	//----------lvUpCatSkill
	public void lvUpCatSkill(int lvUpCatID,int skillIndex){
		// SkillIndex picks the skill; the reply also returns one level-up item.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("CatID", lvUpCatID);
		outObj.PutInt ("SkillIndex", skillIndex);
		ServerAPI ("CatSkillLevelUP", outObj);
	}
	//----------lvUpPetSkill
	public void lvUpPetSkill(int lvUpPetID){
		// The reply updates the matching local pet.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("PetID", lvUpPetID);
		ServerAPI ("PetSkillLevelUP", outObj);
	}
	//----------getUserGiftPoint
	public void getUserGiftPoint(){
		// The request object is empty; no token is sent.
		Singleton<GameData>.Instance.getAPIStr = "取得禮物點數資料";
		ISFSObject outObj = new SFSObject ();
		ServerAPI ("getUserGiftPoint", outObj);
	}
	//----------drawGift
	public void drawGift(){
		// The request object is empty. The reply replaces the drawable gift set and requests
		// points and the gift box.
		ISFSObject outObj = new SFSObject ();
		ServerAPI ("drawGift", outObj);
	}
	//----------addFriend
	public void addFriend(string FriendID){
		// Sends the player's social id, token and type along with the friend's id.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialID", SocialID);
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("SocialType", SocialType);
		outObj.PutUtfString ("FriendID", FriendID);
		ServerAPI ("addFriend", outObj);
	}
	//----------getFriendList
	public void getFriendList(){
		// The reply replaces the friend list and, during first entry, finishes the startup chain.
		// ServerAPI gives this command a 240-second timeout.
		Singleton<GameData>.Instance.getAPIStr = "取得好友資料";
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialID", SocialID);
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("SocialType", SocialType);
		ServerAPI ("getFriendList", outObj);
	}
	//----------sendEnergyCookie
	public void sendEnergyCookie(string FriendID){
		// Only FriendID is sent. The reply handler finds the friend through
		// FriendsInfo.sendCookieFriendID, which must match FriendID for the right friend to be
		// updated.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("FriendID", FriendID);
		ServerAPI ("sendEnergyCookie", outObj);
	}
	//----------getGiftBoxList
	public void getGiftBoxList(){
		// Clears getAPIStr before requesting.
		Singleton<GameData>.Instance.getAPIStr = string.Empty;
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialID", SocialID);
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("SocialType", SocialType);
		ServerAPI ("getGiftBoxList", outObj);
	}
	//----------getGift
	public void getGift(int id){
		// id is the gift box entry's id from the getGiftBoxList reply.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialID", SocialID);
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("SocialType", SocialType);
		outObj.PutInt ("id", id);
		ServerAPI ("getGift", outObj);
	}
	//----------buyConsumeItem
	public void buyConsumeItem(int ConsumeItemID){
		// The reply replaces Coin and the item's count with server totals.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("ConsumeItemID", ConsumeItemID);
		ServerAPI ("BuyConsumeItem", outObj);
	}
	//----------buyCoin
	public void buyCoin(int StoreID){
		// StoreID picks the store entry; the reply replaces both diamond counts and Coin.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("StoreID", StoreID);
		ServerAPI ("BuyCoin", outObj);
	}
	//----------buyEnergy
	public void buyEnergy(int StoreID){
		// StoreID picks the store entry; the reply replaces diamonds and energy.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("StoreID", StoreID);
		ServerAPI ("BuyEnergy", outObj);
	}
	//----------getPurchaseID
	public void getPurchaseID(){
		// Reads the store id, platform and product id from GameData, which the caller must fill
		// first. StorePurchaseProduct and StorePurchaseResult reuse the same three values.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("StoreID", Singleton<GameData>.Instance.storeid);
		outObj.PutUtfString ("platform", Singleton<GameData>.Instance.purchaseplatform);
		outObj.PutUtfString ("productID", Singleton<GameData>.Instance.productid);
		ServerAPI ("getPurchaseID", outObj);
	}
	//----------buyDiamond
	public void buyDiamond(int storeid,string platform,string productID,string signature,string signedData,string receipt,string orderID){
		// The signature argument is sent under the "receipt" key and signedData under
		// "signedData"; the receipt argument itself is not added to the request.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("StoreID", storeid);
		outObj.PutUtfString ("platform", platform);
		outObj.PutUtfString ("productID", productID);
		outObj.PutUtfString ("receipt", signature);
		outObj.PutUtfString ("signedData", signedData);
		outObj.PutUtfString ("orderID", orderID);
		ServerAPI ("BuyDiamond", outObj);
	}
	//----------getStoreList
	public void getStoreList(){
		// The reply fills the four store lists and initialises billing.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		ServerAPI ("getStoreList", outObj);
	}
	//----------cachaPet
	public void cachaPet(int drawType){
		// drawType is sent as "PetStoreID".
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("PetStoreID", drawType);
		ServerAPI ("CachaPet", outObj);
	}
	//----------selectCat
	public void selectCat(int catid,int catskin){
		// Sends the chosen cat and skin; the reply stores only the CatID.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("CatID", catid);
		outObj.PutInt ("CatSkin", catskin);
		ServerAPI ("UseCat", outObj);
	}
	//----------selectPet
	public void selectPet(int petid){
		// The reply stores only the returned PetID.
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		outObj.PutInt ("PetID", petid);
		ServerAPI ("UsePet", outObj);
	}
	//----------loginReward
	public void loginReward(){
		// The reply sets the login reward flags and then requests gift points.
		Singleton<GameData>.Instance.getAPIStr = "取得任務資料";
		ISFSObject outObj = new SFSObject ();
		outObj.PutUtfString ("SocialToken", SocialToken);
		ServerAPI ("loginReward", outObj);
	}
	//----------taskReward
	public void taskReward(int activityID1,int eatcout,int activityID2,string eatword){
		// Most callers pass zeros and an empty word. SingleRunEnd passes the collect activity id
		// and eatCollect as the count.
		Singleton<GameData>.Instance.getAPIStr = "取得任務資料";
		ISFSObject outObj = new SFSObject ();
		outObj.PutInt ("ActivityID", activityID1);
		outObj.PutInt ("eatCount", eatcout);
		outObj.PutInt ("ActivityID2", activityID2);
		outObj.PutUtfString ("eatWord", eatword);
		outObj.PutUtfString ("SocialToken", SocialToken);
		ServerAPI ("taskReward", outObj);
	}

	/// <summary>
	/// Stores the error text with LOGIN_ERR.
	/// </summary>
	public void OnLoginError(BaseEvent evt){
		Debug.Log ("Login error: " + (string)evt.Params["errorMessage"]);
		Singleton<GameData>.Instance.ErrorMsg = (string)evt.Params["errorMessage"];
		Singleton<GameData>.Instance.msgType = GetWWW.LOGIN_ERR;
	}

	/// <summary>
	/// Clears both connection flags.
	/// </summary>
	private void OnLogout(BaseEvent evt){
		Debug.Log ("OnLogout");
		isLoggedIn = false;
		isJoining = false;
	}

	/// <summary>
	/// Only reads the message text.
	/// </summary>
	public void OnDebugMessage(BaseEvent evt){
		string message = (string)evt.Params["message"];
	}

	/// <summary>
	/// Waits half a second, sets loadbarprocess to 100, waits another half second, then loads
	/// GameNever unless hadLostConnection was set in the meantime.
	/// </summary>
	private IEnumerator startGame(){
		yield return new WaitForSeconds (0.5f);
		Singleton<GameData>.Instance.loadbarprocess=100;
		yield return new WaitForSeconds (0.5f);
		if(Singleton<GameData> .Instance.hadLostConnection){

		}else{
			Application.LoadLevel("GameNever");
		}
	}
	/// <summary>
	/// Downloads one image and stores its texture as activityBtnImage.
	/// </summary>
	private IEnumerator getActivityImageProcess(string imgurl){
		WWW www = new WWW (imgurl);
		Debug.Log ("imgurl:"+imgurl);
		yield return www;
		try{
			Singleton<GameData>.Instance.activityBtnImage=www.texture;
		}catch(UnityException e){
			Debug.Log ("e:" + e.ToString() );
		}
	}
	/// <summary>
	/// This is the first step of a two-step avatar load. The profile request returns JSON, read as
	/// picture.data.url for SocialType 1 or image.url for SocialType 2, and the URL found is then
	/// downloaded by getMyImageProcess. An empty body is skipped.
	/// </summary>
	private IEnumerator getMyImageURLProcess(string UserID,string imgurl){
		WWW www = new WWW (imgurl);
		yield return www;
		try{
			if(!www.text.Equals(string.Empty)){
				var dict = Json.Deserialize(www.text) as Dictionary<string, object>;
				if (SocialType == 1) {
					Dictionary<string, object> picture = (Dictionary<string, object>)dict ["picture"];
					Dictionary<string, object> data = (Dictionary<string, object>)picture ["data"];			
					string result = (string)data ["url"];
					Debug.Log ("result:" + result);	
					StartCoroutine (getMyImageProcess (UserID, result));
				} else if (SocialType == 2) {
					Dictionary<string, object> image= (Dictionary<string, object>)dict ["image"];
					string result = (string)image ["url"];
					Debug.Log ("result:" + result);	
					StartCoroutine (getMyImageProcess (UserID, result));
				}
			}
			}
		catch(UnityException e){
			Debug.Log ("e:" + e.ToString() );
		}
	}
	/// <summary>
	/// Stores the downloaded texture as the player's Image.
	/// </summary>
	private IEnumerator getMyImageProcess(string UserID,string imgurl){
		WWW www = new WWW (imgurl);
		yield return www;
		try{
			Singleton<UserInfo>.Instance.Image=www.texture;
		}catch(UnityException e){
			Debug.Log ("e:" + e.ToString() );
		}
	}
	/// <summary>
	/// The friend is looked up when the download finishes, so it must still be in mFriendsInfo at
	/// that point.
	/// </summary>
	private IEnumerator getFriendImageProcess(string friendID,string imgurl){
		WWW www = new WWW (imgurl);
		yield return www;
		try{
			Singleton<FriendsInfo>.Instance.mFriendsInfo.Find(x=>x.UserID==friendID).Image=www.texture;
		}catch(UnityException e){
			Debug.Log ("e:" + e.ToString() );
		}
	}
	/// <summary>
	/// Writes the texture into the activity with that ID, looked up when the download finishes.
	/// </summary>
	private IEnumerator getActivityListImageProcess(int activityID,string imgurl){
		WWW www = new WWW (imgurl);
		yield return www;
		try{
			Singleton<ActivityInfo>.Instance.ActivityList.Find(x=>x.ID==activityID).Image=www.texture;
		}catch(UnityException e){
			Debug.Log ("e:" + e.ToString() );
		}
	}
//======================連線===========================
	private void checkTimeOutStart(float sec){
		// Schedules checkTimeOut after sec seconds and raises GameData.checkTimeOut. Each call
		// adds another pending invocation.
		Invoke ("checkTimeOut", sec);
		Singleton<GameData>.Instance.checkTimeOut = true;
	}
	private void checkTimeOutEnd(){
		// Cancels every pending checkTimeOut, including ones armed by other requests, and lowers
		// the flag.
		CancelInvoke ("checkTimeOut");
		Singleton<GameData>.Instance.checkTimeOut = false;
	}

	/// <summary>
	/// While a run is open (OpenGameLogID is not 0) a timeout changes nothing. Otherwise it sets
	/// LINK_TIMEOUT_ERR, lowers the flag and marks the connection as lost.
	/// </summary>
	private void checkTimeOut(){
		Debug.Log ("!!!!! checkTimeOut.............!!!!");
		Debug.Log ("lost connection...");
		if (Singleton<GameData>.Instance.OpenGameLogID != 0) {
		} else {
			Singleton<GameData>.Instance.msgType = GetWWW.LINK_TIMEOUT_ERR;
			Singleton<GameData>.Instance.checkTimeOut = false;
			Singleton<GameData>.Instance.hadLostConnection = true;
		}
	}
// =============================AppStore=======================
	//查詢初始化
	public void StoreInAPPInit(){
		// Initialises the billing plugin with the app's public key. It runs after each successful
		// store list reply.
		GoogleIAB.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
	}

	/// <summary>
	/// After one second, the "mycard" path configures the card SDK and looks up the price and name
	/// of GameData.productid in MyCardStoreList; the product must be listed there, or the lookup
	/// throws. It then starts a transaction with the purchase id and the player's id and nickname.
	/// Any other platform clears purchaseOK and starts a billing purchase that carries
	/// developerPayload.
	/// </summary>
	public IEnumerator StorePurchaseProduct(string purcahseID){
		yield return new WaitForSeconds (1f);
		if (Singleton<GameData>.Instance.purchaseplatform.Equals ("mycard")) {
			Debug.Log ("show mycard purchase....");

			MyCardInstance = GameObject.Find ("MyCardSDK");
			MyCardInstance.GetComponent<MyCard_SDK_Plugin> ().SetGameIDwithSecurityKey ("YOUR_MYCARD_GAME_ID","YOUR_MYCARD_SECURITY_KEY");
			MyCardInstance.GetComponent<MyCard_SDK_Plugin> ().SetTestServer (false);
			string billingmode = "1";
			double Amount = Singleton<StoreInfo>.Instance.MyCardStoreList.Find (x => x.ProductID == Singleton<GameData>.Instance.productid).exchange_count;
			string productName = Singleton<StoreInfo>.Instance.MyCardStoreList.Find (x => x.ProductID == Singleton<GameData>.Instance.productid).ProductName;
			Debug.Log ("purcahseID:" + purcahseID + ",Amount:" + Amount+",productName:"+productName);
			MyCardInstance.GetComponent<MyCard_SDK_Plugin> ().MakeTransaction (purcahseID, Amount.ToString (),productName,billingmode,Singleton<UserInfo> .Instance.UserID,Singleton<UserInfo> .Instance.Nickname);
		} else {
			Singleton<GameData>.Instance.purchaseOK = false;
			GoogleIAB.purchaseProduct (Singleton<GameData>.Instance.productid,Singleton<GameData>.Instance.developerPayload);
		}
	}
		
	/// <summary>
	/// Runs when a platform purchase completes. It shows the waiting message, and for purchases
	/// other than "mycard" it consumes the product and blanks orderID and receipt. It then forwards
	/// the result to buyDiamond with the stored store id, platform and product id.
	/// </summary>
	public void StorePurchaseResult(string signature,string purchaseData,string receipt,string orderID){	
		Singleton<GameData>.Instance.msgType = View.API;
		Singleton<GameData>.Instance.getAPIStr = "購買驗證中，請稍候";
		StoreView._StoreView.OpenMsgView ();
		if (Singleton<GameData>.Instance.purchaseplatform.Equals ("mycard")) {			
		} else {
			GoogleIAB.consumeProduct(Singleton<GameData>.Instance.productid);
			orderID = string.Empty;
			receipt = string.Empty;
		}
		Debug.Log ("purchaseResult......");
		buyDiamond (Singleton<GameData>.Instance.storeid, Singleton<GameData>.Instance.purchaseplatform,Singleton<GameData>.Instance.productid, signature,purchaseData,receipt,orderID);
	}


	//----------getStageFriendRank
	public void getStageFriendRank(int StageID){
		// The reply rebuilds that stage's friend ranking when it has more than two entries.
		ISFSObject outObj=SFSObject.NewInstance();
		outObj.PutUtfString("SocialToken", SocialToken);
		outObj.PutInt("StageID", StageID);		
		ServerAPI ("getStageFriendRank", outObj);
	}
	//----------getMapFriendRank
	public void getMapFriendRank(int MapID){
		// The reply rebuilds that map's friend ranking when it has any entries.
		ISFSObject outObj=SFSObject.NewInstance();
		outObj.PutUtfString("SocialToken", SocialToken);
		outObj.PutInt("MapID", MapID);	
		ServerAPI ("getMapFriendRank", outObj);
	}
	//----------getMapAllUserRank
	public void getMapAllUserRank(int MapID,int RankCount){
		// RankCount is passed through to the server unchanged.
		ISFSObject outObj=SFSObject.NewInstance();
		outObj.PutUtfString("SocialToken", SocialToken);
		outObj.PutInt("MapID", MapID);	
		outObj.PutInt("RankCount",RankCount);
		ServerAPI ("getMapAllUserRank", outObj);
	}
	//----------getGameCollectCount-----------
	public void getGameCollectCount(int ActivityID){
		// The reply replaces collectCount on success.
		ISFSObject outObj=SFSObject.NewInstance();
		outObj.PutUtfString("SocialToken", SocialToken);
		outObj.PutInt("ActivityID", ActivityID);	
		ServerAPI ("getGameCollectCount", outObj);
	}
	/// <summary>
	/// Waits two seconds before requesting the count. SingleRunEnd starts it right after sending
	/// the taskReward that carries the run's collect count.
	/// </summary>
	public IEnumerator getGameCollectCountProcess(int ActivityID){
		yield return new WaitForSeconds (2f);
		getGameCollectCount (ActivityID);
	}
	//------------------setNotShowName-------
	public void setNotShowName(int NotShowName){
		// The reply copies the server's NotShowName value into UserInfo.
		ISFSObject outObj=SFSObject.NewInstance();
		//PlayerID
		outObj.PutUtfString("SocialToken", SocialToken);
		//NotShowNamee
		outObj.PutInt("NotShowName", NotShowName);	
		ServerAPI ("setNotShowName", outObj);
	}
	//-----------------Video
	public void setRewardAd(int RewardAdType){
		// The reply's rewardAdCode decides whether REWARD_AD_OK is shown.
		ISFSObject outObj=SFSObject.NewInstance();
		//PlayerID
		outObj.PutUtfString("SocialToken", SocialToken);
		//RewardAdType
		outObj.PutInt("RewardAdType",RewardAdType);	
		ServerAPI ("setRewardAd", outObj);
	}
	//-------------------checkBilling
	public void checkBilling(){
		// A successful reply triggers a gift box refresh.
		ISFSObject outObj=SFSObject.NewInstance();
		//PlayerID
		outObj.PutUtfString("SocialToken", SocialToken);
		ServerAPI ("checkBilling", outObj);
	} 

	/// <summary>
	/// DeviceType is 2 when GameData.platform is "google", which OnConnection sets on every
	/// successful connect, and 1 otherwise. reg is sent as DeviceID.
	/// </summary>
	public void addPushDevice(string reg){
		ISFSObject outObj=SFSObject.NewInstance();
		//PlayerID
		outObj.PutUtfString("SocialToken", SocialToken);
		//DeviceType
		if (Singleton<GameData>.Instance.platform.Equals ("google")) {
			outObj.PutInt ("DeviceType", 2);
		} else {
			outObj.PutInt ("DeviceType", 1);
		}
		//DeviceID
		outObj.PutUtfString("DeviceID", reg);
		ServerAPI ("addPushDevice", outObj);
	}
}
