/*
 * Draws the world map screen, where the player picks a map or, during a hidden-stage activity, one
 * of two special entries, and sends the choice on to the next view. Awake fills three parallel
 * lists of six rectangles: map art and click area, title position, and lock icon position.
 * drawMapView walks these lists by index alongside the map table and the user's map list, so all
 * of them must keep the same order. Clicks write MapID, and sometimes StageIndex and StageID, into
 * the shared GameData before opening SubMapView or SelectPlayView.
 */
using UnityEngine;
using System.Collections.Generic;


public class MapView : BasicView {

	/// <summary>
	/// Whole seconds at Start; subtracted from Time.time to drive the map and lock animations.
	/// </summary>
	int startTime;
	
	/// <summary>
	/// Per-map art position and invisible click area; entry i pairs with mMapStage[i] and
	/// UserMap[i].
	/// </summary>
	List<Rect> mapLevelButtonRect = new List<Rect>();
	List<Rect> mapTitleRect = new List<Rect>();
	List<Rect> mapLevelLockButtonRect = new List<Rect>();
	
	// Use this for initialization
	void Start ()
	{
		
		startTime = (int)Time.time;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		base.Update ();
		
	}
	
	void Awake ()
	{
		mapLevelButtonRect.Add (new Rect (175, 290, 263, 160));
		mapLevelButtonRect.Add (new Rect (39, 430, 250, 121));
		mapLevelButtonRect.Add (new Rect (89, 75, 240, 190));
		mapLevelButtonRect.Add (new Rect (357, 153, 210, 170));
		mapLevelButtonRect.Add (new Rect (503, 110, 320, 230));
		mapLevelButtonRect.Add (new Rect (574, 342, 300, 270));
		
		int dx1 = 95;
		int dy1 = 140;
		
		int dx2 = 70;
		int dy2 = 125;
		
		// Only the first two titles are shifted from their map art, by (95,140) and (70,125); the
		// other four share the art's corner.
		mapTitleRect.Add (new Rect (175 + dx1, 290 + dy1, 263, 160));
		mapTitleRect.Add (new Rect (39 + dx2, 430 + dy2, 250, 121));
		mapTitleRect.Add (new Rect (89, 75, 240, 190));
		mapTitleRect.Add (new Rect (357, 153, 210, 170));
		mapTitleRect.Add (new Rect (503, 110, 320, 230));
		mapTitleRect.Add (new Rect (574, 342, 300, 270));
		
		// One lock icon position per map, each 100 by 106.
		mapLevelLockButtonRect.Add (new Rect (300, 360, 100, 106));
		mapLevelLockButtonRect.Add (new Rect (156, 450, 100, 106));
		mapLevelLockButtonRect.Add (new Rect (200, 145, 100, 106));
		mapLevelLockButtonRect.Add (new Rect (430, 170, 100, 106));
		mapLevelLockButtonRect.Add (new Rect (690, 390, 100, 106));
		mapLevelLockButtonRect.Add (new Rect (640, 210, 100, 106));
		
		backgroundSrc = "sea_bg";
		image_folder = "stage";
	}
	
	void drawTaipeiStreetView ()
	{
		// x is 430 minus the image width, so this button's right edge sits at x 430.
		if (Button (430 - loadImage ("map_big_ny1", "stage").width, 200, loadImage ("map_big_ny1", "stage"))) {
            Singleton<GameData>.Instance.MapID = 1;
            exitView();
            openView("SubMapView");
		}
		
		// Goes straight to stage 11 of map 20. The friend ranking is requested only when that
		// stage ID is not already in getRankListStageID. Unlike the first button, this one opens
		// SelectPlayView without calling exitView.
		if (Button (530, 200, loadImage ("map_big_ny2", "stage"))) {
            Singleton<GameData>.Instance.MapID = 20;
             Singleton<GameData>.Instance.StageIndex = 1;
                Singleton<GameData>.Instance.StageID = 11;
            bool sendQuery = true;
                    for(int i=0; i<Singleton<GameData>.Instance.getRankListStageID.Count; i++){
                        if(Singleton<GameData>.Instance.StageID == Singleton<GameData>.Instance.getRankListStageID[i]){
                            sendQuery = false;
                            break;
                        }
                    }
                    if(sendQuery){
                        Singleton<SFS2XServer>.Instance.getStageFriendRank(Singleton<GameData>.Instance.StageID);
                    }
            openView("SelectPlayView");
		}
	}
	
	void drawMapView(){
		// index steps through 0..5 once per second and picks which locked map animates; for
		// example, 7.4 s after Start gives (int)(7.4 % 6) = 1. frame flips between 0 and 1 every
		// sixth of a second.
		int index = (int)(Time.time-startTime) % mapLevelButtonRect.Count;
		int frame = (int)((Time.time-startTime)*6 % 2);
		// Map 2 follows the player level: below 10, status 1 is reset to 0, and from level 10 on,
		// status 0 becomes 1. Other status values are left as they are.
		if (Singleton<UserInfo>.Instance.LV <10) {
			if (Singleton<UserInfo>.Instance.UserMap.Find(x => x.MapID == 2).Status == 1) {
				Singleton<UserInfo>.Instance.UserMap.Find(x => x.MapID == 2).Status = 0;
			}
		} else {
			if (Singleton<UserInfo>.Instance.UserMap.Find(x => x.MapID == 2).Status == 0) {
				Singleton<UserInfo>.Instance.UserMap.Find(x => x.MapID == 2).Status = 1;
			}
		}
		
		// The loop bound is the rect count (six), so mMapStage and UserMap are indexed up to 5. A
		// MapStatus of 1 or 2 shows the map, 4 skips it, and any other value draws nothing for
		// that slot.
		for (int i=0; i<mapLevelButtonRect.Count; i++) {
			//EXTEND関卡解鎖
			if (Singleton<GlobalTable>.Instance.mMapStage[i].MapStatus == 1 || Singleton<GlobalTable>.Instance.mMapStage[i].MapStatus == 2) {
				
				// Open maps draw their two-frame art and title, then an empty GUI.Button over the
				// whole rect that serves as the click area.
				if (Singleton<UserInfo>.Instance.UserMap[i].Status == 1) {
					
					drawImage (mapLevelButtonRect[i].x, mapLevelButtonRect[i].y, loadImage ("map_big_" + (i + 1) + "_" + (frame + 1), "stage"));
					drawImage (mapTitleRect[i].x, mapTitleRect[i].y, loadImage ("map_big_name" + (i + 1), "stage"));
				
					if (GUI.Button (mapLevelButtonRect[i], string.Empty)) {
					if (Singleton<UserInfo>.Instance.UserMap[i].Status == 1) {
						// MapID comes from the table rather than from i. Map 2 bypasses the
						// sub-map and goes to stage 16, with the same rank-query check as
						// drawTaipeiStreetView; every other map opens SubMapView. SaveData.Save
						// runs after either path.
						Singleton<GameData>.Instance.MapID = Singleton<GlobalTable>.Instance.mMapStage[i].MapID;
                        if (Singleton<GameData>.Instance.MapID == 2) {
                            Singleton<GameData>.Instance.StageIndex = 1;
                            Singleton<GameData>.Instance.StageID = 16;
                            bool sendQuery = true;
                            for(int j=0; j<Singleton<GameData>.Instance.getRankListStageID.Count; j++){
                                if(Singleton<GameData>.Instance.StageID == Singleton<GameData>.Instance.getRankListStageID[j]){
                                    sendQuery = false;
                                    break;
                                }
                            }
                            if(sendQuery){
                                Singleton<SFS2XServer>.Instance.getStageFriendRank(Singleton<GameData>.Instance.StageID);
                            }
                            openView("SelectPlayView");
                        } else {
                            exitView();
						    openView("SubMapView");
                        }
						
						SaveData.Save();
					}
				}
				
				
			} else {
				
				// For locked maps, only the slot matching the cycling index animates its lock; the
				// rest show frame 1.
				if (index == i) {
					if (Singleton<UserInfo>.Instance.UserMap[i].Status != 1) {
						
						if (Button (mapLevelLockButtonRect[i].x, mapLevelLockButtonRect[i].y, loadImage ("map_lock_" + (frame + 1)))) {
							
							// Clicking any lock shows the forest limit message, but only while map
							// 2 has status 0; otherwise the click does nothing.
							if (Singleton<UserInfo>.Instance.UserMap.Find(x => x.MapID == 2).Status == 0) {
								Singleton<GameData>.Instance.msgType = GameData.MSG_LIMIT_FOREST;
								
								OpenMsgView ();
							}
							
						}
						
					}
				} else {
					if (Singleton<UserInfo>.Instance.UserMap[i].Status != 1) {
						
						if (Button (mapLevelLockButtonRect[i].x, mapLevelLockButtonRect[i].y, loadImage ("map_lock_" + (1)))) {
							
							if (Singleton<UserInfo>.Instance.UserMap.Find(x => x.MapID == 2).Status == 0) {
								Singleton<GameData>.Instance.msgType = GameData.MSG_LIMIT_FOREST;
								
								OpenMsgView ();
							}
							
						}
						
					}
				}
			}
				
			}
			//關卡解鎖EXTEND
			else if (Singleton<GlobalTable>.Instance.mMapStage[i].MapStatus == 4) {//關卡下架不顯示
				continue;
			}
		}
	}

	public override void drawView ()
	{
		drawImage (0f, 0f, loadImage ("map_big"));
		
		// A HIDE_STAGE activity whose TaskValue2 is 11 replaces the normal map with the two-button
		// view. With no such activity, or with another value, the normal map is drawn.
		if (Singleton<ActivityInfo>.Instance.ActivityList.Find (x => x.TaskType.Equals ("HIDE_STAGE")) != null) {
			if (Singleton<ActivityInfo>.Instance.ActivityList.Find (x => x.TaskType.Equals ("HIDE_STAGE")).TaskValue2 == 11) {
				drawTaipeiStreetView ();
			} else {
				drawMapView ();
			}
		} else {
			drawMapView ();
		}
			
		// The home button is shifted left by frameAdjust.x. It switches to music track 0 before
		// returning to MenuView.
		if (Button (0 - frameAdjust.x, 80, loadImage ("map_btn_home", "global"))) {
            MusicManager.Instance.SetMusic(0);
			exitView ();
			openView ("MenuView");
		}
		
	}
	
}
