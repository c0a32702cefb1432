/*
 * Groups the game's numeric item and message codes as nested enums. The item kinds use separate
 * ranges: 0, 1–4, 21–24, 31–42, 51–59, 61–62, 81–83, 201, 301, 401–403, 500, 600–602 and 888.
 * Because of this, an int matches at most one item enum. MsgType counts up from 0 and is stored as
 * a plain int, as EggGet does.
 */
using UnityEngine;

public class ConstantEnum : MonoBehaviour {
	/**
	 * 道具
	 * */
	public enum ToolEnum{
		HP_SMALL = 31,
		/// <summary>
		/// Members after HP_SMALL count up by one, so BIG is 32 and RANDOM is 42. Inserting a
		/// member shifts every later value and can run into the next range.
		/// </summary>
		BIG ,
		ROCKET,
		MAGNETIC,
		HEAVEN,
		ADD_MONEY,
		ADD_SCORE,
		HP_BIG,
		COIN_BIG,
		SCORE_BIG,
		SMALL ,
		RANDOM
	}
	/**
	 * 彩虹道具
	 * */
	public enum RainBowEnum{
		RED_BALL = 51,
		/// <summary>
		/// Counts up from 51, so ORANGE_BALL is 52 and RANDOM_BALL is 59.
		/// </summary>
		ORANGE_BALL,
		YELLOW_BALL,
		GREEN_BALL,
		BLUE_BALL,
		INDIGO_BALL,
		PURPLE_BALL,
		RAINBOWBALL,
		RANDOM_BALL
	}
	/**
	 * 寶物
	 * */
	public enum TreasureEnum{
		T1 = 81,
		T2 = 82,
		T3 = 83
	}
	/**
	 * 起始點終點
	 * */
	public enum FlagEnum{
		START_FLAG = 61,
		/// <summary>
		/// END_FLAG follows as 62.
		/// </summary>
		END_FLAG
	}
	/**
	 * 線索
	 * */
	public enum ClueEnum{
		CLUE1_FLAG = 600,
		CLUE2_FLAG =601,
		CLUE3_FLAG =602
	}
	/**
	 * 障礙物
	 * */
	public enum ObstacleEnum{
		V1 = 401,
		V2,
		V3
	}
	/**
	 * 弓台道具
	 * */
	public enum CoinEnum{
		C1 = 21,
		/// <summary>
		/// Counts up from 21, so C2 is 22 and BIG_COIN is 24.
		/// </summary>
		C2,
		C3,
		BIG_COIN
	}
	public enum RoadEnum{
		R1 = 201
	}
	public enum ScenceEnum{
		SC1 = 301
	}

	/**
	 * 換場景esFlag
	 * */
	public enum ChangeScence{
		Change_ROAD_FLAG =500
	}

	/**
	 * 獎盃
	 * */
	public enum ScoreEnum{
		SS =1,
		S1 =2,
		S2=3,
		S3=4
	}

	/**
	 * 隨機道具
	 * */
	public enum COLLECT {
		X1 = 888
	}

	/**
	 * 靜態無意義的
	 * */
	public enum NoneEnum{
		NONE = 0
	}

	public enum MsgType{
		/// <summary>
		/// Values are positions in this list; for example, PET_EggError is 30. EggGet stores it as
		/// an int in GameData.msgType, so reordering or inserting earlier members changes the codes
		/// already in use.
		/// </summary>
		OK = 0,
		HIDE,
		Social_Bind,
		Guest_Bind,
		Guest_Binded,
		Guest_Bind_OK,
		Guest_Bind_Failed,
		Guest_Bind_Failed_NoSocialID,
		Guest_Bind_Failed_SocialIDBind,
		Guest_Bind_Failed_UserIDBind,
		Guest_Login,
		System_WaitServer,
		System_Notice,
		System_Update,
		Connection_Lost,
		Connection_Failed,
		Connection_NotStable,
		Login_Error,
		Login_SocialError,
		Menu_ExitGame,
		NEED_COIN,
		NEED_DD,
		NEED_ENERGY,
		STORE_NEED_DD,
		NEED_LVUPItem,
		CAT_LVUPError,
		CAT_HPUPError,
		CAT_BuyError,
		CAT_UseError,
		PET_LVUPError,
		PET_EggError,
		PET_UseError,
		Friend_SelfError,
		Friend_InputError,
		Freind_AddOK,
		Freind_AddError,
		Gift_NEEDPOINT,
		Gift_DrawError,
		GiftBox_GetError,
		Energy_getError,
		Energy_minusError,
		Game_StartError,
		Game_ReviveError,
		Shop_ItemFull,
		Shop_TreasureFull,
		Shop_ItemMaxError,
		Shop_BuyItemError,
		Report_Error,
		Store_GP_Support,
		Store_GP_NotSupport,
		Store_GP_QueryError,
		Store_GP_PurchaseError,
		Store_GP_PurchaseCancel,
		Store_GP_ConsumeError,
		Store_MyCard_ConsumeError,
		Store_AP_QueryError,
		Store_AP_PurchaseError,
		Store_AP_PurchaseCancel,
		Store_BuySuccess,
		Store_BuyCoinError,
		Store_BuyDDError,
		Store_BuyEnergyError,
		Store_Free_RDD,
		Store_Free_GET,
		Store_Free_WAITGET,
		Rank_MAP_Friend_Error,
		Rank_STAGE_Friend_Error,
		Rank_MAP_ALLUSER_Error,
		TryPlay_AddFriend,
		TryPlay_Buy,
		TryPlay_Menu,
		TryPlay_Rank,
		Map_Map2_Lock
	}

}
