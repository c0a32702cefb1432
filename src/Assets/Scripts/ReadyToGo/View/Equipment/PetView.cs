/*
 * Pet collection screen. Awake orders all table pets by grade 0 to 4, keeps those the user owns
 * (Status 1), or only GameData.petID in try play, and loads the records for the active pet.
 * drawView shows the current pet's animated sprite, name, description and skill panel, then a
 * horizontal scroll list. The list's first slot opens the gashapon scene and the other slots
 * switch the displayed pet. Making a pet active only changes GameData.petID locally. The server
 * selectPet call happens on leaving through the back button, when lastSelectPetID differs from the
 * active pet.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// PetView
/// 寵物圖鑑介面
/// </summary>

public class PetView : BasicView
{
	public const int PET_USE_ERR = 31;
	private int startTime;
	private int currentPet;
	
	private List<int> listPet = new List<int>();
	private List<int> ownedListPet = new List<int>();
	private List<int> allListPet = new List<int>();
	
	/// <summary>
	/// Frame textures are indexed by grade minus one and loaded in reverse, so grade 1 uses
	/// roleroom_grade4 and grade 4 uses roleroom_grade1.
	/// </summary>
	private List<Texture2D> petFrameGrade;
	
	/// <summary>
	/// drawView recomputes this from the screen width, so this value lasts only until the first
	/// draw.
	/// </summary>
	private Rect scrollFrame = new Rect(0,462, Screen.width, 190);
	private Vector2 contentSize ;
	private Vector2 itemSize = new Vector2(1,180);
	
	private UserPet userPetData;
	private Pet globalPetData;
	private int currentState;
	private int lastSelectPetID;

	public int adjustX = 100;
	public int adjustY = 32;
	public int adjustSize = 28;
	
	public PetView() {}
	
	public static PetView _PetView = null;
	public static PetView delegates()
	{
		return _PetView;
	}
	
	void Start () {
		startTime = (int) Time.time;//角色動畫
	}
	
	void Update () {
	
	}
	
	void Awake()
	{

		_PetView = this;
		backgroundSrc = "roleroom_bg";
		image_folder = "room";
		
		petFrameGrade = new List<Texture2D>();
		petFrameGrade.Add(loadImage("roleroom_grade" + 4));
		petFrameGrade.Add(loadImage("roleroom_grade" + 3));
		petFrameGrade.Add(loadImage("roleroom_grade" + 2));
		petFrameGrade.Add(loadImage("roleroom_grade" + 1));
		
		// The outer loop over grades 0 to 4 orders pet IDs by grade, keeping table order within a
		// grade. Pets with any other grade are left out.
		for(int grade = 0; grade < 5; grade++ ) {
			for (int i = 0; i < Singleton<GlobalTable>.Instance.mPet.Count; i++) {
				if(Singleton<GlobalTable>.Instance.mPet[i].PetGrade == grade)
					allListPet.Add(Singleton<GlobalTable>.Instance.mPet[i].PetID);
			}
		}
		for(int i = 0; i < allListPet.Count; i++)
		{
			int petID = allListPet[i];
			if(Singleton<GameData>.Instance.isTryPlay) {
				if(petID == Singleton<GameData>.Instance.petID){
					ownedListPet.Add(petID);
					currentPet = petID;
				}
			}
			else if(Singleton<UserInfo>.Instance.UserPet.Find( delegate(UserPet x){return x.PetID == petID;} ).Status == 1) {
				ownedListPet.Add(petID);
				if(petID == Singleton<GameData>.Instance.petID){
					currentPet = petID;
				}
			}
		}
		// This assigns the same list object, not a copy, so listPet and ownedListPet always hold
		// the same contents.
		listPet = ownedListPet;
		
		
		// One 220-unit slot per owned pet plus the gashapon slot; for example, 3 pets give a width
		// of 880.
		contentSize = new Vector2(220*(ownedListPet.Count+1),180);
		
		// Try play has no server data, so a UserPet at skill level 1 and status 1 is built here,
		// and currentState keeps its default of 0.
		if(Singleton<GameData>.Instance.isTryPlay) {
			
			globalPetData = Singleton<GlobalTable>.Instance.mPet.Find(delegate(Pet x){return x.PetID == currentPet;});
			userPetData = new UserPet();
			userPetData.PetID = 3;
			userPetData.PetSkillLV = 1;
			userPetData.Status = 1;
			
		}else {
			globalPetData = Singleton<GlobalTable>.Instance.mPet.Find( delegate(Pet x){return x.PetID == currentPet;} );
			userPetData = Singleton<UserInfo>.Instance.UserPet.Find( delegate(UserPet x){return x.PetID == currentPet;});
			currentState = userPetData.Status;
		}
	}
	public override void drawView()
	{
		drawUpperInfoBars();
		// Same two-frame animation as the level-up panel: 0 or 1, switching every 1/7 s.
		int frame = (int)((Time.time - startTime)*7%2);

		drawImage(480,255,loadImage("roleroom_pet" + currentPet.ToString("00") + "_" + (frame+1),"pet")
			,TextAnchor.MiddleCenter);
		
		//draw pet dec
		Rect pet_dec = drawImage(0,96,loadImage("roleroom_bg2"), TextAnchor.UpperLeft);
		GUI.BeginGroup(pet_dec);
		
		Label(new Rect(0,-118,pet_dec.width,pet_dec.height-20),globalPetData.PetName,new Color(1.0f,0.93f,0.76f)
			,30,TextAnchor.MiddleCenter);
			
		Label(new Rect(30,80,pet_dec.width-46,pet_dec.height),globalPetData.PetDec,new Color(1.0f,0.93f,0.76f)
			,26,TextAnchor.UpperLeft);
			
		GUI.EndGroup();
		
		
		petOperationPanel(currentState);
		
		//上下兩個panel
		drawImage(new Vector2(-frameAdjust.x,416),loadImage("roleroom_bg1"), 0, new Vector2(1.5f,1.0f),new Vector2(0,0));
		
		
		listPet = ownedListPet;
		
		// Screens up to 960 wide get a fixed 960-wide frame. Wider screens stretch it by
		// frameAdjust.x on both sides to cover the margins.
		if(UnityEngine.Screen.width <= 960)
            scrollFrame = new Rect(0,462, 960, 190);
        else
            scrollFrame = new Rect(-frameAdjust.x,462, screenWidth + 2*frameAdjust.x, 190);
		BeginScrollView(scrollFrame,contentSize,itemSize);

		// i runs up to listPet.Count inclusive. Slot 0 is the gashapon button, and slot i shows
		// listPet[i-1] at x = 10+200*i, so the first pet sits at 210.
		for(int i = 0 ; i <= listPet.Count; i++) {
			int verticalIndex = 0;
			if(i > 0) {
				int grade = Singleton<GlobalTable>.Instance.mPet.Find(delegate(Pet x){return x.PetID == listPet[i-1];}).PetGrade;
				
				// Tapping a pet slot reloads the user record, table record and state for that pet;
				// taps do nothing in try play.
				if( Button(10+200*i,verticalIndex,petFrameGrade[grade-1]) ) {
					
					if(!Singleton<GameData>.Instance.isTryPlay){

						currentPet = listPet[i-1];
						userPetData = Singleton<UserInfo>.Instance.UserPet.Find( delegate(UserPet x){return x.PetID == currentPet;});
						globalPetData = Singleton<GlobalTable>.Instance.mPet.Find( delegate(Pet x){return x.PetID == currentPet;} );
						currentState = userPetData.Status;
					
						drawImage(10+200*i,verticalIndex,loadImage("roleroom_lable3"));
					}
				}
				
				drawImage(55+200*i,30,loadImage("roleroom_pet" + listPet[i-1].ToString("00") + "_1","pet"));
				Label(new Rect(108+200*i,148,0,0),Singleton<GlobalTable>.Instance.mPet.Find( 
						delegate(Pet x){return x.PetID == listPet[i-1];} ).PetName,Color.white,28, TextAnchor.MiddleCenter);
						
				// The label marks the slot of the currently active pet, independent of which pet
				// is displayed.
				if(listPet[i-1] == Singleton<GameData>.Instance.petID) {
					drawImage(10+200*i,0,loadImage("roleroom_lable3"));
				}
			}
			if(i == 0) {
				if( Button(10,verticalIndex,loadImage("petroom_gashapon")) ) {
					// enterEggIndex must be set before the Egg scene loads, since this view is
					// gone once the scene switches.
					Singleton<GameData>.Instance.enterEggIndex = 2;
					Application.LoadLevel("Egg");
				}
			}
		}
		EndScrollView();
		
		// Outside try play, if the active pet differs from lastSelectPetID, the choice is sent
		// with selectPet and MenuView is opened before this view exits.
		if( Button(0-frameAdjust.x,80,loadImage("equip_btn_back","global"))  )	{
			if(Singleton<GameData>.Instance.isTryPlay) {
			}
			else if(lastSelectPetID != Singleton<GameData>.Instance.petID) {
				Singleton<SFS2XServer>.Instance.selectPet(Singleton<GameData>.Instance.petID);
				openView("MenuView");
			}
			exitView();
		}	
	}
	
	/// <summary>
	/// Draws the skill panel for currentPet. The level-up button stores the pet in lvUP_petID,
	/// which PetLevelUpView reads. The description shown is the SkillEffect whose SkillLV equals
	/// the user's skill level.
	/// </summary>
	void petOperationPanel(int state)
	{
		GUI.BeginGroup(drawImage(604,44,loadImage("petroom_bg1")));
		
		if(Button(188,256,loadImage("roleroom_btn_levelup"),TextAnchor.UpperCenter)) {
			Singleton<GameData>.Instance.lvUP_petID = currentPet;
			openView("PetLevelUpView");
		}
		
		Label(new Rect(110,95,200,40),Singleton<GlobalTable>.Instance.mPet.Find( 
				delegate(Pet x){return x.PetID == currentPet;}).PetSkill.SkillName + " LV" + userPetData.PetSkillLV.ToString(),
				new Color(0.52f,0.17f,0.04f),28, TextAnchor.UpperLeft);

		Label(new Rect(70,165,240,40),globalPetData.PetSkill.SkillEffect.Find(delegate(SkillEffect x){return x.SkillLV == userPetData.PetSkillLV;}).SkillDec,
				new Color(0.52f,0.17f,0.04f),20, TextAnchor.MiddleLeft);
		
		

		GUI.EndGroup();
		
		// Select saves the previous active pet in lastSelectPetID, which the back button compares
		// to decide whether to notify the server.
		if(currentPet == Singleton<GameData>.Instance.petID) {
			drawImage(358+16,334,loadImage("roleroom_selected"));
		}else {
			if(Button(358 - 2,334,loadImage("roleroom_btn_select")))
			{
				lastSelectPetID = Singleton<GameData>.Instance.petID;	
				Singleton<GameData>.Instance.petID = currentPet;
			}
		}

	}
}
