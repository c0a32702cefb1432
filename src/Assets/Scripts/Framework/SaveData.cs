/*
 * Keeps settings and cached data tables in PlayerPrefs. Save writes GameData's JSON under one key,
 * and Load reads it back field by field. Each table has a Save method that stores raw JSON under
 * its own key and a Load method that deserializes that JSON into the matching GlobalTable list. A
 * table Load returns false and leaves the list as it was when nothing is stored.
 */
using System.Collections.Generic;
using System.Text.Json;
using MiniJSON;
using UnityEngine;

public class SaveData
{
	/// <summary>
	/// IncludeFields lets System.Text.Json fill public fields, not just properties.
	/// </summary>
	static readonly JsonSerializerOptions tableOptions = new JsonSerializerOptions { IncludeFields = true };

	public static void Save()
	{
		PlayerPrefs.SetString("GameData", Singleton<GameData>.Instance.getJson());
		// PlayerPrefs.Save writes to disk now rather than waiting for the application to quit.
		PlayerPrefs.Save();
	}

	public static void Load()
	{
		GameData data = Singleton<GameData>.Instance;
		Dictionary<string, object> json = Json.Deserialize(PlayerPrefs.GetString("GameData", string.Empty)) as Dictionary<string, object>;
		// With no saved data, or data that does not parse, the four switches default to on and
		// every other GameData field is kept as it is.
		if (json == null) {
			data.bgMusicOn = true;
			data.soundOn = true;
			data.pushOn = true;
			data.highQualityOn = true;
			return;
		}
		// Every key must be present, because the dictionary indexer throws otherwise; numbers are
		// expected as long and booleans as strings such as "True".
		data.MapID = (int)(long)json["MapID"];
		data.SelectSocialType = (int)(long)json["SelectSocialType"];
		data.hadSeeTutorial = bool.Parse((string)json["hadSeeTutorial"]);
		data.pushOn = bool.Parse((string)json["pushOn"]);
		data.soundOn = bool.Parse((string)json["soundOn"]);
		data.bgMusicOn = bool.Parse((string)json["bgMusicOn"]);
		data.highQualityOn = bool.Parse((string)json["highQualityOn"]);
		data.operationMode = (int)(long)json["operationMode"];
		data.LevelV = (int)(long)json["LevelV"];
		data.CatV = (int)(long)json["CatV"];
		data.PetV = (int)(long)json["PetV"];
		data.ConsumeItemV = (int)(long)json["ConsumeItemV"];
		data.LVUPItemV = (int)(long)json["LVUPItemV"];
		data.TreasureV = (int)(long)json["TreasureV"];
		data.ClueV = (int)(long)json["ClueV"];
		data.MapV = (int)(long)json["MapV"];
	}

	public static void SaveLevel(string json) { PlayerPrefs.SetString("LevelList", json); }
	public static void SaveCat(string json) { PlayerPrefs.SetString("CatList", json); }
	public static void SavePet(string json) { PlayerPrefs.SetString("PetList", json); }
	public static void SaveConsumeItem(string json) { PlayerPrefs.SetString("ConsumeItemList", json); }
	public static void SaveLVUPItem(string json) { PlayerPrefs.SetString("LevelUpItemList", json); }
	public static void SaveTreasure(string json) { PlayerPrefs.SetString("TreasureList", json); }
	public static void SaveClue(string json) { PlayerPrefs.SetString("ClueList", json); }
	public static void SaveMap(string json) { PlayerPrefs.SetString("MapList", json); }

	public static bool LoadLevel() { return LoadTable("LevelList", ref Singleton<GlobalTable>.Instance.mLevelExp); }
	public static bool LoadCat() { return LoadTable("CatList", ref Singleton<GlobalTable>.Instance.mCat); }
	public static bool LoadPet() { return LoadTable("PetList", ref Singleton<GlobalTable>.Instance.mPet); }
	public static bool LoadConsumeItem() { return LoadTable("ConsumeItemList", ref Singleton<GlobalTable>.Instance.mConsumeItem); }
	public static bool LoadLVUPItem() { return LoadTable("LevelUpItemList", ref Singleton<GlobalTable>.Instance.mLevelUpItem); }
	public static bool LoadTreasure() { return LoadTable("TreasureList", ref Singleton<GlobalTable>.Instance.mTreasure); }
	public static bool LoadClue() { return LoadTable("ClueList", ref Singleton<GlobalTable>.Instance.mClue); }
	public static bool LoadMap() { return LoadTable("MapList", ref Singleton<GlobalTable>.Instance.mMapStage); }

	static bool LoadTable<T>(string key, ref List<T> table)
	{
		string json = PlayerPrefs.GetString(key, string.Empty);
		if (string.IsNullOrEmpty(json)) {
			return false;
		}
		// Replaces the whole list; malformed JSON makes JsonSerializer throw and leaves the table
		// unchanged.
		table = JsonSerializer.Deserialize<List<T>>(json, tableOptions);
		return true;
	}
}
