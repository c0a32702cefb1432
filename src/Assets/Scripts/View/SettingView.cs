/*
 * Draws a settings panel on each GUI pass using drawing and button helpers from BasicView. Clicks
 * flip flags on the GameData and UserInfo singletons, and most changes are saved at once through
 * SaveData.Save. The name-visibility toggle works differently: it only changes UserInfo and marks
 * setNotShowName, and the server hears of it when the close button is pressed. Awake registers the
 * instance in a static field and OnDestroy clears it. Further buttons open the tutorial, thanks
 * and message views.
 */
using UnityEngine;

public class SettingView : BasicView {

	public bool NotShowNameTmp = false;
	
	public static SettingView _SettingView = null;
	/// <summary>
	/// Returns the instance stored by Awake, or null before Awake runs or after OnDestroy.
	/// </summary>
	public static SettingView delegates(){
		return _SettingView;
	}

	protected override void OnDestroy(){

		// Clears the static reference so delegates() stops returning a destroyed view.
		_SettingView = null;
		Debug.Log("destory..");
	}
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void Awake(){
		_SettingView = this;
		image_folder ="setting";
	}

	public int[] adjustX = new int[5] ;
	public int[] adjustY = new int[5] ;
	public float bgMusicSlider = 1f;
	public float soundSlider = 1f;
	public float pushSlider = 1f;
	public float hgSlider = 1f;
	int fontSize=35;
	/// <summary>
	/// Records whether name visibility changed while the panel was open, because the server call
	/// waits until close.
	/// </summary>
	bool setNotShowName = false;

	public override void drawView(){
		drawImage(-480,-320, loadImage("main_mask","global"));
		
		// The group uses the background image's rect, so every coordinate until EndGroup is
		// relative to that image.
		GUI.BeginGroup(drawImage(new Vector2(480,320), loadImage("setting_bg"), TextAnchor.MiddleCenter));
		
		Label(76,118,"背景音樂",fontSize,new Color(0.71f,0.25f,0.12f));
		Label(76,208,"音效",fontSize,new Color(0.71f,0.25f,0.12f));
		Label(76,298,"公開名稱",fontSize,new Color(0.71f,0.25f,0.12f));
		Label(76,388,"支援低階手機\n(低於1G RAM)",fontSize,new Color(0.71f,0.25f,0.12f));
		Label(76,478,"操作模式",fontSize,new Color(0.71f,0.25f,0.12f));
			
		
		
		// Each toggle is two buttons, a background and a knob, and a click on either flips the
		// flag. Turning music on saves, selects track 0 and starts playback.
		if(Singleton<GameData>.Instance.bgMusicOn==true){
			if(Button(346,106,loadImage("setting_on_bg")) || Button(436,106,loadImage("setting_btn_music"))){
				Debug.Log("switch off...");
				Singleton<GameData>.Instance.bgMusicOn=false;
				SaveData.Save();
				MusicManager.Instance.StopMusic();
			}	
		}else{
			if(Button(346,106,loadImage("setting_off_bg")) || Button(346,106,loadImage("setting_btn_music"))){
				Debug.Log("switch on...");
				Singleton<GameData>.Instance.bgMusicOn=true;
				SaveData.Save();
				MusicManager.Instance.SetMusic(0);
				MusicManager.Instance.playMusic();
			}	
		}

		if(Singleton<GameData>.Instance.soundOn==true){
			if(Button(346,196,loadImage("setting_on_bg")) || Button(436,196,loadImage("setting_btn_sound"))){
				Debug.Log("switch off...");
				Singleton<GameData>.Instance.soundOn=false;
				SaveData.Save();
			}	
		}else{
			if(Button(346,196,loadImage("setting_off_bg")) || Button(346,196,loadImage("setting_btn_sound"))){
				Debug.Log("switch on...");
				Singleton<GameData>.Instance.soundOn=true;
				SaveData.Save();
			}
		}	

		//公開名稱顯示
		if(Singleton<UserInfo>.Instance.NotShowName==0){
			// A NotShowName of 0 means the name is public. This click neither saves nor contacts
			// the server.
			if(Button(346,286,loadImage("setting_on_bg")) || Button(436,286,loadImage("setting_btn_name"))){
				Debug.Log("switch off...");
				Singleton<UserInfo>.Instance.NotShowName = 1;
				setNotShowName = true;
			}	
		}else{
			if(Button(346,286,loadImage("setting_off_bg")) || Button(346,286,loadImage("setting_btn_name"))){
				Debug.Log("switch on...");
				Singleton<UserInfo>.Instance.NotShowName = 0;
				setNotShowName = true;
			}	
		}
		
		// Unlike the other toggles, the on-state art appears while the flag is false.
		if(Singleton<GameData>.Instance.highQualityOn==false){
			if(Button(346,376,loadImage("setting_on_bg")) || Button(436,376,loadImage("setting_btn_hd"))){
				Debug.Log("switch off...");
				Singleton<GameData>.Instance.highQualityOn=true;
				SaveData.Save();
			}	
		}else{
			if(Button(346,376,loadImage("setting_off_bg")) || Button(346,376,loadImage("setting_btn_hd"))){
				Debug.Log("switch on...");
				Singleton<GameData>.Instance.highQualityOn=false;
				SaveData.Save();
			}	
		}
		
		if(Button(338,460,loadImage("setting_btn_mode" + Singleton<GameData>.Instance.operationMode))){
			// Alternates between the two modes: 1 gives 1%2+1 = 2, and 2 gives 0+1 = 1. A stray 0
			// becomes 1.
			Singleton<GameData>.Instance.operationMode = (Singleton<GameData>.Instance.operationMode % 2)+1;
			SaveData.Save();
			Debug.Log("Now mode is " + Singleton<GameData>.Instance.operationMode);
		}
		
		if(Button(646,110,loadImage("setting_btn_guide"))){
			openView("TutorialView");
		}
		
		if(Button(646,238,loadImage("setting_btn_thk"))){
			openView("ThankView");
		}
		
		if(Button(646,366,loadImage("setting_btn_binding"))){
			// Accounts with GuestBindOK set or a SocialType of 1 or 2 get the social-bind message,
			// and all others get the guest-bind message.
			if(Singleton<GameData>.Instance.GuestBindOK == true || Singleton<SFS2XServer>.Instance.SocialType == 1
				|| Singleton<SFS2XServer>.Instance.SocialType == 2){
				Singleton<GameData>.Instance.msgType =GameData.MSG_SOCIAL_BIND;
				openView("MsgView");
			}else{
				Singleton<GameData>.Instance.msgType =GameData.MSG_GUEST_BIND;
				openView("MsgView");
			}
		}
		
		if(Button(950,5,loadImage("play_btn_close","global"),TextAnchor.UpperRight)){
			// Tells the server only if the setting changed and this is not a try-play session. The
			// flag is reset in every case.
			if(setNotShowName == true){
				if(Singleton<GameData>.Instance.isTryPlay == false){
					Singleton<SFS2XServer>.Instance.setNotShowName(Singleton<UserInfo>.Instance.NotShowName);
				}
			}
			setNotShowName = false;
			exitView();
			Singleton<GameData>.Instance.lastView = string.Empty;
		}
		
		GUI.EndGroup();
		
	}
	
	/// <summary>
	/// Passes the result string to GameData's handler unchanged.
	/// </summary>
	public void WebViewCallBack(string result){
		Singleton<GameData>.Instance.WebViewCallBack(result);
	}
	
	public void iOSCallBack( string msg ){
		Singleton<GameData>.Instance.iOSCallBack(msg);
	}

}
