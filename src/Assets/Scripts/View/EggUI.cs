/*
 * Runs an egg-draw screen on top of BasicView. Awake sets the frame rate and camera size. Start
 * looks up the button and egg animators by scene path. Each Update passes clicks through
 * MouseClick, either to getEgg or back to the "UI" scene. A draw goes ahead when red plus blue
 * diamonds cover its cost: 10 for index 1 and 20 for index 2. It then plays the hand and egg
 * animations, fades the audio, clears the draw result fields in GameData and calls
 * SFS2XServer.cachaPet. drawView shows the result from the static isShowPet, randomPet and
 * GameData fields, and isLook gates both input and the top bars.
 */
using UnityEngine;
using System.Collections;

public class EggUI : BasicView
{	
	private Animator buyBtn_anim;
	private Animator redhand_anim;
	private Animator redup_anim;
	private Animator goldhand_anim;
	private Animator goldup_anim;
	private Animator Egg_anim;
	private GameObject EggRed;
	private GameObject EggGold;
	/// <summary>
	/// While false, clicks are ignored and drawView stops after the result block, hiding the info
	/// bars and back button; a started draw sets it false.
	/// </summary>
	public static bool isLook;
	
	public static bool isShowPet;
	/// <summary>
	/// Pet number counted from 1; drawView reads GlobalTable.mPet at randomPet-1.
	/// </summary>
	public static int randomPet;
	public static EggUI _EggUI = null;
    public static EggUI delegates()
    {
        return _EggUI;
    }
	
	void Awake(){
		_EggUI = this;
		if(Singleton<GameData>.Instance.highQualityOn)
		{
			Application.targetFrameRate=ConstantParam.HIGH_FPS;	
		}else{
			Application.targetFrameRate=ConstantParam.LOW_FPS;	
		}
		// Only a screen of exactly 1024x550 gets the smaller orthographic size; every other
		// resolution uses 3.2.
		if(Screen.width==1024&&Screen.height==550){
			Camera.main.orthographicSize=3.05f;
		}else{
			Camera.main.orthographicSize=3.2f;
		}
	}
	void Start(){
		isLook=true;
		buyBtn_anim = GameObject.Find("buy").GetComponent<Animator>();
		redhand_anim = GameObject.Find("normal_egg/hand").GetComponent<Animator>();
		redup_anim = GameObject.Find("normal_egg/up").GetComponent<Animator>();
		goldhand_anim = GameObject.Find("good_egg/hand").GetComponent<Animator>();
		goldup_anim = GameObject.Find("good_egg/up").GetComponent<Animator>();
		Egg_anim = GameObject.Find("Egg_Effect").GetComponent<Animator>();
		EggGold = GameObject.Find("Egg_Effect/Egg");
		EggRed = GameObject.Find("Egg_Effect/Egg2");
	}
	/// <summary>
	/// Lowers the volume by 0.01 every half second and restarts itself while it is above 0.1; from
	/// 1.0 that is about 90 steps, roughly 45 seconds.
	/// </summary>
	IEnumerator minusVolume(){
		yield return new WaitForSeconds(0.5f);
		audio.volume-=0.01f;
		if(audio.volume>0.1f){
			StartCoroutine(minusVolume());
		}else{
			StopCoroutine(minusVolume());
		}
	}

	private void getEgg(int index){
		// Set when the no-diamond message was opened, so later draws are ignored until something
		// clears it.
		if(Singleton<GameData>.Instance.goToStore==true){
			return;
		}
		if(index==1){
			if((Singleton<UserInfo>.Instance.RedDiamond+Singleton<UserInfo>.Instance.BlueDiamond)>=10){
				buyBtn_anim.SetTrigger("Buy");
				redhand_anim.SetTrigger("Put");
				redup_anim.SetTrigger("Get");
				// Hiding the gold egg leaves only the red one in the effect, matching the chosen
				// button.
				EggGold.SetActive(false);
				StartCoroutine(showEgg());
				isLook = false;
				if(MusicManager.Instance!=null){
					MusicManager.Instance.StopMusic();
				}
				audio.Play();
				StartCoroutine(minusVolume());
				// Clears the previous result before the server request is sent.
				Singleton<GameData>.Instance.drawPetID = 0;
				Singleton<GameData>.Instance.drawCoin = 0;
				Singleton<GameData>.Instance.drawPetLVUP = false;
				Singleton<SFS2XServer>.Instance.cachaPet(index);
			}else{
				Singleton<GameData>.Instance.msgType = GameData.MSG_NO_DIAMOND_FROM_BUY;
				
				Singleton<GameData>.Instance.goToStore = true;
				openView ("MsgView");
				return;
			}
		}else if(index==2){
			if((Singleton<UserInfo>.Instance.RedDiamond+Singleton<UserInfo>.Instance.BlueDiamond)>=20){
				buyBtn_anim.SetTrigger("Buy");
				goldhand_anim.SetTrigger("Put");
				goldup_anim.SetTrigger("Get");
				EggRed.SetActive(false);
				StartCoroutine(showEgg());
				isLook = false;
				if(MusicManager.Instance!=null){
					MusicManager.Instance.StopMusic();
				}
				audio.Play();
				StartCoroutine(minusVolume());
				Singleton<GameData>.Instance.drawPetID = 0;
				Singleton<GameData>.Instance.drawCoin = 0;
				Singleton<GameData>.Instance.drawPetLVUP = false;
				Singleton<SFS2XServer>.Instance.cachaPet(index);
			}else{
				Singleton<GameData>.Instance.goToStore = true;
				Singleton<GameData>.Instance.msgType = GameData.MSG_NO_DIAMOND_FROM_BUY;
				openView ("MsgView");
				return;
			}
		}
		// Both failure branches return before reaching this line.
		Singleton<GameData>.Instance.waitdrawPet = true;
	}
	
	/// <summary>
	/// Delays the egg effect trigger by 2 seconds after the buy animations start.
	/// </summary>
	IEnumerator showEgg(){
		yield return new WaitForSeconds(2);
		Egg_anim.SetTrigger("Show");
	}
	
	public void OpenMsgView () {
		openView ("MsgView");
	}
	
	void Update ()
	{
		base.Update();
		MouseClick();
	}

	void MouseClick(){
		if(isLook==false){
			return;
		}
		if(Input.GetMouseButtonDown(0)){
			// A ray with zero direction acts as a point test at the click's world position.
			RaycastHit2D hitInfo = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if(hitInfo.collider!=null){
				if(hitInfo.collider.name.Equals("blue_diamond_10_btn"))
					getEgg(1);

				if(hitInfo.collider.name.Equals("blue_diamond_20_btn"))
					getEgg(2);

				if(hitInfo.collider.name.Equals("back")){
					exitView ();
					Application.LoadLevel("UI");
				}
			}	
		}
	}
	
	/// <summary>
	/// Touch version of MouseClick that also accepts the red diamond buttons, mapping both colors
	/// of a price to the same draw index.
	/// </summary>
	void TouchClick(){
		foreach(Touch touch in Input.touches){
			if(touch.phase == TouchPhase.Began){
				RaycastHit2D hitInfo = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero);
				if(hitInfo.collider!=null){
					if(hitInfo.collider.name.Equals("blue_diamond_10_btn"))
						getEgg(1);

					if(hitInfo.collider.name.Equals("red_diamond_10_btn"))
						getEgg(1);

					if(hitInfo.collider.name.Equals("blue_diamond_20_btn"))
						getEgg(2);
					
					if(hitInfo.collider.name.Equals("red_diamond_20_btn"))
						getEgg(2);

					if(hitInfo.collider.name.Equals("back")){
						exitView ();
						Application.LoadLevel("UI");
					}
				}
			}else if(touch.phase == TouchPhase.Ended){
				RaycastHit2D hitInfo = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			}
		}	
	}

	public override void drawView ()
	{

		if(isShowPet){
			// A coin result shows only the amount; otherwise the pet's grade, name and description
			// are drawn, with a new or level-up badge.
			if(Singleton<GameData>.Instance.drawCoin>0){
				Label(386, 68, "金幣 "+Singleton<GameData>.Instance.drawCoin, 32, Color.white);
			}else{
				drawImage(658, 56, loadImage ("gashapon_info", "egg"));					
				drawImage(306, 58, loadImage("gashapon_grade"+Singleton<GlobalTable>.Instance.mPet[randomPet-1].PetGrade, "egg"));
				Label(386, 68, Singleton<GlobalTable>.Instance.mPet[randomPet-1].PetName, 32, Color.white);
				if(Singleton<GameData>.Instance.drawPetLVUP){					
					drawImage(720, 75, loadImage("gashapon_levelup", "egg"));
				}else{
					drawImage(720, 75, loadImage("gashapon_new", "egg"));
				}
				Label(new Rect(100, 450, 760, 58), Singleton<GlobalTable>.Instance.mPet[randomPet-1].PetDec, Color.white, 26);
			}
		}

		if(isLook==false){
			return;
		}
		drawUpperInfoBars();
		if (Button(0 - frameAdjust.x, 80, loadImage ("equip_btn_back", "global"))) {
			isLook = true;
			exitView ();
			Application.LoadLevel("UI");
		}	
	}
}
