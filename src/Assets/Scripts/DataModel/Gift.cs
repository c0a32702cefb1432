/*
 * Describes a gift with its source, type, count and ratio, and fills in its image and display
 * names from a type string. GiftType holds the type strings. setImageName and setShowName each
 * switch on the string passed in and copy the matching constant from GiftImageName or GiftShowName
 * onto the gift. The two methods are independent and neither reads giftType itself, so callers
 * must pass a type, such as the gift's own giftType, to each one they need.
 */
using System.Collections.Generic;

public class Gift
{
    public int id;                        /// <summary> ID </summary>
    public bool isPick;                    /// <summary> 是否有檢查 </summary>
    public string SourceType;            /// <summary> 箱獎勵 / 好友活動 / 送禮 等等來源 </summary>
    public string SourceID;               /// <summary> 來源ID </summary>
    public string SourceName;             /// <summary> 來源名 </summary>
    public string giftType;                /// <summary> 禮物類別 </summary>
    public string giftID;                  /// <summary> 禮物ID </summary>
    public int GiftCount;                /// <summary> 數量的編號 </summary>
    public string GiftName;               /// <summary> 禮物名稱 </summary>
    public int Ratio;                    /// <summary> 機率 </summary>
    /// <summary>
    /// This stays null until something assigns it, such as setImageName with a recognised type.
    /// </summary>
    public string giftImage;    /// <summary> 禮物圖名 </summary>
    public string giftShowName; /// <summary> 禮物 顯示名 </summary>

    /// <summary>
    /// Maps a GiftType string to its lowercase GiftImageName key; for example GiftType.COIN
    /// ("COIN") sets giftImage to "coin".
    /// </summary>
    public void setImageName(string _giftType)
    {
        // There is no default case, so NONE, null or any unlisted string matches nothing and
        // leaves giftImage unchanged; a reused Gift keeps its previous image instead of being
        // cleared.
        switch (_giftType)
        {
            case GiftType.RDD:
                this.giftImage = GiftImageName.RDD;
                break;
            case GiftType.BDD:
                this.giftImage = GiftImageName.BDD;
                break;
			case GiftType.COIN:
				this.giftImage = GiftImageName.COIN;
                break;
			case GiftType.ENERGY:
				this.giftImage = GiftImageName.ENERGY;
                break;
			case GiftType.TREASURE:
				this.giftImage = GiftImageName.TREASURE;
                break;
			case GiftType.CONSUMEITEM:
				this.giftImage = GiftImageName.CONSUMEITEM;
                break;
			case GiftType.GIFTPOINT:
				this.giftImage = GiftImageName.GIFTPOINT;
                break;
			case GiftType.LVUPITEM:
				this.giftImage = GiftImageName.LVUPITEM;
                break;
			case GiftType.CAT:
				this.giftImage = GiftImageName.CAT;
                break;
			case GiftType.PET:
				this.giftImage = GiftImageName.PET;
                break;
			case GiftType.ADDFRIEND:
				this.giftImage = GiftImageName.ADDFRIEND;
                break;
			case GiftType.SKIN:
				this.giftImage = GiftImageName.SKIN;
                break;            
        }
    }
    /// <summary>
    /// Has the same twelve cases as setImageName but copies display text from GiftShowName, so a
    /// new GiftType needs a case here and one in setImageName.
    /// </summary>
    public void setShowName(string _giftType)
    {
        // Unmatched input, including GiftType.NONE, leaves giftShowName untouched.
        switch (_giftType)
        {
            case GiftType.RDD:
                this.giftShowName = GiftShowName.RDD;
                break;
            case GiftType.BDD:
				this.giftShowName = GiftShowName.BDD;
                break;
			case GiftType.COIN:
				this.giftShowName = GiftShowName.COIN;
                break;
			case GiftType.ENERGY:
				this.giftShowName = GiftShowName.ENERGY;
                break;
			case GiftType.TREASURE:
				this.giftShowName = GiftShowName.TREASURE;
                break;
			case GiftType.CONSUMEITEM:
				this.giftShowName = GiftShowName.CONSUMEITEM;
                break;
			case GiftType.GIFTPOINT:
				this.giftShowName = GiftShowName.GIFTPOINT;
                break;
			case GiftType.LVUPITEM:
				this.giftShowName = GiftShowName.LVUPITEM;
                break;
			case GiftType.CAT:
				this.giftShowName = GiftShowName.CAT;
                break;
			case GiftType.PET:
				this.giftShowName = GiftShowName.PET;
                break;
			case GiftType.ADDFRIEND:
				this.giftShowName = GiftShowName.ADDFRIEND;
                break;
			case GiftType.SKIN:
				this.giftShowName = GiftShowName.SKIN;
                break;
        }
    }
}

/// <summary>
/// String case labels compare exactly and case-sensitively, so only these uppercase values match;
/// "coin" from GiftImageName would match nothing.
/// </summary>
public class GiftType
{
    /// <summary>
    /// Neither setImageName nor setShowName has a case for this value.
    /// </summary>
    public const string NONE = "NONE";  // 空值
    public const string RDD = "RDD";   // 紅鑽石
    public const string BDD = "BDD";   // 藍鑽石
	public const string COIN = "COIN";   // 金幣
	public const string ENERGY = "ENERGY";   // 體力
	public const string TREASURE = "TREASURE";   // 寶物
	public const string CONSUMEITEM = "CONSUMEITEM";   // 消耗型道具
	public const string GIFTPOINT = "GIFTPOINT";   // 禮物點數
	public const string LVUPITEM = "LVUPITEM";   // 升級材料
	public const string CAT = "CAT";   // 貓
	public const string PET = "PET";   // 寵物
	public const string ADDFRIEND = "ADDFRIEND";   // 增加好友首
	public const string SKIN = "SKIN";   // 造型
}

/// <summary>
/// These keys are lowercase forms of the GiftType strings. NONE is the only uppercase key, and
/// neither method assigns it.
/// </summary>
public class GiftImageName
{
    public const string NONE = "NONE";  // 空值
    public const string RDD = "rdd";
    public const string BDD = "bdd";
	public const string COIN = "coin";
	public const string ENERGY = "energy";
	public const string TREASURE = "treasure";
	public const string CONSUMEITEM = "consumeitem";
	public const string GIFTPOINT = "giftpoint";
	public const string LVUPITEM = "lvupitem";
	public const string CAT = "cat";
	public const string PET = "pet";
	public const string ADDFRIEND = "addfriend";
	public const string SKIN = "skin";
}

/// <summary>
/// The constants are declared in a different order from GiftType, but both methods pair them by
/// name, not by position.
/// </summary>
public class GiftShowName
{
    public const string NONE = "NONE";  // 空值
    public const string RDD = "紅鑽石";
    public const string BDD = "藍鑽石";
	public const string COIN = "金幣";
	public const string ENERGY = "餅乾";
	public const string GIFTPOINT = "禮物點數";
	public const string ADDFRIEND = "朋友邀請";
	public const string TREASURE = "treasure";
	public const string CONSUMEITEM = "consumeitem";
	public const string LVUPITEM = "lvupitem";
	public const string CAT = "cat";
	public const string PET = "pet";
	public const string SKIN = "造型";
}

/// <summary>
/// Inside Gift the simple name SourceType binds to the string field, not to this class, so code
/// there must write global::SourceType to reach these constants.
/// </summary>
public class SourceType
{
    public const string NONE = "NONE";  // 空值
    public const string ACTIVITY = "ACTIVITY";   // 活動
    public const string FRIEND = "FRIEND";   // 好友
    public const string DRAWGIFT = "DRAWGIFT";   // 抽獎道具
    public const string REWARD = "REWARD";   // 獎勵箱
}
