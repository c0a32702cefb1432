/*
 * Shows one pending notice at a time, read from GameData flags in a fixed priority: level up,
 * unlocked cat, unlocked stage, daily login reward, then friend count reward. Each OK button
 * clears only its own flag, so the next frame shows the next pending notice. Once none remain, the
 * view exits and sets isOpen to false. Awake publishes the instance through _MsgMutiView for
 * delegates, and OnDestroy clears it.
 */
using UnityEngine;

public class MsgMutiView : BasicView
{
	public static MsgMutiView _MsgMutiView = null;
	public static MsgMutiView delegates() 
	{
		return _MsgMutiView; 
	}
  
	/// <summary>
	/// Brown text colour used by every title and body label.
	/// </summary>
	Color msgColor = new Color32(88, 45, 22,255);

	/// <summary>
	/// Titles are drawn at y 28 and bodies at y 128, both in 650 by 348 rects starting at x 155 and
	/// centred, so the two lines sit 100 apart.
	/// </summary>
	float MSG_BG_X = 155;
	float MSG_BG_TITLE_Y = 28;
	float MSG_BG_Y = 128;

	float MSG_BG_FONT_SIZE = 32;

	int startTime;
	int randomshowcat;
	public bool isOpen;
    
    
    void Awake() 
    {
		if (Singleton<GameData>.Instance.highQualityOn) { 
			Application.targetFrameRate = ConstantParam.HIGH_FPS; } else { Application.targetFrameRate = ConstantParam.LOW_FPS;
		}
		Debug.Log("MsgMutiView");
        _MsgMutiView = this;
    }
	
    protected override void OnDestroy ()
    {		
        _MsgMutiView = null;
    }
	
	void Start ()
	{
		randomshowcat = Random.Range(1, 11);
		startTime = (int)Time.time;
	}


	public override void drawView(){
		
		if (Singleton<GameData>.Instance.isUserLVUP) {
			//升級 恭喜取得免費補充能量＋5張紅鑽石
			drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg","global"));
		Label(new Rect(MSG_BG_X, MSG_BG_TITLE_Y, 650, 348), "恭喜升級", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
		Label(new Rect(MSG_BG_X, MSG_BG_Y, 650, 348), "餅乾補滿及獲得5顆紅鑽石", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
		if (Button(367, 364, loadImage ("btn_ok", "global"))) {
			//按下 確認: 
			Singleton<GameData>.Instance.isUserLVUP = false;
		}
		} else if (Singleton<GameData>.Instance.UnlockCatID != 0) {
			//關卡獲得的喵喵-解鎖
			drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg","global"));
		Label(new Rect(MSG_BG_X, MSG_BG_TITLE_Y, 650, 348), "解鎖喵喵", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
		// The cat name is looked up in mCat by UnlockCatID; OK resets UnlockCatID to 0, which this
		// chain reads as nothing pending.
		Label(new Rect(MSG_BG_X, MSG_BG_Y, 650, 348), ""+Singleton<GlobalTable>.Instance.mCat.Find(x => x.CatID == Singleton<GameData>.Instance.UnlockCatID).CatName, msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
		if (Button(367, 364, loadImage ("btn_ok", "global"))) {
			//按下 確認: 
				Singleton<GameData>.Instance.UnlockCatID = 0;
		}
		} else if (Singleton<GameData>.Instance.UnlockMapID != 0 && Singleton<GameData>.Instance.UnlockStageID != 0) {
			//關卡獲得解鎖
			drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg","global"));

			// This notice needs both UnlockMapID and UnlockStageID to be non-zero; the stage name
			// is found in that map's StageList.
			string title = "解鎖關卡";
			string text = string.Empty;
				string stageName = Singleton<GlobalTable>.Instance.mMapStage.Find(x => x.MapID == Singleton<GameData>.Instance.UnlockMapID).StageList.Find(y => y.StageID == Singleton<GameData>.Instance.UnlockStageID).StageName;
			// For map 2 below level 10, the text shows the level 10 requirement instead of the
			// stage name, the same threshold MapView uses to lock map 2.
			if (Singleton<GameData>.Instance.UnlockMapID == 2) {//EXTEND喵森地圖開放但未解鎖
				if (Singleton<UserInfo>.Instance.LV <10) {
					title = "喵森地圖開放但未解鎖";
					text = "等級不足10級無法進入，\n\n請努力闖關升級唷!!";
				} else {
					text = stageName;
				}
			} else {
				text = stageName;
			}

			Label(new Rect(MSG_BG_X, MSG_BG_TITLE_Y, 650, 348), title, msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
			Label(new Rect(MSG_BG_X, MSG_BG_Y, 650, 348), text, msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
			
		// OK clears both IDs, ending this notice.
		if (Button(367, 364, loadImage ("btn_ok", "global"))) {
			//按下 確認: 
			Singleton<GameData>.Instance.UnlockMapID = 0;
			Singleton<GameData>.Instance.UnlockStageID = 0;
		}
		} else if (Singleton<GameData>.Instance.isGetLoginReward) {
			//每日登入獎勵送出活動
				drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg","global"));
				Label(new Rect(MSG_BG_X, MSG_BG_TITLE_Y, 650, 348), "每日登入獎勵", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
				Label(new Rect(MSG_BG_X, MSG_BG_Y, 650, 348), "恭喜獲得紅鑽石及禮物點數!\n請至信箱領取喔!", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
			// Confirming sets showActivityBar, which makes MenuView open ActivityView, and then
			// clears the reward flag.
			if (Button(367, 364, loadImage ("btn_ok", "global"))) {
				//按下 確認: 渲染中斷開啟領取
				Singleton<GameData>.Instance.showActivityBar = true;
				Singleton<GameData>.Instance.isGetLoginReward = false;
			}
		} else if (Singleton<GameData>.Instance.isGetFriendCountReward) {
			//加好友獎勵送出活動
			
			drawImage(MSG_BG_X, MSG_BG_Y, loadImage("error_bg","global"));
			Label(new Rect(MSG_BG_X, MSG_BG_TITLE_Y, 650, 348), "任務達成", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
			Label(new Rect(MSG_BG_X, MSG_BG_Y, 650, 348), "達成加好友任務！\n請至信箱領取獎勵喔!", msgColor, MSG_BG_FONT_SIZE, TextAnchor.MiddleCenter);
			
			if (Button(367, 364, loadImage ("btn_ok", "global"))) {
				//按下 確認: 
				Singleton<GameData>.Instance.isGetFriendCountReward = false;
			}
			
		} else {
					// No notice is pending, so the view closes.
					exitView();
					isOpen = false; 
		}		
	}
}
