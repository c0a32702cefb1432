/*
 * Drives the login screen. Awake resets login-related GameData flags, initialises SFS2XServer and
 * fits the camera and backgrounds to the screen. Start requests a notice document, and its
 * response decides whether the game shows a shutdown message, asks for an app update, or proceeds;
 * it also sets the getAll flags that say which data categories must be reloaded. Only after a
 * successful check does drawView show the login buttons, which start a web login through GameData
 * or open MsgView for binding. StartLogin then passes the credentials to SFS2XServer. Most state
 * lives in the GameData and SFS2XServer singletons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SocialLogin : BasicView
{

    public Texture fbLoginBtn;
    public Texture googleLoginBtn;
    public Texture draneriaBtn;

    public static SocialLogin _SocialLogin = null;
    private GameObject bg;
    private GameObject catBg;
    private int startTime;
    private TextAsset Versiontxt;



    //---------
    public static SocialLogin delegates()
    {
        // Returns the instance set in Awake, or null once OnDestroy has run.
        return _SocialLogin;
    }
    protected override void OnDestroy()
    {
        // Clearing the static reference keeps delegates() from returning a destroyed view.
        _SocialLogin = null;
        Debug.Log("destory..");
    }

    // Use this for initialization
    void Awake()
    {
        // The bundled version text is read once here and shown by the label in drawView.
        Versiontxt = (TextAsset)Resources.Load("version/appversion", typeof(TextAsset));
        if (Singleton<GameData>.Instance.highQualityOn)
        {
            Application.targetFrameRate = ConstantParam.HIGH_FPS;
        }
        else
        {
            Application.targetFrameRate = ConstantParam.LOW_FPS;
        }
        // Each Awake starts the login screen with an empty purchase ID and cleared guest-bind and
        // first-enter flags.
        Singleton<GameData>.Instance.purchaseID = string.Empty;
        Singleton<GameData>.Instance.GuestBindOK = false;
        Singleton<GameData>.Instance.isFirstEnter = false;
        Singleton<SFS2XServer>.Instance.init();
        _SocialLogin = this;
        backgroundSrc = string.Empty;
        image_folder = string.Empty;
        this.bg = GameObject.Find("Bg");
        this.catBg = GameObject.Find("Cat/Bg");
        SaveData.Load();
        GoogleAnalyticsObserver.init();

        // Only a 1024-wide screen whose height is between 550 and 600 inclusive, e.g. 1024x576,
        // gets the tighter size 3.05; every other screen uses 3.2.
        if ((Screen.width == 1024))
        {
            if (Screen.height >= 550 && Screen.height <= 600)
            {
                Camera.main.orthographicSize = 3.05f;
            }
            else
            {
                Camera.main.orthographicSize = 3.2f;
            }
        }
        else
        {
            Camera.main.orthographicSize = 3.2f;
        }

        // Only 960x640 and 480x320 keep unit scale; any other resolution stretches both
        // backgrounds to 1.2 times their width.
        if ((Screen.width == 960 && Screen.height == 640) ||
            (Screen.width == 480 && Screen.height == 320))
        {
            this.bg.transform.localScale = new Vector3(1f, 1f, 1f);
            this.catBg.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            this.bg.transform.localScale = new Vector3(1.2f, 1f, 1f);
            this.catBg.transform.localScale = new Vector3(1.2f, 1f, 1f);
        }


        Debug.Log("SystemInfo.deviceModel:" + SystemInfo.deviceModel);
        // An iPad or iMac model overrides the scaling above whatever the resolution: the cat group
        // shrinks to 0.9 and its background grows to 1.2 on both axes.
        if (SystemInfo.deviceModel.Contains("iPad") || SystemInfo.deviceModel.Contains("iMac"))
        {
            GameObject obj = GameObject.Find("Cat");
            obj.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
            this.bg.transform.localScale = new Vector3(1.2f, 1f, 1f);
            this.catBg.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
        Singleton<GameData>.Instance.hadLostConnection = false;
    }

    void Start()
    {
        GoogleAnalyticsObserver.start();
        startTime = (int)Time.time;
        AdMobObserver.hideAd();

        // Sets the persistent music source to the quieter 0.6 volume for the login screen.
        MusicManager.Instance.setMusicLoginVol();
        // The notice request opens the loading MsgView itself, and its success is what later
        // reveals the login buttons.
        StartCoroutine(getHttpRequest(ConstantParam.NOTICE_URL));
       
    }

    public override void drawView()
    {
        // Shows the bundled version text prefixed with V, e.g. 1.2.3 becomes V1.2.3.
        Label(new Rect(860, 620, 100, 20), "V" + Versiontxt.text, Color.black, 20);  

        //--Draneria Button
        if (Button(806, 560, loadImage("splash_draneria", "splash")))
        {
        }
        // Everything below stays hidden until the notice check sets isLoginAnimationFinish and
        // clears HideLoginButton, and hidden again once StartLogin sets HideLoginButton; the label
        // and the button above are drawn in every case.
        if (Singleton<GameData>.Instance.isLoginAnimationFinish == false
                || Singleton<GameData>.Instance.HideLoginButton == true)
        {
            return;
        }
        // ------ Normal Login ------
        //--fb Button
        if (Button(100, 560, loadImage("splash_btn_fb", "splash")))
        {
            Singleton<GameData>.Instance.isTryPlay = false;
            // The integer selects the login kind: 1 for this button, 2 for the next one.
            Singleton<GameData>.Instance.CallLoginWeb(1, false);
        }

        //--Google Button
        if (Button(300, 560, loadImage("splash_btn_g", "splash")))
        {
            Singleton<GameData>.Instance.isTryPlay = false;
            Singleton<GameData>.Instance.CallLoginWeb(2, false);
        }

        //--Demo Button
        if (Button(500, 560, loadImage("demo_btn", "splash")))
        {
            // Restores credentials saved in PlayerPrefs, falling back to an empty ID and token and
            // type 0 when nothing was stored, then opens MsgView in auto-bind mode instead of
            // logging in directly.
            Singleton<SFS2XServer>.Instance.SocialID = PlayerPrefs.GetString("SocialID", string.Empty);
            Singleton<SFS2XServer>.Instance.SocialType = PlayerPrefs.GetInt("SocialType", 0);
            Singleton<SFS2XServer>.Instance.SocialToken = PlayerPrefs.GetString("SocialToken", string.Empty);
            Debug.Log("load SocialID:" + Singleton<SFS2XServer>.Instance.SocialID);
            Debug.Log("load SocialType:" + Singleton<SFS2XServer>.Instance.SocialType);
            Debug.Log("load SocialToken present:" + !string.IsNullOrEmpty(Singleton<SFS2XServer>.Instance.SocialToken));

            Singleton<GameData>.Instance.isTryPlay = false;
            Singleton<GameData>.Instance.msgType = GameData.MSG_AUTO_BIND;
            openView("MsgView");
        }
    }
    public override void OnPressKeyBack()
    {
        // The first element is this object's name, followed by four display strings for the alert
        // dialog.
        string[] arr = new string[] { base.gameObject.name, "離開遊戲", "確定要結束遊戲?", "是", "否" };
        SystemObserver.CallAlertDialog(arr);
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }

    public void StartLogin(string SocialID, int SocialTypeInt, string SocialToken)
    {
        // The loading MsgView opens before the credentials are placed on the SFS2XServer singleton
        // and Login is called.
        Singleton<GameData>.Instance.msgType = GameData.MSG_LOADING;
        openView("MsgView");
        Singleton<SFS2XServer>.Instance.SocialID = SocialID;
        Singleton<SFS2XServer>.Instance.SocialType = SocialTypeInt;
        Singleton<SFS2XServer>.Instance.SocialToken = SocialToken;
        Singleton<SFS2XServer>.Instance.Login();
        // Hiding the buttons makes drawView return early, so no second login can be started from
        // this screen.
        Singleton<GameData>.Instance.HideLoginButton = true;
        Singleton<GameData>.Instance.SelectSocialType = Singleton<SFS2XServer>.Instance.SocialType;
        Debug.Log("Login Success-----");
    }

    /// <summary>
    /// Runs only if 60 seconds pass before getHttpRequest cancels it, and switches the message to
    /// the server-error state.
    /// </summary>
    private void checkTimeout()
    {
        Singleton<GameData>.Instance.msgType = GameData.MSG_SERVERE_ERROR;
    }

    /// <summary>
    /// Coroutine that schedules the 60-second timeout, fetches the notice JSON and leaves
    /// GameData.msgType in one outcome: shutdown, update required, OK or link error. Every branch
    /// that handles a response cancels the timeout, so checkTimeout fires only when no response
    /// arrives in time.
    /// </summary>
    public IEnumerator getHttpRequest(string url)
    {
        //Check timeout
        Invoke("checkTimeout", 60.0f);
        Singleton<GameData>.Instance.msgType = GameData.MSG_LOADING;
        openView("MsgView");

        WWW www = new WWW(url);
        //Wait server response....
        yield return www;
        // The wait sits outside this try because C# forbids yield return inside a try block that
        // has a catch clause.
        try
        {
            // An empty body is treated as a link error, the same as a result other than success.
            if (!www.text.Equals(string.Empty))
            {
                //-- Refresh (Shutdown) Event Check ----
                Dictionary<string, object> dict = (Dictionary<string, object>)MiniJSON.Json.Deserialize(www.text);
                // A missing key or a value of the wrong type throws here or further down and ends
                // in the catch as a link error.
                string result = dict["result"].ToString();
                if (result.Equals("success"))
                {
                    string isShutdownNewsStr = dict["isShutdownNews"].ToString();
                    Debug.Log("isShutdownNewsStr:" + isShutdownNewsStr);
                    // Only the string 1 triggers the shutdown path; any other value goes on to the
                    // version checks.
                    if (isShutdownNewsStr.Equals("1"))
                    {
                        Dictionary<string, object> shutdownH = (Dictionary<string, object>)dict["ShutdownNews"];
                        Singleton<GameData>.Instance.ShutDownTitle = shutdownH["Title"].ToString();
                        Singleton<GameData>.Instance.ShutDownContent = shutdownH["Content"].ToString();
                        //-- (ShutDown) Event ----
                        Singleton<GameData>.Instance.msgType = GameData.MSG_SHUTDOWN;
                        CancelInvoke("checkTimeout");
                    }
                    else
                    {
                        //-------- Check Resource Version -----
                        Dictionary<string, object> versionH = (Dictionary<string, object>)dict["Version"];
                        // All nine version values are read before any flag is set, so a missing
                        // key throws before GameData changes.
                        string LevelUpItem = versionH["LevelUpItem"].ToString();
                        string Clue = versionH["Clue"].ToString();
                        string Pet = versionH["Pet"].ToString();
                        string Cat = versionH["Cat"].ToString();
                        string App = versionH["App"].ToString();
                        string Map = versionH["Map"].ToString();
                        string Treasure = versionH["Treasure"].ToString();
                        string Level = versionH["Level"].ToString();
                        string ConsumeItem = versionH["ComsumeItem"].ToString();

                        // Each category compares the stored int's text with the server string. For
                        // example, LevelV 7 against "7" keeps the local data, while "8", or even
                        // "07", sets the flag to reload from the server.
                        if (Singleton<GameData>.Instance.LevelV.ToString().Equals(Level))
                        {
                            Singleton<GameData>.Instance.getAllLevels = false;
                            Debug.Log("Level Load Local:" + Level);
                        }
                        else
                        {
                            Singleton<GameData>.Instance.getAllLevels = true;
                            Debug.Log("Level Load Server:" + Level);
                        }

                        if (Singleton<GameData>.Instance.CatV.ToString().Equals(Cat))
                        {
                            Singleton<GameData>.Instance.getAllCats = false;
                            Debug.Log("Cat Load Local:" + Cat);
                        }
                        else
                        {
                            Singleton<GameData>.Instance.getAllCats = true;
                            Debug.Log("Cat Load Server:" + Cat);
                        }

                        if (Singleton<GameData>.Instance.PetV.ToString().Equals(Pet))
                        {
                            Singleton<GameData>.Instance.getAllPets = false;
                            Debug.Log("Pet Load Local:" + Pet);
                        }
                        else
                        {
                            Singleton<GameData>.Instance.getAllPets = true;
                            Debug.Log("Pet Load Server:" + Pet);
                        }
                        //--ConsumeItem check
                        if (Singleton<GameData>.Instance.ConsumeItemV.ToString().Equals(ConsumeItem))
                        {
                            Singleton<GameData>.Instance.getAllConsumeItems = false;
                            Debug.Log("ComsumeItem Load Local:" + ConsumeItem);
                        }
                        else
                        {
                            Singleton<GameData>.Instance.getAllConsumeItems = true;
                            Debug.Log("ComsumeItem Load Server:" + ConsumeItem);
                        }

                        //-- check LvUpItem ---
                        if (Singleton<GameData>.Instance.LVUPItemV.ToString().Equals(LevelUpItem))
                        {
                            Debug.Log("LevelUpItem Load Local:" + LevelUpItem);
                            Singleton<GameData>.Instance.getAllLevelUpItems = false;
                        }
                        else
                        {
                            Singleton<GameData>.Instance.getAllLevelUpItems = true;
                            Debug.Log("LevelUpItem Load Server:" + LevelUpItem);
                        }
                        //---------------------
                        if (Singleton<GameData>.Instance.TreasureV.ToString().Equals(Treasure))
                        {
                            Debug.Log("Treasure Load Local:" + Treasure);
                            Singleton<GameData>.Instance.getAllTreasures = false;
                        }
                        else
                        {
                            Debug.Log("Treasure Load Server:" + Treasure);
                            Singleton<GameData>.Instance.getAllTreasures = true;
                        }
                        //---------------
                        if (Singleton<GameData>.Instance.ClueV.ToString().Equals(Clue))
                        {
                            Debug.Log("Clue Load Local:" + Clue);
                            Singleton<GameData>.Instance.getAllClues = false;
                        }
                        else
                        {
                            Debug.Log("Clue Load Server:" + Clue);
                            Singleton<GameData>.Instance.getAllClues = true;
                        }
                        //---------------
                        if (Singleton<GameData>.Instance.MapV.ToString().Equals(Map))
                        {
                            Debug.Log("Map Load Local:" + Map);
                            Singleton<GameData>.Instance.getAllMaps = false;
                        }
                        else
                        {
                            Debug.Log("Map Load Server:" + Map);
                            Singleton<GameData>.Instance.getAllMaps = true;
                        }
                        //------------------
                        Singleton<GameData>.Instance.LevelV = int.Parse(Level);
                        // The new versions are stored only after all comparisons, which need the
                        // old values. A non-numeric value makes int.Parse throw, which keeps any
                        // values already assigned and falls into the catch.
                        Singleton<GameData>.Instance.CatV = int.Parse(Cat);
                        Singleton<GameData>.Instance.PetV = int.Parse(Pet);
                        Singleton<GameData>.Instance.ConsumeItemV = int.Parse(ConsumeItem);
                        Singleton<GameData>.Instance.LVUPItemV = int.Parse(LevelUpItem);
                        Singleton<GameData>.Instance.TreasureV = int.Parse(Treasure);
                        Singleton<GameData>.Instance.ClueV = int.Parse(Clue);
                        Singleton<GameData>.Instance.MapV = int.Parse(Map);

                        //--- App Vesion Check , Shut Down other request
                        TextAsset txt = (TextAsset)Resources.Load("version/appversion", typeof(TextAsset));
                        string AppVersion = txt.text;
                        Debug.Log("Online App Version:" + App);
                        Debug.Log("Device App Version:" + AppVersion);

                        // System.Version compares numerically, part by part, so a device at 1.2.10
                        // counts as newer than an online 1.2.9. A string with fewer than two parts
                        // or a non-numeric part throws and becomes a link error.
                        System.Version DeviceAppVersion = new System.Version(AppVersion);
                        System.Version OnlineAppVersion = new System.Version(App);

                        if (DeviceAppVersion >= OnlineAppVersion)
                        {
                            // Only this path closes MsgView and reveals the login buttons.
                            Singleton<GameData>.Instance.msgType = GameData.MSG_OK;
                            /*--- Set MsgBox to Close !!!! ----*/
                            MsgView._MsgView.closeView();
                            Singleton<GameData>.Instance.isLoginAnimationFinish = true;
                            Singleton<GameData>.Instance.HideLoginButton = false;
                            CancelInvoke("checkTimeout");
                        }
                        else
                        {
                            //-----App Update Event
                            Singleton<GameData>.Instance.ShutDownTitle = "V" + App + "版本更新";
                            // The update notice reuses the shutdown title and content fields, with
                            // the title built from the online version.
                            Singleton<GameData>.Instance.ShutDownContent = "請至App商店更新最新的版本喔!!";
                            Singleton<GameData>.Instance.msgType = GameData.MSG_SHUTDOWN_UPDATE;
                            CancelInvoke("checkTimeout");
                        }
                    }
                }
                else
                {
                    CancelInvoke("checkTimeout");
                    Debug.Log("result:failed");
                    Singleton<GameData>.Instance.msgType = GameData.MSG_LINK_ERROR;
                }
            }
            else
            {
                CancelInvoke("checkTimeout");
                Singleton<GameData>.Instance.msgType = GameData.MSG_LINK_ERROR;
            }
        }
        catch (System.Exception e)
        {
            // Any exception, such as a failed cast or parse, ends as a link error after the
            // timeout is cancelled.
            Debug.Log("e:" + e);
            CancelInvoke("checkTimeout");
            Singleton<GameData>.Instance.msgType = GameData.MSG_LINK_ERROR;
        }
    }

    public void GCView()
    {
        // Makes BasicView's gc() callable through a public method.
        gc();
    }

    //------------ Android SDK Message -------------
    public void WebViewCallBack(string result)
    {
        // Passes the Android result string unchanged to GameData.
        Singleton<GameData>.Instance.WebViewCallBack(result);
    }

    //------------- iOS Message --------------------
    public void iOSCallBack(string msg)
    {
        // Passes the iOS message string unchanged to GameData.
        Singleton<GameData>.Instance.iOSCallBack(msg);
    }
}
