/*
 * Builds and drives a two-tile scrolling far background. setScenceData loads every sprite under
 * the current scene's far-background path into bgImage. init needs that array: it picks a sprite
 * index from StageData, creates the two unit_bgfar objects once, spaces them by screen size and
 * gives each BgFar its targets and speed. changeBg and changeSprite later swap the sprite on both
 * tiles and fade them in from transparent through changeSenceAnimation. setSpeed forwards a new
 * speed to both BgFar components.
 */
using UnityEngine;
using System.Collections;

public class BgFarManager : MonoBehaviour {
	/// <summary>
	/// Private and not set in this class, so the tiles are placed from (0,0,0).
	/// </summary>
	private float baseX;
	private float baseY;
	private float baseZ;
	public bool isStop = true;
	
	private GameObject[] bgFarUnit;
	private Sprite bgSprite;

	/// <summary>
	/// Tile spacing when the tiles are stretched to 1.2 in x; baseUnit is the spacing at scale 1.
	/// </summary>
	private float baseUnit_BIG = 11.5f;
	private float baseUnit = 9.55f;
	private Sprite[] bgImage;
	
	private Sprite heavenbgSprite;
	private bool isHeaven = false;
	private BgFar mbgfar,mbgfar2;
	private int currentBgIndex;
	
	public void setScenceData(){
		int farId = Singleton<StageData>.Instance.SCENCE_FAR_ID;
		
		string farScene = "scence"+farId;
		// On a reload the old array is dropped and unused assets are unloaded before the next set
		// loads.
		if(bgImage!=null){
			bgImage = null;
			Resources.UnloadUnusedAssets(); //測試記體體用量BUG
			System.GC.Collect();
		}else{
		}
	
		// For farId 3 this loads every sprite in scence3/scence3_far_bg.
		bgImage = Resources.LoadAll<Sprite>(farScene+"/"+farScene+"_far_bg");
	}

	public void init(){
		
		int sceneType = Singleton<StageData>.Instance.SCENCE_TYPE;
		switch (sceneType) {
		case 0:
			
			int daySence = Singleton<StageData>.Instance.DaySence;
			currentBgIndex=0;
			// Takes the first true entry of the morning, sunset or night flags for daySence 0, 1
			// or 2; if none is true, or daySence is anything else, the index stays 0. For daySence
			// 1 with scenceSunset {false, true, true}, the index is 1.
			if(daySence<Singleton<StageData>.Instance.SCENCE_FAR_MAX){	
				if(daySence==0)
				{
					for(int i=0;i< Singleton<StageData>.Instance.scenceMorning.Length;i++)
					{
						if(Singleton<StageData>.Instance.scenceMorning[i])
						{
							currentBgIndex=i;
							break;	
						}
					}
					
				}else if(daySence==1)
				{
					for(int i=0;i< Singleton<StageData>.Instance.scenceSunset.Length;i++)
					{
						if(Singleton<StageData>.Instance.scenceSunset[i])
						{
							currentBgIndex=i;
							break;	
						}
					}
				}
				else if(daySence==2)
				{
					for(int i=0;i< Singleton<StageData>.Instance.scenceNight.Length;i++)
					{
						if(Singleton<StageData>.Instance.scenceNight[i])
						{
							currentBgIndex=i;
							break;	
						}
					}
				}
			}else{
				currentBgIndex = 0; //0 最遠景random
			}
		
		Debug.Log("dayScenece:"+daySence+",currentBgIndex:"+currentBgIndex);
				break;
		case 1:  //random
			// Uses the stage's random index unless it is at or beyond SCENCE_FAR_MAX.
			currentBgIndex = Singleton<StageData>.Instance.SCENCE_RANDOM_INDEX;
			if (Singleton<StageData>.Instance.SCENCE_RANDOM_INDEX >= Singleton<StageData>.Instance.SCENCE_FAR_MAX) {
				currentBgIndex = 0; //0 最遠景random
				}
				break;
		// Types 2, 3 and any others leave currentBgIndex as it was, which is 0 on the first call.
		case 2:  //order
				
			break;
		case 3:  //時間
			break;
		default:
			break;
		
		}
		bgSprite = bgImage[currentBgIndex];
		// Tiles are created only on the first init; later calls reuse them and just reset the
		// sprite, placement and speed.
		if (bgFarUnit == null) {
			bgFarUnit = new GameObject[2];
			bgFarUnit [0] = Instantiate ((GameObject)Resources.Load ("unit_bgfar"), transform.position, transform.rotation) as GameObject;
			bgFarUnit [1] = Instantiate ((GameObject)Resources.Load ("unit_bgfar"), transform.position, transform.rotation) as GameObject;
		}
		bgFarUnit[0].name = "bgfar_0";
		bgFarUnit[0].transform.parent = transform;	
		
		
		bgFarUnit[1].name = "bgfar_1";
		bgFarUnit[1].transform.parent = transform;
		mbgfar= bgFarUnit[0].GetComponent<BgFar>();
		bgFarUnit[0].GetComponent<SpriteRenderer>().sprite = bgSprite;
		
		mbgfar2 = bgFarUnit[1].GetComponent<BgFar>();
		bgFarUnit[1].GetComponent<SpriteRenderer>().sprite = bgSprite;
		// Any screen other than exactly 960x640 enters this branch, and inside it only a width of
		// 480 (ratio 2) keeps scale 1. For example, a width of 1280 gives 0.75, so the tiles
		// stretch to 1.2 and sit 11.5 apart.
		if(960f/Screen.width!=1||640f/Screen.height!=1)
		{
			if (960f / Screen.width != 2) {
				bgFarUnit[0].transform.localScale = new Vector3(1.2f, 1, 1);
				bgFarUnit[1].transform.localScale = new Vector3(1.2f, 1, 1);
			
				bgFarUnit [0].transform.position = new Vector3 (baseX, baseY, baseZ);
				bgFarUnit [1].transform.position = new Vector3 (baseX + baseUnit_BIG, baseY, baseZ);
			
				// Each tile moves to the parent's x minus the spacing, then jumps to plus the
				// spacing. With the parent at x 0, the tiles start at 0 and 11.5, wrap from -11.5
				// to 11.5, and stay one tile apart.
				mbgfar.moveTarget = new Vector3 (transform.position.x - baseUnit_BIG, transform.position.y, baseZ);
				mbgfar2.moveTarget = new Vector3 (transform.position.x - baseUnit_BIG, transform.position.y, baseZ);
			
				mbgfar.defaultTarget = new Vector3 (baseUnit_BIG , transform.position.y, baseZ);
				mbgfar2.defaultTarget = new Vector3 (baseUnit_BIG , transform.position.y, baseZ);
			}else{
				bgFarUnit[0].transform.localScale = new Vector3(1, 1, 1);
				bgFarUnit[1].transform.localScale = new Vector3(1, 1, 1);
				bgFarUnit [0].transform.position = new Vector3 (baseX, baseY, baseZ);
				bgFarUnit [1].transform.position = new Vector3 (baseX + baseUnit, baseY, baseZ);
			
				mbgfar.moveTarget = new Vector3 (transform.position.x - baseUnit, transform.position.y, baseZ);
				mbgfar2.moveTarget = new Vector3 (transform.position.x - baseUnit, transform.position.y, baseZ);
			
				mbgfar.defaultTarget = new Vector3 (baseUnit , transform.position.y, baseZ);
				mbgfar2.defaultTarget = new Vector3 (baseUnit , transform.position.y, baseZ);
			}
		}else{
			bgFarUnit[0].transform.localScale = new Vector3(1, 1, 1);
			bgFarUnit[1].transform.localScale = new Vector3(1, 1, 1);
			bgFarUnit [0].transform.position = new Vector3 (baseX, baseY, baseZ);
			bgFarUnit [1].transform.position = new Vector3 (baseX + baseUnit, baseY, baseZ);
			
			mbgfar.moveTarget = new Vector3 (transform.position.x - baseUnit, transform.position.y, baseZ);
			mbgfar2.moveTarget = new Vector3 (transform.position.x - baseUnit, transform.position.y, baseZ);
			
			mbgfar.defaultTarget = new Vector3 (baseUnit , transform.position.y, baseZ);
			mbgfar2.defaultTarget = new Vector3 (baseUnit , transform.position.y, baseZ);
		}
		isStop = false;
		setSpeed(Singleton<StageData>.Instance.scenceFarSpeed);
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Adds 0.01 alpha every 0.01 seconds and restarts itself by name until the first tile reaches
	/// 1, about 100 steps; the second tile takes the first tile's color so both fade together.
	/// </summary>
	IEnumerator changeSenceAnimation(){
		yield return new WaitForSeconds(0.01f);
		mbgfar.GetComponent<SpriteRenderer>().color = mbgfar.GetComponent<SpriteRenderer>().color+new Color(0,0,0,0.01f);
		mbgfar2.GetComponent<SpriteRenderer>().color = mbgfar.GetComponent<SpriteRenderer>().color+new Color(0,0,0,0.01f);
				if (mbgfar.GetComponent<SpriteRenderer>().color.a >= 1) {
						
				} else {
						StartCoroutine ("changeSenceAnimation");	
				}
	}
	/// <summary>
	/// Needs bgImage loaded and init run, with bgIndex inside bgImage; it makes both tiles
	/// transparent, then fades them in.
	/// </summary>
	public void changeBg(int bgIndex){
		currentBgIndex = bgIndex;
		bgSprite = bgImage[currentBgIndex];
		mbgfar.GetComponent<SpriteRenderer> ().sprite = bgSprite;
		mbgfar2.GetComponent<SpriteRenderer> ().sprite = bgSprite;
		mbgfar.GetComponent<SpriteRenderer>().color = new Color(mbgfar.GetComponent<SpriteRenderer>().color.r,mbgfar.GetComponent<SpriteRenderer>().color.g,mbgfar.GetComponent<SpriteRenderer>().color.b,0);
		mbgfar2.GetComponent<SpriteRenderer>().color = new Color(mbgfar2.GetComponent<SpriteRenderer>().color.r,mbgfar2.GetComponent<SpriteRenderer>().color.g,mbgfar2.GetComponent<SpriteRenderer>().color.b,0);
		StartCoroutine("changeSenceAnimation");
	}
	
	public void changeSprite(bool _isHeaven){
		isHeaven = _isHeaven;
		if(isHeaven){
			// The heaven sprite is loaded on first use and cached; leaving heaven restores
			// bgImage[currentBgIndex].
			if(heavenbgSprite==null){
				heavenbgSprite = Resources.Load("scence0/scence0_far_bg",typeof(Sprite)) as Sprite;
			}
			bgSprite = heavenbgSprite;
			mbgfar.GetComponent<SpriteRenderer>().color = new Color(mbgfar.GetComponent<SpriteRenderer>().color.r,mbgfar.GetComponent<SpriteRenderer>().color.g,mbgfar.GetComponent<SpriteRenderer>().color.b,0);
			mbgfar2.GetComponent<SpriteRenderer>().color = new Color(mbgfar.GetComponent<SpriteRenderer>().color.r,mbgfar.GetComponent<SpriteRenderer>().color.g,mbgfar.GetComponent<SpriteRenderer>().color.b,0);
			mbgfar.GetComponent<SpriteRenderer>().sprite = bgSprite;
			mbgfar2.GetComponent<SpriteRenderer>().sprite = bgSprite;
			StartCoroutine("changeSenceAnimation");
		}else{
			bgSprite = bgImage[currentBgIndex];
			mbgfar.GetComponent<SpriteRenderer>().color = new Color(mbgfar.GetComponent<SpriteRenderer>().color.r,mbgfar.GetComponent<SpriteRenderer>().color.g,mbgfar.GetComponent<SpriteRenderer>().color.b,0);
			mbgfar2.GetComponent<SpriteRenderer>().color = new Color(mbgfar.GetComponent<SpriteRenderer>().color.r,mbgfar.GetComponent<SpriteRenderer>().color.g,mbgfar.GetComponent<SpriteRenderer>().color.b,0);
			mbgfar.GetComponent<SpriteRenderer>().sprite = bgSprite;
			mbgfar2.GetComponent<SpriteRenderer>().sprite = bgSprite;
			StartCoroutine("changeSenceAnimation");
		}
		
	}
	
	
	
	/// <summary>
	/// Requires init to have created both tiles.
	/// </summary>
	public void setSpeed(float _movespeed){
		for(int i=0; i<2; i++){
			BgFar bgfar=bgFarUnit[i].GetComponent<BgFar>();
			bgfar.setSpeed (_movespeed);
		}
	}
	
}
