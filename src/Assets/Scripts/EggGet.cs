/*
 * Runs the egg-draw reveal: it waits for the draw result in GameData, then shows the drawn pet
 * with its animation, a rising entrance and a blinking light. Clicking the ok button reloads the
 * Egg scene. Awake hides the pet group, showPet starts the wait, and Update drives the reveal
 * while EggUI.isShowPet is set.
 */
using UnityEngine;
using System.Collections;


public class EggGet : MonoBehaviour {
	private GameObject PetAll;
	private GameObject Pet;
	private GameObject light;

	private int changeLightCount = 1;

	// Use this for initialization
	void Awake(){
		// Frame rate follows the quality setting: 50 when high quality is on, 30 otherwise.
		if (Singleton<GameData>.Instance.highQualityOn) {
			Application.targetFrameRate = ConstantParam.HIGH_FPS;
		} else {
			Application.targetFrameRate = ConstantParam.LOW_FPS;
		}
		PetAll = GameObject.FindWithTag ("pet");
		Pet = GameObject.FindWithTag ("petget");
		light = GameObject.FindWithTag ("petlight");
		// The pet group stays hidden until a successful draw result arrives. The three tagged
		// objects must exist in the scene for these lookups to succeed.
		PetAll.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
		if (EggUI.isShowPet) {
			// Moves the pet toward y 0.7334349 by at most 0.02 per frame, so a pet starting at y
			// 0.5 arrives after 12 frames. The speed therefore depends on the frame rate.
			Pet.transform.position = Vector3.MoveTowards (Pet.transform.position, new Vector3 (Pet.transform.position.x, 0.7334349f, Pet.transform.position.z), 0.02f);
			
			MouseClick ();
		}
	}

	public void showPet(){
		Debug.Log ("showPet....");

		StartCoroutine(waitDrawPet());

	}

	IEnumerator waitDrawPet(){
		// Polls every 2 seconds until GameData.waitdrawPet turns false.
		while (Singleton<GameData>.Instance.waitdrawPet)
		{
			yield return new WaitForSeconds(2);
		}
		Debug.Log ("waitDrawPet....");

		// No pet and no coin means the draw failed, which is reported as message PET_EggError
		// (30).
		if (Singleton<GameData>.Instance.drawPetID == 0 && Singleton<GameData>.Instance.drawCoin == 0) {
			Singleton<GameData>.Instance.msgType = (int)ConstantEnum.MsgType.PET_EggError;
			EggUI._EggUI.OpenMsgView();
		} else {
			PetAll.SetActive (true);
			EggUI.isShowPet = true;
			
			audio.Play ();
			
			EggUI.randomPet = Singleton<GameData>.Instance.drawPetID;
			// Loads the controller named pet plus the drawn id (id 7 gives
			// Animation/Controllers/pet7) and instantiates a copy for this Animator.
			Pet.GetComponent<Animator> ().runtimeAnimatorController = (RuntimeAnimatorController)UnityEngine.Object.Instantiate (Resources.Load ("Animation/Controllers/pet" + EggUI.randomPet));
			Pet.GetComponent<Animator> ().SetTrigger ("Egg");
			
			StartCoroutine (changeLight ());
		}

	}

	IEnumerator changeLight(){
		yield return new WaitForSeconds(0.5f);
		// Alternates sprites gashapon_stage_effect1 and gashapon_stage_effect2 every 0.5 seconds.
		// Each pass starts the next, so the blinking lasts until this object is destroyed or
		// deactivated, for example by the scene load in MouseClick.
		light.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite>("egg/gashapon_stage_effect"+changeLightCount);
		if (changeLightCount == 1) {
			changeLightCount = 2;
		} else{
			changeLightCount = 1;
		}
		StartCoroutine (changeLight ());
	}
	private void MouseClick() {
		if(Input.GetMouseButtonDown(0)){
			RaycastHit2D hitInfo = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			
			// Only a click whose 2D ray hits a collider named ok_btn ends the reveal. isLook is
			// set before the Egg scene reloads.
			if(hitInfo.collider != null && hitInfo.collider.name.Equals("ok_btn")) {
				EggUI.isShowPet = false;
				EggUI.isLook = true;

				Application.LoadLevel("Egg");
                if (MusicManager.Instance!=null)
                    MusicManager.Instance.playMusic();
            }
		}
	}
	
	private void TouchClick(){
		for (var i = 0; i < Input.touchCount; ++i) {
			
			var touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began) {
				RaycastHit2D hitInfo = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero);
				
				if(hitInfo.collider != null && hitInfo.collider.name.Equals("ok_btn")) {
					EggUI.isShowPet = false;
					EggUI.isLook = true;
					Application.LoadLevel("Egg");
                    if (MusicManager.Instance != null)
                        MusicManager.Instance.playMusic();
				}
			}
		}
	}
	

	
}
