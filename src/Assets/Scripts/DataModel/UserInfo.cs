/*
 * The player's profile and holdings as one shared instance, with a serializable class for each
 * kind of thing owned: cats with their skins and skill levels, pets, consumables, level-up items,
 * treasures, clues, maps and stages. The same field names appear in the CatTripServer code, which
 * changes these records when the player buys, levels up and draws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserInfo : Singleton<UserInfo>
{
	public const int maxEnergy = 5;
	public string UserID;
	public string Nickname;
	public int LV;
	public int Exp;
	public int Energy;
	public int ExtraEnergy;
	public long EnergyTime;
	public int Coin;
	public int BlueDiamond;
	public int RedDiamond;
	public int HadPay;
	public int FBLike;
	public int StoreRate;
	public int NotShowName;
	public int GiftPoint;
	public Texture2D Image;
	public string ImageURL;
	public List<UserCat> UserCat;
	public List<UserPet> UserPet;
	public List<UserConsumeItem> UserConsumeItem;
	public List<UserLevelUpItem> UserLevelUpItem;
	public List<UserTreasure> UserTreasure;
	public List<UserClue> UserClue;
	public List<UserMap> UserMap;
	public List<UserStage> UserStage;
}

[Serializable]
public class UserCat
{
	public int CatID;
	public int HPLV;
	/// <summary>
	/// CatTripServer treats 1 as owned, 0 as buyable and -1 as locked until the cat's unlock
	/// conditions are met.
	/// </summary>
	public int Status;
	/// <summary>
	/// UseCat there sets 1 on the chosen cat and 0 on every other cat.
	/// </summary>
	public int isUse;
	public int UseSkin;
	public List<UserCatSkin> UserCatSkin;
	public List<UserCatSkill> UserCatSkill;
}

[Serializable]
public class UserCatSkin
{
	public int SkinIndex;
	public int SkinOwn;
}

[Serializable]
public class UserCatSkill
{
	public int SkillIndex;
	public int SkillLV;
}

[Serializable]
public class UserPet
{
	public int PetID;
	public int PetSkillLV;
	public int Status;
	public int isUse;
}

[Serializable]
public class UserConsumeItem
{
	public int ConsumeItemID;
	public int Count;
}

[Serializable]
public class UserLevelUpItem
{
	public int LevelUpItemID;
	public int Count;
	public int UsedCount;
	/// <summary>
	/// Set to 1 by CatSkillLevelUP once UsedCount reaches the item's LevelUpItemUsedCount.
	/// </summary>
	public int isRedeemAward;
}

[Serializable]
public class UserTreasure
{
	public int TreasureID;
	public int Count;
}

[Serializable]
public class UserClue
{
	public int ClueID;
	public int Count;
}

[Serializable]
public class UserMap
{
	public int MapID;
	public int Status;
}

[Serializable]
public class UserStage
{
	public int StageID;
	public int Status;
	public int Medals;
	public int SingleMaxScore;
	public int SingleMaxLength;
}
