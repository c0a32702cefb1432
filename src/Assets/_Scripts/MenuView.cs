/*
 * Runs the main menu. Each frame, Update reacts to flags that other screens set in GameData, and
 * drawView redraws the status bars, the animated portal, cat and pet, two rows of shortcut buttons
 * and a rotating activity banner. All animations are timed from Time.time minus the whole-second
 * start taken in Start. The portal picks MapView or SubMapView from the hidden-stage activity and
 * GameData.MapID. Trial play swaps in a fixed user, cat and pet and blocks the rank and shop
 * screens.
 */
using UnityEngine;

public class MenuView : BasicView
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so delegates returns null when no menu exists.
	/// </summary>
	public static MenuView _MenuView = null;
	public static MenuView delegates() 
	{
		return _MenuView; 
	}
	
	AudioClip clickClip;
	AudioClip catClip;
	
	public int adjustX = 100;
	public int adjustY = 32;
	public int adjustSize = 28;
	
	public int redAlert = 2;
	int startTime;
	
	public static void create ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
		startTime = (int)Time.time;
		// The cat intro clip is stored in GameData rather than on this view, and its path is
		// chosen by catID at the moment Start runs.
		clickClip = (AudioClip)Resources.Load ("Audio/game/E003");
		Singleton<GameData>.Instance.catClip = (AudioClip)Resources.Load ("Audio/intro/cat" + Singleton<GameData>.Instance.catID + "_intro");
		
		Resources.UnloadUnusedAssets();
		
		MusicManager.Instance.setMusicVol();
	}
	
	protected override void OnDestroy ()
	{
		_MenuView = null;
	}
	
	// Update is called once per frame
	void Update ()
	{
		base.Update ();
		// In trial play, the end-of-trial message opens once, because HadTryPlay is cleared right
		// after. Otherwise, a lost connection reopens the error message on every frame while
		// hadLostConnection stays set, as it is not cleared here. An energy change refetches
		// energy and clears its flag. These branches are exclusive, so trial mode suppresses the
		// other two.
		if (Singleton<GameData>.Instance.isTryPlay) {
			if (Singleton<GameData>.Instance.HadTryPlay) {
				Singleton<GameData>.Instance.msgType = 70;	//試玩時段已結束
				openView ("MsgView");
				Singleton<GameData>.Instance.HadTryPlay = false;
			}
		} else if (Singleton<GameData>.Instance.hadLostConnection) {
			Singleton<GameData>.Instance.msgType = GameData.MSG_CONNECT_ERROR;
			OpenMsgView ();
		} else if (Singleton<GameData>.Instance.energyChange == true) {
			Singleton<SFS2XServer>.Instance.getUserEnergy();
			Singleton<GameData>.Instance.energyChange = false;
			openView ("MsgView");
		}
		
		// Opens ActivityView on every frame the flag is set; MsgMutiView sets it when its login
		// reward notice is confirmed.
		if (Singleton<GameData>.Instance.showActivityBar) {
			openView ("ActivityView");
		}
	}

	public override void OnPressKeyBack ()
	{
		// Players with blue diamonds, or who have paid, get the native two-button exit dialog.
		// Others get the exit message plus a banner ad. The msgType check keeps a repeated back
		// press from reopening that message.
		if (Singleton<UserInfo>.Instance.BlueDiamond > 0 || Singleton<UserInfo>.Instance.HadPay == 1) {
			string[] parameters = new string[]{gameObject.name, "離開遊戲", "確定要結束遊戲?", "是", "否"};
			SystemObserver.CallAlertDialog (parameters);
		} else {
			if (Singleton<GameData>.Instance.msgType != GameData.MSG_EXIT_GAME) {
				AdMobObserver.hideAd ();
				AdMobObserver.showBanner ("YOUR_ADMOB_AD_UNIT_ID", "", gameObject.name, "MR", "cp", false);
				AdMobObserver.setAdPos (330, 0);
				Singleton<GameData>.Instance.msgType = GameData.MSG_EXIT_GAME;
				openView ("MsgView");
			}
		}
	}
	
	void Awake ()
	{
		if (Singleton<GameData>.Instance.highQualityOn) {
			Application.targetFrameRate = ConstantParam.HIGH_FPS;
		} else {
			Application.targetFrameRate = ConstantParam.LOW_FPS;
		}
		
		_MenuView = this;
		
		backgroundSrc = "main_bg";
        image_folder = "menu";
		
		MusicManager.Instance.SetMusic (0);
	}
	

	public override void drawView ()
	{
		// In trial play, a fixed user ID and cat and pet 3 are forced on every frame.
		if (Singleton<GameData>.Instance.isTryPlay) {
			Singleton<UserInfo>.Instance.UserID = "000-000-000";
			Singleton<GameData>.Instance.catID = 3;
			Singleton<GameData>.Instance.petID = 3;
		} else {
			// lvUpEx is the fraction of the current level completed, treating each mLevelExp Exp
			// as a cumulative total. At LV 3, with level 2 at 100, level 3 at 300 and Exp 200, it
			// is (200-100)/(300-100) = 0.5. Level 1 divides by its own total instead.
			if (Singleton<GlobalTable>.Instance.mLevelExp!=null) {
			if (Singleton<UserInfo>.Instance.LV == 1) {
				int targetLvUpExp = Singleton<GlobalTable>.Instance.mLevelExp.Find (x => x.Level == Singleton<UserInfo>.Instance.LV).Exp;
				Singleton<GameData>.Instance.lvUpEx = (float)Singleton<UserInfo>.Instance.Exp / targetLvUpExp;
			} else {
				int beforeTargetLvUpExp = Singleton<GlobalTable>.Instance.mLevelExp.Find (x => x.Level == Singleton<UserInfo>.Instance.LV - 1).Exp;
				int targetLvUpExp = Singleton<GlobalTable>.Instance.mLevelExp.Find (x => x.Level == Singleton<UserInfo>.Instance.LV).Exp;
				Singleton<GameData>.Instance.lvUpEx = (float)(Singleton<UserInfo>.Instance.Exp - beforeTargetLvUpExp) / (targetLvUpExp - beforeTargetLvUpExp);
			
			}
		}
		}
		
		
			drawUpperInfoBars ();
		
		
		// Six portal frames, advancing four per second.
		int portalFrame = (int)((Time.time-startTime)*4 % 6);
		
		if (Button (626, 306, loadImage ("main_btn_portal" + (portalFrame + 1)), true)) {
			// With a HIDE_STAGE activity at TaskValue2 11, the portal opens MapView. With another
			// value, it opens SubMapView when MapID is not 0, and MapView otherwise.
			if (Singleton<ActivityInfo>.Instance.ActivityList.Find (x => x.TaskType.Equals ("HIDE_STAGE")) != null) {
					Debug.Log("GameData.Instance.MapID:"+Singleton<GameData>.Instance.MapID); 
				if (Singleton<ActivityInfo>.Instance.ActivityList.Find (x => x.TaskType.Equals ("HIDE_STAGE")).TaskValue2 == 11) {
					gc ();
					openView ("MapView");
					if (Singleton<GameData>.Instance.bgMusicOn) {
						audio.Play ();
					}
				} else {
					Debug.Log("GameData.Instance.MapID:"+Singleton<GameData>.Instance.MapID); 
					if (Singleton<GameData>.Instance.MapID != 0) {
						gc ();
						openView ("SubMapView");
						if (Singleton<GameData>.Instance.bgMusicOn) {
							audio.Play ();
						}
					} else {
						gc ();
						openView ("MapView");
						if (Singleton<GameData>.Instance.bgMusicOn) {
							audio.Play ();
						}
					}
				}
			} else {
// 公抗戰重置MapID
                if (Singleton<GameData>.Instance.MapID == 20){
                    Singleton<GameData>.Instance.MapID = 0;
                }
				// Without the activity, the MapID 20 set by MapView's special entry is reset
				// first. Only MapID 1 then returns to SubMapView; any other value opens MapView.
				if (Singleton<GameData>.Instance.MapID == 1) {
					gc ();
					openView ("SubMapView");
					if (Singleton<GameData>.Instance.bgMusicOn) {
						audio.Play ();
					}
				} else {
					gc ();
					openView ("MapView");
					if (Singleton<GameData>.Instance.bgMusicOn) {
						audio.Play ();
					}
				}
			}
		}
		
		
		// The cat toggles 1.5 times a second. Its image name pads catID to two digits, so cat 3
		// with skin 2 gives main_role_cat03_skin2_1 or _2.
		int index = (int)((Time.time-startTime)*3 % 2);
		if (Singleton<GameData>.Instance.skinIndex != 0) {
			if (Button (460, 340, loadImage ("main_role_cat" + Singleton<GameData>.Instance.catID.ToString ("00") + "_skin" + Singleton<GameData>.Instance.skinIndex + "_" + (index + 1), "cat"), TextAnchor.MiddleCenter)) {
			
			openView ("CharSelectView");	
			if (Singleton<GameData>.Instance.soundOn) {
				audio.PlayOneShot (clickClip);	
				audio.PlayOneShot (Singleton<GameData>.Instance.catClip);
			}						
			}
		} else {
			if (Button (460, 340, loadImage ("main_role_cat" + Singleton<GameData>.Instance.catID.ToString ("00") + "_" + (index + 1), "cat"), TextAnchor.MiddleCenter)) {
				
				openView ("CharSelectView");	
				if (Singleton<GameData>.Instance.soundOn) {
					audio.PlayOneShot (clickClip);	
					audio.PlayOneShot (Singleton<GameData>.Instance.catClip);
				}						
			}	
		}
		
		// The pet toggles 3.5 times a second and, like the bottom-row pet button, opens PetView.
		index = (int)((Time.time-startTime)*7 % 2);
			if (Button(280, 250, loadImage ("roleroom_pet" + Singleton<GameData>.Instance.petID.ToString("00") + "_" + (index + 1), "pet"), TextAnchor.MiddleCenter)) {
				openView("PetView");
				if (Singleton<GameData>.Instance.soundOn) {
				audio.PlayOneShot(clickClip);
			}			
			}
		
		// Top row: settings, friends, gift, mail and rank at x 26, 136, 246, 356 and 466.
		int dx = 110;
		int startX = 26;
		int y = 95;
		if (Button(startX,y, loadImage ("main_btn_setting"))) {
			openView ("SettingView");
			if (Singleton<GameData>.Instance.soundOn) {
				audio.PlayOneShot(clickClip);
			}
		}
		if (Button(startX+1*dx,y, loadImage ("main_btn_friend"))) {
			openView ("FriendsView");
			if (Singleton<GameData>.Instance.soundOn) {
				audio.PlayOneShot(clickClip);
			}
		}
		if (Button(startX+2*dx,y, loadImage ("main_btn_gift"))) {
			openView("GiftView");
			if (Singleton<GameData>.Instance.soundOn) {
				audio.PlayOneShot(clickClip);
			}
		}
		
		
		
		// The badge shows whole hundreds of gift points, so 250 points shows 2 and anything under
		// 100 shows no badge. The empty-bodied Button only draws the circle.
		if (Singleton<UserInfo>.Instance.GiftPoint/100 == 0) {
		} else {
			if (Button(startX+2*dx-10,y-20, loadImage("main_circle_bg" ))) {}
			Label(new Rect(startX+2*dx+7, y, 0, 0), string.Format("{0}",(Singleton<UserInfo>.Instance.GiftPoint/100)), Color.white, 26, TextAnchor.MiddleCenter);			
		}
		
		
		if (Button(startX+3*dx,y, loadImage ("main_btn_mail"))) {
			
			// Every third mail visit (count 3, 6, …) sets refreshGiftBox before GiftboxView opens.
			Singleton<GameData>.Instance.seeGiftBox = Singleton<GameData>.Instance.seeGiftBox + 1;
			if ((Singleton<GameData>.Instance.seeGiftBox %3) == 0) {
				Singleton<GameData>.Instance.refreshGiftBox = true;
				}
			openView("GiftboxView");
			if (Singleton<GameData>.Instance.soundOn) {
				audio.PlayOneShot(clickClip);
			}		
		}
		// The mail badge appears only when the gift box list exists and is not empty, and it shows
		// the list's count.
		if (Singleton<GiftBoxInfo>.Instance!=null) {
		if (Singleton<GiftBoxInfo>.Instance.mGiftBox != null) {
		if (Singleton<GiftBoxInfo>.Instance.mGiftBox.Count == 0) {
		} else {
			if (Button(startX+3*dx-10,y-20, loadImage("main_circle_bg" ))) {}
			Label(new Rect(startX+3*dx+7, y, 0, 0), string.Format("{0}",Singleton<GiftBoxInfo>.Instance.mGiftBox.Count), Color.white, 26, TextAnchor.MiddleCenter);			
		}
		}
		}
		if (Button(startX+4*dx,y, loadImage ("main_btn_rank"))) {
			if (Singleton<GameData>.Instance.isTryPlay) {
				Singleton<GameData>.Instance.msgType = 71;
				openView("MsgView");
			} else {
				
			openView("RankView");
			if (Singleton<GameData>.Instance.soundOn) {
				audio.PlayOneShot(clickClip);
			}	
			}
		}
		
		
		// Bottom row: pet, role, gashapon and shop at x 58, 200, 342 and 484, all at y 506.
		int dx2 = 142;
		int startX2 = 58;
		
		int y2 = 506;
		
		if (Button(startX2, y2, loadImage ("main_btn_pet"))) {
			openView("PetView");
			if (Singleton<GameData>.Instance.soundOn) {
				audio.PlayOneShot(clickClip);
			}
		}
		
		if (Button(startX2+(dx2), y2, loadImage ("main_btn_role"))) {
			
			openView("CharSelectView");
			if (Singleton<GameData>.Instance.soundOn) {
				audio.PlayOneShot(clickClip);
				audio.PlayOneShot(Singleton<GameData>.Instance.catClip);
			}						
		}
		
		// The gashapon button blinks four times a second during even seconds and holds frame 1
		// during odd ones. Either way, clicking it loads the Egg scene.
		index = (int)((Time.time-startTime) % 2);
		if (index==0) {
		index = (int)((Time.time-startTime)*8 % 2);
		if (Button(startX2+2*(dx2), y2, loadImage ("main_btn_gashapon_" + (index+1) ))) {
			Application.LoadLevel("Egg");
			if (Singleton<GameData>.Instance.soundOn) {
				audio.PlayOneShot(clickClip);
			}
		}
		} else { 	
		if (Button(startX2+2*(dx2), y2, loadImage ("main_btn_gashapon_1" ))) {
			Application.LoadLevel("Egg");
			if (Singleton<GameData>.Instance.soundOn) {
				audio.PlayOneShot(clickClip);
			}
		}
		}
		
		
		if (Button(startX2+3*(dx2), y2, loadImage ("main_btn_shop"))) {
			
			// Trial play gets message 69 instead of the store; otherwise the store opens with
			// STORE_TAB set to 0.
			if (Singleton<GameData>.Instance.isTryPlay) {
				Singleton<GameData>.Instance.msgType = 69;	//試用版本商店停止服務
				openView("MsgView");
			} else {
			
			openView("StoreView");	
			Singleton<GameData>.Instance.STORE_TAB = 0;	
			if (Singleton<GameData>.Instance.soundOn) {
				audio.PlayOneShot(clickClip);
			}
			}
		}
		
		// event_bg is drawn first with its last argument false, then the current activity's image
		// is drawn on top as the button that opens ActivityView.
		if (Singleton<ActivityInfo>.Instance.ActivityList != null && Singleton<ActivityInfo>.Instance.ActivityList.Count > 0) {
			
		if (Button (650, 80, loadImage ("event_bg", "activity"), TextAnchor.UpperLeft, 0.35f, 0, Color.white, false)) {
		}
				if (Singleton<GameData>.Instance.showActivityBar) {
					//pussed and stop
				} else {
					// The shown activity advances every ten seconds; for example, three activities
					// at 25 s give 2.5 % 3, truncated to 2. The index is not updated while
					// showActivityBar is set.
					Singleton<GameData>.Instance.activityIndex = (int)((Time.time - startTime) * 0.1f % Singleton<ActivityInfo>.Instance.ActivityList.Count);
				}
				
				if (Singleton<GameData>.Instance.activityIndex >= 0 && Singleton<ActivityInfo>.Instance.ActivityList[Singleton<GameData>.Instance.activityIndex].Image != null) { 
				if (Button (650, 80, loadImage (Singleton<ActivityInfo>.Instance.ActivityList[Singleton<GameData>.Instance.activityIndex].Image), TextAnchor.UpperLeft, 0.35f, 0, Color.white, true)) {
					openView ("ActivityView");
					if (Singleton<GameData>.Instance.soundOn) {
						audio.Play ();
					}
				}
					
					// GAME_COLLECT banners add the collect count using the 0,0 format, so 1234
					// reads 1,234 and 5 reads 05.
					if (Singleton<ActivityInfo>.Instance.ActivityList[Singleton<GameData>.Instance.activityIndex].TaskType == "GAME_COLLECT") {
					drawGameCollectNumText(new Vector2(((800)), (166 + 1)), 10, false, string.Format("{0:0,0}", Singleton<GameData>.Instance.collectCount), TextAlignment.Center, true);
					}
				}
		}
	}
	
	public void OpenMsgMutiView(){
		openView("MsgMutiView");
	}
	
}
