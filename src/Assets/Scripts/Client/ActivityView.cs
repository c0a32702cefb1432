/*
 * Draws the activity screen each frame with immediate-mode GUI calls, in one of two modes chosen
 * by GameData.showActivityBar. In popup mode it walks ActivityList from GameData.activityIndex and
 * shows one activity at a time. Each has a toggle that saves a per-activity PlayerPrefs flag, and
 * activities already flagged are skipped. In browse mode it shows numbered tabs and a scrolling
 * list. Both modes share selectNum, a 1-based pick into ActivityList where 0 means the first tab
 * with no detail image, and both close by exiting the view and destroying this component.
 */
using UnityEngine;

public class ActivityView : BasicView
{
    public static ActivityView _ActivityView = null;
    /// <summary>
    /// Returns the instance registered in Awake, or null before any instance has woken.
    /// </summary>
    public static ActivityView delegates ()
    {
        return _ActivityView;
    }
    // Use this for initialization
    void Start()
    {
        // Converts the 0-based activityIndex to the 1-based selectNum; activityIndex 0 gives
        // selectNum 1, which draws ActivityList[0] in the detail area.
        selectNum = Singleton<GameData>.Instance.activityIndex + 1;
    }

    void Awake()
    {
        _ActivityView = this;
        image_folder = "activity";
    }

    public override void enterView()
    {
        base.enterView();
    }

    void Update()
    {
        base.Update();
    }

    /// <summary>
    /// The back key only exits; unlike the close button it does not destroy the component.
    /// </summary>
    public override void OnPressKeyBack()
    {
        exitView();
    }

    Rect scrollFrame = new Rect(100, 180, 960, 376);
    Vector2 contentSize = new Vector2(742, 100);
    Vector2 itemSize = new Vector2(694, 1);
    /// <summary>
    /// Keeps the popup visible after the player ticks the don't-show toggle. That press writes 1 to
    /// PlayerPrefs, and without this flag the next frame would read 1 and skip straight to the next
    /// activity.
    /// </summary>
    bool ClosePage = false;
    int selectNum;

    public override void drawView()
    {
        drawImage(-(screenWidth / 2), -(screenHeight / 2), loadImage("main_mask", "global"), 0, 2);

        // Each list row is 100 pixels high, so 5 activities give a 500-pixel content height, more
        // than the 376-pixel frame, and the list scrolls.
        contentSize = new Vector2(742, 100 * Singleton<ActivityInfo>.Instance.ActivityList.Count);

        string KeyName = "activity_dialog";

        if (Singleton<GameData>.Instance.showActivityBar)
        {
            // Popup mode expects activityIndex to be a valid index into ActivityList.
            // PlayerPrefs.GetInt returns 0 for a missing key, so an activity never dismissed reads
            // 0 and is shown.
            int CheckDialog = PlayerPrefs.GetInt(KeyName + Singleton<ActivityInfo>.Instance.ActivityList[Singleton<GameData>.Instance.activityIndex].ID);

            if (CheckDialog == 0 || ClosePage)
            {
                drawImage(78, 560, loadImage("event_btn_3"));

                // The button drawn reflects the toggle; each press flips showActivityNextTime and
                // stores 1 or 0 under the same per-activity key.
                if (Singleton<GameData>.Instance.showActivityNextTime)
                {
                    if (Button(95, 577, loadImage("event_btn_3_0")))
                    {
                        Singleton<GameData>.Instance.showActivityNextTime = false;
                        PlayerPrefs.SetInt(KeyName + Singleton<ActivityInfo>.Instance.ActivityList[Singleton<GameData>.Instance.activityIndex].ID, 1);
                        ClosePage = true;
                    }
                }
                else
                {
                    if (Button(95, 577, loadImage("event_btn_3_1")))
                    {
                        Singleton<GameData>.Instance.showActivityNextTime = true;
                        PlayerPrefs.SetInt(KeyName + Singleton<ActivityInfo>.Instance.ActivityList[Singleton<GameData>.Instance.activityIndex].ID, 0);
                        ClosePage = false;
                    }
                }
            }
            else
            {
                // A dismissed activity is skipped by advancing activityIndex, one activity per
                // drawn frame. Once the index reaches the list count, popup mode ends and
                // selectNum is left at count plus one, which the detail-area bounds check ignores.
                Singleton<GameData>.Instance.showActivityNextTime = true;
                Singleton<GameData>.Instance.activityIndex += 1;
                selectNum = Singleton<GameData>.Instance.activityIndex + 1;
                if (Singleton<GameData>.Instance.activityIndex >= Singleton<ActivityInfo>.Instance.ActivityList.Count)
                {
                    Singleton<GameData>.Instance.showActivityBar = false;
                    selectNum = Singleton<GameData>.Instance.activityIndex + 1;
                    exitView();
                    GameObject.Destroy(this);
                }
            }
        }
        else
        {
            // One extra tab comes first: with 3 activities the loop draws tabs 0 to 3 at x 100,
            // 200, 300 and 400, and tab i stands for ActivityList[i - 1].
            for (int i = 0; i < Singleton<ActivityInfo>.Instance.ActivityList.Count + 1; i++)
            {
                if (selectNum == i)
                {
                    Rect btn = drawImage(100 + i * 100, 565, loadImage("event_btn_1"));
                    if (i == 0)
                        drawImage(100 + i * 100, 565, loadImage("event_btn1_1"));
                    else
                        Label(new Rect(100 + i * 100 + 40, 585, 0, 0), i.ToString(), new Color32(255, 255, 255, 255), 32, TextAnchor.UpperLeft);

                    if (Button(btn))
                        selectNum = i;
                }
                else
                {
                    Rect btn = drawImage(100 + i * 100, 565, loadImage("event_btn_0"));
                    if (i == 0)
                        drawImage(100 + i * 100, 565, loadImage("event_btn1_0"));
                    else
                        Label(new Rect(100 + i * 100 + 40, 585, 0, 0), i.ToString(), new Color32(255, 255, 255, 255), 32, TextAnchor.UpperLeft);

                    if (Button(btn))
                    {
                        selectNum = i;
                        if (selectNum != 0 && Singleton<ActivityInfo>.Instance.ActivityList[selectNum - 1].TaskType == "GAME_COLLECT")
                            Debug.Log("ActivityID:" + Singleton<ActivityInfo>.Instance.ActivityList[selectNum - 1].ID);
                    }
                }
            }
        }

        Texture2D bg = loadImage("event_bg");
        // The group origin is the background's top-left, so the title is centred inside it: an
        // 800-wide background and a 300-wide title put the title at x 250.
        GUI.BeginGroup(drawImage(new Vector2(screenWidth / 2, 88), bg, TextAnchor.UpperCenter));
        Texture2D title = loadImage("event_title");
        drawImage(bg.width / 2 - title.width / 2, 24, title);
        GUI.EndGroup();

        if (Singleton<GameData>.Instance.showActivityBar)
        {

        }
        else
        {
            BeginScrollView(scrollFrame, contentSize, itemSize);
            for (int i = 0; i < Singleton<ActivityInfo>.Instance.ActivityList.Count; i++)
            {
                if (Button(0, 100 * i, loadImage("event_bar")))
                    selectNum = i + 1;
                Label(new Rect(33, 100 * i + 28, 0, 0), (i + 1).ToString(), new Color32(255, 255, 255, 255), 32, TextAnchor.UpperLeft);
                Label(new Rect(145, 100 * i + 28, 0, 0), Singleton<ActivityInfo>.Instance.ActivityList[i].Name, new Color32(145, 0, 35, 255), 32, TextAnchor.UpperLeft);

                if (Singleton<ActivityInfo>.Instance.ActivityList[i].Done)
                    drawImage(605, 100 * i + 18, loadImage("event_finish"));
                else
                {

                }
            }
            EndScrollView();
        }

        // selectNum 0 shows no detail, and the index check keeps values past the list, such as
        // count plus one, from indexing ActivityList.
        if (selectNum != 0)
        {
            int index = selectNum - 1;
            if (index < Singleton<ActivityInfo>.Instance.ActivityList.Count)
            {
                drawImage(72, 87, Singleton<ActivityInfo>.Instance.ActivityList[index].Image);
                if (Singleton<ActivityInfo>.Instance.ActivityList[index].TaskType == "GAME_COLLECT")
                {
                    // The 0,0 format adds group separators and pads to two digits: in a culture
                    // using commas, 1234567 shows as 1,234,567 and 5 as 05.
                    drawGameCollectNumText(new Vector2(500, 340), 30, false, string.Format("{0:0,0}", Singleton<GameData>.Instance.collectCount));
                }
            }
        }

        if (Singleton<GameData>.Instance.showActivityBar)
        {
            // Closing the popup advances to the next activity and clears ClosePage so that
            // activity's saved flag is honoured. Either way the view closes; only running past the
            // last activity resets activityIndex to 0 and turns popup mode off.
            if (Button(840, 75, loadImage("play_btn_close", "global"), TextAnchor.UpperLeft))
            {
                Singleton<GameData>.Instance.showActivityNextTime = true;
                Singleton<GameData>.Instance.activityIndex += 1;
                selectNum = Singleton<GameData>.Instance.activityIndex + 1;
                ClosePage = false;
                if (Singleton<GameData>.Instance.activityIndex >= Singleton<ActivityInfo>.Instance.ActivityList.Count)
                {
                    Singleton<GameData>.Instance.showActivityBar = false;
                    Singleton<GameData>.Instance.activityIndex = 0;
                    selectNum = Singleton<GameData>.Instance.activityIndex + 1;
                    exitView();
                    GameObject.Destroy(this);
                }
                else
                {
                    exitView();
                    GameObject.Destroy(this);
                }
            }
        }
        else if (Button(840, 75, loadImage("play_btn_close", "global"), TextAnchor.UpperLeft))
        {
            exitView();
            GameObject.Destroy(this);
        }
    }
}
