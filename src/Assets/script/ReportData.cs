/*
 * Singleton holding one run's result values and the counters other scripts increase during play,
 * such as ball and heaven counts; ReportClear zeroes them before a new run.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReportData :Singleton<ReportData>
{
	public bool isClearStage;//是否清除关卡
	public bool isKickTreasure;
	
	public int runLength;
	//记录最后结算的stage获得的道具数
	public int stageItem;
	public int Exp;
	public int Score;
	public int Coin;
	public int BoxCoin;

	public int addEXP;
	public int addCoin;
	public int eatScore;
	
	public int getMedals;
	public int eatCollect;

	public bool isLVUP;
	public int currentLV;
	public int treasure_id;			//宝藏的ID
	public int lvupitem_id;			//复活珠的ID
	public List<int> clue_id;		//宝石碑的ID
	
	public int rank_status;			//记录比赛排名	
	public int flag;				//记录是否复活了 Available	1
									//复活复活珠         2
	public int score_normal;		//计算小美星的数   	
	public int score_plus;			//计算大美星的数
	public int scence_score;		//年糕
	public int big_score;			//计算大星星个数 
	
	
	public int coin_normal;			//计算小金块的数
	public int coin_plus;			//计算大金块的数
	public int big_coin;			//计算大金块个数
	
	public int game_col;			//开始页计数
	public int heaven_col;			// 进入天国的计数
	
	public int ob1;					//计算1号障碍物
	public int ob2;					//计算2号障碍物
	public int ob3;					//计算3号障碍物
	
	public int small_hp;			//计算小血瓶个数
	public int big_hp;				//计算大血瓶个数
	
	public int big_body;			//计算功能道具--压扁个数
	public int small_body;			//计算功能道具--变小个数
	public int rocket;				//计算功能道具--火箭个数
	public int magnetic;			//计算功能道具--磁铁个数
	
	public int goheaven;			//计算进入了几次天国
	
	public int heaven;				//天国
	
	public int ball1;				//天国任务计算 1号球
	public int ball2;				//天国任务计算 2号球
	public int ball3;				//天国任务计算 3号球
	public int ball4;				//天国任务计算 4号球
	public int ball5;				//天国任务计算 5号球
	public int ball6;				//天国任务计算 6号球
	public int ball7;				//天国任务计算 7号球
	
	public int getHurt;				//受伤次数
	public int noDamage;			//完全没有损伤
	public int lessDamage;			//毫发无损
	
	/// <summary>
	/// Resets GameData.OpenGameLogID and the scoring and item counters, sets currentLV from
	/// UserInfo and treasure_id to -1, and clears clue_id if it exists. isClearStage,
	/// isKickTreasure, runLength, stageItem and rank_status are not reset here.
	/// </summary>
	public void ReportClear()
	
	{
		Singleton<GameData>.Instance.OpenGameLogID = 0;
		Exp = 0;
		Score = 0;
		Coin = 0;
		BoxCoin = 0;
		
		addEXP = 0;
		addCoin = 0;
		eatScore = 0;
		
		getMedals = 0;
		isLVUP = false;
		currentLV = Singleton<UserInfo>.Instance.LV;
		treasure_id = -1;
		lvupitem_id = 0;
		// clue_id is not created in this class, so it is cleared only when it has already been
		// assigned.
		if (Singleton<ReportData>.Instance.clue_id != null) {
			Singleton<ReportData>.Instance.clue_id.Clear ();
		}
		
		flag = 0;
		score_normal = 0;
		score_plus = 0;
		scence_score = 0;
		big_score = 0;
		coin_normal = 0;
		coin_plus = 0;
		big_coin = 0;
		eatCollect = 0;
		game_col = 0;
		heaven_col = 0;
		ob1 = 0;
		ob2 = 0;
		ob3 = 0;
		small_hp = 0;
		big_hp = 0;
		big_body = 0;
		small_body = 0;
		rocket = 0;
		magnetic = 0;
		goheaven = 0;
		heaven = 0;
		ball1 = 0;
		ball2 = 0;
		ball3 = 0;
		ball4 = 0;
		ball5 = 0;
		
		ball6 = 0;
		ball7 = 0;
		getHurt = 0;
		noDamage = 0;
		lessDamage = 0;
		
		
		
		
	}

		
}
