/*
 * Pre-game screen for the stage named by GameData.MapID and StageID. The left panel names the
 * stage and lists equipped consumables from ConsumeItemEquipmentsArray with their counts. One
 * consumable can be highlighted through isSelectEquipment to show its description. The ready
 * button opens ShopView and disables this view. On the right panel, close returns to
 * SelectPlayView, and the solo button loads the stage through StageData.loadStage and switches to
 * the GameLoad scene.
 */
using UnityEngine;

/// <summary>
/// PlayPrepareView
/// 遊戲準備介面
/// </summary>

public class PlayPrepareView : BasicView
{
	/// <summary>
	/// Cleared in OnDestroy so the static field does not keep pointing at a destroyed view.
	/// </summary>
	private static PlayPrepareView _playPrepareView = null;
	
	public int adjustX = 20;
	public int adjustY = 20;
	public int adjustSize = 28;
	
	public PlayPrepareView() {}
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
		
	void Awake()
	{
		_playPrepareView = this;
		image_folder = "Menu960x640";
	}
	
	protected override void OnDestroy()
	{
		_playPrepareView = null;
	}
	
	public override void drawView()
	{
		drawImage(-(screenWidth/2),-(screenHeight/2),loadImage("main_mask")
			,0,2.0f);
		drawUpperInfoBars();
		
		GUI.BeginGroup(drawImage(-35,85,loadImage("select_bg2")));
		
		//地圖名稱
		drawImage(50,11,loadImage("play_lvName_1"));
		// MapID and StageID are 1-based, hence the -1 on both indexes.
		Label(236,15,Singleton<GlobalTable>.Instance.mMapStage[Singleton<GameData>.Instance.MapID-1].StageList[Singleton<GameData>.Instance.StageID-1].StageName,30,Color.white);

		if( Button(130,425,loadImage("select_btn_ready")) ) {
			Singleton<GameData>.Instance.lastView = "PlayPrepareView";
			openView("ShopView");
			enabled = false;
		}
		
		for(int i = 0; i < Singleton<GameData>.Instance.ConsumeItemEquipmentsArray.Count; i++) {
			// -1 marks an empty slot. Its position stays reserved, because x is computed from i.
			if(Singleton<GameData>.Instance.ConsumeItemEquipmentsArray[i] == -1)
				continue;
				
			drawImage(51+140*i,140,loadImage("shop_props1_bg"),TextAnchor.UpperLeft);
			
			if( Button(51+140*i+14,155,loadImage("play_obtain_b_"+Singleton<GameData>.Instance.ConsumeItemEquipmentsArray[i],"obtain")) ) {
				// Clearing all three flags first leaves exactly one slot selected; this needs
				// isSelectEquipment to have at least three entries.
				for(int j = 0; j<  3; j++)
					Singleton<GameData>.Instance.isSelectEquipment[j] = false;
				Singleton<GameData>.Instance.isSelectEquipment[i] = true;
			}

			Label(68+140*i,229,Singleton<GameData>.Instance.numOfEachEquipment[i].ToString(),29,new Color(1.0f,0.34f,0.18f));
			
			if(Singleton<GameData>.Instance.isSelectEquipment[i] == true)
			{
				drawImage(51+140*i-4,135,loadImage("select_pick"));
			
				int consume_ID = -1;
				// Scans all three flags for the selected consumable's ID. With one flag set, this
				// is the current slot's item.
				for(int j = 0; j<  3; j++){
					if(Singleton<GameData>.Instance.isSelectEquipment[j] == true){
						consume_ID = Singleton<GameData>.Instance.ConsumeItemEquipmentsArray[j];
					}
				}
				
				Label (new Rect(255,330,0,0),Singleton<GlobalTable>.Instance.mConsumeItem.Find(
					delegate(ConsumeItem x){return x.ConsumeItemID == consume_ID;}).ConsumeItemDec, new Color(0.52f,0.17f,0.03f),28,TextAnchor.MiddleCenter);
			}
		}
		GUI.EndGroup();
		
		
		//右面板
		GUI.BeginGroup(new Rect(445,85,500,544));
		
		drawImage(10,23,loadImage("select_bg3"));	
		
		if(Button(435,0,loadImage("play_btn_close")))
		{
			exitView();
			openView("SelectPlayView");
		}	
		
		//cooperator menu
		GUI.BeginGroup(new Rect(41,313,500,70));
		int btwn = 150;//interval
		
		if(Button(0,0,loadImage("main_btn_pet"))) {

		}
		
		if(Button(btwn,0,loadImage("main_btn_role"))) {

		}
		if(Button(btwn*2,0,loadImage("main_btn_mount"))) {

		}
		
		GUI.EndGroup();
		
		GUI.BeginGroup(new Rect(39,404,500,120));
		int btwn2 = 130;//interval
		if(Button(0,0,loadImage("select_btn_friend"))) {

		}
		if(Button(btwn2,0,loadImage("select_btn_cooperate"))){

		}
		// The stage is loaded with StageIndex rather than StageID, and with day scene 0, before
		// the GameLoad scene is opened.
		if(Button(btwn2*2,0,loadImage("select_btn_alone"))) {
			int dayScene = 0;
			
			
			int stageIndex = Singleton<GameData>.Instance.StageIndex;
			int mapID = Singleton<GameData>.Instance.MapID;
			
			Debug.Log("mapid: "+mapID+",stageindex: "+stageIndex);
			Singleton<StageData>.Instance.loadStage(mapID,stageIndex,dayScene);
            Application.LoadLevel("GameLoad");
		}
		
		GUI.EndGroup();
	
		GUI.EndGroup();
	}
}
