/*
 * Holds the activity data: ActivityInfo is the shared instance with the general and limited-stage
 * activity lists, and Activity is one serializable entry whose TaskType is compared with the
 * TASK_TYPE constants.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ActivityInfo : Singleton<ActivityInfo>
{
	public List<Activity> ActivityList;
	public List<Activity> LimitStageList;
	public int TotalCount;
}

[Serializable]
public class Activity
{
	/// <summary>
	/// These are the values TaskType is compared with.
	/// </summary>
	public const string TASK_TYPE_FRIEND_COUNT = "FRIEND_COUNT";
	public const string TASK_TYPE_TREASURE_COUNT = "TREASURE_COUNT";
	public const string TASK_TYPE_STAGE_PASS = "STAGE_PASS";
	public const string TASK_TYPE_LOGIN = "LOGIN";
	public const string TASK_TYPE_LOGIN_CONTINUE = "LOGIN_CONTINUE";
	public const string TASK_TYPE_GAME_COLLECT = "GAME_COLLECT";
	public const string TASK_TYPE_LIMIT_STAGE = "LIMIT_STAGE";

	public int ID;
	public string Name;
	public string Type;
	public string URL;
	public bool Done;
	public string TaskType;
	public string TaskValue1;
	public int TaskValue2;
	public Texture2D Image;
}
