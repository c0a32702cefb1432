/*
 * Loads sprites from Unity Resources folders and keeps them in public fields for other code to
 * read from the single ResourceManager instance. Awake loads the fixed sprites once. Item, coin
 * and score icons are taken by position from multi-sprite sheets, number sheets become arrays, and
 * two cat sprites are loaded for each entry of GlobalTable's mCat. setScence must run before the
 * road and obstacle sprites are read, because it loads the scene sheets and picks one frame index
 * shared by the road, obstacle and score sprites. changeRoadSprite later switches that index, and
 * getClear, getFindClue and getClue map requests to effect and clue sprites.
 */
using UnityEngine;

public class ResourceManager : Singleton<ResourceManager> {
	/// <summary>
	/// Obstacle sprites are overwritten by setScence or changeRoadSprite with the chosen frame of
	/// the three obstacle sheets.
	/// </summary>
	public Sprite obstaclev1Sprite;
	public Sprite obstaclev2Sprite;
	public Sprite obstaclev3Sprite;
	public Sprite hpSprite;
	public Sprite hpBigSprite;
	public Sprite bigSprite;
	public Sprite rocketSprite;
	public Sprite magneticSprite;
	public Sprite heavenSprite;
	public Sprite addmoneySprite;
	public Sprite addscoreSprite;
	public Sprite redballSprite;
	public Sprite orangeballSprite;
	public Sprite yellowballSprite;
	public Sprite greenballSprite;
	public Sprite blueballSprite;
	public Sprite indigoballSprite;
	public Sprite purpleballSprite;
	public Sprite fillroadSprite;
	public Sprite roadSprite;
	public Sprite roadSprite2;
	public Sprite heavenroadSprite;
	public Sprite heavenroadSprite2;
	public Sprite coin1Sprite;
	public Sprite coin2Sprite;
	public Sprite coin3Sprite;
	public Sprite scorescenceSprite;
	public Sprite score1Sprite;
	public Sprite score2Sprite;
	public Sprite score3Sprite;
	public Sprite flagStartSprite;
	public Sprite flagEnd1Sprite;
	public Sprite flagEnd2Sprite;
	public Sprite treasureSprite;
	
	/// <summary>
	/// These digit arrays are filled in Awake by LoadAll, so their order is the order in which
	/// LoadAll returns each sheet's sub-sprites.
	/// </summary>
	public Sprite[] lvImage;
	public Sprite[] valueImage;
	public Sprite[] value2Image;
	public Sprite[] coinImage;
	public Sprite[] scoreImage;
	public Sprite rankUP;
	public Sprite rankDown;
	
	/// <summary>
	/// These hold the whole sheets for the current scene. setScence loads them, and setScence and
	/// changeRoadSprite index them, so they are null until setScence first runs.
	/// </summary>
	private Sprite[] roadImage1;
	private Sprite[] roadImage2;
	private Sprite[] ob1Image;
	private Sprite[] ob2Image;
	private Sprite[] ob3Image;
	public Sprite coinWhiteClear1Sprite;
	public Sprite coinWhiteClear2Sprite;
	
	public Sprite coinYellowClear1Sprite;
	public Sprite coinYellowClear2Sprite;
	
	public Sprite coinPurpleClear1Sprite;
	public Sprite coinPurpleClear2Sprite;
	
	public Sprite effectNoHurtSprite;
	public Sprite effectHurtSprite;
	public Sprite effectFireSprite;
	
	
	public Sprite toolClear1Sprite;
	public Sprite toolClear2Sprite;
	
	public Sprite bigHPClear1Sprite;
	public Sprite bigHPClear2Sprite;
	public Sprite treasureboxSprite;
	public Sprite collectSprite;
	public Sprite collectSprite2;
	public Sprite collectClearSprite;
	public Sprite collectClearSprite2;
	public Sprite cat11_change_effect1;
	public Sprite cat11_change_effect2;
	
	public Sprite rankfriendSprite;
	
	/// <summary>
	/// Both arrays have one slot per entry of GlobalTable's mCat, and slot i holds the sprite for
	/// cat number i+1.
	/// </summary>
	public Sprite[] friendCat	;
	public Sprite[] kickfriendCat;
	
	void Awake() {
		// The tool sheet is read by position, so indices 0 to 13 depend on the sheet returning at
		// least 14 sub-sprites in this order. A shorter sheet throws IndexOutOfRangeException.
		Sprite[] tools = Resources.LoadAll<Sprite>(@"obtain/tool");
		hpSprite = tools[0];
		
		hpBigSprite = Resources.Load<Sprite>(@"obtain/play_obtain_s_01");
		
		
		bigSprite = tools[1];
		rocketSprite = tools[2];
		magneticSprite = tools[3];
		heavenSprite = tools[4];
		addmoneySprite = tools[5];
		addscoreSprite = tools[6];
		
		redballSprite = tools[7];
		orangeballSprite = tools[8];
		yellowballSprite = tools[9];
		greenballSprite = tools[10];
		blueballSprite = tools[11];
		indigoballSprite = tools[12];
		purpleballSprite = tools[13];
		
		
		fillroadSprite = Resources.Load<Sprite>(@"scence0/fill_road_1");
		heavenroadSprite = Resources.Load<Sprite>(@"scence0/scence0_road_1");
		heavenroadSprite2 = Resources.Load<Sprite>(@"scence0/scence0_road_2");
		
		// This uses the same positional scheme: the first three sub-sprites are score icons and
		// the next three are coin icons, so the sheet needs at least six.
		Sprite[] coins = Resources.LoadAll<Sprite>(@"obtain/obtain_small");
		score1Sprite = coins[0];
		score2Sprite = coins[1];
		score3Sprite = coins[2];
		coin1Sprite = coins[3];
		coin2Sprite = coins[4];
		coin3Sprite = coins[5];
		
		treasureSprite = Resources.Load<Sprite>(@"game/play_box1_1");
		
		flagStartSprite = Resources.Load<Sprite>(@"game/play_start");
		flagEnd1Sprite = Resources.Load<Sprite>(@"game/play_end_1");
		flagEnd2Sprite = Resources.Load<Sprite>(@"game/play_end_2");
		
		//  report
		coinImage = Resources.LoadAll<Sprite>(@"report/play_report_num_3");
		lvImage = Resources.LoadAll<Sprite>(@"report/play_report_num_2");
		valueImage = Resources.LoadAll<Sprite>(@"game/play_info_num");
		value2Image = Resources.LoadAll<Sprite>(@"game/play_info_num_1");
		scoreImage = Resources.LoadAll<Sprite>(@"report/play_report_num");
		rankUP = Resources.Load<Sprite>(@"report/play_report_up");
		rankDown = Resources.Load<Sprite>(@"report/play_report_down");
		
		
		coinWhiteClear1Sprite = Resources.Load<Sprite>(@"effect/effect_small_w1");
		coinWhiteClear2Sprite = Resources.Load<Sprite>(@"effect/effect_small_w2");
		
		coinYellowClear1Sprite = Resources.Load<Sprite>(@"effect/effect_small_y1");
		coinYellowClear2Sprite = Resources.Load<Sprite>(@"effect/effect_small_y2");
		
		coinPurpleClear1Sprite = Resources.Load<Sprite>(@"effect/effect_small_p1");
		coinPurpleClear2Sprite = Resources.Load<Sprite>(@"effect/effect_small_p2");

		toolClear1Sprite = Resources.Load<Sprite>(@"effect/effect_big_w1");
		toolClear2Sprite = Resources.Load<Sprite>(@"effect/effect_big_w2");
		
		bigHPClear1Sprite = Resources.Load<Sprite>(@"effect/effect_big_blood_1");
		bigHPClear2Sprite = Resources.Load<Sprite>(@"effect/effect_big_blood_2");
		
		effectHurtSprite = Resources.Load<Sprite>(@"effect/effect_collision");
		effectNoHurtSprite = Resources.Load<Sprite>(@"effect/effect_invincible");

		treasureboxSprite = Resources.Load<Sprite>(@"game/play_box1_2");

		collectSprite = Resources.Load<Sprite>(@"activity/collect_ingot_1");
		collectSprite2 = Resources.Load<Sprite>(@"activity/collect_ingot_2");
		
		collectClearSprite = Resources.Load<Sprite>(@"effect/effect_big_socks_1");
		collectClearSprite2 = Resources.Load<Sprite>(@"effect/effect_big_socks_2");
		
		cat11_change_effect1 = Resources.Load<Sprite>(@"effect/effect_cat11_1");
		cat11_change_effect2 = Resources.Load<Sprite>(@"effect/effect_cat11_2");
		
		rankfriendSprite = Resources.Load<Sprite>(@"game/play_friendpic_0");
		
		friendCat = new Sprite[Singleton<GlobalTable>.Instance.mCat.Count];
		kickfriendCat =  new Sprite[Singleton<GlobalTable>.Instance.mCat.Count];
		for(int i=0;i<friendCat.Length;i++){
			// ToString("00") zero-pads the cat number, so i = 0 loads cat/cat01_9 and i = 11 loads
			// cat/cat12_9. Resources.Load returns null for a path that does not exist, which
			// leaves that slot null.
			friendCat[i] = Resources.Load<Sprite>(@"cat/cat"+(i+1).ToString("00")+"_9");
			kickfriendCat[i] = Resources.Load<Sprite>(@"cat/cat"+(i+1).ToString("00")+"_12");
		}
		// This frees assets that nothing references any more and then forces a managed garbage
		// collection. Both calls are slow, so they run once after the bulk load.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
	}
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Loads the road sheets for RoadscenceID and the obstacle sheets for OBscenceID, then picks
	/// one frame index by type. Type 0 takes the first enabled flag for the current time of day,
	/// type 1 takes a random index, and any other type keeps index 0. DayScence and ScenceScoreID
	/// are not read.
	/// </summary>
	public void setScence(int DayScence,int RoadscenceID , int OBscenceID , int ScenceScoreID , int type ){
		roadImage1 = Resources.LoadAll<Sprite>(@"scence"+RoadscenceID+"/scence"+RoadscenceID+"_road_1");
		roadImage2 = Resources.LoadAll<Sprite>(@"scence"+RoadscenceID+"/scence"+RoadscenceID+"_road_2");
		ob1Image = Resources.LoadAll<Sprite>(@"scence"+OBscenceID+"/scence"+OBscenceID+"_ob_1");
		ob2Image = Resources.LoadAll<Sprite>(@"scence"+OBscenceID+"/scence"+OBscenceID+"_ob_2");
		ob3Image = Resources.LoadAll<Sprite>(@"scence"+OBscenceID+"/scence"+OBscenceID+"_ob_3");
		
		int getScenceIndex=0;
		
		switch(type){
		case 0 :
			Debug.Log("roadImage1.Length:"+roadImage1.Length);
			
			// The time of day comes from StageData, not from the DayScence parameter. For example,
			// daySence 1 with scenceSunset = {false, true, true} gives index 1. The index stays 0
			// when daySence is not below SCENCE_ROAD_MAX, when no flag is true, or when daySence
			// is not 0, 1 or 2.
			int daySence = Singleton<StageData>.Instance.DaySence;
				
				if(daySence < Singleton<StageData>.Instance.SCENCE_ROAD_MAX)
				{
					
					if(daySence == 0){// 根据日景选择第一个可用的道路场景
						for(int i=0;i<Singleton<StageData>.Instance.scenceMorning.Length;i++){
							if(Singleton<StageData>.Instance.scenceMorning[i] == true){
								getScenceIndex = i;
								break;
							}
						}
					}else if(daySence == 1){
						for(int i=0;i<Singleton<StageData>.Instance.scenceSunset.Length;i++){
							if(Singleton<StageData>.Instance.scenceSunset[i] == true){
								getScenceIndex = i;
								break;
							}
						}
					}else if(daySence == 2){
						for(int i=0;i<Singleton<StageData>.Instance.scenceNight.Length;i++){
							if(Singleton<StageData>.Instance.scenceNight[i] == true){
								getScenceIndex = i;
								break;
							}
						}
					}
				}else{
					getScenceIndex =0;
				}
			
			break;
		case 1:
			// Random.Range with int arguments excludes the upper bound, so a SCENCE_ROAD_MAX of 3
			// yields 0, 1 or 2. The chosen value is also stored on StageData.
			Singleton<StageData>.Instance.SCENCE_RANDOM_INDEX = Random.Range(0,Singleton<StageData>.Instance.SCENCE_ROAD_MAX);
			getScenceIndex = Singleton<StageData>.Instance.SCENCE_RANDOM_INDEX;
			
			if(Singleton<StageData>.Instance.SCENCE_RANDOM_INDEX >= Singleton<StageData>.Instance.SCENCE_ROAD_MAX){
				getScenceIndex = 0;
				Singleton<StageData>.Instance.SCENCE_RANDOM_INDEX = 0;
			}
			break;
		}
		
		// An index past the end of the first road sheet falls back to frame 0 for both road
		// sprites. For example, index 2 with a two-frame sheet uses frame 0.
		if(getScenceIndex >= roadImage1.Length){
			roadSprite = roadImage1[0];
			roadSprite2 = roadImage2[0];
			
		}else{
			roadSprite = roadImage1[getScenceIndex];
			roadSprite2 = roadImage2[getScenceIndex];
			

		}
		
		// Obstacles are bounded by SCENCE_OB_MAX rather than by the sheet lengths, so they fall
		// back to frame 0 on their own limit, independent of the road check.
		if(getScenceIndex >= Singleton<StageData>.Instance.SCENCE_OB_MAX){
			obstaclev1Sprite = ob1Image[0];
			obstaclev2Sprite = ob2Image[0];
			obstaclev3Sprite = ob3Image[0];
		}else{
			obstaclev1Sprite = ob1Image[getScenceIndex];
			obstaclev2Sprite = ob2Image[getScenceIndex];
			obstaclev3Sprite = ob3Image[getScenceIndex];
		}

		// The same index is passed on so that the score sprite follows the chosen road variant.
		setScoreSprite(getScenceIndex);
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	public void setScoreSprite(int index){
		// When there is more than one scene variant, the file name gets a 1-based variant suffix.
		// SCENCE_ID 4 with index 1 loads scence_score/scence_score_4_2; otherwise the path is
		// plain scence_score_4.
		if(Singleton<StageData>.Instance.SCENCE_COUNT>1){
			scorescenceSprite = Resources.Load<Sprite>(@"scence_score/scence_score_"+Singleton<StageData>.Instance.SCENCE_ID+"_"+(index+1));
		}else{
			scorescenceSprite = Resources.Load<Sprite>(@"scence_score/scence_score_"+Singleton<StageData>.Instance.SCENCE_ID);
		}
	}
	
	/// <summary>
	/// Switches to another frame of the sheets loaded by the last setScence, which must have run
	/// first. The road index is used as given, while obstacles fall back to frame 0 at or above
	/// SCENCE_OB_MAX. The score sprite is left unchanged.
	/// </summary>
	public void changeRoadSprite(int index){
		
		Debug.Log("changeRoadSprite:---"+index);
		roadSprite = roadImage1[index];
		roadSprite2 = roadImage2[index];
		
		
		if(index >= Singleton<StageData>.Instance.SCENCE_OB_MAX){
			obstaclev1Sprite = ob1Image[0];
			obstaclev2Sprite = ob2Image[0];
			obstaclev3Sprite = ob3Image[0];
		}else{
			obstaclev1Sprite = ob1Image[index];
			obstaclev2Sprite = ob2Image[index];
			obstaclev3Sprite = ob3Image[index];
		}
	}
	
	/// <summary>
	/// Returns one of the two frames of a clear effect: index 1 selects the first frame and any
	/// other index the second. Types 1 and 5 share the white coin frames, and types 7 and 8 share
	/// the blood frames. Type 4, or any type not listed, returns null.
	/// </summary>
	public Sprite getClear(int type,int index){
		if(type==1){//金币
			if(index==1){
				return coinWhiteClear1Sprite;
			}else{
				return coinWhiteClear2Sprite;
			}
		}else if(type==2){//大金币
			if(index==1){
				return coinYellowClear1Sprite;
			}else{
				return coinYellowClear2Sprite;
			}
		}else if(type==3){//小金币
			if(index==1){
				return coinPurpleClear1Sprite;
			}else{
				return coinPurpleClear2Sprite;
			}
		}else if(type==5){//三个同样的金币出现时金币效果
			if(index==1){
				return coinWhiteClear1Sprite;
			}else{
				return coinWhiteClear2Sprite;
			}
		}else if(type==6){//神器
			if(index==1){
				return toolClear1Sprite;
			}else{
				return toolClear2Sprite;
			}
		}else if(type==7){//大血瓶
			if(index==1){
				return bigHPClear1Sprite;
			}else{
				return bigHPClear2Sprite;
			}
		}else if(type==8){//血瓶
			if(index==1){
				return bigHPClear1Sprite;
			}else{
				return bigHPClear2Sprite;
			}
		}else if(type==9){//收集物
			if(index==1){
				return collectClearSprite;
			}else{
				return collectClearSprite2;
			}
		}
		return null;
		
	}
	
	/// <summary>
	///  废土线索图片
	/// </summary>
	/// <returns>The find clue.</returns>
	public Sprite getFindClue(){
		// This sprite is loaded again on every call rather than being cached in a field.
		Sprite clueSprite = Resources.Load<Sprite>(@"clue/find_clue");		
		return clueSprite;
	}
	
	public Sprite getClue(int index){
		Sprite clueSprite = null;
		// index selects an entry of GameData's clueList, and that entry's value names the file.
		// For example, clueList[index] = 3 loads clue/clue_3.
		int getClueIndex = Singleton<GameData>.Instance.clueList[index];
		clueSprite = Resources.Load<Sprite>(@"clue/clue_"+getClueIndex);
		return clueSprite;
	}
	
}
