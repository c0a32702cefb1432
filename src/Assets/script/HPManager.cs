/*
 * Builds and drives the segmented HP bar for one player. init crops narrow slices out of bar
 * sprites into one child SpriteRenderer per HP point and keeps them by HP index. startHPTimer then
 * invokes timer repeatedly, which lowers the cat's HP through CatAction and raises isloseHP.
 * Update consumes that flag on the next frame and hides slices via LoseHP, or finishes with Die.
 * Hurt, reshow and Revive redraw the bar from CatAction's current HP, and each redraw moves the
 * hp_effect marker to just after the last visible slice.
 */
using UnityEngine;
using System.Collections;
using System;

public class HPManager:MonoBehaviour
{
	private Sprite[] HPImage;
	private SpriteRenderer[] HPSpriteRenderer;
	private SpriteRenderer HPEffectSpriteRenderer;
	/// <summary>
	/// Set by timer and cleared by Update, so the redraw happens on the next frame rather than
	/// inside the invoked call.
	/// </summary>
	private bool isloseHP;
	private CatAction myCatAction;
	public float UseTime;

	/// <summary>
	/// Gap added after the last visible slice when placing the effect marker; splitSprite sets it
	/// to width/scale - 0.02, which is 0.01 for the 3-pixel slices used here.
	/// </summary>
	private float hpeffect_x_offset;
	private float hpeffect_y_offset;
	/// <summary>
	/// 初始化HP图片
	/// </summary>
	/// 
	public void init (int CatHP, int effectHP,int HPMax,int index)
	{
		// The player is found by its index in the scene path, e.g. index 2 looks up
		// Player2/player.
		myCatAction = GameObject.Find ("Player"+index+"/player").GetComponent<CatAction> ();

		// Friend players get no bar: the renderer array and effect renderer stay unset for them.
		if (myCatAction.isFriend)
			return;

		// One slot per HP point; splitSprite fills slot i for each slice it creates.
		HPSpriteRenderer = new SpriteRenderer[HPMax];
		HPEffectSpriteRenderer = GameObject.Find ("hp_effect").GetComponent<SpriteRenderer> ();
		HPImage = Resources.LoadAll<Sprite> ("game/play_info_hpbar3");
		
		Sprite singleBar = Resources.Load<Sprite> ("game/play_info_hpbar1");
		Sprite catBar = Resources.Load<Sprite> ("game/play_info_hpbar3");
		Sprite effectBar = Resources.Load<Sprite> ("game/play_info_hpbar3_1");

		Debug.Log ("hp_count:" + HPMax);

		float x_offset = 0f;
		// Device models containing iPad or iMac shift the whole bar right by 0.3 world units.
		if (SystemInfo.deviceModel.Contains ("iPad") || SystemInfo.deviceModel.Contains ("iMac")) {
			x_offset = 0.3f;
		} else {
			x_offset = 0f;
		}

		// Background slices: with isheadstart false the crop comes from the right end of
		// singleBar, using its last HPMax 3-pixel columns.
		for (int i=0; i<HPMax; i++) {
			splitSprite (singleBar, HPMax, i, false, 3, 30, x_offset, 2.519f);
		}
		// Cat slices come from the left end of catBar and overwrite slots 0..CatHP-1, so the array
		// now points at them; the background slices stay as children but are no longer tracked.
		for (int i=0; i<CatHP; i++) {
			splitSprite (catBar, CatHP, i, true, 3, 28, x_offset, 2.529f);
		}

		// Effect slices continue right after the cat slices in slots CatHP..CatHP+effectHP-1, so
		// CatHP+effectHP must not exceed HPMax.
		for (int i = CatHP; i < CatHP + effectHP; i++) {
			splitSprite (effectBar, effectHP, i, true, 3, 28, x_offset, 2.529f);
		}
		
		// The marker starts at the x of the last slot, i.e. a full bar.
		HPEffectSpriteRenderer.transform.position = new Vector3(HPSpriteRenderer[HPMax-1].transform.position.x,
		                                                        HPEffectSpriteRenderer.transform.position.y,
		                                                        HPEffectSpriteRenderer.transform.position.z);
	}

	public void startHPTimer ()
	{
		// First tick after 1 second, then every getloseHPTriggerTime() seconds until cancelHPTimer
		// runs, which Die also calls.
		InvokeRepeating ("timer", 1, myCatAction.getloseHPTriggerTime ());
	}
	
	public void cancelHPTimer ()
	{
		CancelInvoke ("timer");
	}

	/// <summary>
	/// 切割图片
	/// </summary>
	/// <param name="spriteToCropSprite">当前Sprite</param>
	/// <param name="count">图片个数</param>
	/// <param name="index">图片当前位置</param>
	void splitSprite (Sprite spriteToCropSprite, int count, int index, bool isheadstart, int w, int h, float offsetx, float offsety)
	{
		Texture2D tex = spriteToCropSprite.texture;
		Rect spriteRect = spriteToCropSprite.textureRect;
		// Pixels per unit for the new sprite, so a 3-pixel slice is 0.03 world units wide.
		int scale = 100;
		GameObject newHP = new GameObject ("hp_" + index.ToString ());
		
		Rect rect = spriteRect;
		rect.width = w;
		if (isheadstart) {
			rect.x = 0 + index * rect.width;
		} else {
			// Right-aligned crop: with count 30, index 0 starts 90 pixels before the sprite's
			// right edge and index 29 starts 3 pixels before it.
			rect.x = spriteRect.width - (count - index) * rect.width;
		}
		
		rect.height = h;
		rect.y = 0;
		// Pivot (0,0) puts each slice's bottom-left corner at its position.
		Sprite hpSprite = Sprite.Create (tex, rect, new Vector2 (0f, 0f), scale);
		SpriteRenderer render = newHP.AddComponent<SpriteRenderer> ();
		render.sprite = hpSprite;
		render.sortingLayerName = "UI";
		newHP.transform.parent = transform;

		// Slices sit side by side from x = -3.93: index 10 of a 3-pixel slice lands at -3.93 + 10
		// * 0.03 = -3.63, plus offsetx.
		newHP.transform.position = new Vector3 (-3.93f + index * (rect.width / scale) + offsetx , offsety, newHP.transform.position.z);

		HPSpriteRenderer [index] = render;
		HPSpriteRenderer [index].sprite = hpSprite;
	
		hpeffect_x_offset = rect.width/scale -0.02f;
	
	}

	/// <summary>
	/// Adds to UseTime in 0.1 s steps; each run starts the next one by name, so it keeps going
	/// until stopped by that name.
	/// </summary>
	private IEnumerator count_timer ()
	{
		yield return new WaitForSeconds (0.1f);
		UseTime += 0.1f;
		StartCoroutine ("count_timer");
	}

	
	/// <summary>
	/// Called by InvokeRepeating. The flag is raised on every tick while HP is above zero, even
	/// when a state flag skipped the HP loss.
	/// </summary>
	private void timer ()
	{
		if (myCatAction.getHP() > 0) {
			if (myCatAction.isPause || myCatAction.isHeaven || myCatAction.isPass || myCatAction.isSuper
			    || myCatAction.isUseRevive || myCatAction.isDie) {
				
			} else {
				myCatAction.minusHP();
			}
			
			// HP一旦减少，就对Sprite进行更新
			isloseHP = true;
		}
		
	}
	
	void Update ()
	{
		if (isloseHP) {
			isloseHP = false;
			// While paused the pending redraw is dropped rather than postponed, because the flag
			// was already cleared.
			if (myCatAction.isPause) {
				
			} else {
				if (myCatAction.getHP () == 0) {
					Die ();
				} else {
					LoseHP ();
				}
			}
			
		}
	}
	/// <summary>
	/// Hides the slot at the new HP index and every slot above it, then parks the marker just right
	/// of slot HP-1. Example: HP 5 of 10 hides slots 5 to 9.
	/// </summary>
	public void Hurt()
	{
		if (myCatAction.getHP() >= 0) {
			HPSpriteRenderer [myCatAction.getHP()].enabled = false;
			
			HPEffectSpriteRenderer.transform.position = new Vector3 (HPSpriteRenderer [myCatAction.getHP () - 1].transform.position.x + hpeffect_x_offset,
			                                                (HPEffectSpriteRenderer.transform.position.y),
			                                                HPEffectSpriteRenderer.transform.position.z);
		}
		for (int i=myCatAction.getHP()+1; i< myCatAction.getHPMax(); i++) {
			if (i >= myCatAction.getHPMax ())
				continue;
			
			HPSpriteRenderer [i].enabled = false;
		}
	}
	public void LoseHP ()
	{
		// Only redraws when HP lies within the bar's slot range.
		if (myCatAction.getHP () >= 0 && myCatAction.getHP () < myCatAction.getHPMax()) {
			HPSpriteRenderer [myCatAction.getHP()].enabled = false;
			
			HPEffectSpriteRenderer.transform.position = new Vector3 (HPSpriteRenderer [myCatAction.getHP () - 1].transform.position.x + hpeffect_x_offset,
			                                                (HPEffectSpriteRenderer.transform.position.y),
			                                                HPEffectSpriteRenderer.transform.position.z);
		}
		for (int i=myCatAction.getHP()+1; i< myCatAction.getHPMax(); i++) {
			if (i >= myCatAction.getHPMax () && i >= 0) 
				continue;
			
			if (i < 0)
				return;
			
			HPSpriteRenderer [i].enabled = false;
		}
	}	
	/// <summary>
	/// Routes to the sliding or normal death on CatAction, empties the bar, moves the marker to
	/// slot 0 and stops the HP timer.
	/// </summary>
	public void Die ()
	{
		if (myCatAction.isSlide) {
			myCatAction.SlideDie ();
		}
		else
			myCatAction.Die ();
		Debug.Log("Die");
		for (int i=0; i< myCatAction.getHPMax(); i++) {
			HPSpriteRenderer [i].enabled = false;
		}
		
		HPEffectSpriteRenderer.transform.position = new Vector3 (HPSpriteRenderer [0].transform.position.x,
		                                                HPEffectSpriteRenderer.transform.position.y,
		                                                HPEffectSpriteRenderer.transform.position.z);
		
		cancelHPTimer();
	}
	/// <summary>
	/// Rebuilds visibility from the current HP: slots below HP are shown and the rest are hidden.
	/// </summary>
	public void reshow()
	{
		for (int i=0; i< myCatAction.getHPMax(); i++) {
			HPSpriteRenderer [i].enabled = true;
			if(i < myCatAction.getHP())
			{
				HPSpriteRenderer[i].enabled = true;
			}else
			{
				HPSpriteRenderer[i].enabled = false;
			}
		}
		HPEffectSpriteRenderer.transform.position = new Vector3 (HPSpriteRenderer [myCatAction.getHP () - 1].transform.position.x + hpeffect_x_offset,
		                                                (HPEffectSpriteRenderer.transform.position.y),
		                                                HPEffectSpriteRenderer.transform.position.z);
	}

	/// <summary>
	/// Shows only the first getReviveHP() slots, places the marker after them and restarts the
	/// drain timer.
	/// </summary>
	public void Revive ()
	{

		for (int i=0; i< myCatAction.getHPMax(); i++) {
			HPSpriteRenderer [i].enabled = false;
		}

		for (int i=0; i< myCatAction.getReviveHP(); i++) {
			HPSpriteRenderer [i].enabled = true;
		}

		HPEffectSpriteRenderer.transform.position = new Vector3 (HPSpriteRenderer [myCatAction.getReviveHP () - 1].transform.position.x + hpeffect_x_offset,
		                                                (HPEffectSpriteRenderer.transform.position.y),
		                                                HPEffectSpriteRenderer.transform.position.z);

		startHPTimer();

	}

}
