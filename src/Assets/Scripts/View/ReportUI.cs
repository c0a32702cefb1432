/*
 * Shows the end-of-stage result screen: the score and coin digits roll and then settle, the level
 * shows its digits, the experience bar animates up to its new fraction, medal and item icons
 * appear, and sprites fall as a particle effect. Start reads the singleton report, user and table
 * data, fills the sprite renderers and starts the coroutines. Update steps the particles and eases
 * the icon scales, and it takes taps once loadingDone is set. drawView paints the immediate-mode
 * parts of the screen: either the experience bar or, after OK when a friend was surpassed, a
 * scrolling strip of the friends passed. Leaving always clears the consumed-item list and loads
 * the "UI" scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReportUI : BasicView {

	/// <summary>
	/// Number of particles in the falling or spring effect; it sizes cashInfo, cashSpeed and
	/// itemType.
	/// </summary>
	private const int CASH_NUM = 20;
	/// <summary>
	/// Used as the number of random digit frames in the roll animations, as the split between
	/// right- and left-moving spring particles, and as the random range in fallCashCreate.
	/// </summary>
	private const int CASH_FRAME_NUM = 10;
	private const int CASH_FRAME_TIME = 5;

	/// <summary>
	/// Digit renderers are ordered from least significant, so index 0 is the ones digit.
	/// </summary>
	private SpriteRenderer[] CoinSpriteRenderer;
	private SpriteRenderer[] ScoreSpriteRenderer;
	private SpriteRenderer[] ExpSpriteRenderer;
	private SpriteRenderer[] LVSpriteRenderer;

	private int current_showCoin = 0;
	private int current_showScore = 0;

	private GameObject goldReward;
	private GameObject silverReward;
	private GameObject copperReward;

	private GameObject Bg;
	private GameObject Coin;
	private GameObject LV;
	private GameObject BtnOK;
	private GameObject BtnRankOK;
	private GameObject Reward;
	private GameObject LVUP;
	private GameObject clue;
	private GameObject treasure;
	private GameObject lvupitem;
	private GameObject[] gameget;
	private GameObject Cat;

	/// <summary>
	/// Next free gameget slot, shared by showTreasure, showLVUpItem and showClue in the order Start
	/// calls them.
	/// </summary>
	private int showgetindex = 0;

	/// <summary>
	/// Bar fill fraction from 0 to 1, driven by showExpBar and read by drawView for both the bar
	/// width and the percentage.
	/// </summary>
	private float showEXP = 0;
	/// <summary>
	/// Gates tap handling in Update; set right away in try-play, otherwise when showExpBar
	/// finishes.
	/// </summary>
	private bool loadingDone = false;

	/// <summary>
	/// Set when OK switches to the rank layout; drawView only draws the friend strip once this is
	/// true.
	/// </summary>
	private bool goNext = false;

	private int startTime;

	/// <summary>
	/// Chooses the particle behaviour: 0 falling, 1 spring burst, 2 frozen in Update but created
	/// the falling way.
	/// </summary>
	private int passEffectType = 0;

	private bool isPush;

	public enum FallItemType{
		Snow = 1,
		SnowFlake,
		Santa,
	}
	// Use this for initialization
	void Awake(){
		// better playerbackground scale
		if(SystemInfo.deviceModel.Contains("iPad") || SystemInfo.deviceModel.Contains("iMac")){
			GameObject playerBackground = GameObject.Find("Report");
			playerBackground.transform.localScale = new Vector3(0.9f,0.9f,1);
		}
		
		// The banner shows only for users with no BlueDiamond and HadPay not equal to 1.
		if(Singleton<UserInfo>.Instance.BlueDiamond>0 || Singleton<UserInfo>.Instance.HadPay==1){
		}else{	
			AdMobObserver.showBanner("YOUR_ADMOB_BANNER_UNIT_ID", string.Empty, gameObject.name, "SmallB", "bc", false);
		}
		initCashes(); // add to awake, or animation will begin after initCash
	}

	void Start () {
		startTime = (int)Time.time;

		Bg = GameObject.Find ("Report/Bg");
		Coin = GameObject.Find ("Report/Coin");
		LV = GameObject.Find ("Report/LV");
		BtnOK = GameObject.Find ("Report/btn_ok");
		BtnRankOK = GameObject.Find ("Report/btn_rank_ok");
		// The rank OK button stays hidden until the OK tap swaps the screen to the rank layout.
		BtnRankOK.SetActive (false);
		Reward = GameObject.Find ("Reward");
		loadingDone = false;

		if (Singleton<GameData>.Instance.soundOn) {
			audio.Play ();		
		}

		// Array sizes match the scene children found below: 5 coin digits, 8 score digits, 3 level
		// digits.
		CoinSpriteRenderer = new SpriteRenderer[5];

		ScoreSpriteRenderer = new SpriteRenderer[8];
		LVSpriteRenderer = new SpriteRenderer[3];
		for (int i=0; i<3; i++) {
			LVSpriteRenderer[i] = GameObject.Find("Report/LV/LV"+i).GetComponent<SpriteRenderer>(); // LOAD LevelUp GameObject
		}

		for (int i=0; i<5; i++) {
			CoinSpriteRenderer [i] = GameObject.Find ("Report/Coin/coin" + i).GetComponent<SpriteRenderer> (); // LOAD CoinNumber
		}

		for (int i=0; i<8; i++) {
			ScoreSpriteRenderer[i] = GameObject.Find("Report/Score/score"+i).GetComponent<SpriteRenderer>();
		}

		goldReward = GameObject.Find ("Reward/reward_gold_show");
		silverReward = GameObject.Find ("Reward/reward_silver_show");
		copperReward = GameObject.Find ("Reward/reward_copper_show");

		LVUP = GameObject.Find ("Report/LVUP");
		LVUP.GetComponent<SpriteRenderer>().enabled = false;

		gameget = new GameObject[5];
		Cat = GameObject.Find ("Report/Cat");
		// catID is padded to two digits, so catID 7 loads "cat/roleroom_cat07".
		Cat.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("cat/roleroom_cat"+Singleton<GameData>.Instance.catID.ToString("00"));
		for (int i=0; i<5; i++) {
			gameget [i] = GameObject.Find ("Report/gameget" + (i + 1));
		}

		// getMedals counts medals earned: 1 leaves only copper visible, 2 copper and silver, 3 all
		// three, and any other value hides all three.
		if (Singleton<ReportData>.Instance.getMedals == 1) {
			goldReward.GetComponent<SpriteRenderer>().enabled = false;
			silverReward.GetComponent<SpriteRenderer>().enabled = false;
		} else if (Singleton<ReportData>.Instance.getMedals == 2) {
			goldReward.GetComponent<SpriteRenderer>().enabled = false;
		} else if (Singleton<ReportData>.Instance.getMedals == 3) {
		} else {
			goldReward.GetComponent<SpriteRenderer>().enabled = false;
			silverReward.GetComponent<SpriteRenderer>().enabled = false;
			copperReward.GetComponent<SpriteRenderer>().enabled = false;
		}

		// The previous fraction is kept so the bar can animate from where it last stood to the new
		// one.
		float oldEXP = Singleton<GameData>.Instance.lvUpEx;
		if (Singleton<GlobalTable>.Instance.mLevelExp != null) {
			if (Singleton<UserInfo>.Instance.LV == 1) {
				int LvUpExp = Singleton<GlobalTable>.Instance.mLevelExp.Find (x => x.Level == Singleton<UserInfo>.Instance.LV).Exp;
				Singleton<GameData>.Instance.lvUpEx = (float)Singleton<UserInfo>.Instance.Exp / LvUpExp;
			} else {
				int LvUpExp = Singleton<GlobalTable>.Instance.mLevelExp.Find (x => x.Level == (Singleton<UserInfo>.Instance.LV-1)).Exp;
				int LevNextExp = Singleton<GlobalTable>.Instance.mLevelExp.Find (x => x.Level == Singleton<UserInfo>.Instance.LV).Exp;
				// Progress within the current level, e.g. LV 3 with thresholds 100 for level 2 and
				// 250 for level 3 and Exp 160 gives (160-100)/(250-100) = 0.4.
				Singleton<GameData>.Instance.lvUpEx = (float)(Singleton<UserInfo>.Instance.Exp-LvUpExp) / (LevNextExp-LvUpExp);
			}
				Debug.Log("oldEXP:"+oldEXP);
				Debug.Log("new EXP:"+Singleton<GameData>.Instance.lvUpEx);
				StartCoroutine (this.showExpBar (oldEXP, Singleton<GameData>.Instance.lvUpEx));
			
		} else {
		}




		// Try-play shows level 0 and the raw Score and Coin; a normal run shows the gained
		// eatScore and addCoin plus the earned items.
		if (Singleton<GameData>.Instance.isTryPlay) {
			showLV(0);
			showScore(Singleton<ReportData>.Instance.Score,true);
			showCoin(Singleton<ReportData>.Instance.Coin,true);
			showTreasure(Singleton<ReportData>.Instance.treasure_id);
		} else {
			showLV(Singleton<UserInfo>.Instance.LV);
			showScore(Singleton<ReportData>.Instance.eatScore,true);
			showCoin(Singleton<ReportData>.Instance.addCoin,true);
			showTreasure(Singleton<ReportData>.Instance.treasure_id);
			showLVUpItem(Singleton<ReportData>.Instance.lvupitem_id);
			if(Singleton<ReportData>.Instance.clue_id!=null){
			for(int i=0;i<Singleton<ReportData>.Instance.clue_id.Count;i++){
				showClue(Singleton<ReportData>.Instance.clue_id[i]);
			}
			}	
		}

		// Try-play does not wait for the bar animation before taps are accepted.
		if (Singleton<GameData>.Instance.isTryPlay) {
			loadingDone = true;
		}
	}


	/// <summary>
	/// Per-particle state: x and y in screen pixels, rotation z in degrees, w the draw size that
	/// also scales movement.
	/// </summary>
	Vector4[] cashInfo = new Vector4[CASH_NUM]; // pos.x, pos.y, rotZ, size
	/// <summary>
	/// Velocity in x and y, rotation speed in z; w is a frame counter that wraps from 49 back to 0.
	/// </summary>
	Vector4[] cashSpeed = new Vector4[CASH_NUM]; // speed.x, speed.y, speed.Z
	int[] itemType = new int[CASH_NUM];
	Rect playFrame = new Rect(210, 30, 534, 486);
	/// <summary>
	/// Spring tuning: x is the fraction of horizontal speed lost per frame, y the gravity added per
	/// frame, w the size growth per frame.
	/// </summary>
	Vector4 springSetting = new Vector4(0.02f, 0.2f, 0, 0.002f);
	Color cardcolor = new Color(255 / 255f, 255 / 255f, 255 / 255f, 0.5f);
	
	void Update () {

		switch(passEffectType){
		case 0:
			fallingCashes();
			break;
		case 1:
			springCashes();
			break;
		case 2:
			break;
		}

		// Each frame moves the scale 10% of the remaining way to its target, so any scale set
		// elsewhere eases back.
		goldReward.transform.localScale = Vector3.Lerp (goldReward.transform.localScale, new Vector3 (1, 1, 1), 0.1f);
		silverReward.transform.localScale = Vector3.Lerp (silverReward.transform.localScale, new Vector3 (1, 1, 1), 0.1f);
		copperReward.transform.localScale = Vector3.Lerp (copperReward.transform.localScale, new Vector3 (1, 1, 1), 0.1f);
		for (int i=0; i<5; i++) {
			gameget[i].transform.localScale = Vector3.Lerp (gameget[i].transform.localScale, new Vector3 (0.5f, 0.5f, 1), 0.1f);
		}

		// A 2D raycast with zero direction at the tapped world point returns the collider under
		// the pointer, matched by object name.
		if (loadingDone && Input.GetMouseButtonDown (0)) {
			RaycastHit2D ray = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
			if (ray.collider != null) {
				if (ray.collider.name.Equals ("btn_ok")) {
					// When a friend was surpassed, OK does not leave; it hides the result widgets,
					// swaps the background and arms the rank view through goNext.
					if (Singleton<GameData>.Instance.surpassFriend) {
						Bg.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("report/report_rank");
						Reward.SetActive(false);
						Coin.SetActive(false);
						LV.SetActive(false);
						BtnOK.SetActive(false);
						BtnRankOK.SetActive(true);
						for (int i=0; i<5; i++) {
							gameget[i].SetActive(false);
						}
						LVUP.SetActive(false);
						goNext = true;
						AdMobObserver.hideAd();
					} else {
						AdMobObserver.hideAd();
						if (Singleton<GameData>.Instance.isTryPlay) {
							Singleton<GameData>.Instance.HadTryPlay = true;
						} else {
							// Energy is refreshed and the report cleared only for real runs;
							// try-play just records that it happened.
							Singleton<SFS2XServer>.Instance.getUserEnergy ();				
							Singleton<ReportData>.Instance.ReportClear ();
						}
						if (MusicManager.Instance != null) {
							MusicManager.Instance.playMusic();
						}
						StartCoroutine(GoMenu());
					}
				} else if (ray.collider.name.Equals ("btn_rank_ok")) {
					Singleton<SFS2XServer>.Instance.getUserEnergy ();				
					Singleton<ReportData>.Instance.ReportClear ();
					if (MusicManager.Instance != null) {
						MusicManager.Instance.playMusic();
					}
					StartCoroutine(GoMenu());
				}
			}
		}
	}

	IEnumerator GoMenu(){
		// Waiting one frame lets the current frame finish before the interstitial and scene load.
		yield return null;
		
		if (Singleton<GameData>.Instance.isTryPlay) {
			loadingDone = true;
		}else{
		// For non-paying users the full-screen ad opens only when showAdCount is even.
		if(Singleton<GameData>.Instance.showAdCount%2 ==0){
			if(Singleton<UserInfo>.Instance.BlueDiamond>0 || Singleton<UserInfo>.Instance.HadPay==1){
			}else{
				Debug.Log("open full ad");
				AdMobObserver.showFullAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID", string.Empty, gameObject.name);
			}
		}
		}
		// The consumed-item list is cleared on every exit path before loading the "UI" scene.
		Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.Clear();
		Application.LoadLevel("UI");
	}

	void showCoin(int value,bool isAnimation){

		// Splits value into five decimal digits, e.g. 12345 gives digital5=1, digital4=2,
		// digital3=3, digital2=4, digital1=5; digits index coinImage, so values up to 99999 fit.
		int digital5 = value/10000;
		int digital4 = (value - digital5*10000)/1000;
		int digital3 = (value - digital5*10000 - digital4*1000)/100;
		int digital2 = (value - digital5*10000 - digital4*1000 - digital3*100)/10;
		int digital1 = (value - digital5*10000 - digital4*1000 - digital3*100 - digital2*10);
		if(isAnimation){
			// One coroutine per digit, all running together, so the digits settle at about the
			// same moment.
			StartCoroutine (showPlayerCoin (0, digital1));
			StartCoroutine (showPlayerCoin (1, digital2));
			StartCoroutine (showPlayerCoin (2, digital3));
			StartCoroutine (showPlayerCoin (3, digital4));
			StartCoroutine (showPlayerCoin (4, digital5));
		}else{
			CoinSpriteRenderer[0].sprite = Singleton<ResourceManager>.Instance.coinImage[digital1];
			CoinSpriteRenderer[1].sprite = Singleton<ResourceManager>.Instance.coinImage[digital2];
			CoinSpriteRenderer[2].sprite = Singleton<ResourceManager>.Instance.coinImage[digital3];
			CoinSpriteRenderer[3].sprite = Singleton<ResourceManager>.Instance.coinImage[digital4];
			CoinSpriteRenderer[4].sprite = Singleton<ResourceManager>.Instance.coinImage[digital5];
		}
	}

	/// <summary>
	/// Shows random digits every 0.1 s for CASH_FRAME_NUM frames, about one second, then settles on
	/// the real digit.
	/// </summary>
	IEnumerator showPlayerCoin(int index,int value){

		int count = 0;
		while (count < CASH_FRAME_NUM) {
			yield return new WaitForSeconds (0.1f);
			CoinSpriteRenderer [index].sprite = Singleton<ResourceManager>.Instance.coinImage [UnityEngine.Random.Range (0, 9)];
			count++;
		}
		CoinSpriteRenderer [index].sprite = Singleton<ResourceManager>.Instance.coinImage [value];
		yield return null;
	}

	void showScore(int value,bool isAnimation){
		// Same digit split across eight places for values up to 99,999,999, e.g. 4250 gives
		// digital3=4, digital2=2, digital1=5, digital0=0 and zeros elsewhere.
		int digital7 = value/10000000;
		int digital6 = (value - digital7*10000000)/1000000;
		int digital5 = (value - digital7*10000000 - digital6*1000000)/100000;
		int digital4 = (value - digital7*10000000 - digital6*1000000 - digital5*100000)/10000;
		int digital3 = (value - digital7*10000000 - digital6*1000000 - digital5*100000 - digital4*10000)/1000;
		int digital2 = (value - digital7*10000000 - digital6*1000000 - digital5*100000 - digital4*10000 - digital3*1000)/100;
		int digital1 = (value - digital7*10000000 - digital6*1000000 - digital5*100000 - digital4*10000 - digital3*1000 - digital2*100)/10;
		int digital0 = value - digital7*10000000 - digital6*1000000 - digital5*100000 - digital4*10000 - digital3*1000 - digital2*100 - digital1*10;
		if(isAnimation){
		StartCoroutine (showPlayerScore (0, digital0));
		StartCoroutine (showPlayerScore (1, digital1));
		StartCoroutine (showPlayerScore (2, digital2));
		StartCoroutine (showPlayerScore (3, digital3));
		StartCoroutine (showPlayerScore (4, digital4));
		StartCoroutine (showPlayerScore (5, digital5));
		StartCoroutine (showPlayerScore (6, digital6));
		StartCoroutine (showPlayerScore (7, digital7));
		}else{
		ScoreSpriteRenderer[0].sprite = Singleton<ResourceManager>.Instance.scoreImage[digital0];
		ScoreSpriteRenderer[1].sprite = Singleton<ResourceManager>.Instance.scoreImage[digital1];
		ScoreSpriteRenderer[2].sprite = Singleton<ResourceManager>.Instance.scoreImage[digital2];
		ScoreSpriteRenderer[3].sprite = Singleton<ResourceManager>.Instance.scoreImage[digital3];
		ScoreSpriteRenderer[4].sprite = Singleton<ResourceManager>.Instance.scoreImage[digital4];
		ScoreSpriteRenderer[5].sprite = Singleton<ResourceManager>.Instance.scoreImage[digital5];
		ScoreSpriteRenderer[6].sprite = Singleton<ResourceManager>.Instance.scoreImage[digital6];
		ScoreSpriteRenderer[7].sprite = Singleton<ResourceManager>.Instance.scoreImage[digital7];
			}
	}

	IEnumerator showPlayerScore(int index,int value){
		int count = 0;
		while (count < CASH_FRAME_NUM) {
			yield return new WaitForSeconds (0.1f);
			ScoreSpriteRenderer [index].sprite = Singleton<ResourceManager>.Instance.scoreImage [UnityEngine.Random.Range (0, 9)];
			count++;
		}
		ScoreSpriteRenderer [index].sprite = Singleton<ResourceManager>.Instance.scoreImage [value];
		yield return null;
		yield return null;
	}

	/// <summary>
	/// A zero hundreds or tens digit is drawn as no sprite, so 7 shows one digit and 42 shows two;
	/// the ones digit is always drawn.
	/// </summary>
	void showLV(int value){
		int digital3 = value/100;
		if(digital3==0){
			LVSpriteRenderer[2].sprite = null;
		}else{
			LVSpriteRenderer[2].sprite = Singleton<ResourceManager>.Instance.lvImage[digital3];	
		}
		int digital2 = (value - digital3*100)/10;
		if(digital2==0){
			LVSpriteRenderer[1].sprite = null;
		}else{
			LVSpriteRenderer[1].sprite = Singleton<ResourceManager>.Instance.lvImage[digital2];
		}
		int digital1 = (value - digital3*100 - digital2*10)/1;
		LVSpriteRenderer[0].sprite = Singleton<ResourceManager>.Instance.lvImage[digital1];
	}

	/// <summary>
	/// Same rolling-digit routine as the coin and score versions, using ExpSpriteRenderer and
	/// valueImage.
	/// </summary>
	IEnumerator showPlayerExp(int index,int value){
		int count = 0;
		while (count < CASH_FRAME_NUM) {
			yield return new WaitForSeconds (0.1f);
			ExpSpriteRenderer [index].sprite = Singleton<ResourceManager>.Instance.valueImage [UnityEngine.Random.Range (0, 9)];
			count++;
		}
		ExpSpriteRenderer [index].sprite = Singleton<ResourceManager>.Instance.valueImage [value];
		yield return null;
		yield return null;
	}

	/// <summary>
	/// An id of 0 means no clue and leaves the slot for the next item.
	/// </summary>
	void showClue(int id){
		if (id != 0) {
			gameget[showgetindex].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("clue/clue_"+id);
			showgetindex ++;
		}
	}
	void showLVUpItem(int id){
		if (id != 0) {
			gameget[showgetindex].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("lvupitem/lvupitem_"+id);		
			showgetindex ++;
		}	
	}

	/// <summary>
	/// For treasure the skip value is -1, not 0.
	/// </summary>
	void showTreasure(int id){
		if (id != -1) {
			gameget[showgetindex].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("treasure/treasure_"+id);	
			showgetindex ++;
		}
	}
	public override void drawView()
	{
		// Rank layout: shows the friends the player passed on this stage, or leaves for the "UI"
		// scene when there is no rank data.
		if (Singleton<GameData>.Instance.surpassFriend && goNext) {
			if(Singleton<FriendsInfo>.Instance.mFriendStageRank!=null && Singleton<FriendsInfo>.Instance.mFriendStageRank.Count>0)
			{	
				if (Singleton<FriendsInfo>.Instance.mFriendStageRank.Find (x => x.StageID == Singleton<GameData>.Instance.StageID) != null) {
					int rankcount = Singleton<FriendsInfo>.Instance.mFriendStageRank.Find (x => x.StageID == Singleton<GameData>.Instance.StageID).mFriendRankInfo.Count;
					int startCount = 0;
					int endCount = 0;
					int num = 0;
					// With no previous rank, every friend ranked after MyRank counts as passed:
					// num = rankcount - MyRank, drawing entries MyRank up to rankcount.
					if (Singleton<GameData>.Instance.MyLastRank == 0) {
						num = rankcount-Singleton<GameData>.Instance.MyRank;
						if(num==0){
							Debug.Log("You do not win any one");
							startCount = 0;
							endCount = 0;
						}else{
							startCount = Singleton<GameData>.Instance.MyRank;
							endCount = rankcount; 
							Debug.Log("You win"+num+"cats");
	
						}
					} else {

							// A better (smaller) rank than last time passes MyLastRank - MyRank
							// friends, e.g. 5 to 2 draws entries 2, 3 and 4.
							if(Singleton<GameData>.Instance.MyRank<Singleton<GameData>.Instance.MyLastRank){
								num =Singleton<GameData>.Instance.MyLastRank-Singleton<GameData>.Instance.MyRank;
								Debug.Log("You win"+num+"cats");
								startCount = Singleton<GameData>.Instance.MyRank;
								endCount = Singleton<GameData>.Instance.MyLastRank ;
							}else{
								Debug.Log("You do not win any one");
								startCount = 0;
								endCount = 0;
							}
					}
					Texture2D selectBg = loadImage ("select_rank_bg1","stage"); 	
					string playerName = string.Empty;
					string playerScore = string.Empty;
					int rank = 0;
					// Rank lists of two or fewer entries skip the strip and leave at once.
					if (rankcount > 2) {
						Debug.Log("rankcount:"+rankcount);
						Debug.Log("startCount:"+startCount);
						Debug.Log("endCount:"+endCount);
						Rect viewRect;
						Vector2 viewContent;
						// The strip is centred on a 960-wide screen, e.g. num 3 gives width 390 at
						// x 285; from 700 pixels up it stays 700 wide at x 130 and scrolls.
						if((num*130)<700){
							 viewRect = new Rect((960-(num*130))/2,350,(num*130),130);
							 viewContent = new Vector2((num*130),130);
						}else{
							 viewRect = new Rect(130,350,700,130);
							viewContent = new Vector2((num+1)*130,130);
						}
						Vector2 scrollPosition = new Vector2(1,130);
						BeginScrollView (viewRect, viewContent, scrollPosition);
						for (int i=startCount; i<endCount; i++) {
							// Cards are spaced 129 pixels apart starting from the first passed
							// entry; the button result is not used.
							if (Button (129*(i-startCount), 0, selectBg, TextAnchor.UpperLeft, 1, 0, Color.white)) {
							}
							FriendRankInfo friendRankInfoItem = Singleton<FriendsInfo>.Instance.mFriendStageRank.Find (x => x.StageID == Singleton<GameData>.Instance.StageID ).mFriendRankInfo [i];
							FriendsTable friendinfotable = Singleton<FriendsInfo>.Instance.mFriendsInfo.Find (x => x.UserID == friendRankInfoItem.UserID);
							Texture2D tex = loadImage ("friend_cat" + friendRankInfoItem.CatID.ToString ("00"),"cat");
							Label (new Rect (129*(i-startCount), 3, selectBg.width, 20), friendRankInfoItem.NickName, Color.black, 20, TextAnchor.UpperCenter);
							int frameWidth = 82;
							int frameHeight = 82;
							// SocialType "1" or "2" with a loaded Image draws the friend picture,
							// type "2" at scale 1.6; otherwise the cat picture is centred on the
							// card.
							if(friendinfotable.SocialType == "1" && friendinfotable.Image!=null){
								drawImage ((float)(129*(i-startCount) + (selectBg.width-frameWidth)/2), (float)((selectBg.height - frameHeight)/2), friendinfotable.Image,0);
							}else if(friendinfotable.SocialType == "2" && friendinfotable.Image!=null){
								drawImage ((float)(129*(i-startCount) + (selectBg.width-frameWidth)/2), (float)((selectBg.height - frameHeight)/2), friendinfotable.Image,0,1.6f);
							}else{
								drawImage ((float)(129*(i-startCount) + (selectBg.width-tex.width)/2), (float)((selectBg.height - tex.height)/2), tex);
							}
							
							// Picks up the player's own name, score and rank if the player's entry
							// lies inside the drawn range.
							if (Singleton<UserInfo>.Instance.UserID == friendRankInfoItem.UserID) {
								playerName = (friendRankInfoItem.NickName);
								playerScore = (friendRankInfoItem.Score).ToString ();
								rank = (friendRankInfoItem.Rank);
							}
						}
						EndScrollView ();
						int startHeight=200;
						Texture2D findPlayer = loadImage("play_report_up","report");
						// Time since Start times 4, mod 3, gives 0, 1, 2 four times a second, so
						// the marker bobs in 10-pixel steps.
						int frame_selector =  (int)((Time.time-startTime) * 4) % 3;
						drawImage (630, startHeight+frame_selector*10-findPlayer.height/2+70, findPlayer);
						Texture2D myState;

						// Ranks 1 to 3 have their own badge; 0 and anything above 3 use the
						// fourth-place badge.
						if(Singleton<GameData>.Instance.MyRank>3 || Singleton<GameData>.Instance.MyRank == 0){
							myState = loadImage ("rank_place4","rank");						
						}else if(Singleton<GameData>.Instance.MyRank == 1 || Singleton<GameData>.Instance.MyRank == 2 || Singleton<GameData>.Instance.MyRank == 3){
							myState = loadImage ("rank_place"+Singleton<GameData>.Instance.MyRank,"rank");	
						}else{
							myState = loadImage ("rank_place4","rank");
						}
						drawImage (480 - myState.width-150, startHeight, myState);
						Label (new Rect(480 - myState.width-150, startHeight+10, 50, 50), "" + Singleton<GameData>.Instance.MyRank, Color.black, 30, TextAnchor.UpperCenter);
						// Headline text, with the second line carrying num, the count of friends
						// passed.
						Label (new Rect(230,startHeight+3,500,100), "排行上升!!!!", Color.black, 40, TextAnchor.UpperCenter);
						Label (new Rect(230,startHeight+80,500,100), "超越了"+num+"位好友", Color.black, 40, TextAnchor.UpperCenter);
						drawCashes();
					} else {
						Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.Clear();
						Application.LoadLevel ("UI");
					}
				} else {
					Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.Clear();
					Application.LoadLevel ("UI");
				}
			} else {
				Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.Clear();
				Application.LoadLevel ("UI");
			}
		}else{
		// The group clips the full bar image to 447 times showEXP pixels, e.g. 0.5 shows 223.5
		// pixels.
		float EXPBar = 447 * showEXP;
		GUI.BeginGroup(new Rect(303,208,EXPBar,90));
		drawImage(0,0,loadImage("play_report_lvbar","report"));
		GUI.EndGroup();
		Label(new Rect(303,230,447,5),(int)(showEXP*100)+"%",Color.white,30,TextAnchor.MiddleCenter );
		if(Singleton<ReportData>.Instance.isLVUP){
		drawCashes();
		}
		// The box coin bonus is labelled only when treasure_id is 0.
		if(Singleton<ReportData>.Instance.BoxCoin>0 && Singleton<ReportData>.Instance.treasure_id == 0){
			Label(new Rect(295,420,100,50),"+"+Singleton<ReportData>.Instance.BoxCoin,Color.white,20,TextAnchor.MiddleCenter );
		}
		}
	}
	/// <summary>
	/// Raises showEXP by 0.01 every 0.1 s, so a full bar takes about ten seconds; a new value below
	/// the old is read as a level up.
	/// </summary>
	IEnumerator showExpBar(float oldEXP,float newEXP){
		if (newEXP > oldEXP) {
			showEXP = oldEXP;
			while(showEXP<newEXP){	
				yield return new WaitForSeconds(0.1f);
				showEXP += 0.01f;
			}
			showEXP = newEXP;
		} else if (newEXP == oldEXP) {
			showEXP = oldEXP;
		} else {
			// Level-up path: fill to 1, pause half a second, reveal LVUP, then restart from 0 up
			// to the new fraction.
			showEXP = oldEXP;
			while(showEXP<1.0f){
				yield return new WaitForSeconds(0.1f);
				showEXP += 0.01f;
			}
			yield return new WaitForSeconds(0.5f);
			LVUP.GetComponent<SpriteRenderer>().enabled = true;
			showEXP = 0;
			while(showEXP<newEXP){	
				yield return new WaitForSeconds(0.1f);
				showEXP += 0.01f;
			}
			showEXP = newEXP;
		}
		// Taps are accepted only after the animation, whichever path it took.
		loadingDone =true;
	}

	/// <summary>
	/// Runs from Awake so every particle has a position before the first Update moves it.
	/// </summary>
	void initCashes() {
		for(int i = 0; i < CASH_NUM; i++) {
			switch(passEffectType){
			case 0:
				fallCashCreate(i);
				break;
			case 1:
				springCashCreate(i);
				break;
			case 2:
				fallCashCreate(i);
				break;
			}
		}
	}
	
	void springCashCreate(int i) {
		cashInfo[i] = new Vector4(480, 400, UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0.1f, 0.5f));
		// The first CASH_FRAME_NUM particles fly right and the rest left, all starting upward from
		// (480, 400).
		cashSpeed[i] = new Vector4((i<CASH_FRAME_NUM ? 1 : -1) * UnityEngine.Random.Range(10f, 25f), UnityEngine.Random.Range(-20f, -15f), 0, UnityEngine.Random.Range(0, 50));
		itemType[i] = 1;
	}
	
	void springCashes() {
		for(int i = 0; i < CASH_NUM; i++) {
			// Horizontal speed decays by 2% a frame until it falls to 1 or below, then stays.
			if(Mathf.Abs(cashSpeed[i].x) > 1.0f)
				cashSpeed[i].x *= 1 - springSetting.x;
			
			// Gravity is added only while the vertical speed is under 1, which caps the fall
			// speed.
			if(cashSpeed[i].y < 1.0f) cashSpeed[i].y += springSetting.y;
			
			cashSpeed[i].z += UnityEngine.Random.Range(-0.1f, 0.1f);
			
			// The sine of the rotation adds a sideways wobble, and everything is scaled by w,
			// which grows each frame.
			cashInfo[i].x += (cashSpeed[i].x + Mathf.Sin(cashInfo[i].z / 20)) * cashInfo[i].w;
			cashInfo[i].y += cashSpeed[i].y * cashInfo[i].w;
			cashInfo[i].z += cashSpeed[i].z;
			cashInfo[i].w += springSetting.w;
			
			cashSpeed[i].w ++;
			if(cashSpeed[i].w >= 50) cashSpeed[i].w = 0;
		}
	}
	
	void fallCashCreate(int i) {
		int rnd = UnityEngine.Random.Range(0, 100);
		// itemType 0 to 2 picks which effect texture the particle draws, loaded as lvup_effect_1
		// to lvup_effect_3.
		itemType[i] = UnityEngine.Random.Range(0, 3);
		
		Texture2D ball = loadImage("lvup_effect_"+(itemType[i]+1),"effect");
		
		// Starts above the top edge and across up to 1.5 screen widths, so the leftward drift
		// carries particles into view; size is 0.6 to 0.8.
		cashInfo[i] = new Vector4(
			UnityEngine.Random.Range(0, screenWidth*1.5f), 
			-ball.height -UnityEngine.Random.Range(0, this.screenHeight/2), 
			UnityEngine.Random.Range(0, 360), 
			0.6f + 0.05f * UnityEngine.Random.Range(0, 5)
			);
		float accel = 2;
		cashSpeed[i] = new Vector4(
			(-1.5f)*accel,
			(1.5f)*accel, 
			-0.1f + 0.1f * UnityEngine.Random.Range(0, CASH_NUM), 
			UnityEngine.Random.Range(0, 50)
			);
		// The velocity ends at x -1.5 and y 7.5 plus up to 0.9, before scaling by size.
		cashSpeed[i].x*=0.5f;
		cashSpeed[i].y*=2.5f;

		// Overwrites the rotation speed set above with -0.8 to 0.1 degrees per frame.
		cashSpeed[i].z =- 0.8f + 0.1f * UnityEngine.Random.Range(0, CASH_FRAME_NUM);
		cashSpeed[i].y += 0.1f * UnityEngine.Random.Range(0, CASH_FRAME_NUM);
	}
	
	void fallingCashes() {

		for(int i = 0; i < CASH_NUM; i++) {
			cashInfo[i].x += cashSpeed[i].x * cashInfo[i].w;
			cashInfo[i].y += cashSpeed[i].y * cashInfo[i].w;
			cashInfo[i].z += cashSpeed[i].z;
			// Respawn it
			if(cashInfo[i].y > this.screenHeight + 100)
				fallCashCreate(i);
			cashSpeed[i].w ++;
			if(cashSpeed[i].w >= 50) cashSpeed[i].w = 0;
		}
	}
	
	/// <summary>
	/// Draws each particle with its rotation and size; drawView calls this only on level up or in
	/// the rank layout.
	/// </summary>
	void drawCashes() {
		for(int i = 0; i < CASH_NUM; i++) {
			drawImage(cashInfo[i].x, cashInfo[i].y,
			          loadImage("lvup_effect_"+(itemType[i]+1),"effect"),
			          cashInfo[i].z, cashInfo[i].w);
		}
	}
}
