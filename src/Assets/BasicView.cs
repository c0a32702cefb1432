/*
 * Runs the life cycle, input, screen scaling, modal dialog and audio shared by every view
 * component. Views stack by depth: entering registers the type name in the static depths table,
 * and only the view whose depth equals the highest registered one is focused and reads input. Each
 * OnGUI pass samples the mouse once per frame, feeds pressed, moved or released, fits the 960×640
 * virtual space to the screen through GUI.matrix and calls drawView. Enter and exit coroutines
 * animate alpha, slide or zoom and switch the component on or off.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class BasicView : MonoBehaviour
{
	/// <summary>
	/// Chooses the fill and text colors in StockLabel.
	/// </summary>
	public enum StockState
	{
		Rise,
		Fall,
		LimitUp,
		LimitDown,
		Unchanged
	}
	
	/// <summary>
	/// Selects the enter or exit coroutine; None switches the component on or off at once.
	/// </summary>
	public enum Transition
	{
		Fly,
		Fade,
		Zoom,
		None
	};
	
	/// <summary>
	/// Step rate of the transition coroutines; TIME_DELTA is one step, 1/30 s.
	/// </summary>
	public const int FPS = 30;
	
	/// <summary>
	/// Recomputed every OnGUI; screen = (virtual + frameAdjust) × windowScale.
	/// </summary>
	protected float windowScale = 1.0f;
	protected Vector2 frameAdjust;	
	/// <summary>
	/// UI views are centred with bars on the long side and can slide; other views stretch to the
	/// screen width with no offset.
	/// </summary>
	protected bool isUIView = true;
	public int screenWidth = 960;
	public int screenHeight = 640;
	protected string backgroundSrc;
	private float backgroundAlpha = 1;
	/// <summary>
	/// Touch position in screen pixels with y measured from the top, kept for the button highlight
	/// test.
	/// </summary>
	protected Vector2 originTouchPos;
	protected bool isAnimationComplete;
	private GUISkin guiSkin;
	public int viewDepth;
	/// <summary>
	/// Recomputed each OnGUI: true only while viewDepth equals staticDepth.
	/// </summary>
	public bool isFocused = true;
	
	/// <summary>
	/// Highest registered depth; depths maps view type names to boxed int depths, so two instances
	/// of one type share one entry.
	/// </summary>
	public static int staticDepth = 10;
	public static Dictionary<object,object> depths = new Dictionary<object, object>();
	
	static string dialogText = string.Empty;
	/// <summary>
	/// Static dialog state shared by all views: one dialog at a time, drawn by the focused view,
	/// and while it is up Button, RepeatButton and the text fields of every view are blocked.
	/// </summary>
	protected static bool isShowDialog = false;
	private static int dialogResult;
	private static List<string> callbackFunctions;
	private static List<string> dialogBtns;
	
	protected float transitionTime = 0.25f;
	private float fly_pos_y = 0f;
	private float zoom_scale = 1;
	private Color gui_color = Color.white;
	/// <summary>
	/// Set by any exit transition and cleared when it ends; while true every view's Button is
	/// blocked.
	/// </summary>
	public static bool isAnimating;
	public bool is_leaving;
	
	public BasicView.Transition defaultTransition = Transition.Fade;
	public Transition openTransition = Transition.Fade;
	protected float defaultEnterTime = 0.2f;
	protected float defaultExitTime = 0.1f;
	
	public int pressingCount;
	/// <summary>
	/// Set by a Button under a held touch and cleared on each new press.
	/// </summary>
	public static bool isPressing = false;
	protected bool isMove;
	protected bool isDown;
	protected bool isUp;
	protected Vector2 downPos;
	protected Vector2 tapPos;
	protected float downTime;
	/// <summary>
	/// Frame of the last input sample, so the several OnGUI events of one frame handle a click only
	/// once.
	/// </summary>
	private int inputFrame = -1;
	
	public bool is_comment;
	public static readonly float TIME_DELTA = 1f / FPS;
	
	private float lastInterval;
	private int frames;
	private float fps;
	public float updateInterval = 0.5f;
	
	private void Start()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}
	
	/// <summary>
	/// On resume, a lost connection with OpenGameLogID 0 opens the connection-error message;
	/// otherwise energy other than 5 flags an energy change. Pausing does nothing.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus) {
		
		if (pauseStatus) {

		} else {
			if (Singleton<GameData>.Instance.hadLostConnection && Singleton<GameData>.Instance.OpenGameLogID == 0) {
			    Singleton<GameData>.Instance.msgType = GameData.MSG_CONNECT_ERROR;
				OpenMsgView();
			} else if(Singleton<UserInfo>.Instance.Energy != 5) {
                Singleton<GameData>.Instance.energyChange = true;
			}
		}
		
    }
	
	public virtual void OnGUI()
	{
		if(viewDepth == staticDepth)
			isFocused = true;
		else
			isFocused = false;
		
		// Only the focused view samples input. Mouse y is flipped because Input measures from the
		// bottom and GUI from the top, then converted to virtual units. Down, up and held are
		// exclusive, so a press and release in one frame give only pressed.
		if (isFocused && inputFrame != Time.frameCount) {
			inputFrame = Time.frameCount;
			originTouchPos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			Vector2 pos = adjustedScreenPos(originTouchPos);
	        if (Input.GetMouseButtonDown(0)) {
	            pressed(pos);
	        } else if (Input.GetMouseButtonUp(0)) {
	            released(pos);
	        } else if (Input.GetMouseButton(0)) {
	            moved(pos);
	        }
		}
		
		// Lower GUI.depth draws in front, so views with higher depth cover those below.
		GUI.depth = 500 - viewDepth;
		GUI.skin = guiSkin;
		
		// "black" draws the UI 00 texture at the transition alpha, "00" draws it at a fixed 0.2
		// alpha, and any other name is loaded with loadImage at the transition alpha, each
		// covering Screen.width × Screen.height.
		if(backgroundSrc == "black"){
			var tmp_bg_color = GUI.color;
			tmp_bg_color.a = backgroundAlpha;
			GUI.color = tmp_bg_color;
	        
	        GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),uiTex("00"),ScaleMode.ScaleAndCrop,false);	
			
			GUI.color = Color.white;	
		}else if(backgroundSrc == "00"){
			var tmp_bg_color = GUI.color;
			tmp_bg_color.a = 0.2f;
			GUI.color = tmp_bg_color;	
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),uiTex("00"),ScaleMode.ScaleAndCrop,false);	
			
			GUI.color = Color.white;
		}else{
	        if (!string.IsNullOrEmpty(backgroundSrc))
			{
				var tmp_bg_color = GUI.color;
				tmp_bg_color.a = backgroundAlpha;
				GUI.color = tmp_bg_color;
	        	GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),loadImage(backgroundSrc),ScaleMode.ScaleAndCrop,false);	
				GUI.color = Color.white;
			}
        }
		
		// Screens wider than 3:2 fit the height and centre horizontally; others fit the width and
		// centre vertically. For 1920×1080, windowScale is 1080/640 = 1.6875, the visible width
		// 1137.8 units and frameAdjust.x (1137.8 - 960)/2 ≈ 88.9. For UI views fly_pos_y × 800
		// pushes the view down during a fly transition.
		if ((Screen.width > Screen.height * 1.5f))
		{
			if (isUIView)
			{
				windowScale = Screen.height / 640.0f;
				frameAdjust.x = (Screen.width / windowScale - 960) / 2.0f ;	
				frameAdjust.y = fly_pos_y * 800;
			}
			else
			{
				frameAdjust.x = 0;
				frameAdjust.y = 0;
				windowScale = Screen.width / 960.0f;
			}
		}
		else
		{
			windowScale = Screen.width / 960.0f;
			
			if (isUIView)
			{
				frameAdjust.x = 0;
				frameAdjust.y = (Screen.height / windowScale - 640) / 2.0f + fly_pos_y * 800;	
			}
			else
			{
				frameAdjust.x = 0;
				frameAdjust.y = 0;
			}		
		}
		
		// Visible height in virtual units, above 640 on screens taller than 3:2.
		screenHeight = (int)(Screen.height / windowScale);
		
		// Every later GUI call in this pass works in virtual units through this matrix.
		GUI.matrix = Matrix4x4.TRS((Vector3)(frameAdjust * windowScale), Quaternion.identity, Vector3.one * windowScale);
		
		if (zoom_scale != 1)
		{
			// The zoom pivots on the virtual centre (480, 320).
			GUIUtility.ScaleAroundPivot(new Vector2(zoom_scale,zoom_scale),new Vector2(480,320));
		}
		
		// gui_color carries the fade alpha into everything drawView draws.
		GUI.color = gui_color;
		
		drawView();
		
		// Drawn after the view so it lies on top, and only by the focused view.
		if (isShowDialog && isFocused) 
		{
			drawDialog();
		}
	}
	
	public virtual void Update()
	{
		// Escape closes an open dialog first; only without one does it reach OnPressKeyBack.
		if (isFocused) {
			// 返回鍵
			if (Input.GetKeyUp(KeyCode.Escape)) { 
				if (isShowDialog) {
						closeDialog();
				} else {
					OnPressKeyBack();
				}
			}
		}
		
		//check dialog in game
	    if(Singleton<GameData>.Instance.msgType == GameData.MSG_CONNECT_ERROR || Singleton<GameData>.Instance.msgType == GameData.MSG_LINK_ERROR)
	    	if(Singleton<GameData>.Instance.OpenGameLogID == 0)
	   			OpenMsgView();
	}
	
	public virtual void OnPressKeyBack()
	{
		NSLog(this.GetType() + ": OnPressKeyBack ");
	}
	
	public virtual void ClickYES(string result)
	{
		// Dialog callback target: the result "1" quits the application.
		if (result.Equals("1")) {
			Application.Quit ();
		}
	}
	
	public virtual void ClickNO(string result)
	{
	}
	
	public virtual void comment()
	{	
		// Writes a persistent PlayerPrefs flag, then opens an external page.
		PlayerPrefs.SetInt ("alreadyComment1.3.1", 1); 
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.app");
	}
	
	public virtual void quit()
	{
		Debug.Log("quit");
		Application.Quit();
	}
	
	/// <summary>
	/// Replaces any open dialog. The arrays are copied into lists; btnimgname names the button
	/// images and callback the methods invoked on the view that draws the dialog.
	/// </summary>
	public static void showDialog(string text, string[] btnimgname, string[] callback)
	{
		dialogText = text;
		dialogResult = 0;
		isShowDialog = true;
		callbackFunctions = new List<string>(callback);
		dialogBtns = new List<string>(btnimgname);
		NSLog("showDialog: " + text);
	}
	
	public static void showDialog(string text, string[] callback)
	{
		// Two callbacks get exit and ok buttons, one callback an ok button; otherwise, null
		// included, one ok button with a callback named "ok".
		if (callback != null && callback.Length == 2) {
			string[] tmp = new[] {"exit","ok"};
			showDialog(text, tmp, callback);
		} else 
		if (callback != null && callback.Length == 1) {
			string[] tmp = new[] {"ok"};
			showDialog(text, tmp, callback);
		} else {
			string[] tmp = new[] {"ok"};
			string[] tmp2 = new[]{"ok"};
			showDialog(text, tmp, tmp2);
		}
	}
	
	public static void showDialog(string text)
	{
		showDialog(text, null);
	}
	
	public static void closeDialog()
	{
		isShowDialog = false;
	}
	
	/// <summary>
	/// With two callbacks, button 0 sits at the board's top right with result 2 and button 1 at the
	/// bottom centre with result 1. Callbacks are deferred through Invoke with zero delay, and an
	/// empty name skips the call.
	/// </summary>
	private void drawDialog()
	{
		GUI.BeginGroup(new Rect(201,229,600,222), loadImage("board_c1"));
		Label(new Rect(10,10,538,162), dialogText, Color.black, 30, TextAnchor.MiddleCenter);
		
		if(callbackFunctions!=null && callbackFunctions.Count == 2)
		{
			if (SuperButton(478, 0, loadImage(dialogBtns[0]))) {
				dialogResult = 2;
				closeDialog();
				playSound("Effect 00003");
				if (callbackFunctions[0] != string.Empty)
					Invoke(callbackFunctions[0],0);

			}
			if (SuperButton(199, 142, loadImage(dialogBtns[1]))) {
				dialogResult = 1;
				closeDialog();
				playSound("Effect 00003");
				if (callbackFunctions[1] != string.Empty)
					Invoke(callbackFunctions[1],0);
			}
		}
		else if(callbackFunctions!=null && callbackFunctions.Count == 1)
		{
			if (SuperButton(199, 142, loadImage(dialogBtns[0]))) {
				playSound("Effect 00003");
				closeDialog();
				if (callbackFunctions[0] != string.Empty)
					Invoke(callbackFunctions[0],0);
			}
		}
		else if(dialogBtns!=null && dialogBtns.Count > 0)
		{
			if (SuperButton(199, 142, loadImage(dialogBtns[0]))) {
				playSound("Effect 00003");
				closeDialog();
			}
		}
		
		
		
		GUI.EndGroup();
	}
	
	public virtual void OpenMsgView()
    {
        openView("MsgView");
    }
	
	public virtual void enterView()
	{
		enterViewWithAnimation(defaultTransition, defaultEnterTime);
	}
	
	public virtual void exitView()
	{
		exitViewWithAnimation(defaultTransition, defaultExitTime);
	}
	
	protected virtual void OnEnable()
	{
		// Every enable, including the first after AddComponent, starts the default enter
		// transition.
		enterView();
	}
	
	protected virtual void OnDisable()
	{
		
	}
	
	protected virtual void OnDestroy()
	{
		// Removes the depth entry at once so focus returns to the next view.
		exitViewWithAnimation(Transition.None);
	}
	
	public virtual Component getView(string name)
	{
		// Looks up another view component on this GameObject by type name.
		return gameObject.GetComponent(name);
	}
	
	//used for UI views
	public virtual BasicView openView(string name)
	{
		// Views are components on this one GameObject: an existing one is re-enabled, which runs
		// OnEnable and so its enter transition; a missing one is added by type name, which also
		// enables it. The cast throws if the named component is not a BasicView.
		NSLog("openView: " + name);
		
		var view = (BasicView)gameObject.GetComponent(name);
		if (view)
		{
			view.enabled = true;	
		}
		else
		{
			view = (BasicView)gameObject.AddComponent(name);	
		}
		
		return view;
	}
	
	private void initialize()
	{
		// Runs on every enter: resets scroll state, reloads the skin, makes sure the audio players
		// exist and sets label wrapping.
		scrollTarget = Vector2.zero;
		_scrollSmooth = Vector2.zero;
		guiSkin = (GUISkin)Resources.Load("GUISkin");
		soundSetting();
		
		labelStyle.wordWrap = true;
		labelStyle.clipping = TextClipping.Overflow;
	}
	
	public virtual void enterViewWithAnimation(Transition transitionAnimation)
	{
		enterViewWithAnimation(transitionAnimation, defaultEnterTime);
	}
	
	public virtual int sortDepth()
	{
		// Largest registered depth, never below 10; with depths 11 and 13 registered it returns
		// 13.
		var maxDepth = 10;
		foreach(var d in depths.Keys)
		{
			var depth = (int)depths[d];
			
			if(depth > maxDepth)
				maxDepth = depth;
		}
		
		return maxDepth;
	}
	
	
	
	/* 動畫開始
	 * 
	 */
	public virtual void enterViewWithAnimation(Transition transitionAnimation, float duation)
	{
		// The view takes the next depth above all registered views and becomes the top, so the
		// previous top loses focus; with an empty table it gets 11 and staticDepth becomes 11.
		// Re-entering a view of the same type overwrites its entry.
		initialize();
		transitionTime = duation;
		
		viewDepth = sortDepth() + 1;
		
		depths[GetType().Name] = viewDepth;
		
		staticDepth = sortDepth();
		
		switch (transitionAnimation) {
			
			case Transition.Fade:
				StartCoroutine(fadeIn());
				break;
			
			case Transition.Fly:
				StartCoroutine(flyIn());		
				break;
			
			case Transition.Zoom:
				StartCoroutine(zoomIn());	
				break;
			
			case Transition.None:
				isAnimationComplete = true;
                this.enabled = true;
				break;		
		}
	}
	
	public virtual void exitViewWithAnimation(Transition transitionAnimation)
	{
		exitViewWithAnimation(transitionAnimation, defaultExitTime);
	}
	
	public virtual void exitViewWithAnimation(Transition transitionAnimation, float duation)
	{
		// The entry is removed first, so focus passes to the next-highest view while this one
		// still animates out.
		depths.Remove(GetType().Name);
		staticDepth = sortDepth();
		
		// isAnimating is static, so buttons in every view stay blocked until the exit coroutine
		// finishes.
		isAnimating = true;
		
		transitionTime = duation;
		
		switch (transitionAnimation) {
			
			case Transition.Fade:	
				StartCoroutine(fadeOut());
				break;
			
			case Transition.Fly:
				StartCoroutine(flyOut());		
				break;
			
			case Transition.Zoom:
				StartCoroutine(zoomOut());	
				break;
			
			case Transition.None:
				isAnimating = false;
				isAnimationComplete = false;
                this.enabled = false;
				break;	
		}
	}
	
	/// <summary>
	/// Each 1/30 s step adds TIME_DELTA / transitionTime to the alpha, so 0.2 s takes about six
	/// steps. fly_pos_y = 1 - sin(alpha × π/2) eases from 1 to 0, lifting the view from 800 units
	/// below; at alpha 0.5 it is about 0.29.
	/// </summary>
	IEnumerator<WaitForSeconds> flyIn()
	{
		isAnimationComplete = false;
        this.enabled = true;
		backgroundAlpha = 0f;
		fly_pos_y = 1f;
		
		while(backgroundAlpha < 1)
		{
			yield return new WaitForSeconds(TIME_DELTA);
			backgroundAlpha += TIME_DELTA / transitionTime;
			fly_pos_y = 1f - Mathf.Sin(backgroundAlpha * (float)Math.PI * 0.5f);	
		}
		
		fly_pos_y = 0f;
		backgroundAlpha = 1f;
		isAnimationComplete = true;
	}
	
	/// <summary>
	/// Runs the same curve backwards, changing before the first wait, then disables the component
	/// and clears isAnimating.
	/// </summary>
	IEnumerator<WaitForSeconds> flyOut()
	{
		isAnimationComplete = false;
		
		while(backgroundAlpha > 0)
		{
			backgroundAlpha -= TIME_DELTA / transitionTime;
			fly_pos_y = 1f - Mathf.Sin(backgroundAlpha * (float)Math.PI * 0.5f);	
			yield return new WaitForSeconds(TIME_DELTA);
		}
		
		isAnimating = false;
		fly_pos_y = 0f;
		backgroundAlpha = 1f;
        this.enabled = false;
	}

	/// <summary>
	/// The alpha ramps through gui_color, which OnGUI applies to all drawing; the final snap to
	/// white and 1 removes any overshoot past 1.
	/// </summary>
	IEnumerator<WaitForSeconds> fadeIn()
	{
		isAnimationComplete = false;
        this.enabled = true;

		backgroundAlpha = 0f;
		gui_color.a = backgroundAlpha;
		
		while (backgroundAlpha < 1)
		{
			yield return new WaitForSeconds(TIME_DELTA);
			backgroundAlpha += TIME_DELTA / transitionTime;
			gui_color.a = backgroundAlpha;
		}

		gui_color = Color.white;
		backgroundAlpha = 1f;
		isAnimationComplete = true;
	}
	
	IEnumerator<WaitForSeconds> fadeOut()
	{
		isAnimationComplete = false;
		
		while(backgroundAlpha > 0)
		{
			backgroundAlpha -= TIME_DELTA / transitionTime;
			gui_color.a = backgroundAlpha;
			yield return new WaitForSeconds(TIME_DELTA);
		}
		
		isAnimating = false;
		gui_color = Color.white;
		backgroundAlpha = 1f;
        this.enabled = false;
	}
	
	/// <summary>
	/// The scale follows 1.1 × sin(alpha × 0.6π): it reaches 1.1 at alpha ≈ 0.83 and is about 1.05
	/// at alpha 1 before the final snap to 1, a slight overshoot.
	/// </summary>
	IEnumerator<WaitForSeconds> zoomIn()
	{
		isAnimationComplete = false;
        this.enabled = true;
		
		backgroundAlpha = 0f;
		zoom_scale = 0.01f ;
		
		while (backgroundAlpha < 1)
		{
			yield return new WaitForSeconds(TIME_DELTA);
			backgroundAlpha += TIME_DELTA / transitionTime;
			zoom_scale = (Mathf.Sin(backgroundAlpha*(float)Math.PI*0.6f)) * 1.1f;
		}
		
		zoom_scale = 1;
		backgroundAlpha = 1f;
		isAnimationComplete = true;
	}
	
	/// <summary>
	/// Shrinks linearly from 1 toward 0.2 as the alpha falls, then resets the scale and disables
	/// the component.
	/// </summary>
	IEnumerator<WaitForSeconds> zoomOut()
	{
		isAnimationComplete = false;
		
		while(backgroundAlpha > 0)
		{
			backgroundAlpha -= TIME_DELTA / transitionTime;
			zoom_scale = (backgroundAlpha) * 0.8f + 0.2f;
			yield return new WaitForSeconds(TIME_DELTA);
		}
		
		isAnimating = false;
		zoom_scale = 1;
		backgroundAlpha = 1f;
        this.enabled = false;
	}
	/// <summary>
	/// Starts a new touch: clears drag and highlight state and records the down position and time.
	/// A scroll gesture starts only if the press lies inside the last scroll view's rect with no
	/// dialog up.
	/// </summary>
	protected virtual void pressed(Vector2 pos)
    {
			isPressing = false;
			pressingCount = 0;
			isDown = true;
			isUp = false;
			isMove = false;
			downPos = pos;
			tapPos = pos;
			downTime = Time.time;
			
			if (isShowDialog == false && isFocused && _scrollRect.Contains(pos))
			{
				_scrollGesture = true;
			}
		
		OnPress(pos);
    }

    /// <summary>
    /// Adds each step's drag distance to scrollTarget on axes where content exceeds the frame. Once
    /// the touch is more than 20 units from where it went down, isMove stays set until the next
    /// press and Button reports no clicks.
    /// </summary>
    protected virtual void moved(Vector2 pos)
    {
		if (_scrollGesture)
		{
			if (_contentSize.x > _scrollRect.width)
			{
				scrollTarget.x += pos.x - tapPos.x;
			}
			
			if (_contentSize.y > _scrollRect.height)
			{
				scrollTarget.y += pos.y - tapPos.y;
			}
		}
		
		tapPos = pos;
		
		if ((downPos - pos).magnitude > 20)
		{
			isMove = true;
		}
		
        OnMove(pos);
    }
	
    /// <summary>
    /// Clamps the target between frame size minus content size and 0, then snaps to whole item
    /// sizes. With frame width 600, content 1800 and item 600, a target of -700 stays within
    /// [-1200, 0] and rounds to -600.
    /// </summary>
    protected virtual void released(Vector2 pos)
    {
		tapPos = Vector2.zero;
		isDown = false;
		isUp = true;
		
        if (_scrollGesture)
		{
			if (_scrollRect.width < _contentSize.x)
			{
				scrollTarget.x = Mathf.Clamp(scrollTarget.x, _scrollRect.width - _contentSize.x, 0);
			}
			
			if (_scrollRect.height < _contentSize.y)
			{
				scrollTarget.y = Mathf.Clamp(scrollTarget.y, _scrollRect.height - _contentSize.y, 0);
			}
			
			scrollTarget.x = Mathf.Round(scrollTarget.x / _itemSize.x) * _itemSize.x;
			scrollTarget.y = Mathf.Round(scrollTarget.y / _itemSize.y) * _itemSize.y;
			
			_scrollGesture = false;
		}
		
        OnRelease(pos);
    }
	
	
	#region sound method
	/// <summary>
	/// Audio state is static, so all views share one music player, one effects player and one queue
	/// end time.
	/// </summary>
	public static int musicId;
	public static GameObject musicPlayer;
	public static GameObject soundPlayer;
	public static float soundEndTime;
	public static float musicVol = 0.5f;
	public static float soundVol = 0.5f;
	public static bool isSound = true;
	
	/// <summary>
	/// Creates each player once, parented to the main camera with a large minimum distance so
	/// distance does not lower the volume, then applies the current volumes.
	/// </summary>
	public static void soundSetting()
	{
		if(musicPlayer == null){
			musicPlayer = new GameObject("MusicPlayer");
    		musicPlayer.AddComponent(typeof(AudioSource));
			musicPlayer.audio.minDistance = 10000;
    		musicPlayer.transform.parent = Camera.main.transform;
		}
		
		if(soundPlayer == null){
			soundPlayer = new GameObject("SoundPlayer");
    		soundPlayer.AddComponent(typeof(AudioSource));
			soundPlayer.audio.minDistance = 10000;
			soundPlayer.transform.parent = Camera.main.transform;
		}
        
		soundPlayer.audio.volume = soundVol;
        musicPlayer.audio.volume = musicVol;
	}
	
	public static void stopSound()
	{
		musicPlayer.audio.Stop();
	}
	
	public static void mute()
	{
		// Stops both players, zeroes the volumes and clears isSound, after which playSound and
		// playMusic do nothing.
		soundPlayer.audio.Stop();
		musicPlayer.audio.Stop();
		musicVol = 0;
		soundVol = 0;
		isSound = false;
		soundSetting();
	}
	
	public static bool isSoundEnd()
	{
		return Time.time >= soundEndTime;
	}
	
	public virtual void musicEnd()
	{
		playBgSound();
	}
	
	public virtual void checkBgSound()
	{
		if(!musicPlayer.audio.isPlaying)
			playBgSound();
	}
	
	public virtual void playBgSound()
	{
		// Builds the track name from musicId with two digits, so 3 gives "rich03", retrying the
		// load up to ten times, then plays it once; playMusic schedules musicEnd at the track's
		// end, which calls back here, so the music keeps cycling.
		int tryTime = 0;
		
		 string fileName;
		
		 AudioClip clip;
		
		do
		{
			fileName = string.Format ("rich{0:00}", musicId);
			
			clip = (AudioClip)Resources.Load("Sound/music/"+fileName);
			
			tryTime ++;
			
		}while(clip == null && tryTime < 10);
		
		playMusic(fileName, false);
	}
	
	public virtual void playSound(string name)
	{	
		playSound(name, "effect/");		
	}
	
	public virtual void playSound(string name, string file)
	{	
		// Looks for the clip under Sound/ plus file first, then under the language text folder;
		// nothing plays if neither exists.
		if(isSound)
		{
			AudioClip clip = (AudioClip)Resources.Load("Sound/"+file+name);
	        if (clip) {
				soundPlayer.audio.PlayOneShot(clip);
			} else {
				
				String fileName = getText_forder(language) + name;
				clip = (AudioClip)Resources.Load("Sound/" + file + fileName);
			    if (clip) {
					soundPlayer.audio.PlayOneShot(clip);
				}
			}
		}
	}

    public virtual void playSoundQueue(string name)
    {
        StartCoroutine(playSoundThread(name));
    }

    public virtual IEnumerator<WaitForSeconds> playSoundThread(string name)
    {
        // Queues effects back to back through the static soundEndTime. When idle the clip plays
        // now; otherwise the end time is extended and the clip waits for the earlier ones. With
        // the end at 5 s, the time 3 s and a 2 s clip, it waits 2 s, plays at 5 s, and the end
        // becomes 7 s.
        AudioClip clip = (AudioClip)Resources.Load("Sound/" + name);
        if (clip) {

            float deltaTime = soundEndTime - Time.time;
            if (deltaTime <= 0) {
                soundPlayer.audio.PlayOneShot(clip);
                soundEndTime = Time.time + clip.length;
            } else {
                soundEndTime += clip.length;
                yield return new WaitForSeconds(deltaTime);
                soundPlayer.audio.PlayOneShot(clip);
            }
        } else {
            NSLog("playSound: " + name + " NOT found.");
        }
    }
	
	public virtual void playMusic(string name, bool loop)
	{
		playMusic(name, loop, true);
	}
	
	public virtual void playMusic(string name, bool loop, bool callback)
	{	
		if(isSound && musicVol != 0)
		{		
			// A different clip is loaded and started after cancelling any pending musicEnd, so an
			// earlier track's callback cannot cut in; a non-looping clip with callback schedules
			// musicEnd at its length. The same clip, if stopped, is restarted.
			if (musicPlayer.audio.clip == null || musicPlayer.audio.clip.name != name) {
				AudioClip clip = (AudioClip)Resources.Load("Sound/music/"+name);
			    if (clip == null) {
					NSLog("playMusic: " + name + " is null");
				} else {
					musicPlayer.audio.volume = musicVol;
			        musicPlayer.audio.loop = loop;
			        musicPlayer.audio.clip = clip;
					musicPlayer.audio.Play();
					
					CancelInvoke("musicEnd");
					if (!loop && callback) {
						Invoke("musicEnd", clip.length);
					}
				}
			}
			else if(musicPlayer.audio.clip.name == name && !musicPlayer.audio.isPlaying)
				musicPlayer.audio.Play ();
        }
	}
	
	#endregion sound method
	
	#region covnert asset or string	
	public static Dictionary<object, object> assetbundles = new Dictionary<object, object>();
	/// <summary>
	/// Texture cache shared by every view and keyed by name alone; gc empties it.
	/// </summary>
	private static Dictionary<string, object> guiTextures = new Dictionary<string, object>();
	/// <summary>
	/// Language number used for image and sound folder lookups.
	/// </summary>
	public static int language = 1;
	
	public static string loadString(string id)
	{
		// Returns the id unchanged.
		return id;
	}
	
	public static string getImageForder(int _language)
	{
		// Appends a suffix for languages 1 to 3; any other number, 0 included, gives the base
		// folder that loadImage uses as its last fallback.
		var imageForder = "iPhone";
		
		switch (_language) 
		{
			case 1:
				imageForder += "_tw";
				break;
			
			case 2:
				imageForder += "_en";
				break;
			
			case 3:
				imageForder += "_cn";
				break;
		}
	
		return imageForder + ".lproj/";
	}
	public static string getText_forder(int _language)
	{
		// Language 2 picks its own folder; every other number gets the language 1 folder.
		var imageForder = "zh-Hant-TW.lproj/";
		
		switch (_language) 
		{
			case 1:
				imageForder = "zh-Hant-TW.lproj/";
				break;
			
			case 2:
				imageForder = "en.lproj/";
				break;
			
		}
		return imageForder;
	}
	#endregion convert
	
	#region gargage collection
	public static void gc()
	{
		// Drops the texture cache so later draws reload their images, then frees unused assets and
		// forces a collection.
		Debug.Log("GC BasicView...");
		guiTextures.Clear();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	#endregion
	
	
}
