/*
 * Shows the player's gift box as a scrolling list, read from GiftBoxInfo.mGiftBox every frame,
 * with an image, name, count, sender and take button on each row. Pressing take marks the row
 * picked, asks SFS2XServer for that gift by id and opens MsgView. Closing the view while
 * GameData.refreshGiftBox is set arms nextEnterUpdate. A later Update in which both flags still
 * hold requests the gift list and energy again, then clears both flags. While
 * GameData.isGetFriendCountReward is set, drawView opens MsgMutiView once and marks it open.
 */
using UnityEngine;

public class GiftboxView : BasicView
{
    public const int GET_GIFTBOX_ERR = 38;
    //滾動條
    private Rect scrollFrame = new Rect(20f, 122f, 960f, 390f);//scroll長寬


    /// <summary>
    /// Content size passed to BeginScrollView; drawView sets its height to 100 per gift.
    /// </summary>
    private Vector2 contentSize = new Vector2(694f, 100f);//scrollview長寬
    private Vector2 itemSize = new Vector2(694f, 1f);//滾輪長寬
    //設定滾動的可視範圍大小;
    //設定滾動的內容大小;
    //設定滾動的元件長寬;
    public static GiftboxView _GiftboxView = null;                    //Singleton
    /// <summary>
    /// Returns the instance stored in Awake, or null before any GiftboxView has woken.
    /// </summary>
    public static GiftboxView delegates()
    {
        return _GiftboxView;
    }
    /// <summary>
    /// Set by the close button only while a refresh is pending, and cleared by Update once the
    /// refresh is sent.
    /// </summary>
    public bool nextEnterUpdate;

    //refreshGiftBox 進入信箱的時候先去跟Server要加息後將他改成false，所以nextEnterUpdate會在進入Update的時候接受到其值
    void Awake()
    {
        // Assigned in Awake so other scripts can reach the view through delegates().
        _GiftboxView = this;
        image_folder = "gift";
    }

    void Update()
    {
        

        // Requiring both flags makes the refresh run once per armed close. Clearing both
        // afterwards stops it from repeating every frame.
        if (nextEnterUpdate && Singleton<GameData>.Instance.refreshGiftBox)
        {
            Singleton<SFS2XServer>.Instance.getGiftBoxList();
            Singleton<SFS2XServer>.Instance.getUserEnergy();
            this.openView("MsgView");
            Singleton<GameData>.Instance.refreshGiftBox = false;
            nextEnterUpdate = false;      
        }
    }

    public override void drawView()
    {
        drawImage(-screenWidth / 2, -screenHeight / 2, loadImage("main_mask", "global"), 0f, 2f);
        drawImage(new Vector2(480, 88), loadImage("giftbox_bg"), TextAnchor.UpperCenter);
        Label(new Rect(60f, 190f, 864f, 0f), "信件接收後，保存期限是10天喔", new Color(0.98f, 0.85f, 0.28f), 26, TextAnchor.MiddleCenter);
        // The count is shown against a limit of 200. The empty-box image appears for both a null
        // list and an empty one.
        if (Singleton<GiftBoxInfo>.Instance.mGiftBox != null)
        {          
            Label(new Rect(800f, 138f, 0, 0), Singleton<GiftBoxInfo>.Instance.mGiftBox.Count + "/200", new Color(0.98f, 0.85f, 0.28f), 29, TextAnchor.UpperRight);
            if (Singleton<GiftBoxInfo>.Instance.mGiftBox.Count == 0)
            {
                // Centred horizontally in a 960-wide layout: an image 400 wide lands at x = 280.
                drawImage((960 - loadImage("giftbox_no").width) / 2, 200, loadImage("giftbox_no"));
            }
        }
        else 
        {
            drawImage((960 - loadImage("giftbox_no").width)/2, 200, loadImage("giftbox_no"));
        }
        // BeginScrollView receives the frame and content size as they stood before this frame's
        // assignments below, so a change in gift count resizes the scroll area one frame later.
        BeginScrollView(this.scrollFrame, this.contentSize, this.itemSize);
        if (Singleton<GiftBoxInfo>.Instance.mGiftBox != null)
        {
            this.scrollFrame = new Rect(135f, 215f, 960f, 390f);
            // Each gift takes a 100-unit row, so 7 gifts give 700 units of content height.
            this.contentSize = new Vector2(694f, 100 * Singleton<GiftBoxInfo>.Instance.mGiftBox.Count);
            for (int i = 0; i < Singleton<GiftBoxInfo>.Instance.mGiftBox.Count; i++)
            {
                // One background grid image spans two rows, so it is drawn at even indices at y =
                // 200 * (i / 2). Rows 0 and 1 share y = 0, and rows 2 and 3 share y = 200.
                if (i % 2 == 0)
                {
                    drawImage(0f, 200 * (i / 2), this.loadImage("giftbox_bg_grid"));
                }
                // Row i starts at y = 100 * i. The name, detail line, sender line and take button
                // sit at offsets 8, 45, 70 and 17.
                Label(new Rect(153f, 8 + 100 * i, 0, 0), Singleton<GiftBoxInfo>.Instance.mGiftBox[i].GiftName, new Color(0.57f, 0, 0.14f), 29, TextAnchor.UpperLeft);
                //讀取獎勵圖片
                if (Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftType.Equals("BDD") || Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftType.Equals("RDD") 
                    || Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftType.Equals("COIN") || Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftType.Equals("GIFTPOINT")
                    || Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftType.Equals("ENERGY") || Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftType.Equals("ADDFRIEND")
                    || Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftType.Equals("SKIN"))
                {
                    // These types, SKIN included, use a single image named giftImage from the
                    // giftbox folder.
                    drawImage(27f, 8 + 100 * i, this.loadImage(Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftImage, "giftbox"));
                    string giftFrom = string.Empty;
                    //朋友來的顯示名字
                    if (Singleton<GiftBoxInfo>.Instance.mGiftBox[i].SourceType.Equals("FRIEND") || Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftType.Equals("ADDFRIEND"))
                    {
                        // Rows from a FRIEND source, and ADDFRIEND rows, show giftShowName without
                        // a count and name the sender from SourceName.
                        Label(new Rect(153f, 45 + 100 * i, 0, 0), "(" + Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftShowName + ")", new Color32(236, 67, 106, 255), 20, TextAnchor.UpperLeft);
                        giftFrom = "來自" + Singleton<GiftBoxInfo>.Instance.mGiftBox[i].SourceName;
                    }
                    else if (Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftType.Equals("SKIN"))
                    {
                        // A SKIN row always shows a count of one, whatever GiftCount holds.
                        Label(new Rect(153f, 45 + 100 * i, 0, 0), "(" + Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftShowName + "x1)", new Color32(236, 67, 106, 255), 20, TextAnchor.UpperLeft);
                        giftFrom = "來自喵喵Run開發團隊";
                    }
                    else
                    {
                        Label(new Rect(153f, 45 + 100 * i, 0, 0), "(" + Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftShowName + "x" + Singleton<GiftBoxInfo>.Instance.mGiftBox[i].GiftCount + ")", new Color32(236, 67, 106, 255), 20, TextAnchor.UpperLeft);
                        giftFrom = "來自喵喵Run開發團隊";
                    }

                    Label(new Rect(153f, 70 + 100 * i, 0, 0), giftFrom, new Color32(236, 67, 106, 255), 20, TextAnchor.UpperLeft);
                }
                else
                {
                    // Other types load {giftImage}_{giftID} from the giftImage folder and take
                    // their name from the matching GlobalTable list. giftID must parse as an
                    // integer and match an entry, since Find returns null otherwise; a type
                    // outside the cases leaves the name empty.
                    drawImage(27f, 8 + 100 * i, this.loadImage(Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftImage + "_" + Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftID, Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftImage), 0, 0.8f, TextAnchor.UpperLeft);
                    int giftid = int.Parse(Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftID);
                    string giftName = string.Empty;
                    switch (Singleton<GiftBoxInfo>.Instance.mGiftBox[i].giftType)
                    {
                        case "CONSUMEITEM":
                            giftName = Singleton<GlobalTable>.Instance.mConsumeItem.Find(x => x.ConsumeItemID == giftid).ConsumeItemName;
                            break;
                        case "TREASURE":
                            giftName = Singleton<GlobalTable>.Instance.mTreasure.Find( x => x.TreasureID == giftid).TreasureName;
                            break;
                        case "LVUPITEM":
                            giftName = Singleton<GlobalTable>.Instance.mLevelUpItem.Find(x => x.LevelUpItemID == giftid).LevelUpItemName;
                            break;
                        case "CAT":
                            giftName = Singleton<GlobalTable>.Instance.mCat.Find(x => x.CatID == giftid).CatName;
                            break;
                        case "PET":
                            giftName = Singleton<GlobalTable>.Instance.mPet.Find(x => x.PetID == giftid).PetName;
                            break;
                    }

                    Label(new Rect(153f, 45 + 100 * i, 0, 0), "(" + giftName + "x" + Singleton<GiftBoxInfo>.Instance.mGiftBox[i].GiftCount + ")", new Color32(236, 67, 106, 255), 20, TextAnchor.UpperLeft);
                    Label(new Rect(153f, 70 + 100 * i, 0, 0), "來自喵喵開發團隊", new Color32(236, 67, 106, 255), 20, TextAnchor.UpperLeft);
                }
                
                // Picked rows show the taken image in place of the button.
                if (Singleton<GiftBoxInfo>.Instance.mGiftBox[i].isPick)
                {
                    drawImage(475f, 17 + 100 * i, this.loadImage("giftbox_take_off"));
                }
                else if (this.Button(475f, 17 + 100 * i, this.loadImage("giftbox_take_on")))
                {
                    // The row is marked picked before the server call, so from the next frame it
                    // shows the taken image and this view cannot request the same gift twice.
                    Singleton<GiftBoxInfo>.Instance.mGiftBox[i].isPick = true;
                    Singleton<SFS2XServer>.Instance.getGift(Singleton<GiftBoxInfo>.Instance.mGiftBox[i].id);
                    openView("MsgView");
                }
             }
        }

        EndScrollView();

        if (this.Button(808f, 75f, this.loadImage("play_btn_close", "global"), TextAnchor.UpperLeft))
        {
            // seeGiftBox is reset to 0 only when a refresh is pending.
            if (Singleton<GameData>.Instance.refreshGiftBox)
            {
                nextEnterUpdate = true;
                Singleton<GameData>.Instance.seeGiftBox = 0;
            }
            this.exitView();
        }

        // isOpen keeps MsgMutiView from being reopened on later frames, so it opens at most once
        // while isGetFriendCountReward holds.
        if (Singleton<GameData>.Instance.isGetFriendCountReward)
        {
            if (MsgMutiView._MsgMutiView == null)
            {
                Debug.Log("Open MsgView");
                this.openView("MsgMutiView");
                // openView must have set MsgMutiView._MsgMutiView by the time it returns, because
                // this line reads it right away.
                MsgMutiView._MsgMutiView.isOpen = true;
            }
            else
            {
                if (!MsgMutiView._MsgMutiView.isOpen)
                {
                    MsgMutiView._MsgMutiView.isOpen = true;
                    Debug.Log("Open MsgView");
                    this.openView("MsgMutiView");
                }
                else
                {
                    return;
                }
            }
        }
    }
}
