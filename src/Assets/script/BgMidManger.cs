/*
 * Loads the mid-layer background sprites for the current scene from Resources and shows them on
 * two child sprite units placed side by side. setScenceData must run before init, and init before
 * the other methods, since they index bgImage and use the units that init creates on its first
 * call. init picks the starting index, positions, scroll distances and speed from the StageData
 * singleton. changeBg, changeSprite and setBg later swap sprites on the existing units; changeBg
 * and changeSprite zero the alpha and fade it back in with a coroutine. In continuous mode the two
 * units show consecutive backgrounds, and the last sprite is kept out of that cycle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BgMidManager : MonoBehaviour {

	/// <summary>
	/// Offset used only by the heaven layout in changeSprite, for the second unit's x and both
	/// units' targets.
	/// </summary>
	private float baseUnit_BIG = 11.5f;
	private float baseUnit = 9.55f;
	private float baseZ = 1f;
	/// <summary>
	/// baseX and baseY are not assigned in this class, so the fallback position used when no
	/// sprites load is (0, 0, baseZ).
	/// </summary>
	private float baseX;
	private float baseY;
	/// <summary>
	/// The two scrolling units, created once in init; every later method dereferences them.
	/// </summary>
	GameObject[] bgMidUnit;
	private Sprite bgSprite;
	private Sprite bgSprite2;
	/// <summary>
	/// Sprites of the current scene; an index into this array is also used with
	/// StageData.scenceMidVector and scenceMidBaseUnit.
	/// </summary>
	private Sprite[] bgImage;
	/// <summary>
	/// Loaded on the first switch to heaven and reused afterwards.
	/// </summary>
	private Sprite heavenbgSprite;
	Vector3 scenceVector;
	private int currentBgIndex;

	BgMid mbgmid;
	BgMid mbgmid2;
	public bool isHeaven = false;
	/// <summary>
	/// Set by setBg to 1 or 2 to record which unit holds the last sprite; changeSprite reads it to
	/// rebuild the same pair.
	/// </summary>
	public int ShowTaipeStageIndex = 0;
	public void setScenceData()
	{
		int midId = Singleton<StageData>.Instance.SCENCE_MID_ID;

		string sceneChosen = "scence"+midId;

		// Dropping the old array before UnloadUnusedAssets lets the previous scene's sprites be
		// freed before the new set loads.
		if(bgImage != null)
		{
			bgImage = null;
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		else
		{
		}
		// For SCENCE_MID_ID 3 this loads every sprite under "scence3/scence3_mid_bg"; a missing
		// path gives an empty array, which the Length checks below handle.
		bgImage = Resources.LoadAll<Sprite>(sceneChosen+"/"+sceneChosen+"_mid_bg");
		Debug.Log(sceneChosen+"/"+sceneChosen+"_mid_bg");
	}

	public void init()
	{
		// Types 2 and 3 leave currentBgIndex at whatever value it already had.
		int sceneType = Singleton<StageData>.Instance.SCENCE_TYPE;
		switch(sceneType)
		{
		case 0://調變循環
			// DaySence 0, 1 or 2 selects the morning, sunset or night flag array, and the first
			// true flag's position becomes the index; with no true flag, or DaySence at or above
			// SCENCE_MID_MAX, the index is 0.
			int currentScence = Singleton<StageData>.Instance.DaySence;
			currentBgIndex = 0;
			if(currentScence < Singleton<StageData>.Instance.SCENCE_MID_MAX)
			{
				if(currentScence == 0)
				{
					for(int i=0;i<Singleton<StageData>.Instance.scenceMorning.Length;i++)
					{
						if(Singleton<StageData>.Instance.scenceMorning[i])
						{
							currentBgIndex = i;
							break;
						}
					}
				}
				else if(currentScence == 1)
				{
					for(int i=0;i<Singleton<StageData>.Instance.scenceSunset.Length;i++)
					{
						if(Singleton<StageData>.Instance.scenceSunset[i])
						{
							currentBgIndex = i;
							break;
						}
					}
				}
				else if(currentScence == 2)
				{
					for(int i=0;i<Singleton<StageData>.Instance.scenceNight.Length;i++)
					{
						if(Singleton<StageData>.Instance.scenceNight[i])
						{
							currentBgIndex = i;
							break;
						}
					}
				}
			}
			else
			{
				currentBgIndex = 0;
			}
			break;
		case 1://隨機不循環
			// Out-of-range random indexes fall back to 0.
			currentBgIndex = Singleton<StageData>.Instance.SCENCE_RANDOM_INDEX;
			if(Singleton<StageData>.Instance.SCENCE_RANDOM_INDEX >= Singleton<StageData>.Instance.SCENCE_MID_MAX)
			{
				currentBgIndex = 0;
			}
			break;
		case 2:
			break;
		case 3:
			break;
		}

		if(bgImage.Length > 0)
		{
			bgSprite		= bgImage[currentBgIndex];

			//連續模式
			if(Singleton<StageData>.Instance.isContinuous)
			{
				// With 5 sprites the modulus is 4, so indexes cycle 0 to 3; from index 3 the
				// second unit gets sprite 0. The index then moves to that second sprite, so the
				// position and distances below come from its entries.
				bgSprite2	= bgImage[(currentBgIndex+1) % (bgImage.Length - 1)];//-1不計算最後一個背景
				currentBgIndex = (currentBgIndex + 1) % (bgImage.Length - 1);

			}
			else
			{
				bgSprite2		= bgImage[currentBgIndex];
			}
			scenceVector	= Singleton<StageData>.Instance.scenceMidVector[currentBgIndex];
		}
		else
		{
			bgSprite 	= null;
			bgSprite2	= null;
			scenceVector= new Vector3(baseX,baseY,baseZ);
		}

		//Generate
		if (bgMidUnit == null) {
			bgMidUnit = new GameObject[2];
			bgMidUnit[0]				= Instantiate(Resources.Load("unit_bgmid"), this.transform.position , this.transform.rotation) as GameObject;
			bgMidUnit[1]				= Instantiate(Resources.Load("unit_bgmid"), this.transform.position , this.transform.rotation) as GameObject;
			bgMidUnit[0].name			= "bgmid_0";
			bgMidUnit [0].transform.parent = this.transform;
			bgMidUnit[1].name			= "bgmid_1";
			bgMidUnit [1].transform.parent = this.transform;
		}



		//Layer
		mbgmid = bgMidUnit[0].GetComponent<BgMid>();
		mbgmid.GetComponent<SpriteRenderer>().sprite = bgSprite;

		mbgmid2 = bgMidUnit[1].GetComponent<BgMid>();
		mbgmid2.GetComponent<SpriteRenderer>().sprite = bgSprite2;


		if(Singleton<StageData>.Instance.isMidBig)
		{
			bgMidUnit[0].transform.localScale = new Vector3(1.2f, 1f, 1f);
			bgMidUnit[1].transform.localScale = new Vector3(1.2f, 1f, 1f);
		}
		else
		{
			bgMidUnit[0].transform.localScale = new Vector3(1f, 1f, 1f);
			bgMidUnit[1].transform.localScale = new Vector3(1f, 1f, 1f);
		}

		//Setting
		bgMidUnit[0].transform.position = new Vector3(scenceVector.x,scenceVector.y,scenceVector.z);
		// The second unit sits one scroll distance to the right of the first; with x 2 and a
		// distance of 10 it starts at x 12.
		bgMidUnit[1].transform.position	= new Vector3(scenceVector.x + Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],scenceVector.y,scenceVector.z);

		// Both units get the same targets: moveTarget x is this object's x minus the distance,
		// defaultTarget x is the distance itself.
		mbgmid.moveTarget		= new Vector3(this.transform.position.x - Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],this.transform.position.y,baseZ);
		mbgmid2.moveTarget		= new Vector3(this.transform.position.x - Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],this.transform.position.y,baseZ);

		mbgmid.defaultTarget	= new Vector3(Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],this.transform.position.y,baseZ);
		mbgmid2.defaultTarget	= new Vector3(Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],this.transform.position.y,baseZ);

		setSpeed(Singleton<StageData>.Instance.scenceMidSpeed);
	}

	/// <summary>
	/// Every 0.01 s raises both units' alpha by 0.01 and restarts itself until the first unit
	/// reaches 1, so a fade from 0 takes at least 100 steps.
	/// </summary>
	IEnumerator changeSenceAnimation()
	{
		yield return new WaitForSeconds(0.01f);
		mbgmid.GetComponent<SpriteRenderer>().color = mbgmid.GetComponent<SpriteRenderer>().color + new Color(0,0,0,0.01f);
		mbgmid2.GetComponent<SpriteRenderer>().color = mbgmid2.GetComponent<SpriteRenderer>().color + new Color(0,0,0,0.01f);
		if(mbgmid.GetComponent<SpriteRenderer>().color.a >= 1)
		{

		}
		else
		{
			StartCoroutine("changeSenceAnimation");
		}

	}

	/// <summary>
	/// Jumps straight to bgIndex and reapplies sprites, position and targets without changing scale
	/// or speed. The index must be valid for bgImage and the StageData arrays.
	/// </summary>
	public void changeBg(int bgIndex)
	{
		currentBgIndex = bgIndex;

		if(bgImage.Length > 0)
		{
			bgSprite = bgImage[currentBgIndex];


			//連續模式
			if(Singleton<StageData>.Instance.isContinuous)
			{
				// Unlike init, currentBgIndex is not advanced here, so positions and distances
				// below use the first sprite's entries.
				bgSprite2 = bgImage[(currentBgIndex+1) % (bgImage.Length - 1)];
			}
			else
			{
				bgSprite2 = bgImage[currentBgIndex];
			}
			scenceVector	= Singleton<StageData>.Instance.scenceMidVector[currentBgIndex];
		}
		else
		{
			bgSprite 	= null;
			bgSprite2	= null;
			scenceVector= new Vector3(baseX,baseY,baseZ);
		}

		//Layer
		mbgmid.GetComponent<SpriteRenderer>().sprite = bgSprite;
		mbgmid2.GetComponent<SpriteRenderer>().sprite = bgSprite2;
		// Keeps the colour and sets alpha to 0 so the coroutine can fade the new sprites in.
		mbgmid.GetComponent<SpriteRenderer>().color = new Color(mbgmid.GetComponent<SpriteRenderer>().color.r, mbgmid.GetComponent<SpriteRenderer>().color.g, mbgmid.GetComponent<SpriteRenderer>().color.b, 0);
		mbgmid2.GetComponent<SpriteRenderer>().color = new Color(mbgmid2.GetComponent<SpriteRenderer>().color.r, mbgmid2.GetComponent<SpriteRenderer>().color.g, mbgmid2.GetComponent<SpriteRenderer>().color.b, 0);

		bgMidUnit[0].transform.position = new Vector3(scenceVector.x,scenceVector.y,scenceVector.z);
		bgMidUnit[1].transform.position	= new Vector3(scenceVector.x + Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],scenceVector.y,scenceVector.z);

		mbgmid.moveTarget		= new Vector3(this.transform.position.x - Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],this.transform.position.y,baseZ);
		mbgmid2.moveTarget		= new Vector3(this.transform.position.x - Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],this.transform.position.y,baseZ);

		mbgmid.defaultTarget	= new Vector3(Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],this.transform.position.y,baseZ);
		mbgmid2.defaultTarget	= new Vector3(Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],this.transform.position.y,baseZ);

		StartCoroutine("changeSenceAnimation");

	}

	/// <summary>
	/// True puts the heaven sprite on both units with a fixed layout; false restores the scene pair
	/// and clears isHeaven.
	/// </summary>
	public void changeSprite(bool _isHeaven)
	{
		if(_isHeaven)
		{
			isHeaven = true;
			if(heavenbgSprite == null)
			{
				heavenbgSprite	= Resources.Load<Sprite>("scence0/scence0_mid_bg");
			}
			bgSprite = heavenbgSprite;
				
			mbgmid.GetComponent<SpriteRenderer>().sprite = bgSprite;
			mbgmid2.GetComponent<SpriteRenderer>().sprite = bgSprite;
			
			
			// The heaven layout is always widened, regardless of isMidBig, and keeps each unit's
			// current z.
			bgMidUnit[0].transform.localScale = new Vector3(1.2f, 1f, 1f);
			bgMidUnit[1].transform.localScale = new Vector3(1.2f, 1f, 1f);
			
			
			//Setting
			bgMidUnit[0].transform.position = new Vector3(0,-1.15334f,bgMidUnit[0].transform.position.z);
			bgMidUnit[1].transform.position	= new Vector3(0 + baseUnit_BIG,-1.15334f,bgMidUnit[1].transform.position.z);
			
			mbgmid.GetComponent<SpriteRenderer>().color = new Color(mbgmid.GetComponent<SpriteRenderer>().color.r, mbgmid.GetComponent<SpriteRenderer>().color.g, mbgmid.GetComponent<SpriteRenderer>().color.b, 0);
			mbgmid2.GetComponent<SpriteRenderer>().color = new Color(mbgmid2.GetComponent<SpriteRenderer>().color.r, mbgmid2.GetComponent<SpriteRenderer>().color.g, mbgmid2.GetComponent<SpriteRenderer>().color.b, 0);
			
			mbgmid.moveTarget		= new Vector3(this.transform.position.x - baseUnit_BIG,this.transform.position.y,baseZ);
			mbgmid2.moveTarget		= new Vector3(this.transform.position.x - baseUnit_BIG,this.transform.position.y,baseZ);
			
			mbgmid.defaultTarget	= new Vector3(baseUnit_BIG,this.transform.position.y,baseZ);
			mbgmid2.defaultTarget	= new Vector3(baseUnit_BIG,this.transform.position.y,baseZ);
			
			StartCoroutine("changeSenceAnimation");


		}else{
		//Sprite
		if(bgImage.Length > 0)
		{
			if(Singleton<StageData>.Instance.isContinuous)
			{
				// Index 1 means the first unit shows the last sprite and 2 means the second does;
				// otherwise the pair advances one step, as in init.
				if (ShowTaipeStageIndex == 1)
				{
					bgSprite = bgImage [bgImage.Length - 1];
					bgSprite2    = bgImage[currentBgIndex];
				}
				else if (ShowTaipeStageIndex == 2)
				{
					bgSprite    = bgImage[currentBgIndex];
					bgSprite2 = bgImage [bgImage.Length - 1];
				}
				else
				{
					bgSprite    = bgImage[currentBgIndex];
					currentBgIndex = currentBgIndex + 1;
					currentBgIndex = currentBgIndex % (bgImage.Length - 1);
					bgSprite2        = bgImage[currentBgIndex];
				}
				scenceVector    = Singleton<StageData>.Instance.scenceMidVector[currentBgIndex];
			}
			else
			{
				bgSprite     = bgImage[currentBgIndex];
				bgSprite2    = bgImage[currentBgIndex];
				scenceVector = Singleton<StageData>.Instance.scenceMidVector[currentBgIndex];
			}
		}
		else
		{
			bgSprite 	= null;
			bgSprite2	= null;
			scenceVector= new Vector3(baseX,baseY,baseZ);
		}


		//Layer
		mbgmid.GetComponent<SpriteRenderer>().sprite = bgSprite;
		mbgmid2.GetComponent<SpriteRenderer>().sprite = bgSprite2;

		mbgmid.GetComponent<SpriteRenderer>().color = new Color(mbgmid.GetComponent<SpriteRenderer>().color.r, mbgmid.GetComponent<SpriteRenderer>().color.g, mbgmid.GetComponent<SpriteRenderer>().color.b, 0);
		mbgmid2.GetComponent<SpriteRenderer>().color = new Color(mbgmid2.GetComponent<SpriteRenderer>().color.r, mbgmid2.GetComponent<SpriteRenderer>().color.g, mbgmid2.GetComponent<SpriteRenderer>().color.b, 0);


		if(Singleton<StageData>.Instance.isMidBig)
		{
			bgMidUnit[0].transform.localScale = new Vector3(1.2f, 1f, 1f);
			bgMidUnit[1].transform.localScale = new Vector3(1.2f, 1f, 1f);
		}
		else
		{
			bgMidUnit[0].transform.localScale = new Vector3(1f, 1f, 1f);
			bgMidUnit[1].transform.localScale = new Vector3(1f, 1f, 1f);
		}

		//Setting
		bgMidUnit[0].transform.position = new Vector3(scenceVector.x,scenceVector.y,scenceVector.z);
		bgMidUnit[1].transform.position	= new Vector3(scenceVector.x + Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],scenceVector.y,scenceVector.z);

		mbgmid.moveTarget		= new Vector3(this.transform.position.x - Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],this.transform.position.y,baseZ);
		mbgmid2.moveTarget		= new Vector3(this.transform.position.x - Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],this.transform.position.y,baseZ);

		mbgmid.defaultTarget	= new Vector3(Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],this.transform.position.y,baseZ);
		mbgmid2.defaultTarget	= new Vector3(Singleton<StageData>.Instance.scenceMidBaseUnit[currentBgIndex],this.transform.position.y,baseZ);

		StartCoroutine("changeSenceAnimation");
			// setBg ignores calls while isHeaven is true, so this reenables it.
			isHeaven = false;
		}
	}


	/// <summary>
	/// Hiding clears both sprites; showing restores the cached bgSprite and bgSprite2 without
	/// reloading.
	/// </summary>
	public void show(bool isShow)
	{
		if (isShow) {
			BgMid mbgmid = bgMidUnit[0].GetComponent<BgMid> ();
			mbgmid.GetComponent<SpriteRenderer> ().sprite = bgSprite;

			BgMid mbgmid2 = bgMidUnit[1].GetComponent<BgMid> ();
			mbgmid2.GetComponent<SpriteRenderer> ().sprite = bgSprite2;
		} else {
			BgMid mbgmid = bgMidUnit[0].GetComponent<BgMid> ();
			mbgmid.GetComponent<SpriteRenderer> ().sprite = null;

			BgMid mbgmid2 = bgMidUnit[1].GetComponent<BgMid> ();
			mbgmid2.GetComponent<SpriteRenderer> ().sprite = null;
		}
	}

	/// <summary>
	/// Advances the cycle by one and refreshes only unit 0 or 1; with 5 sprites, index 3 becomes 0.
	/// Any other index value advances the counter but changes no unit.
	/// </summary>
	public void setBg(int index)
	{
		if (isHeaven || bgImage.Length == 0)
			return;
		currentBgIndex = currentBgIndex + 1;
		currentBgIndex = currentBgIndex % (bgImage.Length - 1);

		if (index == 0) {
			bgSprite    = bgImage[currentBgIndex];
			// The Taipei stage replaces the next sprite with the last one and records which unit
			// holds it.
			if(Singleton<GameData>.Instance.showTaipeiStage)
			{ 
				ShowTaipeStageIndex = 1;
				bgSprite = bgImage [bgImage.Length - 1];
				scenceVector = Singleton<StageData>.Instance.scenceMidVector [bgImage.Length - 1];
			}
			else
			{
				scenceVector = Singleton<StageData>.Instance.scenceMidVector [currentBgIndex];
			}
			mbgmid.GetComponent<SpriteRenderer>().sprite = bgSprite;
			// Only y changes, so the unit keeps its current x and z.
			bgMidUnit[0].transform.position = new Vector3(bgMidUnit[0].transform.position.x,scenceVector.y,bgMidUnit[0].transform.position.z);
		} else if (index == 1)
		{
			bgSprite2    = bgImage[currentBgIndex];
			if(Singleton<GameData>.Instance.showTaipeiStage)
				{
				ShowTaipeStageIndex = 2;
				bgSprite2 = bgImage [bgImage.Length - 1];
				scenceVector = Singleton<StageData>.Instance.scenceMidVector [bgImage.Length - 1];
				}
			else
			{
			scenceVector = Singleton<StageData>.Instance.scenceMidVector [currentBgIndex];
			}
			mbgmid2.GetComponent<SpriteRenderer>().sprite = bgSprite2;
			bgMidUnit[1].transform.position = new Vector3(bgMidUnit[1].transform.position.x,scenceVector.y,bgMidUnit[1].transform.position.z);
		}
	}

	/// <summary>
	/// Both units get the same speed; init must have created them first.
	/// </summary>
	public void setSpeed(float _movespeed)
	{
		for(int i=0;i<2;i++)
		{
			BgMid mbgmid		= bgMidUnit[i].GetComponent<BgMid>();
			mbgmid.setSpeed(_movespeed);
		}

	}
}
