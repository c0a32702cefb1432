/*
 * Slides the boss toward x 2 while isShow is true, or x 9 otherwise, at 0.06 units per frame.
 * Awake turns showing on immediately. Start cuts the hpbar2 texture into BossHP slices, one
 * renderer each. Hurt lowers HP and hides the matching slices. At zero HP it triggers Die, blocks
 * further hits and calls Pass on the player one second later.
 */
using UnityEngine;
using System.Collections;


public class BossAction : MonoBehaviour {
    
	private Animator anim;
	private CatAction myCatAction;

	private Vector3 rocketPosition, originPosition,showPosition;                  //原來的位置

	private bool isrocketHurt;
	private bool isShow;

	private SpriteRenderer[] HPSpriteRenderer;
	private GameObject HPBar;

	public int HP;
	private int hp_count;

	private bool isDie;
	// Use this for initialization
	void Awake () {
		anim = transform.parent.GetComponent<Animator>();
		myCatAction = GameObject.Find("Player1/player").GetComponent<CatAction>();
		originPosition = new Vector3(9f,transform.position.y,transform.position.z); 
		rocketPosition = new Vector3(-1f,transform.position.y,transform.position.z); 
		showPosition = new Vector3(2f,transform.position.y,transform.position.z); 
		StartCoroutine (showTimer ());
	}

	void Start(){
		Sprite mysprite = Resources.Load<Sprite> ("boss/play_hpbar2");
		
		hp_count = Singleton<StageData>.Instance.BossHP;
		HP = hp_count;
		HPBar = GameObject.Find ("boss/hpbar2");
		HPSpriteRenderer = new SpriteRenderer[hp_count];
		for (int i=0; i<hp_count; i++) {		
			splitSprite(mysprite,hp_count,i);
		}
	}
	
	
	private void splitSprite(Sprite spriteToCropSprite,int count,int index){
		Texture2D tex = spriteToCropSprite.texture;
		Rect spriteRect = spriteToCropSprite.textureRect;
		int PixelPerUnit = 100;
		
		GameObject sp = new GameObject("hp_" + index);
		
		Rect rect = spriteRect;
		// For example, BossHP 4 gives 50-pixel slices starting at texture x 0, 50, 100 and 150. At
		// 100 pixels per unit these are placed at world x 1.335, 1.835, 2.335 and 2.835.
		rect.width= 200f /count;
		rect.x = 0 + index * rect.width;
		rect.height = 18;
		rect.y = 0;
		

		Sprite hpSprite = Sprite.Create(tex, rect, new Vector2(0, 0), PixelPerUnit);
		SpriteRenderer render = sp.AddComponent<SpriteRenderer>();
		render.sprite = hpSprite;
		render.sortingLayerName = "UI";
		sp.transform.parent = transform;
		sp.transform.position = new Vector3(1.335f + index * rect.width / 100f, 0.62f,0);

		HPSpriteRenderer [index] = render;
		HPSpriteRenderer [index].sprite = hpSprite;
	}
	
	// Update is called once per frame
	void Update () {
		if(isShow)
			transform.position = Vector3.MoveTowards(transform.position,showPosition,0.06f); 
		else 
			transform.position = Vector3.MoveTowards(transform.position,originPosition,0.06f); 
	}


	public void Attacked(){
		Hurt();
	}


	public void Leave(){
		isShow = false;
	}


	public void Show(){
		isShow = true;
	}

	public void Hurt(){
		if (isDie)
			return;

		anim.SetTrigger("Hurt");
		HP = HP-1;



		// For example, with hp_count 5, the first hit takes HP to 4 and hides slice 4; the loop
		// then starts at 5 and hides nothing more.
		if (HP >= 0 && HP < hp_count) {		
			HPSpriteRenderer[HP].enabled = false;
		}
		

		for(int i = HP + 1;i < hp_count;i++){
			if(i >= hp_count && i>=0)
				continue;					
			else if(i < 0)return;


			HPSpriteRenderer[i].enabled = false;
		}

		// isDie makes Die fire once and ignores all later hits.
		if (HP <= 0) {
			anim.SetTrigger("Die");
			isDie = true;
			StartCoroutine (catWinTimer ());
		}
	}

	IEnumerator catWinTimer(){
		yield return new WaitForSeconds(1f);
		myCatAction.Pass ();
	}

	IEnumerator showTimer(){	
		// Nothing follows the 10-second wait, so only this assignment has any effect.
		isShow = true;
		yield return new WaitForSeconds (10f);
	}

}
