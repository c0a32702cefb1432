/*
 * Holds the current stage's configuration on a shared StageData singleton and fills it from
 * hard-coded per-stage tables. loadStage stores the day setting and map number, clears
 * isContinuous, then routes on the map number to loadMap1Stage, loadMap2Stage or loadMap20Stage.
 * Each of those switches on the stage index and overwrites the IDs, entry counts, offsets, base
 * units, time-of-day flags, speeds and music number. loadSpecialStage does the same for one named
 * event stage. Fields a case does not assign keep their values from the previous load, and so does
 * every stage field when the map or index matches no case.
 */
using System;
using UnityEngine;

/// <summary>
/// All load methods write through Singleton&lt;StageData&gt;.Instance rather than this, so the
/// values land on that shared object whichever StageData the method is invoked on.
/// </summary>
public class StageData : Singleton<StageData>
{
	/// <summary>
	/// Normal is 1 and each later member takes the next integer, so LimitTime is 4. Nothing in this
	/// class assigns or reads a value of this type, and SCENCE_TYPE is a plain int that gets 0 or 1
	/// here.
	/// </summary>
	public enum StageTypeEnum
	{
		Normal = 1,
		Boos,
		Hide,
		LimitTime
	}

	/// <summary>
	/// Starts at 40 and is replaced only when map 1 stage 8 loads, by the value looked up in
	/// GlobalTable. No other load resets it, so it keeps the last looked-up number until the next
	/// boss load.
	/// </summary>
	public int BossHP = 40;

	/// <summary>
	/// Set by both load methods from the caller's map number before any stage case runs, including
	/// numbers that match no case. The boss lookup in map 1 stage 8 filters on GameData's MapID
	/// rather than on this field.
	/// </summary>
	public int MapID = 1;

	/// <summary>
	/// A stage number across all maps, not the per-map index: map 2 indexes 1 to 6 give 16 to 21,
	/// map 20 index 1 gives 11, and the halloween stage uses 1.
	/// </summary>
	public int StageID = 1;

	/// <summary>
	/// Ranges from 0 to 8 in these tables. Map 1 stage 4 sets 5 and supplies five mid vectors and
	/// five mid base units, and map 20 sets 8 with eight of each.
	/// </summary>
	public int SCENCE_MID_MAX;

	/// <summary>
	/// Each case in this class sets this to 0 or 1.
	/// </summary>
	public int SCENCE_NEAR_MAX;

	/// <summary>
	/// Every case sets this equal to its StageID.
	/// </summary>
	public int SCENCE_ID = 1;

	/// <summary>
	/// The road, ob, far, mid, near and score IDs below usually match StageID. Map 1 stage 8 takes
	/// its ob, far and near IDs from 1, and map 2 stage 6 takes its far and mid IDs from 17.
	/// </summary>
	public int SCENCE_ROAD_ID = 1;

	public int SCENCE_OB_ID = 1;

	public int SCENCE_FAR_ID = 1;

	public int SCENCE_MID_ID = 1;

	public int SCENCE_NEAR_ID = 1;

	public int SCENCE_SCORE_ID = 1;

	/// <summary>
	/// Defaults to 0, and map 1 stage 4 is the only case that sets 1.
	/// </summary>
	public int SCENCE_TYPE;

	/// <summary>
	/// Set to 1 in every case except map 1 stage 3, which sets 2, and map 1 stage 4, which sets 5.
	/// </summary>
	public int SCENCE_COUNT = 1;

	/// <summary>
	/// Values here run from 1 to 5. In map 1 stages 1, 3 and 8 it is 3, and the morning, sunset and
	/// night arrays each have three entries.
	/// </summary>
	public int SCENCE_FAR_MAX = 1;

	/// <summary>
	/// Set to 1 everywhere except map 1 stage 3, which sets 3, and map 1 stage 4, which sets 5.
	/// </summary>
	public int SCENCE_ROAD_MAX = 1;

	/// <summary>
	/// Set to 1 everywhere except map 1 stage 4, which sets 5.
	/// </summary>
	public int SCENCE_OB_MAX = 1;

	/// <summary>
	/// No load method in this class assigns it, so loads leave it unchanged.
	/// </summary>
	public int SCENCE_RANDOM_INDEX;

	/// <summary>
	/// This flag and isNearBig are set by every case. Both are true in all of map 2 and in map 1
	/// stages 1 and 8. Only the mid flag is true in map 1 stages 3 and 7. Both are false in the
	/// remaining map 1 stages, map 20 and the halloween stage.
	/// </summary>
	public bool isMidBig;

	public bool isNearBig;

	/// <summary>
	/// True only for map 1 stage 8, which is also the only case that refreshes BossHP; every other
	/// case sets it false.
	/// </summary>
	public bool hasBoss;

	/// <summary>
	/// Holds Vector3 offsets in which only y varies, apart from map 2 stage 6's near entry at x
	/// 10.1. Map 1 stages 2, 3, 4 and 9 and the map 20 stage assign an empty array here.
	/// </summary>
	public Vector3[] scenceNearVector;

	/// <summary>
	/// In map 1 stages 3 and 4 and in map 20 the length matches SCENCE_MID_MAX, at three, five and
	/// eight entries. Map 1 stage 2 assigns an empty array alongside a SCENCE_MID_MAX of 0.
	/// </summary>
	public Vector3[] scenceMidVector;

	/// <summary>
	/// Every case in this class fills each slot with 9.55, so only the array length changes between
	/// stages.
	/// </summary>
	public float[] scenceFarBaseUnit;

	/// <summary>
	/// Map 2 stage 1 leaves its single entry at the float default of 0, and also sets
	/// scenceMidSpeed to 0.
	/// </summary>
	public float[] scenceMidBaseUnit;

	/// <summary>
	/// Near values range from 11.4 to 26 here. In map 1 stage 4 the near list repeats the mid list
	/// entry for entry: 11.5, 14.335, 14.34, 11.5, 11.5.
	/// </summary>
	public float[] scenceNearBaseUnit;

	/// <summary>
	/// Set to 11.4 or 11.5 in most cases, and to 25 in map 1 stages 5, 9 and 10.
	/// </summary>
	public float[] scenceFarBaseUnit_BIG;

	/// <summary>
	/// The morning, sunset and night arrays line up by index. Arrays built with new bool[n] and no
	/// initializer are all false.
	/// </summary>
	public bool[] scenceMorning;

	public bool[] scenceSunset;

	public bool[] scenceNight;

	/// <summary>
	/// Every case sets the far, mid and near speeds together. Near is never below mid or far, and
	/// mid is 0 in map 1 stage 7 and in map 2 stage 1.
	/// </summary>
	public float scenceFarSpeed;

	public float scenceNearSpeed;

	public float scenceMidSpeed;

	/// <summary>
	/// No method in this class reads or writes it.
	/// </summary>
	public string RunData;

	/// <summary>
	/// Several stages share a number. Map 1 stages 5 and 9 both use 5, while all of map 2, map 20
	/// and the halloween stage use 1.
	/// </summary>
	public int musicID;

	/// <summary>
	/// loadStage clears this before dispatching, and only map 20 stage 1 sets it true, so it stays
	/// true only until the next loadStage call. loadSpecialStage leaves it as it was.
	/// </summary>
	public bool isContinuous;

	/// <summary>
	/// Both load methods store this as given. Nothing in this class reads it or checks its range.
	/// </summary>
	public int DaySence;

	/// <summary>
	/// Loads an event stage chosen by an ordinal, case-sensitive match on its name. DaySence and
	/// MapID are written before the name is compared, so an unknown name changes only those two
	/// fields and leaves the rest from the previous load. A null specialName throws at the Equals
	/// call after those two writes.
	/// </summary>
	public void loadSpecialStage(string specialName, int mapid, int dayscence)
	{
		Singleton<StageData>.Instance.DaySence = dayscence;
		Singleton<StageData>.Instance.MapID = mapid;
		if (specialName.Equals("halloween"))
		{
			// The halloween values copy map 1 stage 6, apart from the IDs (all 1), the near offset
			// (-0.35 rather than -0.32) and musicID 1.
			Singleton<StageData>.Instance.hasBoss = false;
			Singleton<StageData>.Instance.StageID = 1;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 1;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 1;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 1;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 1;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 1;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 1;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			// One mid offset and one near offset, matching the counts of 1 set above.
			Vector3[] scenceMidVector = new Vector3[1]
			{
				new Vector3(0f, -0.11f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[1]
			{
				new Vector3(0f, -0.35f, 0f)
			};
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			float[] scenceMidBaseUnit = new float[1]
			{
				26f
			};
			float[] scenceNearBaseUnit = new float[1]
			{
				11.4f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				11.4f
			};
			Singleton<StageData>.Instance.isMidBig = false;
			Singleton<StageData>.Instance.isNearBig = false;
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[1];
			bool[] scenceSunset = new bool[1];
			bool[] scenceNight = new bool[1];
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			// Speeds rise from far to near: 0.01, 0.015 and 0.02.
			Singleton<StageData>.Instance.scenceFarSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.015f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.02f;
			Singleton<StageData>.Instance.musicID = 1;
		}
	}

	/// <summary>
	/// Entry point for numbered stages. It stores the day setting and map, clears isContinuous,
	/// logs both numbers, then hands the index to the loader for map 1, 2 or 20. For any other map
	/// number the switch does nothing after the first three writes, so the stage fields keep the
	/// previous load's values. An unknown index within a known map has the same result.
	/// </summary>
	public void loadStage(int mapid, int stageindex, int dayscence)
	{
		Singleton<StageData>.Instance.DaySence = dayscence;
		Singleton<StageData>.Instance.MapID = mapid;
		// Cleared before the dispatch so that map 20's loader can set it true afterwards; in the
		// reverse order it would end up false.
		Singleton<StageData>.Instance.isContinuous = false;
		// Both numbers reach the Unity console before the dispatch, so an unmatched map or index
		// still shows in the log.
		Debug.Log("loadStage MapID:" + mapid);
		Debug.Log("loadStage StageIndex:" + stageindex);
		switch (mapid)
		{
		case 1:
			loadMap1Stage(stageindex);
			break;
		case 2:
			loadMap2Stage(stageindex);
			break;
		case 20:
			loadMap20Stage(stageindex);
			break;
		}
	}

	/// <summary>
	/// Fills the singleton for map 2 indexes 1 to 6, which become StageID 16 to 21. Because it is
	/// public, a direct call skips loadStage's DaySence, MapID and isContinuous writes. Every case
	/// here uses single-entry arrays, no boss, music 1 and both big flags set to true.
	/// </summary>
	public void loadMap2Stage(int stageindex)
	{
		switch (stageindex)
		{
		case 1:
		{
			Singleton<StageData>.Instance.hasBoss = false;
			Debug.Log("Loading Level 16.....");
			Singleton<StageData>.Instance.StageID = 16;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 16;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 16;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 16;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 16;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 16;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 16;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 16;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[1]
			{
				new Vector3(0f, 0.16f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[1]
			{
				new Vector3(0f, -0.38f, 0f)
			};
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			Singleton<StageData>.Instance.isMidBig = true;
			Singleton<StageData>.Instance.isNearBig = true;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			// With no initializer, the single entry is 0.
			float[] scenceMidBaseUnit = new float[1];
			float[] scenceNearBaseUnit = new float[1]
			{
				20.06f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				11.4f
			};
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[1];
			bool[] scenceSunset = new bool[1];
			bool[] scenceNight = new bool[1];
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			// Mid speed 0 goes with the zero mid base unit above. Far 0.005 and near 0.01 are the
			// lowest far and near speeds in map 2; the other indexes use 0.008 and 0.02.
			Singleton<StageData>.Instance.scenceFarSpeed = 0.005f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.01f;
			Singleton<StageData>.Instance.musicID = 1;
			break;
		}
		// Same shape as index 1, with IDs of 17, a lower near offset of -1.65, a mid base unit of
		// 16 and a nonzero mid speed.
		case 2:
		{
			Singleton<StageData>.Instance.hasBoss = false;
			Debug.Log("Loading Level 17.....");
			Singleton<StageData>.Instance.StageID = 17;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 3;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 17;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 17;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 17;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 17;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 17;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 17;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 17;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[1]
			{
				new Vector3(0f, -0.2f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[1]
			{
				new Vector3(0f, -1.65f, 0f)
			};
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			Singleton<StageData>.Instance.isMidBig = true;
			Singleton<StageData>.Instance.isNearBig = true;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			float[] scenceMidBaseUnit = new float[1]
			{
				16f
			};
			float[] scenceNearBaseUnit = new float[1]
			{
				20.06f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				11.4f
			};
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[1];
			bool[] scenceSunset = new bool[1];
			bool[] scenceNight = new bool[1];
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.008f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.02f;
			Singleton<StageData>.Instance.musicID = 1;
			break;
		}
		// StageID 18, with SCENCE_FAR_MAX 2 and both offsets above zero: 0.39 for mid and 0.42 for
		// near.
		case 3:
		{
			Singleton<StageData>.Instance.hasBoss = false;
			Debug.Log("Loading Level 18.....");
			Singleton<StageData>.Instance.StageID = 18;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 2;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 18;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 18;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 18;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 18;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 18;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 18;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 18;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[1]
			{
				new Vector3(0f, 0.39f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[1]
			{
				new Vector3(0f, 0.42f, 0f)
			};
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			Singleton<StageData>.Instance.isMidBig = true;
			Singleton<StageData>.Instance.isNearBig = true;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			float[] scenceMidBaseUnit = new float[1]
			{
				11.5f
			};
			float[] scenceNearBaseUnit = new float[1]
			{
				16.6f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				11.4f
			};
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[1];
			bool[] scenceSunset = new bool[1];
			bool[] scenceNight = new bool[1];
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.008f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.02f;
			Singleton<StageData>.Instance.musicID = 1;
			break;
		}
		// Indexes 4 and 5 share the 0.6 mid and near offsets and all their speeds. They differ in
		// base units: 25.4 mid and 21 near here, against 11.5 and 26 for index 5.
		case 4:
		{
			Singleton<StageData>.Instance.hasBoss = false;
			Debug.Log("Loading Level 19.....");
			Singleton<StageData>.Instance.StageID = 19;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 19;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 19;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 19;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 19;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 19;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 19;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 19;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[1]
			{
				new Vector3(0f, 0.6f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[1]
			{
				new Vector3(0f, 0.6f, 0f)
			};
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			Singleton<StageData>.Instance.isMidBig = true;
			Singleton<StageData>.Instance.isNearBig = true;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			float[] scenceMidBaseUnit = new float[1]
			{
				25.4f
			};
			float[] scenceNearBaseUnit = new float[1]
			{
				21f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				11.4f
			};
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[1];
			bool[] scenceSunset = new bool[1];
			bool[] scenceNight = new bool[1];
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.008f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.02f;
			Singleton<StageData>.Instance.musicID = 1;
			break;
		}
		// A near base unit of 26 is the largest near value in this class.
		case 5:
		{
			Singleton<StageData>.Instance.hasBoss = false;
			Debug.Log("Loading Level 20.....");
			Singleton<StageData>.Instance.StageID = 20;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 20;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 20;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 20;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 20;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 20;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 20;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 20;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[1]
			{
				new Vector3(0f, 0.6f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[1]
			{
				new Vector3(0f, 0.6f, 0f)
			};
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			Singleton<StageData>.Instance.isMidBig = true;
			Singleton<StageData>.Instance.isNearBig = true;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			float[] scenceMidBaseUnit = new float[1]
			{
				11.5f
			};
			float[] scenceNearBaseUnit = new float[1]
			{
				26f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				11.4f
			};
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[1];
			bool[] scenceSunset = new bool[1];
			bool[] scenceNight = new bool[1];
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.008f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.02f;
			Singleton<StageData>.Instance.musicID = 1;
			break;
		}
		// StageID 21 takes its far and mid IDs from stage 17 (index 2). Its near offset is the
		// only one in this class with a nonzero x, 10.1, and its mid and near speeds are equal at
		// 0.02.
		case 6:
		{
			Singleton<StageData>.Instance.hasBoss = false;
			Debug.Log("Loading Level 20.....");
			Singleton<StageData>.Instance.StageID = 21;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 21;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 21;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 21;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 17;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 17;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 21;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 21;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[1]
			{
				new Vector3(0f, -0.2f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[1]
			{
				new Vector3(10.1f, -0.2f, 0f)
			};
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			Singleton<StageData>.Instance.isMidBig = true;
			Singleton<StageData>.Instance.isNearBig = true;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			float[] scenceMidBaseUnit = new float[1]
			{
				21f
			};
			float[] scenceNearBaseUnit = new float[1]
			{
				21f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				11.4f
			};
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[1];
			bool[] scenceSunset = new bool[1];
			bool[] scenceNight = new bool[1];
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.008f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.02f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.02f;
			Singleton<StageData>.Instance.musicID = 1;
			break;
		}
		}
	}

	/// <summary>
	/// Fills the singleton for map 1 indexes 1 to 10, where the index equals StageID. Most cases
	/// use single-entry arrays, while stages 1, 3, 4 and 8 carry several entries in some arrays.
	/// Stage 8 is the only boss stage. The method is private and called only from loadStage.
	/// </summary>
	private void loadMap1Stage(int stageindex)
	{
		switch (stageindex)
		{
		// SCENCE_FAR_MAX 3 goes with the three-entry morning, sunset and night arrays below, and
		// SCENCE_NEAR_MAX is 0.
		case 1:
		{
			Singleton<StageData>.Instance.hasBoss = false;
			Debug.Log("Loading Level 1.....");
			Singleton<StageData>.Instance.StageID = 1;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 3;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 0;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 1;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 1;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 1;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 1;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 1;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 1;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[1]
			{
				new Vector3(0f, 0f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[1]
			{
				new Vector3(0f, -2.03f, 0f)
			};
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			Singleton<StageData>.Instance.isMidBig = true;
			Singleton<StageData>.Instance.isNearBig = true;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			float[] scenceMidBaseUnit = new float[1]
			{
				11.4f
			};
			float[] scenceNearBaseUnit = new float[1]
			{
				11.4f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				11.4f
			};
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			// Each index is true in exactly one of the three arrays, with index 0 morning, 1
			// sunset and 2 night. For example, index 1 reads false, true, false across morning,
			// sunset and night.
			bool[] scenceMorning = new bool[3]
			{
				true,
				false,
				false
			};
			bool[] scenceSunset = new bool[3]
			{
				false,
				true,
				false
			};
			bool[] scenceNight = new bool[3]
			{
				false,
				false,
				true
			};
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.025f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.03f;
			Singleton<StageData>.Instance.musicID = 1;
			break;
		}
		// No mid or near entries here: both counts are 0 and both vector arrays are empty, though
		// each base unit array still holds one value.
		case 2:
		{
			Singleton<StageData>.Instance.hasBoss = false;
			Singleton<StageData>.Instance.StageID = 2;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 0;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 0;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 2;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 2;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 2;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 2;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 2;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 2;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 2;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[0];
			Vector3[] scenceNearVector = new Vector3[0];
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			float[] scenceMidBaseUnit = new float[1]
			{
				11.4f
			};
			float[] scenceNearBaseUnit = new float[1]
			{
				11.4f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				11.4f
			};
			Singleton<StageData>.Instance.isMidBig = false;
			Singleton<StageData>.Instance.isNearBig = false;
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[1];
			bool[] scenceSunset = new bool[1];
			bool[] scenceNight = new bool[1];
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.02f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.025f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.03f;
			Singleton<StageData>.Instance.musicID = 1;
			break;
		}
		// SCENCE_COUNT is 2 with three mid entries. The first two share the offset -0.9677179 and
		// a base unit of 11.5, while the third sits at y 1 with a base unit of 15. Music 3.
		case 3:
		{
			Singleton<StageData>.Instance.hasBoss = false;
			Singleton<StageData>.Instance.StageID = 3;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 3;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 3;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 0;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 3;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 3;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 3;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 3;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 3;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 3;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 3;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 3;
			Singleton<StageData>.Instance.SCENCE_COUNT = 2;
			// The first two rows repeat one offset, so index 2 is the only mid entry with a
			// positive y.
			Vector3[] scenceMidVector = new Vector3[3]
			{
				new Vector3(0f, -0.9677179f, 0f),
				new Vector3(0f, -0.9677179f, 0f),
				new Vector3(0f, 1f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[0];
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			float[] scenceFarBaseUnit = new float[3]
			{
				9.55f,
				9.55f,
				9.55f
			};
			float[] scenceMidBaseUnit = new float[3]
			{
				11.5f,
				11.5f,
				15f
			};
			float[] scenceNearBaseUnit = new float[3]
			{
				11.5f,
				11.5f,
				11.5f
			};
			float[] scenceFarBaseUnit_BIG = new float[3]
			{
				11.5f,
				11.5f,
				11.5f
			};
			Singleton<StageData>.Instance.isMidBig = true;
			Singleton<StageData>.Instance.isNearBig = false;
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			// Sunset stays all false. Morning marks index 0 and night marks index 1, leaving index
			// 2 unmarked in all three arrays.
			bool[] scenceMorning = new bool[3]
			{
				true,
				false,
				false
			};
			bool[] scenceSunset = new bool[3];
			bool[] scenceNight = new bool[3]
			{
				false,
				true,
				false
			};
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.03f;
			Singleton<StageData>.Instance.musicID = 3;
			break;
		}
		// The only stage with SCENCE_TYPE 1. Far, mid, road, ob and the count are all 5, with five
		// mid offsets, five-entry unit arrays and every time-of-day flag false.
		case 4:
		{
			Singleton<StageData>.Instance.hasBoss = false;
			Singleton<StageData>.Instance.StageID = 4;
			Singleton<StageData>.Instance.SCENCE_TYPE = 1;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 5;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 5;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 0;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 5;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 5;
			Singleton<StageData>.Instance.SCENCE_ID = 4;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 4;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 4;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 4;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 4;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 4;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 4;
			Singleton<StageData>.Instance.SCENCE_COUNT = 5;
			// Five offsets, one for each mid entry counted by SCENCE_MID_MAX; only the fourth is
			// above zero.
			Vector3[] scenceMidVector = new Vector3[5]
			{
				new Vector3(0f, -0.4596232f, 0f),
				new Vector3(0f, -0.7757343f, 0f),
				new Vector3(0f, -0.4445728f, 0f),
				new Vector3(0f, 0.3937151f, 0f),
				new Vector3(0f, -0.3280929f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[0];
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			float[] scenceFarBaseUnit = new float[5]
			{
				9.55f,
				9.55f,
				9.55f,
				9.55f,
				9.55f
			};
			// Entries 1 and 2 differ slightly (14.335 and 14.34), and the others are 11.5.
			float[] scenceMidBaseUnit = new float[5]
			{
				11.5f,
				14.335f,
				14.34f,
				11.5f,
				11.5f
			};
			float[] scenceNearBaseUnit = new float[5]
			{
				11.5f,
				14.335f,
				14.34f,
				11.5f,
				11.5f
			};
			float[] scenceFarBaseUnit_BIG = new float[5]
			{
				11.5f,
				11.5f,
				11.5f,
				11.5f,
				11.5f
			};
			Singleton<StageData>.Instance.isMidBig = false;
			Singleton<StageData>.Instance.isNearBig = false;
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[5];
			bool[] scenceSunset = new bool[5];
			bool[] scenceNight = new bool[5];
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.02f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.025f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.03f;
			Singleton<StageData>.Instance.musicID = 4;
			break;
		}
		// Cases 5 and 10 set identical values apart from the IDs and music (5 and 10). The far big
		// unit is 25 here.
		case 5:
		{
			Singleton<StageData>.Instance.hasBoss = false;
			Singleton<StageData>.Instance.StageID = 5;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 5;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 5;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 5;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 5;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 5;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 5;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 5;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[1]
			{
				new Vector3(0f, 0.8000258f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[1]
			{
				new Vector3(0f, -0.38f, 0f)
			};
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			float[] scenceMidBaseUnit = new float[1]
			{
				20f
			};
			float[] scenceNearBaseUnit = new float[1]
			{
				20f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				25f
			};
			Singleton<StageData>.Instance.isMidBig = false;
			Singleton<StageData>.Instance.isNearBig = false;
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[1];
			bool[] scenceSunset = new bool[1];
			bool[] scenceNight = new bool[1];
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.02f;
			Singleton<StageData>.Instance.musicID = 5;
			break;
		}
		// Same values as the halloween stage except for the near offset of -0.32, IDs of 6 and
		// music 6.
		case 6:
		{
			Singleton<StageData>.Instance.hasBoss = false;
			Singleton<StageData>.Instance.StageID = 6;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 6;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 6;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 6;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 6;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 6;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 6;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 6;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[1]
			{
				new Vector3(0f, -0.11f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[1]
			{
				new Vector3(0f, -0.32f, 0f)
			};
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			float[] scenceMidBaseUnit = new float[1]
			{
				26f
			};
			float[] scenceNearBaseUnit = new float[1]
			{
				11.4f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				11.4f
			};
			Singleton<StageData>.Instance.isMidBig = false;
			Singleton<StageData>.Instance.isNearBig = false;
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[1];
			bool[] scenceSunset = new bool[1];
			bool[] scenceNight = new bool[1];
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.015f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.02f;
			Singleton<StageData>.Instance.musicID = 6;
			break;
		}
		// Far and mid are each counted 2. Morning and night have two entries, with morning at
		// index 0 and night at index 1, while sunset has a single false entry. A far speed of
		// 0.001 and a mid speed of 0 give the lowest speed set in this class.
		case 7:
		{
			Singleton<StageData>.Instance.hasBoss = false;
			Singleton<StageData>.Instance.StageID = 7;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 2;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 2;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 0;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 7;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 7;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 7;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 7;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 7;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 7;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 7;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[1]
			{
				new Vector3(0f, 0.59f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[1]
			{
				new Vector3(0f, -0.62f, 0f)
			};
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			float[] scenceMidBaseUnit = new float[1]
			{
				11.4f
			};
			float[] scenceNearBaseUnit = new float[1]
			{
				11.4f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				11.4f
			};
			Singleton<StageData>.Instance.isMidBig = true;
			Singleton<StageData>.Instance.isNearBig = false;
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[2]
			{
				true,
				false
			};
			// A one-entry, all-false array, shorter than the two-entry morning and night arrays
			// beside it.
			bool[] scenceSunset = new bool[1];
			bool[] scenceNight = new bool[2]
			{
				false,
				true
			};
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.001f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.01f;
			Singleton<StageData>.Instance.musicID = 7;
			break;
		}
		// The boss stage: hasBoss is true and BossHP is read from GlobalTable. It reuses stage 1's
		// far, near and ob IDs, offsets and time-of-day arrays, with music 8.
		case 8:
		{
			Debug.Log("Loading Level 1.....");
			Singleton<StageData>.Instance.hasBoss = true;
			// StageID must be set before the next line, because that lookup's predicate reads
			// StageData's StageID. Swapping the two lines would look up the previously loaded
			// stage.
			Singleton<StageData>.Instance.StageID = 8;
			// Chained Find calls first pick the map entry whose MapID equals GameData's MapID,
			// then that map's stage whose StageID is 8, and take its BossHP. The result depends on
			// GameData's MapID, which this class never sets, and on both entries existing.
			Singleton<StageData>.Instance.BossHP = Singleton<GlobalTable>.Instance.mMapStage.Find((MapStage x) => x.MapID == Singleton<GameData>.Instance.MapID).StageList.Find((Stage x) => x.StageID == Singleton<StageData>.Instance.StageID).BossHP;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 3;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 8;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 8;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 1;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 1;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 8;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 1;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 8;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[1]
			{
				new Vector3(0f, 0f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[1]
			{
				new Vector3(0f, -2.03f, 0f)
			};
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			Singleton<StageData>.Instance.isMidBig = true;
			Singleton<StageData>.Instance.isNearBig = true;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			// 15.4 here against 11.4 in stage 1. This is one of the few differences from stage 1,
			// besides the boss, IDs, SCENCE_NEAR_MAX and music.
			float[] scenceMidBaseUnit = new float[1]
			{
				15.4f
			};
			float[] scenceNearBaseUnit = new float[1]
			{
				11.4f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				11.4f
			};
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[3]
			{
				true,
				false,
				false
			};
			bool[] scenceSunset = new bool[3]
			{
				false,
				true,
				false
			};
			bool[] scenceNight = new bool[3]
			{
				false,
				false,
				true
			};
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.025f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.03f;
			Singleton<StageData>.Instance.musicID = 8;
			break;
		}
		// One mid entry and no near vectors, with mid and near speeds both 0.02 and music 5, the
		// same as stage 5.
		case 9:
		{
			Debug.Log("Loading Level 9.....");
			Singleton<StageData>.Instance.hasBoss = false;
			Singleton<StageData>.Instance.StageID = 9;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 9;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 9;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 9;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 9;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 9;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 9;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 9;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[1]
			{
				new Vector3(0f, -0.03367946f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[0];
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			float[] scenceMidBaseUnit = new float[1]
			{
				25f
			};
			float[] scenceNearBaseUnit = new float[1]
			{
				20f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				25f
			};
			Singleton<StageData>.Instance.isMidBig = false;
			Singleton<StageData>.Instance.isNearBig = false;
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[1];
			bool[] scenceSunset = new bool[1];
			bool[] scenceNight = new bool[1];
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.02f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.02f;
			Singleton<StageData>.Instance.musicID = 5;
			break;
		}
		// Copies stage 5's layout value for value; only the IDs and musicID 10 differ.
		case 10:
		{
			Debug.Log("Loading Level 10.....");
			Singleton<StageData>.Instance.hasBoss = false;
			Singleton<StageData>.Instance.StageID = 10;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 10;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 10;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 10;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 10;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 10;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 10;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 10;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[1]
			{
				new Vector3(0f, 0.8000258f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[1]
			{
				new Vector3(0f, -0.38f, 0f)
			};
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			float[] scenceFarBaseUnit = new float[1]
			{
				9.55f
			};
			float[] scenceMidBaseUnit = new float[1]
			{
				20f
			};
			float[] scenceNearBaseUnit = new float[1]
			{
				20f
			};
			float[] scenceFarBaseUnit_BIG = new float[1]
			{
				25f
			};
			Singleton<StageData>.Instance.isMidBig = false;
			Singleton<StageData>.Instance.isNearBig = false;
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			bool[] scenceMorning = new bool[1];
			bool[] scenceSunset = new bool[1];
			bool[] scenceNight = new bool[1];
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			Singleton<StageData>.Instance.scenceFarSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.01f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.02f;
			Singleton<StageData>.Instance.musicID = 10;
			break;
		}
		}
	}

	/// <summary>
	/// Handles only index 1 of map 20, which loads StageID 11. It is the one case that sets
	/// isContinuous true and writes to GameData. Any other index leaves every stage field from the
	/// previous load.
	/// </summary>
	private void loadMap20Stage(int stageindex)
	{
		switch (stageindex)
		{
		case 1:
		{
			// Clears a flag on the GameData singleton before the stage fields are filled; no other
			// loader in this class writes it.
			Singleton<GameData>.Instance.showTaipeiStage = false;
			Singleton<StageData>.Instance.hasBoss = false;
			// Overrides the false that loadStage wrote just before dispatching here.
			Singleton<StageData>.Instance.isContinuous = true;
			Singleton<StageData>.Instance.StageID = 11;
			Singleton<StageData>.Instance.SCENCE_TYPE = 0;
			Singleton<StageData>.Instance.SCENCE_FAR_MAX = 1;
			// Eight mid entries follow, with offsets between 0.26 and 0.74 and identical 11.5 base
			// units. Near is counted 0 with an empty vector array, while far, road and ob stay at
			// 1.
			Singleton<StageData>.Instance.SCENCE_MID_MAX = 8;
			Singleton<StageData>.Instance.SCENCE_NEAR_MAX = 0;
			Singleton<StageData>.Instance.SCENCE_ROAD_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_OB_MAX = 1;
			Singleton<StageData>.Instance.SCENCE_ID = 11;
			Singleton<StageData>.Instance.SCENCE_ROAD_ID = 11;
			Singleton<StageData>.Instance.SCENCE_OB_ID = 11;
			Singleton<StageData>.Instance.SCENCE_FAR_ID = 11;
			Singleton<StageData>.Instance.SCENCE_MID_ID = 11;
			Singleton<StageData>.Instance.SCENCE_NEAR_ID = 11;
			Singleton<StageData>.Instance.SCENCE_SCORE_ID = 11;
			Singleton<StageData>.Instance.SCENCE_COUNT = 1;
			Vector3[] scenceMidVector = new Vector3[8]
			{
				new Vector3(0f, 0.48f, 0f),
				new Vector3(0f, 0.5f, 0f),
				new Vector3(0f, 0.5f, 0f),
				new Vector3(0f, 0.48f, 0f),
				new Vector3(0f, 0.74f, 0f),
				new Vector3(0f, 0.74f, 0f),
				new Vector3(0f, 0.74f, 0f),
				new Vector3(0f, 0.26f, 0f)
			};
			Vector3[] scenceNearVector = new Vector3[0];
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			Singleton<StageData>.Instance.scenceMidVector = scenceMidVector;
			Singleton<StageData>.Instance.scenceNearVector = scenceNearVector;
			// The far, near and big unit arrays also get eight entries each, the same length as
			// the mid list.
			float[] scenceFarBaseUnit = new float[8]
			{
				9.55f,
				9.55f,
				9.55f,
				9.55f,
				9.55f,
				9.55f,
				9.55f,
				9.55f
			};
			float[] scenceMidBaseUnit = new float[8]
			{
				11.5f,
				11.5f,
				11.5f,
				11.5f,
				11.5f,
				11.5f,
				11.5f,
				11.5f
			};
			float[] scenceNearBaseUnit = new float[8]
			{
				11.5f,
				11.5f,
				11.5f,
				11.5f,
				11.5f,
				11.5f,
				11.5f,
				11.5f
			};
			float[] scenceFarBaseUnit_BIG = new float[8]
			{
				11.5f,
				11.5f,
				11.5f,
				11.5f,
				11.5f,
				11.5f,
				11.5f,
				11.5f
			};
			Singleton<StageData>.Instance.isMidBig = false;
			Singleton<StageData>.Instance.isNearBig = false;
			Singleton<StageData>.Instance.scenceFarBaseUnit = scenceFarBaseUnit;
			Singleton<StageData>.Instance.scenceMidBaseUnit = scenceMidBaseUnit;
			Singleton<StageData>.Instance.scenceNearBaseUnit = scenceNearBaseUnit;
			Singleton<StageData>.Instance.scenceFarBaseUnit_BIG = scenceFarBaseUnit_BIG;
			// Eight-entry time-of-day arrays, all false.
			bool[] scenceMorning = new bool[8];
			bool[] scenceSunset = new bool[8];
			bool[] scenceNight = new bool[8];
			Singleton<StageData>.Instance.scenceMorning = scenceMorning;
			Singleton<StageData>.Instance.scenceSunset = scenceSunset;
			Singleton<StageData>.Instance.scenceNight = scenceNight;
			// All three speeds are 0.02.
			Singleton<StageData>.Instance.scenceFarSpeed = 0.02f;
			Singleton<StageData>.Instance.scenceMidSpeed = 0.02f;
			Singleton<StageData>.Instance.scenceNearSpeed = 0.02f;
			Singleton<StageData>.Instance.musicID = 1;
			break;
		}
		}
	}
}
