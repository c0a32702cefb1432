/*
 * Draws the in-game store screen each GUI pass through BasicView's immediate-mode helpers. It has
 * three tabs: diamond packs bought with real money, and coin and energy packs exchanged for
 * diamonds. Awake publishes the instance in the static _StoreView, seeds the tab highlight from
 * GameData.STORE_TAB and starts a coroutine that asks the SFS2XServer singleton for the store list
 * behind a loading MsgView. drawView then reads the StoreInfo lists every frame to draw tabs,
 * increment badges and the active tab's items. A buy click writes the chosen item into GameData
 * before calling the server and opening MsgView. The selected tab lives in GameData, so it
 * outlives this component, and both exit paths clear goToStore and inappstoreInit before
 * destroying the component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;
using Sfs2X;

public class StoreView : BasicView
{
    public const int COIN_GET_OK = 58;
    public const int COIN_GET_ERR = 59;
    public const int DIAMOND_GET_ERR = 60;
    public const int ENERGY_GET_ERR = 61;
    public const int BUY_ERR = 54;
    public const int REWARD_AD_OK = 63;
    /// <summary>
    /// Tab indices; they must equal the values stored in GameData.STORE_TAB and the cases in
    /// drawSubShopView and drawLabelOnItems, and index + 1 forms the tab image name.
    /// </summary>
    private const int STORE_DD = 0;
    private const int STORE_COIN = 1;
    private const int STORE_ENERGY = 2;
    /// <summary>
    /// One slot per tab, 1 for the selected tab and 0 otherwise; the value is pasted into the tab
    /// image name and decides the 7-px raise, so it must stay 0 or 1.
    /// </summary>
    private int[] isTabActive;
    private bool[] onSaleActivityTab;
    /// <summary>
    /// While true, drawView overlays drawBuyDialog and the tab and item buttons are drawn disabled
    /// through their last Button argument; the dialog's close button sets it back to false.
    /// </summary>
    private bool isShowBuyDialog;

    private bool showBDDBuyList;

    public int[] adjustX = new int[5];
    public int[] adjustY = new int[5];

    public StoreView()
    {
        
    }
    public static StoreView _StoreView = null;
    /// <summary>
    /// Returns whichever instance ran Awake most recently, for code that holds no direct reference.
    /// </summary>
    public static StoreView delegates()
    {
        return _StoreView;
    }

    /// <summary>
    /// Unity calls this after Awake and before the first Update; it hides the banner ad for the
    /// store's lifetime and resets the dialog flags.
    /// </summary>
    void Start()
    {
        AdMobObserver.hideAd();
        onSaleActivityTab = new bool[3];
        isShowBuyDialog = false;
        showBDDBuyList = false;
    }


    void Awake()
    {
        Debug.Log("_StoreView");
        _StoreView = this;
        image_folder = "store";

        isTabActive = new int[3];
        // Highlights the tab remembered in GameData, e.g. STORE_TAB = 2 gives {0, 0, 1}.
        for (int i = 0; i < 3; i++)
        {
            isTabActive[i] = (i == Singleton<GameData>.Instance.STORE_TAB) ? 1 : 0;
        }

        // The server request is deferred inside the coroutine rather than sent straight from
        // Awake.
        StartCoroutine(startGetStoreList());
    }

    /// <summary>
    /// Subscribing on enable and unsubscribing in OnDisable keeps one handler attached while active
    /// and removes the static event's reference to this component once it is disabled or destroyed.
    /// </summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        GoogleIABManager.purchaseFailedEvent += purchaseFailed;
    }

    protected override void OnDisable()
    {
        GoogleIABManager.purchaseFailedEvent -= purchaseFailed;
    }

    /// <summary>
    /// Both arguments are ignored; any failure reported by the billing manager leads to the delayed
    /// server check in waitBillingCheck.
    /// </summary>
    void purchaseFailed(string error, int response)
    {
        StartCoroutine(waitBillingCheck());
    }


    /// <summary>
    /// Unity passes true on pause and false on resume; on resume only a log line is written here.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
        
        }
        else
        {
            Debug.Log("reload StoreView and Send PurcahseID");
            if (Singleton<GameData>.Instance.purchaseplatform.Equals("mycard"))
            {
            }
        }
    }

    /// <summary>
    /// msgType is set before OpenMsgView so the opened view shows the verification notice; after 10
    /// seconds of scaled game time the stored purchaseID is reported to the server. If the
    /// component is destroyed during the wait, Unity stops the coroutine and nothing is reported.
    /// </summary>
    private IEnumerator waitBillingCheck()
    {
        Singleton<GameData>.Instance.msgType = 11;
        Singleton<GameData>.Instance.getAPIStr = "購買驗證中,請稍候...";
        _StoreView.OpenMsgView();
        yield return new WaitForSeconds(10.0f);
        Singleton<SFS2XServer>.Instance.StorePurchaseResult(Singleton<GameData>.Instance.purchaseID, Singleton<GameData>.Instance.purchaseID, Singleton<GameData>.Instance.purchaseID, Singleton<GameData>.Instance.purchaseID);
    }

    /// <summary>
    /// Same exit as the on-screen back button, except that purchaseplatform and purchaseID are left
    /// unchanged. Destroy(this) removes only this component and takes effect at the end of the
    /// frame, so the flag reset after it still runs.
    /// </summary>
    public override void OnPressKeyBack()
    {
        Debug.Log("OnPressKeyBack....");
        if (Singleton<GameData>.Instance.goToStore)
        {
            Singleton<GameData>.Instance.goToStore = false;
        }
        exitView();
        Destroy(this);
        Singleton<GameData>.Instance.inappstoreInit = false;
    }


    /// <summary>
    /// The first yield waits one frame, so the request and the loading message start after Awake
    /// has returned; msgType is set before openView so MsgView opens in loading mode.
    /// </summary>
    private IEnumerator startGetStoreList()
    {
        yield return null;
        Singleton<SFS2XServer>.Instance.getStoreList();
        Singleton<GameData>.Instance.msgType = GameData.MSG_LOADING;
        openView("MsgView");
    }


    /// <summary>
    /// Unity invokes this method by name, so BasicView's per-frame work runs only through this
    /// explicit base call.
    /// </summary>
    void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Draws back to front: the full-screen mask, the info bars, the store background group with
    /// tabs and items, the back button, and the buy dialog last so it covers everything else.
    /// </summary>
    public override void drawView()
    {
        drawImage(-screenWidth / 2, -screenHeight / 2, loadImage("main_mask", "global"), 0, 2);

        drawUpperInfoBars();

        GUI.BeginGroup(drawImage(screenWidth / 2, 72, loadImage("store_bg1"), TextAnchor.UpperCenter));
        {
            // Re-syncs the highlight from GameData every frame, so a tab changed by other code is
            // shown without clicking.
            for (int i = 0; i < 3; i++)
            {
                isTabActive[i] = (i == Singleton<GameData>.Instance.STORE_TAB) ? 1 : 0;
            }
            for (int i = 0; i < 3; i++)
            {
                // Inactive tabs sit 7 px higher; e.g. tab 1 inactive draws at x = 76 + 220 = 296,
                // y = 83 with image stroe_tab2_0. A click selects the tab and stores it in
                // GameData for the next frame's switch.
                if (Button(76 + 220 * i, 90 - ((isTabActive[i] == 0) ? 7 : 0), loadImage("stroe_tab" + (i + 1) + "_" + isTabActive[i]), TextAnchor.UpperLeft, !isShowBuyDialog))
                {
                    for (int j = 0; j < 3; j++)
                    {
                        isTabActive[j] = (j == i) ? 1 : 0;
                    }
                    Singleton<GameData>.Instance.STORE_TAB = i;
                }
             

                // These scans run inside the tab loop, so they repeat once per tab per frame. Each
                // flag turns true when any item in its list has isIncrementTime > 0, and a null
                // list leaves it false.
                bool isDDuseIncrement = false;
                if (Singleton<StoreInfo>.Instance.DDStoreList != null)
                {
                    for (int k = 0; k < Singleton<StoreInfo>.Instance.DDStoreList.Count; k++)
                    {
                        if (Singleton<StoreInfo>.Instance.DDStoreList[k].isIncrementTime > 0)
                        {
                            isDDuseIncrement = true;
                            break;
                        }
                    }
                }
                bool isCoinuseIncrement = false;
                if (Singleton<StoreInfo>.Instance.CoinStoreList != null)
                {
                    for (int k = 0; k < Singleton<StoreInfo>.Instance.CoinStoreList.Count; k++)
                    {
                        if (Singleton<StoreInfo>.Instance.CoinStoreList[k].isIncrementTime > 0)
                        {
                            isCoinuseIncrement = true;
                            break;
                        }
                    }
                }

                bool isEnergyuseIncrement = false;
                if (Singleton<StoreInfo>.Instance.EnergyStoreList != null)
                {
                    for (int k = 0; k < Singleton<StoreInfo>.Instance.EnergyStoreList.Count; k++)
                    {
                        if (Singleton<StoreInfo>.Instance.EnergyStoreList[k].isIncrementTime > 0)
                        {
                            isEnergyuseIncrement = true;
                            break;
                        }
                    }
                }

                // Badge x offsets 42, 258 and 474 step by 216, placing one badge over each of tabs
                // 0, 1 and 2.
                if (isDDuseIncrement)
                {
                    Rect rectLevel = drawImage(42, 48, loadImage("store_label"));
                    Label(new Rect(rectLevel.x + 1, rectLevel.y - 5, rectLevel.width, rectLevel.height), "增量", new Color(0.98f, 0.88f, 0.49f), 25.0f, TextAnchor.MiddleCenter);
                }
                if (isCoinuseIncrement)
                {

                    Rect rectLevel = drawImage(42 + 216, 48, loadImage("store_label"));
                    Label(new Rect(rectLevel.x + 1, rectLevel.y - 5, rectLevel.width, rectLevel.height), "增量", new Color(0.98f, 0.88f, 0.49f), 25.0f, TextAnchor.MiddleCenter);
                }

                if (isEnergyuseIncrement)
                {
                    Rect rectLevel = drawImage(42 + 432, 48, loadImage("store_label"));
                    Label(new Rect(rectLevel.x + 1, rectLevel.y - 5, rectLevel.width, rectLevel.height), "增量", new Color(0.98f, 0.88f, 0.49f), 25.0f, TextAnchor.MiddleCenter);
                }
            }

            //Sub UI 
            drawSubShopView(Singleton<GameData>.Instance.STORE_TAB);

            // The free button appears only after both DD and MyCard lists have loaded, while no
            // loading message is up, and when the store was not entered through goToStore.
            if (!Singleton<GameData>.Instance.goToStore && Singleton<StoreInfo>.Instance.DDStoreList != null && Singleton<StoreInfo>.Instance.MyCardStoreList != null && Singleton<GameData>.Instance.msgType != GameData.MSG_LOADING)
            { 
                if (Button(736, 58, loadImage("store_btn_free")))
                {
                    Singleton<GameData>.Instance.msgType = GameData.MSG_STORE_FREE;
                    openView("MsgView");
                }
            }
        }
        GUI.EndGroup();

        // Unlike OnPressKeyBack, this path also restores purchaseplatform to the default platform
        // and clears purchaseID before leaving.
        if (Button(-frameAdjust.x, 80, loadImage("equip_btn_back", "global")))
        {
            if (Singleton<GameData>.Instance.goToStore)
            {
                Singleton<GameData>.Instance.goToStore = false;
            }
            exitView();
            Destroy(this);
            Singleton<GameData>.Instance.inappstoreInit = false;
            Singleton<GameData>.Instance.purchaseplatform = Singleton<GameData>.Instance.platform;
            Singleton<GameData>.Instance.purchaseID = string.Empty;
        }

        // Drawn after everything else so the dialog and its mask sit on top of the store.
        if (isShowBuyDialog)
        {
            drawBuyDialog();
        } 
    }

    /// <summary>
    /// Lets accounts that are bound (GuestBindOK) or have SocialType 0, 1 or 2 buy MyCardStoreList
    /// items. Any other account sees a binding prompt whose button opens MsgView with msgType 3.
    /// </summary>
    void drawMyCardView()
    {
        if (Singleton<GameData>.Instance.GuestBindOK || Singleton<SFS2XServer>.Instance.SocialType == 0 || Singleton<SFS2XServer>.Instance.SocialType == 1 || Singleton<SFS2XServer>.Instance.SocialType == 2)
        {
            int startY = 240;
            if (Singleton<StoreInfo>.Instance.MyCardStoreList != null)
            {
                Rect tmpScollView = new Rect(30, 72, 880, 552);
                // The content is one 168-px column wider than the items need; e.g. 4 items give
                // 168 * 5 = 840 px of content inside the 880-px view.
                Vector2 tmpContent = new Vector2(168 * (Singleton<StoreInfo>.Instance.MyCardStoreList.Count + 1), 552);
                Vector2 tmpScollPosition = new Vector2(1, 169);
                BeginScrollView(tmpScollView, tmpContent, tmpScollPosition);

                for (int i = 0; i < Singleton<StoreInfo>.Instance.MyCardStoreList.Count; i++)
                {
                    drawImage(36 + 175 * i, 182, loadImage("store_bg3"));
                    drawImage(55 + 175 * i, startY, loadImage("store_item1_" + (i + 1)));
                    Rect sizeRect = drawImage(38 + 175 * i, 420, loadImage("store_buy4"));
                    // The same image is first drawn to obtain its Rect for the price text, then
                    // drawn again as the button, which stays disabled while the buy dialog is
                    // open.
                    if (Button(38 + 175 * i, 420, loadImage("store_buy4"), TextAnchor.UpperLeft, !isShowBuyDialog))
                    {
                        //mycard
                        Singleton<GameData>.Instance.purchaseplatform = "mycard";
                        if (Singleton<GameData>.Instance.isTryPlay)
                        {
                            Singleton<GameData>.Instance.msgType = 69;
                            openView("MsgView");
                        }
                        else
                        {
                            // The item's store ID, product ID and description go into GameData
                            // before the purchase-ID request, then MsgView opens with msgType 11,
                            // the same code waitBillingCheck uses.
                            Singleton<GameData>.Instance.storeid = Singleton<StoreInfo>.Instance.MyCardStoreList[i].StoreID;
                            Singleton<GameData>.Instance.productid = Singleton<StoreInfo>.Instance.MyCardStoreList[i].ProductID;
                            Singleton<GameData>.Instance.buyStoreItemDec = "藍鑽石x" + Singleton<StoreInfo>.Instance.MyCardStoreList[i].incremnet_count;
                            Singleton<SFS2XServer>.Instance.getPurchaseID();
                            Singleton<GameData>.Instance.msgType = 11;
                            openView("MsgView");
                        }
                    }
                    drawShopNumText(new Vector2(sizeRect.x + 100, sizeRect.y + 15), 0, "" + Singleton<StoreInfo>.Instance.MyCardStoreList[i].exchange_count.ToString(), TextAlignment.Center);
                    drawLabelOnItems(0, i);
                }
                EndScrollView();
            }

        }
        else
        {
            float x = 155.0f;
            float y = 150.0f;
            float fontSize = 28.0f;
            Color c = new Color32(255, 255, 255, 255);
            string text = "請先進行帳號綁定(Google+或Facebook帳號登入)\n才能進行藍鑽石儲值動作唷!";
            Label(new Rect(x, y, 670, 348), text, c, fontSize, TextAnchor.MiddleCenter);
            drawImage((960 - loadImage("store_cat4").width) / 2, 360, loadImage("store_cat4"));
            if (Button(364, 481, loadImage("setting_btn_binding", "setting")))
            {
                Singleton<GameData>.Instance.msgType = 3;
                openView("MsgView");
            }
        }
    }

    /// <summary>
    /// Items sit in 175-px columns, e.g. item 2's card background at x = 36 + 350 = 386. The
    /// diamond tab starts a real-money purchase through getPurchaseID, while the coin and energy
    /// tabs spend diamonds through buyCoin or buyEnergy.
    /// </summary>
    private void drawSubShopView(int tab_index)
    {
        int startY = 240;
        switch (tab_index)
        {
            case STORE_DD: //diamond

                Label(new Rect(screenWidth / 2, 520, 0, 0), "藍鑽石是用現金購買的！", new Color(0.98f, 0.88f, 0.49f), 20.0f, TextAnchor.UpperCenter);

                if (Singleton<StoreInfo>.Instance.DDStoreList != null)
                {
                    for (int i = 0; i < Singleton<StoreInfo>.Instance.DDStoreList.Count; i++)
                    {
                        drawImage(36 + 175 * i, 182, loadImage("store_bg3"));
                        drawImage(55 + 175 * i, startY, loadImage("store_item1_" + (i + 1)));
                        Rect sizeRect = drawImage(38 + 175 * i, 420, loadImage("store_buy0"));
                        if (Button(38 + 175 * i, 420, loadImage("store_buy0"), TextAnchor.UpperLeft, !isShowBuyDialog))
                        {
                            if (Singleton<GameData>.Instance.isTryPlay)
                            {
                                Singleton<GameData>.Instance.msgType = 69;
                                openView("MsgView");
                            }
                            else
                            {

                                // Resets the platform to the default one so that an earlier mycard
                                // choice does not carry into this purchase.
                                Singleton<GameData>.Instance.purchaseplatform = Singleton<GameData>.Instance.platform;
                                Singleton<GameData>.Instance.storeid = Singleton<StoreInfo>.Instance.DDStoreList[i].StoreID;
                                Singleton<GameData>.Instance.productid = Singleton<StoreInfo>.Instance.DDStoreList[i].ProductID;
                                Singleton<GameData>.Instance.buyStoreItemDec = "藍鑽石x" + Singleton<StoreInfo>.Instance.DDStoreList[i].incremnet_count;
                                Singleton<SFS2XServer>.Instance.getPurchaseID();
                                Singleton<GameData>.Instance.msgType = 11;
                                openView("MsgView");
                            }
                        }
						
						// exchange_count is shown here as the price, with a leading $.
						drawShopNumText(new Vector2(sizeRect.x + 91, sizeRect.y + 19), 0, "$" + Singleton<StoreInfo>.Instance.DDStoreList[i].exchange_count.ToString(), TextAlignment.Center);
                        drawLabelOnItems(0, i);
                    }
                }


                break;
            case STORE_COIN: //gold
                // The null check sits in the loop condition, so a null list draws no items but the
                // footer label below is still drawn.
                for (int i = 0; Singleton<StoreInfo>.Instance.CoinStoreList != null && i < Singleton<StoreInfo>.Instance.CoinStoreList.Count; i++)
                {
                    drawImage(36 + 175 * i, 182, loadImage("store_bg3"));
                    drawImage(55 + 175 * i, startY, loadImage("store_item2_" + (i + 1)));
                    Rect sizeRect = drawImage(38 + 175 * i, 406, loadImage("store_buy3"));
                    if (Button(38 + 175 * i, 406, loadImage("store_buy3"), TextAnchor.UpperLeft, !isShowBuyDialog))
                    {
                        if (Singleton<GameData>.Instance.isTryPlay)
                        {
                            Singleton<GameData>.Instance.msgType = 69;
                            openView("MsgView");
                        }
                        else if ((Singleton<UserInfo>.Instance.BlueDiamond + Singleton<UserInfo>.Instance.RedDiamond) >= Singleton<StoreInfo>.Instance.CoinStoreList[i].exchange_count)
                        {
                            // The balance check adds both diamond kinds, e.g. 30 blue + 25 red =
                            // 55 covers an exchange_count of 50. The server call goes out first,
                            // then the description is set and MsgView opens with msgType left as
                            // it was.
                            Singleton<SFS2XServer>.Instance.buyCoin(Singleton<StoreInfo>.Instance.CoinStoreList[i].StoreID);
                            Singleton<GameData>.Instance.buyStoreItemDec = "金幣x" + Singleton<StoreInfo>.Instance.CoinStoreList[i].incremnet_count;
                            openView("MsgView");
                        }
                        else
                        {
                            Singleton<GameData>.Instance.msgType = GameData.MSG_NO_DIAMOND;
                            openView("MsgView");
                        }

                    }
                    drawShopNumText(new Vector2(sizeRect.x + 91, sizeRect.y + 33), 0, "" + Singleton<StoreInfo>.Instance.CoinStoreList[i].exchange_count, TextAlignment.Center);
                    drawLabelOnItems(1, i);
                }


                Label(new Rect(screenWidth / 2, 520, 0, 0), "金幣可用鑽石兌換(!!", new Color(0.98f, 0.88f, 0.49f), 20.0f, TextAnchor.UpperCenter);

                break;
            case STORE_ENERGY://Food
                // Same flow as the coin tab, but against EnergyStoreList and buyEnergy.
                for (int i = 0; Singleton<StoreInfo>.Instance.EnergyStoreList != null && i < Singleton<StoreInfo>.Instance.EnergyStoreList.Count; i++)
                {
                    drawImage(36 + 175 * i, 182, loadImage("store_bg3"));
                    drawImage(55 + 175 * i, startY, loadImage("store_item3_" + (i + 1)));
                    Rect sizeRect = drawImage(38 + 175 * i, 406, loadImage("store_buy3"));
                    if (Button(38 + 175 * i, 406, loadImage("store_buy3"), TextAnchor.UpperLeft, !isShowBuyDialog))
                    {
                        if (Singleton<GameData>.Instance.isTryPlay)
                        {
                            Singleton<GameData>.Instance.msgType = 69;
                            openView("MsgView");
                        }
                        else if ((Singleton<UserInfo>.Instance.BlueDiamond + Singleton<UserInfo>.Instance.RedDiamond) >= Singleton<StoreInfo>.Instance.EnergyStoreList[i].exchange_count)
                        {
                            Singleton<SFS2XServer>.Instance.buyEnergy(Singleton<StoreInfo>.Instance.EnergyStoreList[i].StoreID);
                            Singleton<GameData>.Instance.buyStoreItemDec =  "餅乾x" + Singleton<StoreInfo>.Instance.EnergyStoreList[i].incremnet_count;
                            openView("MsgView");
                        }
                        else
                        {
                            Singleton<GameData>.Instance.msgType = GameData.MSG_NO_DIAMOND;
                            openView("MsgView");
                        }
                    }
                    drawShopNumText(new Vector2(sizeRect.x + 91, sizeRect.y + 33), 0, "" + Singleton<StoreInfo>.Instance.EnergyStoreList[i].exchange_count, TextAlignment.Center);

                    drawLabelOnItems(2, i);

                }

                // The cat image fills the empty right side when fewer than four energy items
                // exist; a null list shows no cat.
                if (Singleton<StoreInfo>.Instance.EnergyStoreList != null && Singleton<StoreInfo>.Instance.EnergyStoreList.Count < 4)
                {
                    drawImage(564, 194, loadImage("store_cat1"));
                }
                Label(new Rect(screenWidth / 2, 520, 0, 0), "餅乾可用鑽石兌換!!", new Color(0.98f, 0.88f, 0.49f), 20.0f, TextAnchor.UpperCenter);

                break;

            default:
                // Reached only if STORE_TAB holds a value outside 0 to 2; the store then draws no
                // items.
                Debug.Log("No such index " + tab_index);
                break;
        }
    }

    /// <summary>
    /// Shown only while isShowBuyDialog is true, over a second full-screen mask.
    /// </summary>
    private void drawBuyDialog()
    {
        drawImage(-screenWidth / 2, -screenHeight / 2, loadImage("main_mask", "global"), 0, 2);

        Rect buyBG = drawImage(screenWidth / 2, screenHeight / 2, loadImage("store_bg2"), TextAnchor.MiddleCenter);

        // The group reaches 10 px above and 10 px right of the background; its bottom edge stays
        // the same.
        GUI.BeginGroup(new Rect(buyBG.x, buyBG.y - 10, buyBG.width + 10, buyBG.height + 10));
        {
            drawImage(36, 68, loadImage("store_cat2"));

            Rect sizeRect1 = drawImage(230, 202, loadImage("store_buy2"));
            if (Button(230, 202, loadImage("store_buy2")))
            {
            }
            // Right alignment ends the digits at x + 162; for "10" the two glyphs go to x + 162 -
            // 44 and x + 162 - 22.
            drawCustomText("10", "shop_num_", "shop", sizeRect1.x + 162.0f, sizeRect1.y + 33, TextAnchor.MiddleRight);

            Rect sizeRect2 = drawImage(428, 202, loadImage("store_buy1"));
            if (Button(428, 202, loadImage("store_buy1")))
            {
            }
            drawCustomText("10", "shop_num_", "shop", sizeRect2.x + 162, sizeRect2.y + 33, TextAnchor.MiddleRight);

            Label(new Rect(410, 126, 0, 0), "請選擇購買方式：", new Color(0.98f, 0.88f, 0.49f), 30.0f, TextAnchor.MiddleCenter);

            // Closing only clears the flag; drawView stops drawing the dialog from the next GUI
            // pass on.
            if (Button(drawImage(660, 0, loadImage("play_btn_close", "global"), TextAnchor.UpperRight)))
            {
                isShowBuyDialog = false;
            }
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// itemIndex must be valid for the tab's list, and the list is not null-checked here; callers
    /// stay safe by calling this only from inside their loop over that list.
    /// </summary>
    private void drawLabelOnItems(int _tabIndex, int itemIndex)
    {
        switch (_tabIndex)
        {
            case STORE_DD:
                // During an increment period the card shows the discount badge, the increased
                // count, the original count and the percentage; otherwise only the original count
                // is shown.
                if (Singleton<StoreInfo>.Instance.DDStoreList[itemIndex].isIncrementTime > 0)
                {
                    drawImage(new Vector2(80 + 175 * itemIndex, 195), loadImage("store_discount"));

                    // The custom format "0,0" adds group separators and forces at least two
                    // digits, e.g. 1500 becomes "1,500" and 5 becomes "05".
                    drawStoreNewNumText(new Vector2(126 + 175 * itemIndex, 355), -4, false, string.Format("{0:0,0}", Singleton<StoreInfo>.Instance.DDStoreList[itemIndex].incremnet_count), TextAlignment.Center);
                    drawStoreNumText(new Vector2(126 + 175 * itemIndex, 385), 0, true, string.Format("{0:0,0}", Singleton<StoreInfo>.Instance.DDStoreList[itemIndex].origin_count), TextAlignment.Center);
                    // The argument is already a string (number + "%"), so the numeric format does
                    // not apply and e.g. 20 prints as "20%".
                    drawStoreNew2NumText(new Vector2(121 + 175 * itemIndex, 210), -6, false, string.Format("{0:0,0}", Singleton<StoreInfo>.Instance.DDStoreList[itemIndex].increment_percent + "%"), TextAlignment.Center);
                }
                else
                {
                    drawStoreNewNumText(new Vector2(126 + 175 * itemIndex, 355), -4, false, string.Format("{0:0,0}", Singleton<StoreInfo>.Instance.DDStoreList[itemIndex].origin_count), TextAlignment.Center);
                }
                break;
            case STORE_COIN:
                if (Singleton<StoreInfo>.Instance.CoinStoreList[itemIndex].isIncrementTime > 0)
                {
                    drawImage(new Vector2(80 + 175 * itemIndex, 195), loadImage("store_discount"));

                    drawStoreNewNumText(new Vector2(126 + 175 * itemIndex, 355), -4, false, string.Format("{0:0,0}", Singleton<StoreInfo>.Instance.CoinStoreList[itemIndex].incremnet_count), TextAlignment.Center);
                    drawStoreNumText(new Vector2(126 + 175 * itemIndex, 385), 0, true, string.Format("{0:0,0}", Singleton<StoreInfo>.Instance.CoinStoreList[itemIndex].origin_count), TextAlignment.Center);
                    drawStoreNew2NumText(new Vector2(121 + 175 * itemIndex, 210), -6, false, string.Format("{0:0,0}", Singleton<StoreInfo>.Instance.CoinStoreList[itemIndex].increment_percent + "%"), TextAlignment.Center);
                }
                else
                {
                    drawStoreNewNumText(new Vector2(126 + 175 * itemIndex, 355), -4, false, string.Format("{0:0,0}", Singleton<StoreInfo>.Instance.CoinStoreList[itemIndex].origin_count), TextAlignment.Center);
                }
                break;
            case STORE_ENERGY:
                if (Singleton<StoreInfo>.Instance.EnergyStoreList[itemIndex].isIncrementTime > 0)
                {
                    drawImage(new Vector2(80 + 175 * itemIndex, 195), loadImage("store_discount"));

                    drawStoreNewNumText(new Vector2(126 + 175 * itemIndex, 355), -4, false, string.Format("{0:0,0}", Singleton<StoreInfo>.Instance.EnergyStoreList[itemIndex].incremnet_count), TextAlignment.Center);
                    drawStoreNumText(new Vector2(126 + 175 * itemIndex, 385), 0, true, string.Format("{0:0,0}", Singleton<StoreInfo>.Instance.EnergyStoreList[itemIndex].origin_count), TextAlignment.Center);
                    drawStoreNew2NumText(new Vector2(121 + 175 * itemIndex, 210), -6, false, string.Format("{0:0,0}", Singleton<StoreInfo>.Instance.EnergyStoreList[itemIndex].increment_percent + "%"), TextAlignment.Center);
                }else
                {
                    drawStoreNewNumText(new Vector2(126 + 175 * itemIndex, 355), -4, false, string.Format("{0:0,0}", Singleton<StoreInfo>.Instance.EnergyStoreList[itemIndex].origin_count), TextAlignment.Center);
                }
                break;
        }
    }

    /// <summary>
    /// Draws text as one image per character, loaded as fileName + character from folderName, with
    /// a fixed 22-px advance.
    /// </summary>
    private  void drawCustomText(string text, string fileName, string folderName, float x, float y, TextAnchor align)
    {
        char[] charArray = text.ToCharArray();
        int textSize = charArray.Length;
        switch (align)
        {
            case TextAnchor.UpperRight:
            case TextAnchor.MiddleRight:
            case TextAnchor.LowerRight:
                // Glyph i goes to x - 22 * (n - i), so the last glyph lands at x - 22; e.g. n = 3
                // places glyphs at x - 66, x - 44, x - 22.
                for (int i = 0; i < charArray.Length; ++i)
                {
                    drawImage(new Vector2(x - 22 * (textSize - i), y), loadImage(fileName + charArray[i], folderName), align);
                }
                break;
            case TextAnchor.UpperCenter:
            case TextAnchor.MiddleCenter:
            case TextAnchor.LowerCenter:
                float startx = 0;
                // Even n = 2 gives startx = x + 22 and glyphs at x - 22 and x; odd n = 3 gives
                // startx = x + 44 and glyphs at x - 22, x and x + 22.
                if ((charArray.Length % 2) == 0)
                {
                    startx = x + 22 * charArray.Length * 0.5f;
                }
                else
                {
                    startx = x + 22 * charArray.Length * 0.5f + 11;
                }
                for (int i = 0; i < charArray.Length; ++i)
                {
                    drawImage(new Vector2(startx - 22 * (textSize - i), y), loadImage(fileName + charArray[i], folderName), align);
                }
                break;
            case TextAnchor.UpperLeft:
            case TextAnchor.MiddleLeft:
            case TextAnchor.LowerLeft:
                // Walks the characters from last to first while stepping left from x; e.g. "12"
                // puts '2' at x and '1' at x - 22.
                for (int i = 0; i < charArray.Length; ++i)
                {
                    drawImage(new Vector2(x - 22 * i, y), loadImage(fileName + charArray[charArray.Length - 1 - i], folderName), align);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Forwards the result string unchanged to GameData, which does all the handling.
    /// </summary>
    public void WebViewCallBack(string result)
    {
        Singleton<GameData>.Instance.WebViewCallBack(result);
    }

    /// <summary>
    /// Forwards the message unchanged to GameData's iOS handler.
    /// </summary>
    public void iOSCallBack(string msg)
    {
        Singleton<GameData>.Instance.iOSCallBack(msg);
    }
}
