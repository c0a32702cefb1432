/*
 * Runs the gift draw screen. Before a pick, it shows the player's gift points: each full 100
 * points is one draw, and the remainder fills a progress bar. The gift button either enters the
 * picking state or opens MsgView with a need-points message. In the picking state five circle
 * buttons are drawn, and clicking one records the choice in GiftInfo, asks SFS2XServer for a draw
 * and starts displayPickGift. That coroutine reveals the slots over several seconds, then raises
 * isShowGiftDialog and calls resetAnimationData, after which drawGiftDialog shows the reward until
 * OK is pressed. The flags in the fields are shared between drawView, which runs every GUI pass,
 * and the coroutine, which Unity advances between frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GiftView: BasicView 
{
    public const int GET_GIFT_ERR = 37;
    /// <summary>
    /// -1 means no circle is chosen. displayPickGift indexes isCatBright and showImages with this
    /// value, so it must be set to 0–4 before that coroutine starts.
    /// </summary>
    private int selectGiftIndex = -1;
    private bool startToPickGift;
    /// <summary>
    /// Top-left positions of the five circle buttons, in the coordinates of the gift_bg group;
    /// entry i here and entry i of giftCoordinates belong to the same slot.
    /// </summary>
    private Vector2[] catCircleCoordinates;
    private Vector2[] giftCoordinates;
    private float rotateAngle;
    private bool effectOn;
    private Vector2 scaleVector;

    /// <summary>
    /// Slot i loads gift_circle{i+1}_1 while true and gift_circle{i+1}_0 once dimmed; for example,
    /// slot 2 dimmed loads gift_circle3_0.
    /// </summary>
    private bool[] isCatBright = {true, true, true, true, true};
    /// <summary>
    /// Per-slot images written into showImages during the reveal. Any showImages entry containing
    /// "obtain" makes drawView draw that slot's actual reward instead of the name itself.
    /// </summary>
    private string[] obtainsName = {"play_obtain_b_01", "play_obtain_b_02", "play_obtain_b_03", "play_obtain_b_04", "play_obtain_b_05"};

    /// <summary>
    /// Placeholder images for the five slots; showImages is reset to these after each reveal.
    /// </summary>
    private string[] giftsName = { "gift_gift1", "gift_gift2", "gift_gift3", "gift_gift4", "gift_gift5" };

    /// <summary>
    /// Enables the circle buttons and the back button. It is false while displayPickGift runs, so
    /// the player can neither pick twice nor leave mid-reveal.
    /// </summary>
    private bool giftButtonOn;

    /// <summary>
    /// While true, drawView ends by drawing the reward dialog over the screen, and the gift and
    /// close buttons ignore clicks.
    /// </summary>
    private bool isShowGiftDialog;

    /// <summary>
    /// Image name currently drawn in each slot, indexed like giftsName.
    /// </summary>
    private string[] showImages;

    public static GiftView _GiftView = null;                    //Singleton
    /// <summary>
    /// Returns the instance stored in Awake; it stays null until a GiftView has woken.
    /// </summary>
    public static GiftView delegates()
    {
        return _GiftView;
    }

	// Use this for initialization
	void Start () 
    {
        // Start runs after Awake, so the singleton is already set when these per-slot arrays are
        // built.
        catCircleCoordinates = new Vector2[] { new Vector2(74f, 166f), new Vector2(298f, 176f), new Vector2(524f, 170f), new Vector2(150f, 354f), new Vector2(434f, 354f) };
        giftCoordinates = new Vector2[] { new Vector2(154f, 166f), new Vector2(356f, 154f), new Vector2(600f, 154f), new Vector2(214f, 338f), new Vector2(540f, 370f) };
        startToPickGift = false;
        showImages = new string[5];
        // Copies element by element so showImages is a separate array that the reveal can
        // overwrite without touching giftsName.
        for (int i = 0; i < this.giftsName.Length; i++)
        {
            this.showImages[i] = this.giftsName[i];
        }
        this.giftButtonOn = true;
        this.isShowGiftDialog = false;
	}

    void Awake()
    {
        // Assigned in Awake so other scripts can reach the view through delegates() before Start
        // runs.
        _GiftView = this;
        image_folder = "gift";
        scaleVector = new Vector2(1.0f, 1.0f);
    }
	
	// Update is called once per frame
	void Update () 
    {
        base.Update();
	}

    public override void drawView()
    {
        // Drawn before the panel group opens, so the mask lies under the whole panel.
        drawImage(-screenWidth / 2, -screenHeight / 2, loadImage("main_mask", "global"), 0f, 2f);
        // Everything up to the matching EndGroup is positioned relative to the centred gift_bg
        // panel, so every early exit from this block must close the group first.
        GUI.BeginGroup(drawImage(screenWidth / 2, screenHeight / 2, loadImage("gift_bg"), TextAnchor.MiddleCenter));

        if (!this.startToPickGift)
        {
            drawImage(32f, 118f, loadImage("gift_frame1"));
            drawImage(50f, 142f, loadImage("gift_tips"));
            drawImage(386f, 132f, loadImage("gift_gifts"));
            drawImage(314f, 298f, loadImage("gift_points"));
            drawImage(328, 412, loadImage("friend_gift"));
            // GiftPoint / 100 is the number of draws available; 250 points shows 2.
            Label(drawImage(386, 426, loadImage("main_circle_bg", "menu")), (Singleton<UserInfo>.Instance.GiftPoint / 100).ToString(), Color.white, 26, TextAnchor.MiddleCenter);
            Texture2D pointsBar = loadImage("gift_points_bar");
            // Progress toward the next draw as a fraction: 250 points gives 0.5. The clipping
            // group below is then half the bar's width, which cuts the bar image off at that
            // point.
            float ptPercent = (Singleton<UserInfo>.Instance.GiftPoint % 100) / 100.0f;
            GUI.BeginGroup(new Rect(448, 314, pointsBar.width * ptPercent, pointsBar.height));
            drawImage(0, 0, loadImage("gift_points_bar"));
            GUI.EndGroup();
            Label(new Rect(70, 175, 210, 150), "如何獲得禮物點數？\n1. 每日登入獲得30點\n2. 送朋友餅乾獲得3點\n   (每日最多得150點)", new Color(0.25f, 0.12f, 0.03f), 21, TextAnchor.UpperLeft);
            // With 250 points this label reads 50/100.
            Label(new Rect(448, 314, pointsBar.width, pointsBar.height), (Singleton<UserInfo>.Instance.GiftPoint % 100) + "/100", Color.white, 28, TextAnchor.MiddleCenter);
            int drawsLeft = Singleton<UserInfo>.Instance.GiftPoint / 100;
            bool btnGiftOn = false;
            // With at least one draw, the button enters picking mode. With none, the same image
            // goes through the other Button overload and instead opens MsgView with the
            // Gift_NEEDPOINT message type.
            if (drawsLeft > 0)
            {
                btnGiftOn = true;
                if (this.Button(452f, 422f, this.loadImage("friend_btn_gift"), btnGiftOn))
                {
                    if (isShowGiftDialog)
                    {
                        // The group opened above must be closed before leaving drawView early,
                        // otherwise the GUI groups stay unbalanced.
                        GUI.EndGroup();
                        return;
                    }
                    this.startToPickGift = true;
                }
            }
            else if (this.Button(452f, 422f, this.loadImage("friend_btn_gift")))
            {
                Singleton<GameData>.Instance.msgType = (int)ConstantEnum.MsgType.Gift_NEEDPOINT;
                this.openView("MsgView");
            }
        }
        else 
        {
            for (int i = 0; i < 5; i++)
            {
                // giftButtonOn is passed to every circle, so all five are disabled while a reveal
                // runs.
                if (this.Button(this.catCircleCoordinates[i], loadImage("gift_circle" + (i + 1).ToString() + "_" + (this.isCatBright[i] ? "1" : "0")), TextAnchor.UpperLeft, this.giftButtonOn))
                {
                    this.selectGiftIndex = i;
                    Singleton<GiftInfo>.Instance.selectNumber = this.selectGiftIndex; //傳送要求scope
                    // The choice is stored in GiftInfo before the coroutine and the server request
                    // start. The coroutine then waits one second before changing any slot.
                    StartCoroutine("displayPickGift");
                    Singleton<SFS2XServer>.Instance.drawGift();
                    this.openView("MsgView");
                }
                // The highlight appears only on the chosen slot, and only after displayPickGift
                // sets effectOn. It is offset by (-78, -73) from that slot's gift position.
                if (i == this.selectGiftIndex && this.effectOn)
                {
                    this.rotateAngle = Mathf.Repeat(this.rotateAngle + Time.deltaTime * 40f, 360f);
                    this.drawImage(new Vector2(this.giftCoordinates[i].x - 78f, this.giftCoordinates[i].y - 73f), this.loadImage("gift_effect1"));
                }

                //顯示獲得物件圖片
                if (showImages[i].Contains("obtain") && (Singleton<GiftInfo>.Instance.mGiftInfo != null))
                {
                    // BDD, RDD, COIN, GIFTPOINT and ENERGY share images named draw_{giftImage} in
                    // the drawgift folder. Other types load {giftImage}_{giftID} from a folder
                    // named giftImage; for example, giftImage X with ID 3 loads X_3 from folder X.
                    // mGiftInfo must hold at least five entries, since it is indexed by slot.
                    if (Singleton<GiftInfo>.Instance.mGiftInfo[i].giftType.Equals("BDD") || Singleton<GiftInfo>.Instance.mGiftInfo[i].giftType.Equals("RDD")
                        || Singleton<GiftInfo>.Instance.mGiftInfo[i].giftType.Equals("COIN") || Singleton<GiftInfo>.Instance.mGiftInfo[i].giftType.Equals("GIFTPOINT")
                        || Singleton<GiftInfo>.Instance.mGiftInfo[i].giftType.Equals("ENERGY"))
                    {
                        drawImage(this.giftCoordinates[i], this.loadImage("draw_" + Singleton<GiftInfo>.Instance.mGiftInfo[i].giftImage, "drawgift"));
                    }
                    else
                    {
                        drawImage(this.giftCoordinates[i], this.loadImage(Singleton<GiftInfo>.Instance.mGiftInfo[i].giftImage + "_" + Singleton<GiftInfo>.Instance.mGiftInfo[i].giftID, Singleton<GiftInfo>.Instance.mGiftInfo[i].giftImage));
                    }
                }
                else
                {
                    // Placeholder or obtain image; the obtain case reaches here only while
                    // mGiftInfo is still null.
                    drawImage(this.giftCoordinates[i], this.loadImage(this.showImages[i]));
                }
            }
        }

        GUI.EndGroup();
        
        // This block comes after EndGroup, so these coordinates are screen coordinates rather than
        // panel coordinates.
        if(!startToPickGift)
        {
            if (Button(830f, 110f, loadImage("play_btn_close", "global"), TextAnchor.UpperLeft))
            {
                // While the dialog is open the close button is still drawn, but a click is
                // ignored. The return also skips drawGiftDialog for this frame.
                if (isShowGiftDialog)
                {
                    return;
                }
                exitView();
            }
        }
        else
        {
            // In picking mode, nothing below is drawn during the reveal or while the dialog is up,
            // so the back button disappears.
            if (isShowGiftDialog || !giftButtonOn)
            {
                return;
            }
            if (Button(830f, 110f, loadImage("shop_btn_back", "shop")))
            {
                // Back returns to the points screen without resetting the slot images.
                startToPickGift = false;
            }
        }

        // Drawn last so the dialog covers the panel and its buttons.
        if (isShowGiftDialog)
            drawGiftDialog();
    }

    /// <summary>
    /// Timeline: a 1.0 s pause, then each of the four other slots dims and takes its obtain image
    /// 0.7 s apart (2.8 s). The chosen slot follows, the effect comes 0.5 s later and the dialog
    /// 0.8 s after that, about 5.1 s in all.
    /// </summary>
    private IEnumerator displayPickGift()
    {
        this.giftButtonOn = false;
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < 5; i++)
        {
            if (i != this.selectGiftIndex)
            {
                isCatBright[i] = false;
                showImages[i] = this.obtainsName[i];
                yield return new WaitForSeconds(0.7f);
            }
        }
        // The chosen slot is revealed last, after every other slot.
        isCatBright[selectGiftIndex] = false;
        showImages[selectGiftIndex] = this.obtainsName[selectGiftIndex];
        yield return new WaitForSeconds(0.5f);
        Debug.Log("Start message~~");
        effectOn = true;
        yield return new WaitForSeconds(0.8f);
        isShowGiftDialog = true;
        // The reset happens in the same step that opens the dialog. startToPickGift is therefore
        // false while the dialog is up, and drawView draws the points screen behind it.
        resetAnimationData();
    }

    /// <summary>
    /// Returns slot brightness, images, selection, effect and button state to their starting values
    /// and leaves picking mode. It does not touch isShowGiftDialog.
    /// </summary>
    private void resetAnimationData()
    {
        for (int i = 0; i < 5; i++) 
        {
            this.isCatBright[i] = true;
        }
        for (int i = 0; i < this.giftsName.Length; i++) 
        {
            this.showImages[i] = this.giftsName[i];
        }
        this.selectGiftIndex = -1;
        this.effectOn = false;
        this.giftButtonOn = true;
        this.startToPickGift = false;
    }

    //顯示領取到的禮物
    private void drawGiftDialog()
    {
        // The index stored when a circle was clicked. mGiftInfo must be non-null and hold this
        // index whenever the dialog opens.
        int selectNumber = Singleton<GiftInfo>.Instance.selectNumber;
        drawImage(-screenWidth / 2, -screenHeight / 2, loadImage("main_mask", "global"), 0f, 2f);
        GUI.BeginGroup(drawImage(screenWidth / 2, 314, loadImage("gift_bg2"), TextAnchor.MiddleCenter));
        //獲得物包含現實文字類型直接顯示文字名稱
        if (Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftType.Equals("BDD") || Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftType.Equals("RDD")
            || Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftType.Equals("COIN") || Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftType.Equals("GIFTPOINT")
            || Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftType.Equals("ENERGY") || Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftType.Equals("ADDFRIEND"))
        {
            // For BDD, RDD, COIN, GIFTPOINT, ENERGY and ADDFRIEND the name comes directly from
            // giftShowName, followed by x and GiftCount, with a second line pointing to the gift
            // box.
            Label(new Rect(318, 267, 0, 0), Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftShowName + "x" + Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].GiftCount + "\n請到禮物信箱領取唷!!", new Color(0.57f, 0, 0.14f), 28, TextAnchor.MiddleCenter);
        }
        //相反的話就顯示名稱
        else
        { 
            // giftID must parse as an integer. For the table-backed types it must also match an
            // entry, since List.Find returns null when nothing matches. A type outside the cases
            // leaves giftName empty.
            int giftid = int.Parse(Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftID);
            string giftName = string.Empty;
            switch (Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftType)
            {
                case "CONSUMEITEM":
                    giftName = Singleton<GlobalTable>.Instance.mConsumeItem.Find(x => x.ConsumeItemID == giftid).ConsumeItemName;
                    break;
                case "TREASURE":
                    giftName = Singleton<GlobalTable>.Instance.mTreasure.Find(x => x.TreasureID == giftid).TreasureName;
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
                case "SKIN":
                    giftName = Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftShowName;
                    break;
            }
            Label(new Rect(318, 267, 0, 0), giftName + "x" + Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].GiftCount + "\n請到禮物信箱領取唷!!", new Color(0.57f, 0, 0.14f), 28, TextAnchor.MiddleCenter); 
        }

        this.rotateAngle = Mathf.Repeat(this.rotateAngle + Time.deltaTime * 60f, 360f);
        this.drawImage(189f, 40f, this.loadImage("gift_effect1"));
        //獲得物包含現實文字類型直接顯示文字名稱
        if (Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftType.Equals("BDD") || Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftType.Equals("RDD")
            || Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftType.Equals("COIN") || Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftType.Equals("GIFTPOINT")
            || Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftType.Equals("ENERGY")
            || Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftType.Equals("ADDFRIEND"))
        {
            // Same image rule as the slots, except that ADDFRIEND also uses the draw_ image from
            // the drawgift folder here.
            drawImage(318f, 164f, this.loadImage("draw_" + Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftImage, "drawgift"), TextAnchor.MiddleCenter);
        }
        else
            drawImage(318f, 164f, this.loadImage(Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftImage + "_" + Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftID, Singleton<GiftInfo>.Instance.mGiftInfo[selectNumber].giftImage), TextAnchor.MiddleCenter);

        // resetAnimationData has already cleared the rest of the state. OK restores the
        // placeholders and closes the dialog, so the next frame shows the plain points screen.
        if (Button(318, 360, loadImage("btn_ok", "global"), TextAnchor.MiddleCenter))
        {
            for (int i = 0; i < this.giftsName.Length; i++)
            {
                this.showImages[i] = this.giftsName[i];
            }
            this.isShowGiftDialog = false;
        }

        GUI.EndGroup();
    }

}
