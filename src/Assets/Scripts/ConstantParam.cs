/*
 * Holds compile-time settings for the game: build switches, server and zone names, service
 * endpoints and keys, gameplay tuning numbers, limits, user-facing text, frame-rate targets and a
 * few enums. Everything is const, so values are copied into the code that uses them at compile
 * time. The bool switches let branches on them be folded away. Server, zone, URL and login
 * settings each come as an online and a test pair.
 */
using UnityEngine;

public class ConstantParam : MonoBehaviour {
	
	/// <summary>
	/// These switches are constant false, so any code that tests them compiles as if the false
	/// branch were always taken.
	/// </summary>
	public const bool UseTestCount = false;
	public const bool isTestServer = false;
	public const bool isMyCard = false;
	public const bool isPC = false;
	public const int TestType = 0;

	public const string TestID = "";

	public const string TestToken = "";

	/*
	================================================================設定區
	*/

	//RSA金鑰
	public const string key 			= "YOUR_RSA_PUBLIC_KEY";
	
	//遊戲server
	public const string OnlineServerName = "cattrip.example";
	public const string TestServerName = "cattriptest.example";

	/// <summary>
	/// Connection.zone holds the same text as OnlineServerZone as its own literal, so changing one
	/// does not change the other.
	/// </summary>
	public const string OnlineServerZone = "CatTrip";
	public const string TestServerZone = "CatTripTest";
	
	//版本
	public const string NOTICE_URL = "http://cattrip.example/CatTrip/getVersion";
	public const string TEST_NOTICE_URL = "http://cattriptest.example/CatTrip/getVersion";
	
	//MyCard
	public const string MyCardGameID_TEST = "YOUR_MYCARD_GAME_ID_TEST";
	public const string MyCardGameKey_TEST = "YOUR_MYCARD_GAME_KEY";
	public const string MyCardGameID = "YOUR_MYCARD_GAME_ID";
	public const string MyCardGameKey = "YOUR_MYCARD_GAME_KEY";
	
	public const string GUEST_LOGIN_URL = "http://cattrip.example/CatTrip/SocialResult?";
	public const string FB_LOGIN_URL = "https://www.facebook.com/v2.0/dialog/oauth?client_id=YOUR_FACEBOOK_APP_ID&redirect_uri=http://cattrip.example/CatTrip/SocialResult&state=2xxfacebook";
	public const string GOOGLE_LOGIN_URL = "https://accounts.google.com/o/oauth2/auth?response_type=code&scope=email%20https://www.googleapis.com/auth/plus.login%20https://www.googleapis.com/auth/plus.circles.read%20&redirect_uri=http://cattrip.example/CatTrip/SocialResult&client_id=YOUR_GOOGLE_CLIENT_ID&state=google";
	
	
	//Test
	public const string GUEST_LOGIN_URL_TEST = "http://cattriptest.example/CatTrip/SocialResult?";
	public const string FB_LOGIN_URL_TEST = "https://www.facebook.com/v2.0/dialog/oauth?client_id=YOUR_FACEBOOK_TEST_APP_ID&redirect_uri=http://cattriptest.example/CatTrip/SocialResult&state=2xxfacebook";
	public const string GOOGLE_LOGIN_URL_TEST = "https://accounts.google.com/o/oauth2/auth?response_type=code&scope=email%20https://www.googleapis.com/auth/plus.login%20https://www.googleapis.com/auth/plus.circles.read%20&redirect_uri=http://cattriptest.example/CatTrip/SocialResult&client_id=YOUR_GOOGLE_CLIENT_ID&state=google";

	//公告
	public const string ActivityKey = "activity_dialog";
	
	/*
	================================================================內容
	*/
	
	//遊戲速度
	public const float SPEED_LV_0 = 0.0f;
	/// <summary>
	/// Speeds rise by level from 0 to 0.24, and level 5 is twice level 4. ROCKET_SPEED (0.07) lies
	/// between levels 1 and 2, and STOP_SPEED equals level 0.
	/// </summary>
	public const float SPEED_LV_1 = 0.06f;
	public const float SPEED_LV_2 = 0.08f;
	public const float SPEED_LV_3 = 0.1f;
	public const float SPEED_LV_4 = 0.12f;
	public const float SPEED_LV_5 = 0.24f;
	public const float ROCKET_SPEED =0.07f;
	public const float STOP_SPEED =0.0f;

	//回血量
	public const int HP_BIG = 15;
	/// <summary>
	/// Restore amounts: the big value, 15, is 1.5 times the small value, 10.
	/// </summary>
	public const int HP_SMALL = 10;

	//排名變動
	public const int RANK_SAME = 0;
	/// <summary>
	/// Rank-change codes: same is 0, up is 1 and down is 2.
	/// </summary>
	public const int RANK_UP = 1;
	public const int RANK_DOWN = 2;

	//消耗道具上限
	public const int CONSUMEITEM_MAX = 5;

	//寶物獎勵上限
	public const int TREASUREAWARD_MAX = 3;

	//超時上限
	public const float TimeOutMax = 30f;

	//訊息
	public const string GUEST_LOGIN_TITLE = "帳號綁定";
	/// <summary>
	/// Message text is kept as literal strings, and the \n in the guest message forces a line break
	/// where it is shown.
	/// </summary>
	public const string GUEST_LOGIN_MSG = "建議玩家進行Facebook或Google+登入綁定，\n確保遊戲資料跟購買商品的保存。";
	public const string SOCIAL_BIND_MSG = "遊戲帳號已經成功綁定";
	public const string GUEST_BINDED_MSG = "恭喜你綁定成功!";

	//顯示幾個排名
	public const int SHOW_RANK_COUNT = 2;

	//API載入訊息
	public const string STORE_DD = "藍鑽石";
	public const string STORE_COIN = "金幣";
	public const string STORE_ENERGY = "餅乾";
	public const string API_DEFAULT = "資料讀取中";
	public const string API_ENTERGAME = "進入遊戲";
	public const string API_GETACTIVITYLIST = "取得活動資料";
	public const string API_GETTASK = "取得任務資料";
	public const string API_GETGIFTPOINT = "取得禮物點數資料";
	public const string API_GETGIFTBOX = "";
	public const string API_GETFRIENDLIST = "取得好友資料";
	public const string API_BUYCHECK = "購買驗證中，請稍候";

	//下拉選單
	public const string CAT_TITLE = "喵喵";

	//FPS
	public const int HIGH_FPS = 50;
	/// <summary>
	/// EggGet picks HIGH_FPS when high quality is on and LOW_FPS otherwise.
	/// </summary>
	public const int MID_FPS = 45;
	public const int LOW_FPS = 30;

	//Admob
	public const string ADMOB_BANNER_ID 	= "YOUR_ADMOB_BANNER_ID";
	public const string ADMOB_FULL_ID 		= "YOUR_ADMOB_INTERSTITIAL_ID";
	public const string ADMOB_MEDIATION_ID 	= "YOUR_ADMOB_MEDIATION_ID";
	public const string ADMOB_TEST_DEVICE 	= "";

	//AdColony
	public const string AdColonyZoneID 		= "YOUR_ADCOLONY_ZONE_ID";

	//Vungle
	public const string VungleID 			= "";

	//特效類型
	public enum LVUPEffectTypeEnum{
		/// <summary>
		/// Enum members here count from 0, so Falling is 0, Spring is 1 and Spin is 2. The same
		/// holds for the two enums below.
		/// </summary>
		Falling,
		Spring,
		Spin
	}

	//場景類型
	public enum ScenceTypeEnum{
		/// <summary>
		/// Normal is 0 and Ran is 1.
		/// </summary>
		Normal,
		Ran
	}

	//時間場景
	public enum TimeScenceEnum{
		/// <summary>
		/// Morning is 0, Sunset is 1 and Night is 2.
		/// </summary>
		Morning,
		Sunset,
		Night
        }
}
