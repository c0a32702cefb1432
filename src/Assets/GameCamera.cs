/*
 * Runs the in-game HUD and run flow of one play scene. Start sizes the orthographic camera, shifts
 * UI for iPad/iMac models, sets up the cats, pet, background layers and music, and subscribes to
 * rewarded-video events. Each GUI pass, drawView (BasicView's draw hook) draws the friend-rank
 * badge, the sliding cat message, the pause menu, the resume countdown, the revive offer, the
 * control buttons and the equipped items. Most state is shared through myCatAction's flags
 * (isPause, isResume, isUseRevive, reviveCounter), which this class reads and clears. For a video
 * revive, didCompleteRewardedVideo stores the reward and didCloseRewardedVideo acts on it.
 */
using UnityEngine;

using System;
using System.Linq;

public class GameCamera : BasicView
{
	public const int REVIVE_ERR = 42;
	public const int END_RUN_ERR = 47;
	/// <summary>
	/// Set in Awake, so it is null until this component has awoken; another instance's Awake would
	/// overwrite it.
	/// </summary>
	public static GameCamera _GameCamera = null;
	
	
	/// <summary>
	/// Returns the static instance, so callers get null if they run before Awake.
	/// </summary>
	public static GameCamera delegates(){
		return _GameCamera;
	}
	
	//==========================================================
	private GameObject PauseUI;
	private GameObject ScoreUI;
	private GameObject CoinUI;
	private GameObject HPUI;
	private GameObject DistanceUI;
	private GameObject SuperBar;
	//
	public GameObject DeadUI;
	public GameObject Boss;
	private GameObject EdgeLeft;
	private GameObject EdgeRight;
	public bool isShow = false;

	//音樂
	public AudioClip bgAudioClip;
	public AudioClip heavenAudioClip;
	
	/// <summary>
	/// Found in loadGameInfo during Start; drawView and most public methods dereference it, so they
	/// rely on Start having run.
	/// </summary>
	private CatAction myCatAction;
	
	/// <summary>
	/// Whole seconds at Start; drawView subtracts it from Time.time to get the blink phase for
	/// avatars and the countdown.
	/// </summary>
	private int startTime;
	
	/// <summary>
	/// Current button textures; setJumpUI and setSlideUI swap them between the pressed and released
	/// images.
	/// </summary>
	public Texture2D JumpUI;
	public Texture2D SlideUI;
	private Texture2D SlideDownImage;
	private Texture2D SlideUpImage;
	private Texture2D JumpDownImage;
	private Texture2D JumpUpImage;
	private Texture2D effect_board_nobloodImage;
	public Texture2D showCat;
	private Texture2D maskBg;
	
	/// <summary>
	/// Horizontal offset shared by the message board, its text and the cat picture, so all three
	/// slide together. drawView moves it 10 per call, so going from -50 to 450 takes 50 calls.
	/// </summary>
	private float showMsg_MOVE_X = 0f;
	
	/// <summary>
	/// GUI-space position of the player, recomputed every drawView; the resume countdown is drawn
	/// there.
	/// </summary>
	public float ResumeX;
	public float ResumeY;
	
	/// <summary>
	/// Latches after the first End press, so goReport is started only once.
	/// </summary>
	private bool finishGame = false;
	/// <summary>
	/// Written by the video-complete callback and read and reset by the close callback.
	/// </summary>
	private int rewardRevive;
	
	// Use this for initialization
	private void Awake(){
		// Frame rate comes from the saved quality setting. _GameCamera is set in Awake, so other
		// scripts can reach it from their Start.
		if(Singleton<GameData>.Instance.highQualityOn){
			Application.targetFrameRate = ConstantParam.HIGH_FPS;	
		}
		else{
			Application.targetFrameRate = ConstantParam.LOW_FPS;
		}
		Debug.Log("GameCamera");
		_GameCamera = this;
	}
	
	private void Start(){
		
		// Only a 1024-wide screen with a height of 550 to 600 gets the tighter size 3.05; all
		// other screens use 3.2.
		if(Screen.width==1024){
			if(Screen.height>=550 && Screen.height<= 600)
				Camera.main.orthographicSize = 3.05f;
			else
				Camera.main.orthographicSize = 3.2f;
		}
		else{
			Camera.main.orthographicSize = 3.2f;
		}
		
		PauseUI = GameObject.Find("UI/Pause");
		ScoreUI = GameObject.Find("UI/Score");
		CoinUI = GameObject.Find("UI/Coin");
		HPUI = GameObject.Find("UI/HP");
		DistanceUI = GameObject.Find("UI/EatManager");
		SuperBar = GameObject.Find("Road_Player1");
		// Device models containing iPad or iMac get the HUD anchors nudged in world units.
		if(SystemInfo.deviceModel.Contains("iPad") || SystemInfo.deviceModel.Contains("iMac")){
			PauseUI.transform.position += new Vector3(-0.55f, 0, 0);
			ScoreUI.transform.position += new Vector3(-0.5f, 0, 0);
			CoinUI.transform.position += new Vector3(-0.5f, 0, 0);
			HPUI.transform.position += new Vector3(0.3f, 0, 0);
			DistanceUI.transform.position += new Vector3(0.2f, 0, 0);
			SuperBar.transform.position += new Vector3(0, -0.18f, 0);
		}
		
		
		startTime=(int)Time.time;
		// GameObject.Find only returns active objects, so Boss and the edges are looked up before
		// being deactivated. setGameInfo then turns Boss back on, which needs this reference.
		Boss = GameObject.Find("Boss");
		EdgeLeft = GameObject.Find("EdgeLeft");
		EdgeRight = GameObject.Find("EdgeRight");
		EdgeLeft.SetActive(false);
		EdgeRight.SetActive(false);
		Boss.SetActive(false);
		loadGameInfo();
		setGameInfo();
		setJumpUI(false);
		setSlideUI(false);
		effect_board_nobloodImage = loadImage("effect_board_noblood", "effect");
		SlideDownImage = loadImage("play_btn_slide_1", "game");
		SlideUpImage = loadImage("play_btn_slide_0", "game");
		JumpDownImage = loadImage("play_btn_jump_1", "game");
		JumpUpImage = loadImage("play_btn_jump_0", "game");
		maskBg = loadImage("main_mask");
		
		
		// These are static events; OnDestroy removes both handlers so the event does not keep
		// calling a destroyed camera.
		ChartboostSDK.Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		ChartboostSDK.Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
	}
	
	/// <summary>
	/// Vector3.MoveTowards limits the whole vector's step to 0.08. From (0,0,0) the distance to
	/// (1,1,1) is about 1.73, so the scale takes 22 frames to finish.
	/// </summary>
	private void Update () {
		base.Update ();	
		if(isShow)
			DeadUI.transform.localScale = Vector3.MoveTowards(DeadUI.transform.localScale, new Vector3(1, 1, 1), 0.08f);
	}
	
	/// <summary>
	/// Player1 gets the saved cat and skin. Player2 gets ID 0, which makes setCatAnimatorController
	/// hide the Player2 object. The pet controller is set twice, and the saved petID replaces the
	/// first one.
	/// </summary>
	void loadGameInfo(){
		//讀貓
		myCatAction = GameObject.Find("Player1/player").GetComponent<CatAction>();
		myCatAction.CatIndex = 1;
		CatAction cat2 = GameObject.Find("Player2/player").GetComponent<CatAction>();
		cat2.CatIndex = 2;
		setCatAnimatorController(myCatAction, Singleton<GameData>.Instance.catID, Singleton<GameData>.Instance.skinIndex);
		setCatAnimatorController(cat2, 0, 0);
		//讀寵物
		PetAction pet = GameObject.Find("pet").GetComponent<PetAction>();
		setPetAnimatorController(pet, 1);
		setPetAnimatorController(pet, Singleton<GameData>.Instance.petID);
	}
	
	/// <summary>
	/// Pauses the cat, opens the tutorial view, and saves the flag that the tutorial has been seen.
	/// </summary>
	public void PauseCat(){
		myCatAction.Pause();
		openView("TutorialView");
		Singleton<GameData>.Instance.hadSeeTutorial = true;
		SaveData.Save();
	}
	
	public void ResumeCat(){
		
		myCatAction.Pause();
	}
	
	/// <summary>
	/// ID 0 deactivates the scene's Player2 object whichever cat is passed. Otherwise a copy of the
	/// controller is loaded by path, e.g. ID 3 with skin 2 loads
	/// "Animation/Controllers/cat3_skin2", and skin 0 loads "cat3". The copy is renamed to drop
	/// Instantiate's "(Clone)" suffix.
	/// </summary>
	void setCatAnimatorController(CatAction _cat, int ID, int SkinIndex){
		if(ID == 0){
			GameObject cat2 = GameObject.Find("Player2");
			cat2.SetActive(false);
		}
		else if(SkinIndex > 0){
			RuntimeAnimatorController controller = (RuntimeAnimatorController)Instantiate(Resources.Load("Animation/Controllers/cat" + ID + "_skin" + SkinIndex));
			controller.name = "cat"+ID+"_skin"+SkinIndex;
			_cat.GetComponent<Animator>().runtimeAnimatorController = controller;
			_cat.CatID = ID;
		}
		else{
			RuntimeAnimatorController controller = (RuntimeAnimatorController)Instantiate(Resources.Load("Animation/Controllers/cat" + ID + ""));
			controller.name = "cat"+ID ;
			_cat.GetComponent<Animator>().runtimeAnimatorController = controller;
			_cat.CatID = ID;
		}
	}
	
	/// <summary>
	/// Same load-copy-rename pattern as the cat, e.g. ID 2 loads "Animation/Controllers/pet2", and
	/// it records the ID on the pet.
	/// </summary>
	void setPetAnimatorController(PetAction _pet, int ID){
		RuntimeAnimatorController controller = (RuntimeAnimatorController)Instantiate(Resources.Load("Animation/Controllers/pet" + ID + ""));
		controller.name = "pet"+ID;
		_pet.GetComponent<Animator>().runtimeAnimatorController = controller;
		_pet.ID = ID;
	}
	
	/// <summary>
	/// Each background manager gets setScenceData before init. The music path combines map and
	/// music IDs, e.g. map 1 with music 3 gives "Audio/stage/map1_3". Both clips load only when
	/// music is on, and playBgMusic returns early when it is off.
	/// </summary>
	void setGameInfo(){
		GainManager gainManager = GameObject.Find("gainObject").GetComponent<GainManager>();
		gainManager.setScenceData();
		BgFarManager bgFarManager = GameObject.Find ("bg_far").GetComponent<BgFarManager>();
		bgFarManager.setScenceData();
		bgFarManager.init();
		
		BgNearManager bgNearManager = GameObject.Find ("bg_near").GetComponent<BgNearManager>();
		bgNearManager.setScenceData();
		bgNearManager.init();
		BgMidManager bgMidManager = GameObject.Find("bg_mid").GetComponent<BgMidManager>();
		bgMidManager.setScenceData();
		bgMidManager.init();
		if(Singleton<GameData>.Instance.bgMusicOn){
			int randomNumber = UnityEngine.Random.Range(1, 5);
			bgAudioClip = (AudioClip)Resources.Load("Audio/stage/map" + Singleton<GameData>.Instance.MapID + "_" + Singleton<StageData>.Instance.musicID);	
			heavenAudioClip = (AudioClip)Resources.Load("Audio/stage/heaven");
			audio.clip = bgAudioClip;
			audio.loop = true;
			audio.Play();
		}
		if(Singleton<StageData>.Instance.hasBoss){
			Boss.SetActive(true);
		}
	}
	
	/// <summary>
	/// Stopping before Play makes the chosen clip start from its beginning even if it was already
	/// playing.
	/// </summary>
	public void playBgMusic(bool isHeaven){
		if(!Singleton<GameData>.Instance.bgMusicOn)
			return;
		if(isHeaven){
			audio.clip = heavenAudioClip;
			audio.Stop();
			audio.Play();
		}
		else{
			audio.clip = bgAudioClip;
			audio.Stop();
			audio.Play();
		}
	}

	
	/// <summary>
	/// Indices below 10 get a zero pad: 7 gives "roleroom_cat07", while 12 gives "roleroom_cat12".
	/// </summary>
	public void setShowCat(){
		if(myCatAction.showCatIndex>=10)
			showCat = loadImage("roleroom_cat"+myCatAction.showCatIndex, "cat");
		else
			showCat = loadImage("roleroom_cat0"+myCatAction.showCatIndex, "cat");
	}
	
	public override void drawView(){
		// The rank badge appears only while nextFriendScore is nonzero. friendIndex -1 shows the
		// player's own avatar with the current score; other values show the ranked friend being
		// chased.
		if(myCatAction.nextFriendScore!=0){
				if(myCatAction.friendIndex==-1){
					
					//副本x	
					float rankX = (4.8f+myCatAction.rankfriend.transform.position.x)*96f;
					//副本y
					float rankY = (3.2f-myCatAction.rankfriend.transform.position.y)*64f;
					drawImage(825f,90f,loadImage("select_rank_bg2", "stage"));
					
					if(myCatAction.isNearFriend==true){
						// Elapsed seconds times 4, truncated, flips parity every 0.25 s, so the
						// avatar blinks while near the friend. At 1.3 s the value is 5, which is
						// odd, so nothing is drawn.
						int labelEffect = (int)((Time.time-startTime)*4);
						if(labelEffect%2==0)
							if(Singleton<SFS2XServer>.Instance.SocialType == 1 && Singleton<UserInfo>.Instance.Image != null){
								drawImage(850f, 115f, Singleton<UserInfo>.Instance.Image, 0, 1.4f);
							}
							else if(Singleton<SFS2XServer>.Instance.SocialType == 2 && Singleton<UserInfo>.Instance.Image != null){
								drawImage(850f, 115f, Singleton<UserInfo>.Instance.Image, 0, 1.4f);
							}
							else{
								drawImage(845f,110f,loadImage("friend_cat"+myCatAction.CatID.ToString("00"), "cat"),0f,0.9f);
							}
						else{}
					}
					else{
						if(Singleton<SFS2XServer>.Instance.SocialType == 1 && Singleton<UserInfo>.Instance.Image != null){
							drawImage(850f, 115f, Singleton<UserInfo>.Instance.Image, 0, 1.4f);
						}
						else if(Singleton<SFS2XServer>.Instance.SocialType == 2 && Singleton<UserInfo>.Instance.Image != null){
							drawImage(850f, 115f, Singleton<UserInfo>.Instance.Image, 0, 1.4f);
						}
						else{
							drawImage(845f,110f,loadImage("friend_cat"+myCatAction.CatID.ToString("00"), "cat"),0f,0.9f);	
						}
					}
					Label(new Rect(785, 75, 200, 50), "目前最高分", Color.red, 20, TextAnchor.MiddleCenter);
					Label(new Rect(840, 180, 100, 50), ""+myCatAction.scoreCount, new Color32(255, 255, 255, 255), 32, TextAnchor.MiddleCenter);
				}	
				else{
					//副本x
					float rankX = (4.8f+myCatAction.rankfriend.transform.position.x)*96f;
					//副本y
					float rankY = (3.2f-myCatAction.rankfriend.transform.position.y)*64f;
					string name="";
					// If the ranked entry is the player, the player's own avatar and nickname are
					// used; otherwise the friend is looked up by UserID in the friends list.
					FriendRankInfo friendRankInfoItem = myCatAction.getFriendInfo();
					drawImage(825f,90f,loadImage("select_rank_bg2", "stage"));
					if(friendRankInfoItem.UserID==Singleton<UserInfo>.Instance.UserID){
						if(myCatAction.isNearFriend){
							int labelEffect = (int)((Time.time-startTime)*4);
							if(labelEffect%2==0){
								if(Singleton<SFS2XServer>.Instance.SocialType == 1 && Singleton<UserInfo>.Instance.Image != null){
									drawImage(850f, 115f, Singleton<UserInfo>.Instance.Image, 0, 1.4f);
								}
								else if(Singleton<SFS2XServer>.Instance.SocialType == 2 && Singleton<UserInfo>.Instance.Image != null){
									drawImage(850f, 115f, Singleton<UserInfo>.Instance.Image, 0, 1.4f);
								}
								else{
									drawImage(845f,110f,loadImage("friend_cat"+myCatAction.CatID.ToString("00"), "cat"),0f,1f);
								}
							}
							else{}
						}
						else{
							if(Singleton<SFS2XServer>.Instance.SocialType == 1 && Singleton<UserInfo>.Instance.Image != null){
								drawImage(850f, 115f, Singleton<UserInfo>.Instance.Image, 0, 1.4f);
							}
							else if(Singleton<SFS2XServer>.Instance.SocialType == 2 && Singleton<UserInfo>.Instance.Image != null){
								drawImage(850f, 115f, Singleton<UserInfo>.Instance.Image, 0, 1.4f);
							}
							else{
								drawImage(845f,110f,loadImage("friend_cat"+myCatAction.CatID.ToString("00"), "cat"),0f,1f);
							}
						}
						name=Singleton<UserInfo>.Instance.Nickname;
					}
					else if(myCatAction.isNearFriend){
						FriendsTable friend = Singleton<FriendsInfo>.Instance.mFriendsInfo.Find(delegate(FriendsTable x){return x.UserID==friendRankInfoItem.UserID;});
						int labelEffect = (int)((Time.time-startTime)*4);
						if(labelEffect%2==0){
							// Friend social types are strings here. Type 1 images are drawn at 0.8
							// and type 2 images at 1.4, both anchored at the lower centre.
							if(friend.SocialType == "1"  && friend.Image!=null){
								drawImage(850f,150f,loadImage(friend.Image),0f,0.8f, TextAnchor.LowerCenter);
							}
							else if(friend.SocialType == "2"  && friend.Image!=null){
								drawImage(850f,150f,loadImage(friend.Image),0f,1.4f, TextAnchor.LowerCenter);
							}
							else{
								drawImage(845f,110f,loadImage("friend_cat"+friend.CatID.ToString("00"), "cat"),0f,1f);	
							}
						}
						else{}
						name=friend.NickName;
					}
					else{
						FriendsTable friend = Singleton<FriendsInfo>.Instance.mFriendsInfo.Find(delegate(FriendsTable x){return x.UserID==friendRankInfoItem.UserID;});
						if(friend.SocialType == "1"  && friend.Image!=null){
							drawImage(850f,150f,loadImage(friend.Image),0f,0.8f, TextAnchor.LowerCenter);
						}
						else if(friend.SocialType == "2"  && friend.Image!=null){
							drawImage(850f,150f,loadImage(friend.Image),0f,1.4f, TextAnchor.LowerCenter);
						}
						else{
							drawImage(845f,110f,loadImage("friend_cat"+friend.CatID.ToString("00"), "cat"),0f,1f);	
						}
						name=friend.NickName;
					}
					Label(new Rect(785, 75, 200, 50), ""+name, new Color32(255, 255, 255, 255), 20, TextAnchor.MiddleCenter);
					Label(new Rect(840, 180, 100, 50), ""+myCatAction.nextFriendScore, new Color32(255, 255, 255, 255), 32, TextAnchor.MiddleCenter);
				}	
			}
		// Converts world units to GUI pixels: x is shifted by 5 at 96 px per unit, and y is
		// flipped around 3.5 at 64 px per unit. A player at (0,0) maps to (480,224).
		ResumeX = (5f+myCatAction.Player.transform.position.x)*96f;
		ResumeY = (3.5f-myCatAction.Player.transform.position.y)*64f;
		//cat msg
		float MaxX = 450;
		float beginY = 220;
		float textY = 205;
		float beginCatY = 200;
		
		// On iPad/iMac the board slides 50 further and sits 50 px higher.
		if(SystemInfo.deviceModel.Contains("iPad") || SystemInfo.deviceModel.Contains("iMac")){
			MaxX+=50;
			beginY-=50;
			textY-=50;
			beginCatY-=50;
		}
		//
		if(myCatAction.isShowMsg && !myCatAction.isHeaven){
			if(showMsg_MOVE_X < MaxX){
				showMsg_MOVE_X+=10;
			}
		}else{
			if(showMsg_MOVE_X > -50f){
				showMsg_MOVE_X-=10;
			}
		}
		drawImage(-200f+showMsg_MOVE_X, beginY, effect_board_nobloodImage, TextAnchor.MiddleCenter);
		// Message codes 1 to 3 choose the text; any other code draws the board and cat with no
		// text.
		if(myCatAction.showMsg==1){
			Label(-300f+showMsg_MOVE_X, textY, "  體力快沒了!!", 32, new Color32(83, 15, 246, 255));	
		}
		else if(myCatAction.showMsg==2){
			Label(-300f+showMsg_MOVE_X, textY, "  找到線索了!!", 32, new Color32(83, 15, 246, 255));	
		}
		else if(myCatAction.showMsg==3){
			Label(-300f+showMsg_MOVE_X, textY, "  線索出現囉!!", 32, new Color32(83, 15, 246, 255));	
		}
		drawImage(-400f+showMsg_MOVE_X, beginCatY, showCat, TextAnchor.MiddleCenter);
		
		//暫停
		if(myCatAction.isPause==true && myCatAction.isResume==false){
			//背景
			drawImage(0-frameAdjust.x,0-frameAdjust.y,maskBg,0f,2f);
			int END_X = 631;
			int END_Y = 426;
			int CONTINUE_X = 631;
			int CONTINUE_Y = 276;
			
			//結束
			if(Button(END_X, END_Y, loadImage("btn_end", "global"))) {
				if(!finishGame){
					StartCoroutine(myCatAction.goReport());
					finishGame = true;
				}
			}
			
			//繼續
			if(Button(CONTINUE_X, CONTINUE_Y, loadImage("btn_continue", "global"))) {
				Debug.Log("press pause!!!");
				myCatAction.Pause();	
			}
		}
		
		
		
		//回復前倒數
		if(myCatAction.isResume){
			int labelEffect = (int)((Time.time-startTime)*2);
			
			if(labelEffect%2==0){
				drawImage(ResumeX, ResumeY, loadImage("play_countdown_"+myCatAction.resumeCount, "game"));
			}
			else{
				drawImage(ResumeX, ResumeY + 10, loadImage("play_countdown_"+myCatAction.resumeCount, "game"));
			}
		}
		
		//是否復活
		bool hasRewardedVideo = ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.Default);
		int potionShift = 0;
		int diamondShift = 0;
		int fontSize = 26;
		string msgStr = "使用復活藥水/鑽石接關來繼續跑?";
		if(myCatAction.isUseRevive){
			if(hasRewardedVideo){
				msgStr = "使用復活藥水/鑽石/看影片接關來繼續跑?";
				fontSize = 22;
				potionShift = -90;
				diamondShift = -125;
			}
			
			//背景
			drawImage(0f-frameAdjust.x,0f-frameAdjust.y,maskBg,0f,2f);
			//黑色背景
			drawImage(186f, 121f, loadImage("continue_bg1", "revive"));
			drawImage(297f+potionShift, 199f, loadImage("continue_bg2", "revive"));
			drawImage(502f+diamondShift, 199f, loadImage("continue_bg2", "revive"));
			
			//怪現象，不指定名字顯示會空白
			ConsumeItem reviveConsumeItem = Singleton<GlobalTable>.Instance.mConsumeItem.Find(delegate(ConsumeItem x){return x.ConsumeItemName.Equals("復活藥水");});
			drawImage(326f+potionShift, 209f, loadImage("consumeitem_" + reviveConsumeItem.ConsumeItemID, "consumeitem"));
			drawImage(483f+diamondShift, 179f, loadImage("roleroom_cat" + myCatAction.CatID.ToString("00"), "cat"));
			
			// An owned potion revives with server mode 2 after the count is checked again on
			// click. This path neither tests reviveCounter nor raises UseReviveToolCount.
			if(Singleton<UserInfo>.Instance.UserConsumeItem.Find(delegate(UserConsumeItem x){return x.ConsumeItemID==reviveConsumeItem.ConsumeItemID;}).Count>0){
				if(Button(293f+potionShift, 349f, loadImage("continue_buy3", "revive"))) {	
					if(Singleton<UserInfo>.Instance.UserConsumeItem.Find(delegate(UserConsumeItem x){return x.ConsumeItemID==reviveConsumeItem.ConsumeItemID;}).Count>0){
						gc();
						myCatAction.StopCoroutine("reviveCountertimer");
						myCatAction.isUseRevive = false;
						myCatAction.hadUseRevive = true;
						Singleton<SFS2XServer>.Instance.reviveRun(2);
						openView("MsgView");	
					}
				}
				Label(new Rect(293+potionShift, 353, 168, 50), ""+Singleton<UserInfo>.Instance.UserConsumeItem.Find(delegate(UserConsumeItem x){return x.ConsumeItemID==reviveConsumeItem.ConsumeItemID;}).Count, new Color32(145, 0, 35, 255), 35, TextAnchor.MiddleCenter);	
			}
			else{
				// Buying with coins needs the revive timer not yet at zero. The price is the base
				// price times (uses + 1), so a base of 100 costs 100, then 200.
				if(Button(293f+potionShift, 349f, loadImage("continue_buy1", "revive"))) {
					if(myCatAction.reviveCounter!=0){
						if(Singleton<UserInfo>.Instance.Coin>=reviveConsumeItem.ConsumeItemBuyCoin*(myCatAction.UseReviveToolCount+1)){	
							// Every revive path calls gc, stops the cat's reviveCountertimer
							// coroutine by name, clears isUseRevive, sets hadUseRevive and calls
							// reviveRun with a mode: 1 for coins, 2 for potion, 3 for diamonds.
							gc();
							myCatAction.StopCoroutine("reviveCountertimer");
							myCatAction.isUseRevive = false;
							myCatAction.hadUseRevive = true;
							Singleton<SFS2XServer>.Instance.reviveRun(1);
							myCatAction.UseReviveToolCount++;
							openView("MsgView");	
						}
						else{
							// Too few coins sets the no-coin message type and the go-to-store flag
							// before opening MsgView.
							Singleton<GameData>.Instance.msgType = GameData.MSG_NO_COIN_FROM_BUY;
							Singleton<GameData>.Instance.goToStore = true;
							openView("MsgView");
						}
					}
				}
				Label(new Rect(303+potionShift, 353, 168, 50), ""+Singleton<GlobalTable>.Instance.mConsumeItem.Find(delegate(ConsumeItem x){return x.ConsumeItemName.Equals("復活藥水");}).ConsumeItemBuyCoin*(myCatAction.UseReviveToolCount+1), new Color32(145, 0, 35, 255), 35, TextAnchor.MiddleCenter);
			}
			Label(new Rect(293+potionShift, 299, 168, 50), "復活藥水", new Color32(145, 0, 35, 255), 26, TextAnchor.MiddleCenter);
			if(Button(498+diamondShift, 335f, loadImage("continue_buy2", "revive"))) {
				if(myCatAction.reviveCounter!=0){
					// Blue and red diamonds are pooled against a cost of 5 times (uses + 1): 5,
					// then 10, then 15.
					if(Singleton<UserInfo>.Instance.BlueDiamond+Singleton<UserInfo>.Instance.RedDiamond>=5*(myCatAction.UseReviveToolCount+1)){
						gc();
						myCatAction.StopCoroutine("reviveCountertimer");
						myCatAction.isUseRevive = false;
						myCatAction.hadUseRevive = true;
						Singleton<SFS2XServer>.Instance.reviveRun(3);
						myCatAction.UseReviveToolCount++;
						openView("MsgView");
					}
					else{
						Singleton<GameData>.Instance.msgType = GameData.MSG_NO_DIAMOND_FROM_BUY;
						Singleton<GameData>.Instance.goToStore = true;
						openView("MsgView");
					}
				}
			}
			Label(new Rect(493+diamondShift, 299, 168, 50), "鑽石接關", new Color32(145, 0, 35, 255), 26, TextAnchor.MiddleCenter);
			Label(new Rect(493+diamondShift, 353, 168, 50), ""+5*(myCatAction.UseReviveToolCount+1), new Color32(145, 0, 35, 255), 35, TextAnchor.MiddleCenter);
		
			Label(222f, 447f, msgStr, fontSize, new Color32(145, 0, 35, 255));
			
			Texture2D img = loadImage("continue_bg3", "revive");
			drawImage(646f+img.width/4, 447f+img.height/4, loadImage("continue_bg3", "revive"), TextAnchor.MiddleCenter);
			// A negative counter is displayed as 0.
			if(myCatAction.reviveCounter < 0){
				Label(new Rect(641, 447, 43, 30), "0", new Color32(255, 255, 255, 255), 30, TextAnchor.MiddleCenter);
			}
			else{
				Label(new Rect(641, 447, 43, 30), ""+myCatAction.reviveCounter, new Color32(255, 255, 255, 255), 30, TextAnchor.MiddleCenter);	
			}
			if(hasRewardedVideo){
				// The video path clears the same revive state and raises the use count, then shows
				// the ad and pauses music. The result arrives through the callbacks below.
				if(Button(645, 305, loadImage("continue_movie", "revive"), TextAnchor.MiddleCenter)){
					gc();
					myCatAction.StopCoroutine("reviveCountertimer");
					myCatAction.isUseRevive = false;
					myCatAction.hadUseRevive = true;
					myCatAction.UseReviveToolCount++;
					ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
					if(Singleton<GameData>.Instance.bgMusicOn){
						audio.Pause();
					}
				}
			}
			// Closing gives up: it clears the prompt and zeroes the counter without calling
			// reviveRun.
			if(Button(740f, 105f, loadImage("play_btn_close", "global"), TextAnchor.UpperLeft)){
				
				gc();
				//放棄復活
				myCatAction.isUseRevive = false;
				myCatAction.reviveCounter = 0;
			}
		}
		
		
		//繪製搖桿
		float bottom_y =0f;
		if(SystemInfo.deviceModel.Contains("iPad") || SystemInfo.deviceModel.Contains("iMac")){
			bottom_y = -40f;	
		}
		// operationMode 1 puts jump on the left and slide on the right; other modes swap them.
		// Buttons sit 10 px in from the frame-adjusted edges and 40 px higher on iPad/iMac.
		if(Singleton<GameData>.Instance.operationMode == 1){
			drawImage(-frameAdjust.x+10, screenHeight-JumpUI.height+bottom_y, JumpUI);
			drawImage(frameAdjust.x+(-10)+screenWidth-SlideUI.width, screenHeight-SlideUI.height+bottom_y, SlideUI);
		
		}
		else{
			drawImage(-frameAdjust.x+10, screenHeight-SlideUI.height+bottom_y, SlideUI);
			drawImage(frameAdjust.x+(-10)+screenWidth-JumpUI.width, screenHeight-JumpUI.height+bottom_y, JumpUI);
		}
		
		//顯示消費道具
		if(Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.Count == 0){
			
		}
		else{
			// Five consumable slots start at x 223, 60 px apart. Icons are drawn only for filled
			// slots, and items past the fifth are not drawn.
			for(int i = 0; i < 5; i++){
				drawImage((223+60*i), 578, loadImage("play_equip_bg", "game"),TextAnchor.UpperLeft);
				if(i < Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.Count){
					drawImage((225+60*i), 580, loadImage("shop_props1_bg", "shop"),0f, 0.38f, TextAnchor.UpperLeft);
					drawImage((225+60*i)+5, 585, loadImage("consumeitem_"+Singleton<GameData>.Instance.ConsumeItemEquipmentsArray[i], "consumeitem"),0f, 0.38f, TextAnchor.UpperLeft);
				}
			}
		}
		//顯示寶物
		int recordIndex = -1;
		if(Singleton<GameData>.Instance.TreasureEquipmentsArray.Count == 0 && Singleton<GameData>.Instance.AwardEquipmentsArray.Count == 0){
			
		}
		else{
			// Three slots start at x 558. Treasures fill them first, and awards continue after the
			// last treasure index. One treasure and two awards sit at 560, 620 and 680; with no
			// treasures, recordIndex stays -1 and awards start at 560.
			for(int i = 0; i < 3; i++){
				drawImage((558+60*i), 578, loadImage("play_equip_bg", "game"),TextAnchor.UpperLeft);
			}
			
			for(int i = 0; i < Singleton<GameData>.Instance.TreasureEquipmentsArray.Count; i++){
				drawImage((560+60*i), 580, loadImage("shop_props2_bg", "shop"),0f, 0.38f, TextAnchor.UpperLeft);
				drawImage((560+60*i)+5, 585, loadImage("treasure_"+Singleton<GameData>.Instance.TreasureEquipmentsArray[i], "treasure"),0f, 0.38f, TextAnchor.UpperLeft);
				recordIndex=i;
			}
			for(int i = 0; i < Singleton<GameData>.Instance.AwardEquipmentsArray.Count; i++){
				drawImage((560+60*(recordIndex+1+i)), 580, loadImage("shop_props3_bg", "shop"),0f, 0.38f, TextAnchor.UpperLeft);
				drawImage((560+60*(recordIndex+1+i))+5, 585, loadImage("lvupitem_"+Singleton<GameData>.Instance.AwardEquipmentsArray[i], "lvupitem"),0f, 0.38f, TextAnchor.UpperLeft);
			}
		}
	}
	
	/// <summary>
	/// Picks the pressed or released jump texture that drawView draws next.
	/// </summary>
	public void setJumpUI(bool down){
		if(down){
			JumpUI = JumpDownImage;
		}
		else{
			JumpUI = JumpUpImage;
		}
	}
	
	/// <summary>
	/// Picks the pressed or released slide texture that drawView draws next.
	/// </summary>
	public void setSlideUI(bool down){
		if(down){
			SlideUI = SlideDownImage;
		}
		else{
			SlideUI = SlideUpImage;
		}
	}
	
	/// <summary>
	/// Clears the revive prompt state and the message background, then starts Revive(true) on this
	/// component, so the coroutine runs only while this object lives.
	/// </summary>
	public void goRevive(){
		myCatAction.StopCoroutine("reviveCountertimer");
		myCatAction.isUseRevive = false;
		myCatAction.hadUseRevive = true;
		myCatAction.reviveCounter = 0;
		myCatAction.isShowMsgBg = false;
		StartCoroutine(myCatAction.Revive(true));
	}
	
	/// <summary>
	/// Unsubscribes both static ad events before gc.
	/// </summary>
	protected override void OnDestroy(){
		Debug.Log("Game Camera gc");
		ChartboostSDK.Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		ChartboostSDK.Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		gc();	
	}
	
	/*數字記得預備2位數的格子*/
	public Texture2D getCatImage(int CatID){
		return loadImage("friend_cat"+CatID.ToString("00"), "cat");
	}
	
	#region Ad
	/// <summary>
	/// Only stores the reward; the close callback decides whether to revive.
	/// </summary>
	void didCompleteRewardedVideo(ChartboostSDK.CBLocation location,int reward)
	{
		Debug.Log("seeRewardVideo done");
		rewardRevive = reward;
		Debug.Log(string.Format("didCompleteRewardedVideo: reward {0} at location {1}",reward, location));
	}
	/// <summary>
	/// Resumes the music paused when the video was shown. A positive stored reward revives through
	/// server mode 4, opens the message view and resets the reward; otherwise the run ends through
	/// goReport.
	/// </summary>
	void didCloseRewardedVideo(ChartboostSDK.CBLocation location)
	{
		if(Singleton<GameData>.Instance.bgMusicOn){
			audio.Play();
		}
		Debug.Log("didCloseRewardedVideo: " + location);
		if(rewardRevive>0){
			//看影片
			Debug.Log("rewardRevive: " + rewardRevive);
			Singleton<SFS2XServer>.Instance.reviveRun(4);
			_GameCamera.OpenMsgView();
			rewardRevive = 0;
		}
		else{
			Debug.Log("failed didCloseRewardedVideo:" + rewardRevive);
			StartCoroutine(myCatAction.goReport());
		}
	}
	#endregion
}
