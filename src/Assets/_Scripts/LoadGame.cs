/*
 * Loading screen shown while the server opens a game. Start asks SFS2XServer to open one, and
 * Update raises the shared progress by one per frame, up to 90, while OpenGameOK is 0. drawView
 * draws the background, a randomly chosen animated cat, the percentage, and a bar clipped to that
 * percentage.
 */
using UnityEngine;

public class LoadGame : BasicView
{
	public const int LOAD_START_ERR = 41;

	public static LoadGame _LoadGame = null;

	public static LoadGame delegates() {
		return _LoadGame;
	}

	int startTime;
	int randomshowcat;

	void Awake(){
		if (Singleton<GameData>.Instance.highQualityOn == true){
			Application.targetFrameRate =ConstantParam.HIGH_FPS;
		}else{
			Application.targetFrameRate =ConstantParam.LOW_FPS;
		}
		_LoadGame = this;
		image_folder = string.Empty;
		backgroundSrc = string.Empty;
	}

	void Start () {
		startTime = (int)Time.time;
		// Gives 1 to 11, since the int Range excludes 12, and it is formatted as two digits.
		randomshowcat = UnityEngine.Random.Range (1, 12);
		Singleton<GameData>.Instance.loadbarprocess = 0;
		Singleton<GameData>.Instance.OpenGameOK = 0;
		Singleton<SFS2XServer>.Instance.OpenGame(0);
	}

	public override void Update () {
		base.Update ();
		//等待伺服器開局,讀條最多跑到90
		if (Singleton<GameData>.Instance.OpenGameOK == 0 && Singleton<GameData>.Instance.loadbarprocess < 90) {
			Singleton<GameData>.Instance.loadbarprocess++;
		}
	}

	protected override void OnDestroy () {
		_LoadGame = null;
	}

	public override void drawView() {
		drawImage(0, 0, loadImage("main_bg", "global"));
		// Cycles frames 1 to 3 every 0.1 s; 0.25 s past startTime gives index 2, which is frame 3.
		int index = (int)((Time.time - startTime) * 10) % 3;
		drawImage(415, 223, loadImage("cat"+randomshowcat.ToString("00")+"_"+(index+1), "cat"));
		Label(new Rect(155, 128, 650, 600), "遊戲讀取中 " + Singleton<GameData>.Instance.loadbarprocess + "%", Color.black, 26, TextAnchor.MiddleCenter);

		drawImage(new Rect(230, 520, 500, 40), loadImage("main_lvbar_bg", "global"));
		// A group 500*progress/100 wide clips the full bar, so at 45 it shows 225 pixels.
		GUI.BeginGroup(new Rect(230, 520, 500 * Singleton<GameData>.Instance.loadbarprocess / 100f, 40));
		drawImage(new Rect(0, 0, 500, 40), loadImage("main_lvbar", "global"));
		GUI.EndGroup();
	}
}
