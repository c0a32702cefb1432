/*
 * Declares the data tables as field-only classes and gathers one list per table on GlobalTable,
 * which derives from Singleton<GlobalTable>. The records nest: Cat holds per-level CatHP rows,
 * CatSkill entries with SkillEffect lists, partner and pet bonus records, and a CatUnlock with an
 * UnlockStage. Pet reuses SkillEffect through PetSkill, and MapStage holds its list of Stage
 * records. With public fields and [Serializable], field-based serializers fill these by field
 * name, so renaming a field changes which data it reads.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Every list is null until it is loaded or assigned, so reading one earlier throws
/// NullReferenceException.
/// </summary>
public class GlobalTable : Singleton<GlobalTable>
{
    public List<LevelExp> mLevelExp;
    public List<Cat> mCat;
    public List<Pet> mPet;
    public List<ConsumeItem> mConsumeItem;
    public List<LevelUpItem> mLevelUpItem;
    public List<Treasure> mTreasure;
    public List<MapStage> mMapStage;
    public List<Clue> mClue;
}

[Serializable]
public class LevelExp
{
    /// <summary>
    /// There is one row per level, but nothing here sorts or indexes the list by Level.
    /// </summary>
    public int Level;
    public int Exp;
}

[Serializable]
public class Cat
{
    public int CatID;
    public string CatName;
    public string CatDec;
    public string CatLockDec;
    public int CatGrade;
    public List<CatHP> CatHP;
    public List<CatSkill> CatSkill;
    /// <summary>
    /// Links to other records are stored as plain int IDs, here and in the classes below, and none
    /// of these classes resolves or checks them.
    /// </summary>
    public int CatLVUPItemID;
    public CatGoodPartner CatGoodPartner;
    public CatGoodPet CatGoodPet;
    public CatUnlock CatUnlock;
	public int CatBuyCoin;
	public int CatBuyDiamond;
}

[Serializable]
public class CatHP
{
    public int LV;
    public int HP;
    public int LVUpCoin;
}

[Serializable]
public class CatSkill
{
    public int SkillIndex;
    public string SkillName;
    public List<SkillEffect> SkillEffect;
}

[Serializable]
public class CatGoodPartner
{
    public int GoodPartnerID;
    public string GoodPartnerEffectName;
    public string GoodPartnerEffectDec;
}

[Serializable]
public class CatGoodPet
{
    public int GoodPetID;
    public string GoodPetEffectName;
    public string GoodPetEffectDec;
}

[Serializable]
public class CatUnlock
{
    public int UnlockUserLV;
    public int UnlockFriendCount;
    public int UnlockTreasureID;
    public int UnlockTreasureCount;
    public UnlockStage UnlockStage;
    public int UnlockTreasureBoxCount;
    public int UnlockGetCatCount;
    public int UnlockGetPetCount;
}

[Serializable]
public class UnlockStage 
{
    public int UnlockStageID;
    public int UnlockStageScore;
}

[Serializable]
public class SkillEffect
{
    public int SkillLV;
    public string SkillDec;
    public int LVUpCoin;
}

[Serializable]
public class Pet
{
    public int PetID;
    public string PetName;
    public string PetDec;
    public int PetGrade;
    public int PetBuyDiamond;
    public PetSkill PetSkill;
}

[Serializable]
public class PetSkill
{
    public string SkillName;
    public List<SkillEffect> SkillEffect;
}

[Serializable]
public class ConsumeItem
{
    public int ConsumeItemID;
    public string ConsumeItemName;
    public string ConsumeItemDec;
    public int ConsumeItemUnlockUserLV;
    public int ConsumeItemMax;

    public int ConsumeItemBuyCoin;
}

[Serializable]
public class LevelUpItem
{
    public int LevelUpItemID;
    public string LevelUpItemName;
    public string LevelUpItemDec;
    public int LevelUpItemMax;
    public int LevelUpItemUsedCount;
    public int AwardID;
    public string AwardName;
    public string AwardDec;
}

[Serializable]
public class Treasure
{
    public int TreasureID;
    public string TreasureName;
    public string TreasureDec;
    public string TreasureLockDec;
    public int TreasureType;
    /// <summary>
    /// Clues are stored as three fixed pairs of ID and count fields rather than a list, so a fourth
    /// clue would need new fields here.
    /// </summary>
    public int TreasureClue1ID;
    public int TreasureClue1Count;
    public int TreasureClue2ID;
    public int TreasureClue2Count;
    public int TreasureClue3ID;
    public int TreasureClue3Count;
}

[Serializable]
public class MapStage
{
    public int MapID;
    public string MapName;
    public string MapDec;
    public int MapStatus;
    public List<Stage> StageList;
}

[Serializable]
public class Clue
{
    public int ClueID;
    public string ClueName;
    public string ClueDec;
}

[Serializable]
public class Stage
{
    public int StageIndex;
    public int StageID;
    public string StageName;
    public string StageDec;
    public int StageType;
    public int isCoWork;
    public string BossName;
    public string BossDec;
    /// <summary>
    /// In expressions inside Stage, the name Clue means this int array rather than the Clue class.
    /// </summary>
    public int[] Clue;
    public int[] BoxTreasureID;
    public int[] BoxLVUpItemID;
    public int BoxCoin;
    public int BossHP;
}

/// <summary>
/// Pairs a reward type with an ID. Here type is an int, unlike the string GiftType values that Gift
/// uses.
/// </summary>
[Serializable]
public class TreasureAndAward
{
    /// <summary>
    /// 此為禮物類型
    /// </summary>
    public int type;
    /// <summary>
    /// 依禮物類型為表ID
    /// </summary>
    public int id;
   
}
