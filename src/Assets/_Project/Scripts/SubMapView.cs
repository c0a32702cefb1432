/*
 * Stage-selection screen for one map. Awake picks the button art and fixed button positions from
 * GameData.MapID. drawView draws the background, one button per stage in the map's StageList,
 * medals, the cat marker and the navigation buttons. Picking a stage writes StageIndex and StageID
 * into GameData. It then requests the stage's friend ranking if that ID is not already in
 * getRankListStageID, and opens SelectPlayView, either at once or through the waitDoorOpen
 * coroutine. Every animation picks its frame from the seconds elapsed since Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SubMapView : BasicView
{
	public bool[] isLevelUnlock;
    /// <summary>
    /// One flag per button slot. It stays false while the unlock effect plays and becomes true once
    /// the effect reaches its third phase. After that, the slot shows its own two-frame animation.
    /// Only Awake resets it.
    /// </summary>
    public bool[] unlockAnimationEnd;
    /// <summary>
    /// Two-frame unlock effect shared by all slots, indexed by percent2 in drawView.
    /// </summary>
    private object[] animation_Open_Level;
    /// <summary>
    /// One pair of frames per button slot, read as [i][percent1] with percent1 equal to 0 or 1.
    /// </summary>
    private List<object[]> animationTexture_level;
    /// <summary>
    /// Button positions in StageList order. Awake adds ten, so drawView can only index stages 0 to
    /// 9.
    /// </summary>
    private List<Vector2> levelButtonCoordinates = new List<Vector2>();

    public int adjustX = 100,
        adjustY = 32,
        adjustSize = 28;

    /// <summary>
    /// Whole seconds at Start, with the fraction dropped by the int cast. Animation phases are
    /// measured from this value.
    /// </summary>
    private int startTime;

    private Texture[] stageNumImage;
    /// <summary>
    /// Set when a limited-time door is clicked and cleared one second after SelectPlayView opens.
    /// While it is true, the closed-door frame is hidden and the open-door image is drawn.
    /// </summary>
    private bool openDoor;
    /// <summary>
    /// Texture name for the regular and boss stage buttons, chosen in Awake.
    /// </summary>
    private string stageBtn = string.Empty;

    public SubMapView()
    {
    }

    void Start()
    {

        startTime = (int)Time.time;
    }

    void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Switches to music track 1 only if a MusicManager exists, then plays the default enter
    /// transition.
    /// </summary>
    public override void enterView()
    {
        Debug.Log("enterView..");
		if(MusicManager.Instance != null)
			MusicManager.Instance.SetMusic(1);

        enterViewWithAnimation(defaultTransition, defaultEnterTime);
    }

    void Awake()
    {
        // Sets backgroundSrc and image_folder, the BasicView fields this view uses for its assets.
        backgroundSrc = "sea_bg";
        image_folder = "stage";
        // Only MapID 1 and 2 fill the texture and position lists, and the two cases are identical.
        // drawView indexes these lists, so this view expects one of those two maps.
        switch (Singleton<GameData>.Instance.MapID)
        {
          case 1:
                stageBtn = "stage_kingdom_btnbg";
                animationTexture_level = new List<object[]>(){    
                                            new object[2]{loadImage("stage_kingdom_btn1_1"), loadImage("stage_kingdom_btn1_2")},
                                            new object[2]{loadImage("stage_kingdom_btn2_1"), loadImage("stage_kingdom_btn2_2")},
                                            new object[2]{loadImage("stage_kingdom_btn3_1"), loadImage("stage_kingdom_btn3_2")},
                                            new object[2]{loadImage("stage_kingdom_btn4_1"), loadImage("stage_kingdom_btn4_2")},
                                            new object[2]{loadImage("stage_kingdom_btn5_1"), loadImage("stage_kingdom_btn5_2")},
                                            new object[2]{loadImage("stage_kingdom_btn6_1"), loadImage("stage_kingdom_btn6_2")},
                                            new object[2]{loadImage("stage_kingdom_btn7_1"), loadImage("stage_kingdom_btn7_2")},
                                            new object[2]{loadImage("stage_kingdom_btn8_1"), loadImage("stage_kingdom_btn8_2")},
                                            new object[2]{loadImage("stage_kingdom_btn9_1"), loadImage("stage_kingdom_btn9_2")},
                                            new object[2]{loadImage("stage_kingdom_btn9_1"), loadImage("stage_kingdom_btn9_2")}
                                                            };
                // Positions are in the view's own coordinate space. The ninth and tenth entries
                // are the same point.
                levelButtonCoordinates.Add(new Vector2(580, 438));
                levelButtonCoordinates.Add(new Vector2(698, 352));
                levelButtonCoordinates.Add(new Vector2(714, 204));
                levelButtonCoordinates.Add(new Vector2(574, 134));
                levelButtonCoordinates.Add(new Vector2(404, 126));
                levelButtonCoordinates.Add(new Vector2(256, 162));
                levelButtonCoordinates.Add(new Vector2(184, 296));
                levelButtonCoordinates.Add(new Vector2(282, 404));
                levelButtonCoordinates.Add(new Vector2(444, 355));
                levelButtonCoordinates.Add(new Vector2(444, 355));

                unlockAnimationEnd = new bool[10]{false,false,false,false,false,false,false,false,false,false};
                break;
            case 2:
                stageBtn = "stage_kingdom_btnbg";
                animationTexture_level = new List<object[]>(){    
                                            new object[2]{loadImage("stage_kingdom_btn1_1"), loadImage("stage_kingdom_btn1_2")},
                                            new object[2]{loadImage("stage_kingdom_btn2_1"), loadImage("stage_kingdom_btn2_2")},
                                            new object[2]{loadImage("stage_kingdom_btn3_1"), loadImage("stage_kingdom_btn3_2")},
                                            new object[2]{loadImage("stage_kingdom_btn4_1"), loadImage("stage_kingdom_btn4_2")},
                                            new object[2]{loadImage("stage_kingdom_btn5_1"), loadImage("stage_kingdom_btn5_2")},
                                            new object[2]{loadImage("stage_kingdom_btn6_1"), loadImage("stage_kingdom_btn6_2")},
                                            new object[2]{loadImage("stage_kingdom_btn7_1"), loadImage("stage_kingdom_btn7_2")},
                                            new object[2]{loadImage("stage_kingdom_btn8_1"), loadImage("stage_kingdom_btn8_2")},
                                            new object[2]{loadImage("stage_kingdom_btn9_1"), loadImage("stage_kingdom_btn9_2")},
                                            new object[2]{loadImage("stage_kingdom_btn9_1"), loadImage("stage_kingdom_btn9_2")}
                                                            };
                levelButtonCoordinates.Add(new Vector2(580, 438));
                levelButtonCoordinates.Add(new Vector2(698, 352));
                levelButtonCoordinates.Add(new Vector2(714, 204));
                levelButtonCoordinates.Add(new Vector2(574, 134));
                levelButtonCoordinates.Add(new Vector2(404, 126));
                levelButtonCoordinates.Add(new Vector2(256, 162));
                levelButtonCoordinates.Add(new Vector2(184, 296));
                levelButtonCoordinates.Add(new Vector2(282, 404));
                levelButtonCoordinates.Add(new Vector2(444, 355));
                levelButtonCoordinates.Add(new Vector2(444, 355));
                unlockAnimationEnd = new bool[10] { false, false, false, false, false, false, false, false, false, false };
                break;
        }
        // The unlock effect frames do not depend on the map.
        animation_Open_Level = new object[2] { loadImage("stage_effect_1"), loadImage("stage_effect_2") };
    }

    /// <summary>
    /// The half-second wait keeps the open-door frame on screen before leaving. After
    /// SelectPlayView opens, the second wait holds openDoor true for one more second. The rank
    /// request is skipped when the stage ID is already listed in getRankListStageID.
    /// </summary>
    IEnumerator waitDoorOpen()
    {
        yield return new WaitForSeconds(0.5f);
        bool getRank = true;
        for (int i = 0; i < Singleton<GameData>.Instance.getRankListStageID.Count; i++)
        {
            if (Singleton<GameData>.Instance.StageID == Singleton<GameData>.Instance.getRankListStageID[i])
            {
                getRank = false;
                break;
            }
        }
        if (getRank)
        {
            Singleton<SFS2XServer>.Instance.getStageFriendRank(Singleton<GameData>.Instance.StageID);
        }
        openView("SelectPlayView");
        yield return new WaitForSeconds(1f);
        openDoor = false;
    }

    public override void drawView()
    {
        switch (Singleton<GameData>.Instance.MapID)
        {
            case 1:
                drawImage(0, 0, loadImage("stage_kingdom_bg"));
                // Truncating (t*6)%2 gives a frame that flips every 1/6 s. For example, t = 0.25
                // gives 1.5, truncated to 1, which draws stage_kingdom_building1_2.
                var percent1 = (int)(((Time.time - startTime) * 6) % 2);
                drawImage(332, 224, loadImage(string.Format("stage_kingdom_building1_{0}", percent1 + 1)));
                break;
            case 2:
                drawImage(0, 0, loadImage("stage_kingdom_bg"));
                var percent = (int)(((Time.time - startTime) * 6) % 2);
                drawImage(332, 224, loadImage(string.Format("stage_kingdom_building1_{0}",percent + 1)));
                break;
        }
        // Trial play draws eight fixed buttons, and only the first one reacts. It sets stage 1 and
        // opens SelectPlayView directly, with no rank request. previous stays 0 here, so the cat
        // is drawn at slot 0.
        if (Singleton<GameData>.Instance.isTryPlay)
        {
            var buttonsInMap = 8;
            var end = buttonsInMap;
            var previous = 0;
            for (var i = 0; i < end; i++)
            {
                if (Button(levelButtonCoordinates[i].x, levelButtonCoordinates[i].y, loadImage(stageBtn)))
                {
                    if (i == 0)
                    {
                        Singleton<GameData>.Instance.StageIndex = 1;
                        Singleton<GameData>.Instance.StageID =1;
                        openView("SelectPlayView");
                    }
                }
                drawFrameImage(levelButtonCoordinates[i].x + 38, levelButtonCoordinates[i].y + 10, loadImage("stage_num"), i + 1, 10, 1);
            }
            var percent1 = (int)(((Time.time - startTime) * 2) % 2);
            var percent2 = (int)(((Time.time - startTime) * 4) % 3);
            for (var i = 0; i < end; i++)
            {
                if (previous == i)
                {
                    // Cat frames cycle 0, 1, 2, each lasting 1/7 s. For example, t = 1.0 gives 7 %
                    // 3 = 1, which loads frame _2.
                    var percent3 = (int)(((Time.time - startTime) * 7) % 3);
                    drawImage(levelButtonCoordinates[i].x + 50, levelButtonCoordinates[i].y - 20, loadImage("cat" + Singleton<GameData>.Instance.catID.ToString("00") + "_" + (percent3 + 1), "cat"), TextAnchor.MiddleCenter);

                }
            }
        }
        else
        {
            // MapID counts from 1, while mMapStage is indexed from 0.
            var currentMapIndex = Singleton<GameData>.Instance.MapID - 1;
            var buttonsInMap = Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList.Count;
            var end = buttonsInMap;
            // After this loop, previous holds the index of the last cleared or completed stage
            // whose type is neither 3 nor 4. It starts at 1, but the second loop draws the cat
            // only on a cleared slot, so when nothing is cleared no cat appears.
            var previous = 1;
            for (var i = 0; i < end; i++)
            {
                var currentStageID = Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageID;
                // Type 2 draws a boss icon over the button. The last Button argument is true only
                // when the player's record for that stage is clear or complete. A click goes
                // through waitDoorOpen, which adds the half-second delay and the rank check,
                // without setting openDoor.
                if (Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageType == 2)
                {
                    if (Button(levelButtonCoordinates[i].x, levelButtonCoordinates[i].y, loadImage(stageBtn), TextAnchor.UpperLeft, Singleton<UserInfo>.Instance.UserStage.Find(x => x.StageID == currentStageID).Status == (int)EnmuStageStatus.clear || Singleton<UserInfo>.Instance.UserStage.Find(x => x.StageID == currentStageID).Status == (int)EnmuStageStatus.complete))
                    {
                        Singleton<GameData>.Instance.StageIndex = Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageIndex;
                        Singleton<GameData>.Instance.StageID = Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageID;
                        Debug.Log("GameData.Instance i  :" + i);
                        Debug.Log("GameData.Instance.StageIndex :" + Singleton<GameData>.Instance.StageIndex);
                        Debug.Log("GameData.Instance.StageID :" + Singleton<GameData>.Instance.StageID);
                        StartCoroutine(waitDoorOpen());
                    }
                    drawImage(levelButtonCoordinates[i].x + 17, levelButtonCoordinates[i].y + 10, loadImage("stage_boss"), TextAnchor.UpperLeft);
                }
                else if (Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageType == 4)//限時關
                {
                    // A limited-time stage is drawn only if a LimitStageList entry has TaskValue2
                    // equal to the stage ID. That entry's TaskValue1 is parsed as a long, and
                    // limitTimerCount is subtracted from it. For example, "3600" minus 3500 leaves
                    // 100, so the door is shown. At 0 or below, nothing is drawn for that stage.
                    if (Singleton<ActivityInfo>.Instance.LimitStageList.Find(x => x.TaskValue2 == Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageID) != null)
                    {
                            var lftimeStr = Singleton<ActivityInfo>.Instance.LimitStageList.Find(x => x.TaskValue2 == Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageID).TaskValue1;
                            var limitleftTime = long.Parse(lftimeStr) - Singleton<GameData>.Instance.limitTimerCount;
                            if (limitleftTime > 0)
                            {
                                drawImage(levelButtonCoordinates[i].x + 3, levelButtonCoordinates[i].y - 35, loadImage("stage_kingdom_btn9_3"));
                                // The closed door blinks: it is visible while percentDoor is 0,
                                // which is the first 1/6 s of each 1/3 s cycle. Once openDoor is
                                // set it stays hidden.
                                var percentDoor = (int)(((Time.time - startTime) * 6) % 2);
                                if (percentDoor == 0 && !openDoor)
                                {
                                    drawImage(levelButtonCoordinates[i].x , levelButtonCoordinates[i].y,loadImage("stage_kingdom_btn9_1"));
                                }
                                if (openDoor)
                                {
                                    drawImage(levelButtonCoordinates[i].x + 20, levelButtonCoordinates[i].y + 13, loadImage("stage_kingdom_btn9_2"));
                                }
                                // The click area is the size of the closed-door image, even on
                                // frames where that image is not drawn.
                                if (Button(new Rect(levelButtonCoordinates[i].x, levelButtonCoordinates[i].y, loadImage("stage_kingdom_btn9_1").width, loadImage("stage_kingdom_btn9_1").height)))
                                    {
                                        Singleton<GameData>.Instance.StageIndex = Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageIndex;
                                        Singleton<GameData>.Instance.StageID = Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageID;
                                        Debug.Log("GameData.Instance i  :" + i);
                                        Debug.Log("GameData.Instance.StageIndex :" + Singleton<GameData>.Instance.StageIndex);
                                        Debug.Log("GameData.Instance.StageID :" + Singleton<GameData>.Instance.StageID);
                                        // openDoor is set before the coroutine starts, so the
                                        // open-door image shows during its half-second wait.
                                        openDoor = true;
                                        StartCoroutine(waitDoorOpen());
                                    }
                            }
                    }
                }
                else if (Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageType == 1)
                {
                    // A regular stage uses the same enabled test as a boss stage. It repeats the
                    // rank check inline and opens SelectPlayView immediately, with no delay.
                    // Stages of type 3 get no button in this loop.
                    if (Button(levelButtonCoordinates[i].x, levelButtonCoordinates[i].y, loadImage(stageBtn), TextAnchor.UpperLeft, Singleton<UserInfo>.Instance.UserStage.Find(x => x.StageID == currentStageID).Status == (int)EnmuStageStatus.clear || Singleton<UserInfo>.Instance.UserStage.Find(x => x.StageID == currentStageID).Status == (int)EnmuStageStatus.complete))
                    {
                        Singleton<GameData>.Instance.StageIndex = Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageIndex;
                        Singleton<GameData>.Instance.StageID = Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageID;
                        Debug.Log("GameData.Instance i  :" + i);
                        Debug.Log("GameData.Instance.StageIndex :" + Singleton<GameData>.Instance.StageIndex);
                        Debug.Log("GameData.Instance.StageID :" + Singleton<GameData>.Instance.StageID);
                        bool getRank = true;
                        for (int j = 0; j < Singleton<GameData>.Instance.getRankListStageID.Count; j++)
                        {
                            if (Singleton<GameData>.Instance.StageID == Singleton<GameData>.Instance.getRankListStageID[j])
                            {
                                getRank = false;
                                break;
                            }
                        }
                        if (getRank)
                        {
                            Singleton<SFS2XServer>.Instance.getStageFriendRank(Singleton<GameData>.Instance.StageID);
                        }
                        openView("SelectPlayView");
                    }
                    drawFrameImage(levelButtonCoordinates[i].x + 38, levelButtonCoordinates[i].y + 10, loadImage("stage_num"), i + 1, 10, 1);
                }

                // Tracks the last cleared slot, skipping limited-time and type 3 stages, so the
                // cat never lands on them.
                if (Singleton<UserInfo>.Instance.UserStage.Find(x => x.StageID == currentStageID).Status == (int)EnmuStageStatus.clear || Singleton<UserInfo>.Instance.UserStage.Find(x => x.StageID == currentStageID).Status == (int)EnmuStageStatus.complete)
                {
                    if (Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageType != 4 && Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageType != 3)
                    previous = i;
                }
            }
            // percent1 alternates 0 and 1 every half second. percent2 steps through 0, 1, 2 every
            // quarter second, a 0.75 s cycle.
            var percent1 = (int)(((Time.time - startTime) * 2) % 2);
            var percent2 = (int)(((Time.time - startTime) * 4) % 3);
            for (var i = 0; i < end; i++)
            {

                var currentStageID = Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageID;
                // Limited-time and type 3 stages get no medal, cat or level animation.
                if (Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageType == 4 || Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageType == 3)
                { continue; }
                if (Singleton<UserInfo>.Instance.UserStage.Find(x => x.StageID == currentStageID).Status == (int)EnmuStageStatus.clear || Singleton<UserInfo>.Instance.UserStage.Find(x => x.StageID == currentStageID).Status == (int)EnmuStageStatus.complete)
                {
                    // The medal image name ends with the player's Medals value for that stage.
                    drawImage(levelButtonCoordinates[i].x + 50, levelButtonCoordinates[i].y + 72, loadImage("stage_reward_" + Singleton<UserInfo>.Instance.UserStage.Find(x => x.StageID == currentStageID).Medals), TextAnchor.MiddleCenter);
                    // The flag is set before the draw below, so animation_Open_Level, which has
                    // only two frames, is never read with percent2 equal to 2.
                    if (percent2 == 2)
                    {
                        unlockAnimationEnd[i] = true;
                    }

                    if (previous == i)
                    {
                        // When the cat is drawn, continue skips the slot's level animation, so the
                        // cat takes its place. When the cat is held back, the slot falls through
                        // to the normal animation.
                        if (Singleton<UserInfo>.Instance.UserStage.Find(x => x.StageID == currentStageID).Status != (int)EnmuStageStatus.complete || Singleton<GlobalTable>.Instance.mMapStage[currentMapIndex].StageList[i].StageType != 2)//若是Boss關卡過關後,貓咪不會出現
                        {
                            var percent3 = (int)(((Time.time - startTime) * 7) % 3);
                            // skinIndex 0 means the default cat art. Any other value adds _skin
                            // and the index to the name, so catID 3, skin 2, frame 1 gives
                            // cat03_skin2_1.
                            if (Singleton<GameData>.Instance.skinIndex != 0)
                            {
                                drawImage(levelButtonCoordinates[i].x + 50, levelButtonCoordinates[i].y - 20, loadImage("cat" + Singleton<GameData>.Instance.catID.ToString("00") + "_skin" + Singleton<GameData>.Instance.skinIndex + "_" + (percent3 + 1), "cat"), TextAnchor.MiddleCenter);
                            }
                            else
                            {
                                drawImage(levelButtonCoordinates[i].x + 50, levelButtonCoordinates[i].y - 20, loadImage("cat" + Singleton<GameData>.Instance.catID.ToString("00") + "_" + (percent3 + 1), "cat"), TextAnchor.MiddleCenter);
                            }
                            continue;
                        }
                    }
                    if (!unlockAnimationEnd[i])
                    {
                        drawImage(levelButtonCoordinates[i].x + 50, levelButtonCoordinates[i].y - 4, animation_Open_Level[percent2], TextAnchor.MiddleCenter);
                    }
                    else
                    {
                        drawImage(levelButtonCoordinates[i].x + 50, levelButtonCoordinates[i].y - 4, animationTexture_level[i][percent1], TextAnchor.MiddleCenter);
                    }
                }

            }
        }
        // The map and home buttons are drawn after everything else, with their left edge shifted
        // by frameAdjust.x.
        if (Button(0 - frameAdjust.x, 80, loadImage("map_btn_map", "global")))
        {
            exitView();
            openView("MapView");
       }
        if (Button(0 - frameAdjust.x, 200, loadImage("map_btn_home", "global")))
        {
            // Going home also switches to music track 0 and records it in currentMusic before this
            // view exits.
            MusicManager.Instance.SetMusic(0);
            MusicManager.Instance.currentMusic = 0;
            exitView();
            openView("MenuView");
        }
    }
}
