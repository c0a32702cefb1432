/*
 * Shows the near scrolling background as two sprite copies placed side by side. setScenceData must
 * run first: it loads the scene's sprite set into bgImage, which init, changeBg and changeSprite
 * read. init picks a sprite index from StageData's scene type and flags. It creates the two units
 * once, places them one width apart and gives them their targets and speed. changeBg and
 * changeSprite later swap the sprite, reset the layout and fade both units in from transparent
 * with changeSenceAnimation, while show and setSpeed act on the same two units.
 */
using UnityEngine;
using System.Collections;

public class BgNearManager : MonoBehaviour {
		//背景单元
		private GameObject[] bgNearUnit;		
		/// <summary>
		/// Filled by setScenceData and indexed by currentBgIndex. The same index is used into
		/// StageData.scenceNearVector and scenceNearBaseUnit, so those arrays must be at least as
		/// long.
		/// </summary>
		private Sprite[] bgImage;
		
		//背景图
		Sprite bgSprite;
		/// <summary>
		/// Loaded on the first changeSprite(true) and cached, so later calls reuse it.
		/// </summary>
		Sprite heavenbgSprite;
		
		//底图位置(Base),根据每个背景图的 X，Y 不同，調整背景图出现的位置
		Vector3 scenceVector;
		
		//当前场景 底图位置(Base)
		private float baseX;
		/// <summary>
		/// baseX, baseY and baseZ are never assigned in this class, so they stay 0. They give the
		/// start point used when no sprites loaded, and the z of every move target.
		/// </summary>
		private float baseY;
		private float baseZ;
		
		/// <summary>
		/// Fixed spacing between the two units in the heaven layout, used instead of
		/// scenceNearBaseUnit.
		/// </summary>
		private float baseUnit_BIG = 11.5f;
		private float baseUnit     = 9.55f; 	//背景单元移动距离
		/// <summary>
		/// Set by init, changeBg or nothing (scene types 2 and 3), so it keeps its earlier value in
		/// those cases.
		/// </summary>
		private int currentBgIndex;   //当前場景

		//背景移动速度
		BgNear mbgnear;
		BgNear mbgnear2;
	
		//設定場景Sprite
		public void setScenceData(){
			int nearId = Singleton<StageData>.Instance.SCENCE_NEAR_ID;
			
			
			// For example, nearId 3 gives the path "scence3/scence3_near_bg".
			string nearScene = "scence"+nearId; //現實場景
			
			// The old array reference is dropped before UnloadUnusedAssets, so its sprites no
			// longer count as in use and can be freed.
			if (bgImage != null) {
				bgImage = null;
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
				
			}
			// LoadAll returns every sprite at the path; an empty result makes the other methods
			// use a null sprite and the fallback start point.
			bgImage = Resources.LoadAll<Sprite>(nearScene + "/" +nearScene +"_near_bg" );
		}
		
		
		/// <summary>
		/// Requires setScenceData to have run, since bgImage.Length is read without a null check.
		/// </summary>
		public void init(){
			
			switch (Singleton<StageData>.Instance.SCENCE_TYPE) {
				case 0:	//Day
							int daySence = Singleton<StageData>.Instance.DaySence;
							currentBgIndex = 0;
							// Below SCENCE_NEAR_MAX, the first true flag in the array for the time
							// of day picks the index. For example, DaySence 1 with scenceSunset
							// {false, true, …} gives index 1. A value of 3 or more, or no true
							// flag, leaves 0.
							if(daySence < Singleton<StageData>.Instance.SCENCE_NEAR_MAX){

								if(daySence == 0){

									for(int i=0;i<Singleton<StageData>.Instance.scenceMorning.Length;i++){
										if(Singleton<StageData>.Instance.scenceMorning[i]){
											currentBgIndex = i;
											break;
										}
									}

								}else if(daySence == 1){
									
									for(int i=0;i<Singleton<StageData>.Instance.scenceSunset.Length;i++){
										if(Singleton<StageData>.Instance.scenceSunset[i]){
											currentBgIndex = i;
											break;
										}
									}

								}else if(daySence == 2){
									
									for(int i=0;i<Singleton<StageData>.Instance.scenceNight.Length;i++){
										if(Singleton<StageData>.Instance.scenceNight[i]){
											currentBgIndex = i;
											break;
										}
									}

								}
							}else{
								currentBgIndex = 0;
								
							}
							break;
						
				case 1:	//Random
							currentBgIndex = Singleton<StageData>.Instance.SCENCE_RANDOM_INDEX;
							// An out-of-range random index falls back to 0.
							if(Singleton<StageData>.Instance.SCENCE_RANDOM_INDEX >= Singleton<StageData>.Instance.SCENCE_MID_MAX){
								currentBgIndex = 0;
							}
							
							break;	
				case 2:	//Halloween

							break;
						
				case 3:	//XMAS

							break;
			}

			//注入背景圖片 Sprite
			if (bgImage.Length > 0) {
				// currentBgIndex must be below bgImage.Length; it is not checked here.
				bgSprite = bgImage [currentBgIndex];

				//設定場景起始點
				scenceVector = Singleton<StageData>.Instance.scenceNearVector [currentBgIndex];
			} else {
				//設定場景起始點
				bgSprite = null;
				scenceVector = new Vector3(baseX,baseY,baseZ);
			}
			
			
			//----
			
			if(bgNearUnit == null){	//只有在第一次建立時才啟動
				// Only the first init instantiates the units, so later calls re-skin and
				// reposition the same two objects instead of adding more.
				bgNearUnit = new GameObject[2];
				bgNearUnit[0] = (GameObject) Instantiate(Resources.Load("unit_bgnear"),transform.position,transform.rotation);
				bgNearUnit[1] = (GameObject) Instantiate(Resources.Load("unit_bgnear"),transform.position,transform.rotation);
			}
			bgNearUnit [0].name = "bgnear_0";
			bgNearUnit [0].transform.parent = transform;

			bgNearUnit [1].name = "bgnear_1";
			bgNearUnit [1].transform.parent = transform;


			mbgnear = bgNearUnit[0].GetComponent<BgNear>();
			mbgnear.GetComponent<SpriteRenderer> ().sprite = bgSprite;


			mbgnear2 = bgNearUnit[1].GetComponent<BgNear>();
			mbgnear2.GetComponent<SpriteRenderer> ().sprite = bgSprite;

			//大背景
			if(Singleton<StageData>.Instance.isNearBig == true){
				// Only x is stretched, by 1.2.
				bgNearUnit[0].transform.localScale = new Vector3(1.2f,1,1);
				bgNearUnit[1].transform.localScale = new Vector3(1.2f,1,1);
			}else{
				bgNearUnit[0].transform.localScale = new Vector3(1,1,1);
				bgNearUnit[1].transform.localScale = new Vector3(1,1,1);
			}

			//設定起始位置
			bgNearUnit[0].transform.position = new Vector3(scenceVector.x , scenceVector.y , scenceVector.z );

			//bgnear2自動加上(背景圖的寬度)
			bgNearUnit[1].transform.position = new Vector3((scenceVector.x + Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex]) , scenceVector.y , scenceVector.z );
			
			
			//設定目標
			mbgnear.moveTarget = new Vector3(transform.position.x-Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex], transform.position.y,baseZ);	//每個場景的距離差
			mbgnear2.moveTarget =new Vector3(transform.position.x-Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex],transform.position.y,baseZ);	//每個場景的距離差
			// Both units get the same targets: moveTarget is one width left of this manager, and
			// defaultTarget has x equal to the width itself. For example, width 9.55 with the
			// manager at x 0 gives -9.55 and 9.55.
			mbgnear.defaultTarget = new Vector3(Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex], transform.position.y,baseZ);					//每個場景的距離差
			mbgnear2.defaultTarget = new Vector3(Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex],transform.position.y,baseZ);					//每個場景的距離差
			// Passes the stage speed to both units through setSpeed.
			setSpeed(Singleton<StageData>.Instance.scenceNearSpeed);

		}


		/// <summary>
		/// Each step waits 0.01 s, then adds 0.01 to the alpha of both units. It restarts itself by
		/// name until unit 0 reaches alpha 1. Starting from alpha 0 this takes about 100 steps, so
		/// at least one second, and longer when frames last more than 0.01 s.
		/// </summary>
		IEnumerator changeSenceAnimation(){
			yield return new WaitForSeconds(0.01f);

			mbgnear.GetComponent<SpriteRenderer> ().color += new Color(0f, 0f, 0f, 0.01f);
			mbgnear2.GetComponent<SpriteRenderer> ().color += new Color(0f, 0f, 0f, 0.01f);

			if(mbgnear.GetComponent<SpriteRenderer> ().color.a >= 1){
			}else{
				StartCoroutine("changeSenceAnimation");
			}
		}

		/// <summary>
		/// Requires init to have run, since it uses mbgnear, mbgnear2 and bgNearUnit. Scale is left
		/// as it was before the call.
		/// </summary>
		public void changeBg(int bgIndex){

			currentBgIndex = bgIndex;
			if (bgImage.Length > 0) {
				bgSprite = bgImage [currentBgIndex];
				
				//設定場景起始點
				scenceVector = Singleton<StageData>.Instance.scenceNearVector [currentBgIndex];
			} else {
				//設定場景起始點
				bgSprite = null;
				scenceVector = new Vector3(baseX,baseY,baseZ);
			}
			mbgnear.GetComponent<SpriteRenderer> ().sprite = bgSprite;
			mbgnear2.GetComponent<SpriteRenderer> ().sprite = bgSprite;
			
			// Alpha is set to 0 with RGB kept, so the fade started at the end begins fully
			// transparent.
			mbgnear.GetComponent<SpriteRenderer> ().color = new Color(mbgnear.GetComponent<SpriteRenderer> ().color.r,mbgnear.GetComponent<SpriteRenderer> ().color.g, mbgnear.GetComponent<SpriteRenderer> ().color.b, 0);
			mbgnear2.GetComponent<SpriteRenderer> ().color = new Color(mbgnear2.GetComponent<SpriteRenderer> ().color.r,mbgnear2.GetComponent<SpriteRenderer> ().color.g, mbgnear2.GetComponent<SpriteRenderer> ().color.b, 0);
			
			bgNearUnit[0].transform.position = new Vector3(scenceVector.x , scenceVector.y , scenceVector.z );
			
			//bgnear2自動加上(背景圖的寬度)
			bgNearUnit[1].transform.position = new Vector3((scenceVector.x + Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex]) , scenceVector.y , scenceVector.z );
			
			
			//設定目標
			mbgnear.moveTarget = new Vector3(transform.position.x-Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex], transform.position.y,baseZ);	//每個場景的距離差
			mbgnear2.moveTarget =new Vector3(transform.position.x-Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex],transform.position.y,baseZ);	//每個場景的距離差
			mbgnear.defaultTarget = new Vector3(Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex], transform.position.y,baseZ);					//每個場景的距離差
			mbgnear2.defaultTarget = new Vector3(Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex],transform.position.y,baseZ);					//每個場景的距離差


			StartCoroutine("changeSenceAnimation");

		}

		/// <summary>
		/// True applies a fixed heaven layout without touching currentBgIndex or scenceVector.
		/// False can therefore rebuild the current scene from them.
		/// </summary>
		public void changeSprite(bool isHeaven){

			if(isHeaven == true){
				//天界
				
				if(heavenbgSprite == null)
					heavenbgSprite = Resources.Load<Sprite>("scence0/" +"scence0_near_bg");
				
				// The heaven layout is the scence0 sprite at 1.2 width. Unit 0 sits at (0, -1.575)
				// and unit 1 sits 11.5 to its right; each keeps its own z.
				bgSprite = heavenbgSprite;

				mbgnear.GetComponent<SpriteRenderer> ().sprite = bgSprite;
				mbgnear2.GetComponent<SpriteRenderer> ().sprite = bgSprite;
				//大背景
				bgNearUnit[0].transform.localScale = new Vector3(1.2f,1,1);
				bgNearUnit[1].transform.localScale = new Vector3(1.2f,1,1);
				
				//設定起始位置
				bgNearUnit[0].transform.position = new Vector3(0, -1.575f , bgNearUnit[0].transform.position.z );
				
				//bgnear2自動加上(背景圖的寬度)
				bgNearUnit[1].transform.position = new Vector3((0 + baseUnit_BIG) , -1.575f , bgNearUnit[1].transform.position.z );
				
				
				//設定目標
				mbgnear.moveTarget = new Vector3(transform.position.x-baseUnit_BIG, transform.position.y,baseZ);	//每個場景的距離差
				// With the manager at x 0, moveTarget x is -11.5 and defaultTarget x is 11.5.
				mbgnear2.moveTarget =new Vector3(transform.position.x-baseUnit_BIG,transform.position.y,baseZ);	//每個場景的距離差
				mbgnear.defaultTarget = new Vector3(baseUnit_BIG, transform.position.y,baseZ);					//每個場景的距離差
				mbgnear2.defaultTarget = new Vector3(baseUnit_BIG,transform.position.y,baseZ);					//每個場景的距離差
				
				mbgnear.GetComponent<SpriteRenderer> ().color = new Color(mbgnear.GetComponent<SpriteRenderer> ().color.r,mbgnear.GetComponent<SpriteRenderer> ().color.g, mbgnear.GetComponent<SpriteRenderer> ().color.b, 0);
				mbgnear2.GetComponent<SpriteRenderer> ().color = new Color(mbgnear2.GetComponent<SpriteRenderer> ().color.r,mbgnear2.GetComponent<SpriteRenderer> ().color.g, mbgnear2.GetComponent<SpriteRenderer> ().color.b, 0);
				
				StartCoroutine("changeSenceAnimation");
				
			}else{
				//其他場景
				if (bgImage.Length > 0) {
					// Rebuilds the same layout as changeBg, but also reapplies scale from
					// isNearBig, because the heaven branch forced 1.2.
					bgSprite = bgImage [currentBgIndex];
					
					//設定場景起始點
					scenceVector = Singleton<StageData>.Instance.scenceNearVector [currentBgIndex];
					
					
				} else {
					//設定場景起始點
					bgSprite = null;
					scenceVector = new Vector3(baseX,baseY,baseZ);
				}
				mbgnear.GetComponent<SpriteRenderer> ().sprite = bgSprite;
				mbgnear2.GetComponent<SpriteRenderer> ().sprite = bgSprite;
				
				mbgnear.GetComponent<SpriteRenderer> ().color = new Color(mbgnear.GetComponent<SpriteRenderer> ().color.r,mbgnear.GetComponent<SpriteRenderer> ().color.g, mbgnear.GetComponent<SpriteRenderer> ().color.b, 0);
				mbgnear2.GetComponent<SpriteRenderer> ().color = new Color(mbgnear2.GetComponent<SpriteRenderer> ().color.r,mbgnear2.GetComponent<SpriteRenderer> ().color.g, mbgnear2.GetComponent<SpriteRenderer> ().color.b, 0);
				
				//大背景
				if(Singleton<StageData>.Instance.isNearBig == true){
					bgNearUnit[0].transform.localScale = new Vector3(1.2f,1,1);
					bgNearUnit[1].transform.localScale = new Vector3(1.2f,1,1);
				}else{
					bgNearUnit[0].transform.localScale = new Vector3(1,1,1);
					bgNearUnit[1].transform.localScale = new Vector3(1,1,1);
				}

				//設定起始位置
				bgNearUnit[0].transform.position = new Vector3(scenceVector.x , scenceVector.y , scenceVector.z );
				
				//bgnear2自動加上(背景圖的寬度)
				bgNearUnit[1].transform.position = new Vector3((scenceVector.x + Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex]) , scenceVector.y , scenceVector.z );
				
				
				//設定目標
				mbgnear.moveTarget = new Vector3(transform.position.x-Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex], transform.position.y,baseZ);	//每個場景的距離差
				mbgnear2.moveTarget =new Vector3(transform.position.x-Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex],transform.position.y,baseZ);	//每個場景的距離差
				mbgnear.defaultTarget = new Vector3(Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex], transform.position.y,baseZ);					//每個場景的距離差
				mbgnear2.defaultTarget = new Vector3(Singleton<StageData>.Instance.scenceNearBaseUnit[currentBgIndex],transform.position.y,baseZ);					//每個場景的距離差
				
				
				StartCoroutine("changeSenceAnimation");
			}
		}

		/// <summary>
		/// Hiding clears the sprite without moving the units. Showing restores bgSprite, which may
		/// be the heaven sprite. The locals shadow the fields but read the same components.
		/// </summary>
		public void show(bool isShow){
			
			if(isShow == true){
				BgNear mbgnear = bgNearUnit[0].GetComponent<BgNear>();
				mbgnear.GetComponent<SpriteRenderer> ().sprite = bgSprite;
				
				BgNear mbgnear2 = bgNearUnit[1].GetComponent<BgNear>();
				mbgnear2.GetComponent<SpriteRenderer> ().sprite = bgSprite;
			}else{
				//--------放置透明圖解決 Galaxy Bug------
				
				BgNear mbgnear = bgNearUnit[0].GetComponent<BgNear>();
				mbgnear.GetComponent<SpriteRenderer> ().sprite = null;
				
				BgNear mbgnear2 = bgNearUnit[1].GetComponent<BgNear>();
				mbgnear2.GetComponent<SpriteRenderer> ().sprite = null;
				
				//--------放置透明圖解決 Galaxy Bug------
			}
		}
		
		/// <summary>
		/// Loops over both units, so init must have created them.
		/// </summary>
		public void setSpeed(float _movespeed){

			for (int i=0; i<2; i++) {
				
				BgNear mbgnear = bgNearUnit[i].GetComponent<BgNear>();
				mbgnear.setSpeed(_movespeed);
				
			}
			
		}
	
	}
