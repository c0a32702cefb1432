/*
 * Shared friend data: the friend list, friends' score rankings per stage and per map, and a map
 * ranking over all users. FriendRankInfo is one ranked row, and mAllUserMapRank reuses
 * FriendMapRank for the all-user board.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendsInfo : Singleton<FriendsInfo>
{
	public List<FriendsTable> mFriendsInfo;
	/// <summary>
	/// Holds one entry per stage, each with its own ranked list.
	/// </summary>
	public List<FriendStageRank> mFriendStageRank;
	public List<FriendMapRank> mFriendMapRank;
	public List<FriendMapRank> mAllUserMapRank;
	public int waitAddFriendCount;
	public string sendCookieFriendID;
	public bool isDisplayColumn;
}

[Serializable]
public class FriendsTable
{
	public string UserID;
	public string SocialType;
	public string NickName;
	public string ImageURL;
	public int LV;
	public int NotShowName;
	public int CatID;
	public long TimeLeft;
	public float currentTime;
	public Texture2D Image;
}

[Serializable]
public class FriendRankInfo
{
	public string UserID;
	public string NickName;
	public int LastRank;
	public int Rank;
	public int LV;
	public int CatID;
	public int PetID;
	public int Score;
	public int NotShowName;
}

[Serializable]
public class FriendStageRank
{
	public int StageID;
	public List<FriendRankInfo> mFriendRankInfo;
}

[Serializable]
public class FriendMapRank
{
	public int MapID;
	public List<FriendRankInfo> mFriendRankInfo;
}
