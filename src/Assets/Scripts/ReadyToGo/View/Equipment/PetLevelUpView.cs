/*
 * Skill level-up panel for the pet whose ID is in GameData.lvUP_petID. Update polls two GameData
 * flags: playLVUPAudio plays the level-up clip once, and waitLVUP either starts a short
 * sprite-effect coroutine or restarts the frame count of one already running. drawView looks the
 * pet up in the global pet table and, outside try play, in the user's pets. It shows the current
 * and next skill level with the next level's description and coin cost. On buy it either opens
 * MsgView with a no-coin message or sends the level-up request to the server and opens MsgView.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// PetLevelUpView
/// 寵物升級介面
/// </summary>

public class PetLevelUpView : BasicView
{
	public const int PET_LVUP_ERR = 29;
	
	public int[] adjustX = new int[5];
	public int[] adjustY = new int[5];
	public int adjustSize = 28;
	
	private AudioClip lvupAudioClip;
	
	private int effect_index = 0;
	private int startTime;
	private bool stopEffect = true;
	
	public PetLevelUpView() {}
	
	public static PetLevelUpView _PetLevelUpView = null;
	public static PetLevelUpView delegates()
	{
		return _PetLevelUpView;
	}
	
	void Start () {
		startTime = (int) Time.time;//角色動畫
	}

	void Update () {
		// playSound clears this flag itself, so the clip is requested once per raise of the flag,
		// and the flag is cleared even when sound is off.
		if(Singleton<GameData>.Instance.playLVUPAudio) {
			playSound();
		}
		if(Singleton<GameData>.Instance.waitLVUP) {
			// When an effect is already running, resetting effect_index to zero restarts its frame
			// sequence instead of starting a second coroutine.
			if(stopEffect)
				StartCoroutine(LVUPEffect());
			else
				effect_index = 0;
			Singleton<GameData>.Instance.waitLVUP = false;
		}
	}
	
	public void playSound() {
		if(Singleton<GameData>.Instance.soundOn){
			audio.PlayOneShot(lvupAudioClip);
		}
		Singleton<GameData>.Instance.playLVUPAudio = false;
	}
	
	/// <summary>
	/// Advances effect_index every 0.3 s while sec stays above zero, with sec going 1.0, 0.7, 0.4,
	/// 0.1, -0.2. After frame 3 it falls back to 2, so the frames shown are 1, 2, 3, 2 before the
	/// loop ends. Setting stopEffect to true elsewhere ends the loop at its next check.
	/// </summary>
	IEnumerator LVUPEffect() {
		float sec = 1.0f;
		stopEffect = false;
		while(sec > 0.0f && stopEffect == false) {
			yield return new WaitForSeconds(0.3f);
			effect_index++;
			if(effect_index > 3)
				effect_index = 2;
			sec -= 0.3f;
		}
		effect_index = 0;
		stopEffect = true;
	}
	
	void Awake()
	{
		_PetLevelUpView = this;
		image_folder = "room";
		lvupAudioClip = (AudioClip)Resources.Load("Audio/game/FILE132");
	}
		
	public override void drawView()
	{
		drawImage(-(screenWidth/2),-(screenHeight/2),loadImage("main_mask","global")
			,0,2.0f);	
		
		GUI.BeginGroup(new Rect(237,78,496,556));
		
		drawImage(0,10,loadImage("petroom_bg2"));
				
		Label(new Rect(243,95,0,0),Singleton<GlobalTable>.Instance.mPet.Find( delegate(Pet x){return x.PetID == Singleton<GameData>.Instance.lvUP_petID;}).PetName
			,new Color32(255,255,255,255),32,TextAnchor.UpperCenter);
			
		// Elapsed seconds times 7, taken mod 2 and truncated, gives 0 or 1, so the pet sprite
		// switches between frames 1 and 2 every 1/7 s.
		int frame = (int)((Time.time - startTime)*7%2);
		drawImage(240,210,loadImage("roleroom_pet" + Singleton<GameData>.Instance.lvUP_petID.ToString("00") + "_" + (frame+1),"pet")
			,0,1.2f, TextAnchor.MiddleCenter );
			
			
		if(stopEffect == false && effect_index != 0) {
			drawImage(235,200,loadImage("roleroom_effect_" + effect_index,"effect")
				,0,0.6f,TextAnchor.MiddleCenter);
		}
		
		int pet_level;
		// Try play has no user pet records, so the skill level is taken as 1.
		if(Singleton<GameData>.Instance.isTryPlay)
			pet_level = 1;
		else
			pet_level = Singleton<UserInfo>.Instance.UserPet.Find( delegate(UserPet x){return x.PetID == Singleton<GameData>.Instance.lvUP_petID;}).PetSkillLV;
			
		// The maximum level is the count of SkillEffect entries, and levels are 1-based. So
		// SkillEffect[pet_level] is the next level. For example, at level 2 of 4, index 2 holds
		// level 3's description and cost, and at max, index pet_level-1 holds the current level.
		int max_level = Singleton<GlobalTable>.Instance.mPet.Find( 
			delegate(Pet x){return x.PetID == Singleton<GameData>.Instance.lvUP_petID;}).PetSkill.SkillEffect.Count;
			
		if(pet_level < max_level) {	//not max_level
			Label(new Rect(130,330,0,0),"技能升級", new Color(0.52f,0.17f,0.03f),32);
	
			Label(new Rect(245,330,0,0),"Lv"+pet_level, new Color(0.57f,0.0f,0.13f),32
				, TextAnchor.MiddleCenter);
				
			Label(new Rect(395,330,0,0),"Lv"+(pet_level+1), new Color(0.57f,0.0f,0.13f),32
				, TextAnchor.MiddleCenter);
				
			drawImage(295,312,loadImage("roleroom_up_arr"));
			
			Label(new Rect(70,360,340,100),Singleton<GlobalTable>.Instance.mPet.Find( 
				delegate(Pet x){return x.PetID == Singleton<GameData>.Instance.lvUP_petID;}).PetSkill.SkillEffect[pet_level].SkillDec, new Color(0.52f,0.17f,0.03f),25
				, TextAnchor.UpperCenter);
		}else {//max level
			Label(new Rect(130,330,0,0),"技能最高級", new Color(0.52f,0.17f,0.03f),32);
			
			Label(new Rect(70,360,340,100),Singleton<GlobalTable>.Instance.mPet.Find( 
				delegate(Pet x){return x.PetID == Singleton<GameData>.Instance.lvUP_petID;}).PetSkill.SkillEffect[pet_level-1].SkillDec, new Color(0.52f,0.17f,0.03f),25
				, TextAnchor.UpperCenter);
		}

		if( Button(426,0,loadImage("play_btn_close","global")) ) {
				StopCoroutine(LVUPEffect());
				stopEffect = true;
				exitView();
		}
		
		//if not max level
		if(pet_level < max_level) {
		
			if( Button(243,434,loadImage("roleroom_btn_buy4"),TextAnchor.UpperCenter) ) {
				// The coin check uses the next level's LVUpCoin. Both branches open MsgView, and
				// only the short-coin branch sets msgType first.
				if(Singleton<UserInfo>.Instance.Coin < Singleton<GlobalTable>.Instance.mPet.Find( 
					delegate(Pet x){return x.PetID == Singleton<GameData>.Instance.lvUP_petID;}).PetSkill.SkillEffect[pet_level].LVUpCoin){
					Singleton<GameData>.Instance.msgType = GameData.MSG_NO_COIN_FROM_BUY;
					openView("MsgView");
				}else {
					Singleton<SFS2XServer>.Instance.lvUpPetSkill(Singleton<GameData>.Instance.lvUP_petID);
					openView("MsgView");
				}
			}
				
			Label(new Rect(320,450,0,0),Singleton<GlobalTable>.Instance.mPet.Find( 
				delegate(Pet x){return x.PetID == Singleton<GameData>.Instance.lvUP_petID;}).PetSkill.SkillEffect[pet_level].LVUpCoin.ToString(), 
				new Color(0.52f,0.17f,0.03f),32, TextAnchor.UpperRight);
				
		}else {//max level
			drawImage(243,434,loadImage("roleroom_btn_max"),TextAnchor.UpperCenter);
		}
		
		GUI.EndGroup();
	}
}
