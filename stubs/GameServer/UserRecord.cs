// Stand-in for one user record of the CatTrip game server: the UserInfo the client reads at login, and what the server keeps beside it (all kept in the server's file).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class UserRecord
	{
		public UserRecord(JsonObject info, int socialType, string socialID)
		{
			Info = info;
			SocialType = socialType;
			SocialID = socialID;
		}

		// The login's "UserInfo", key for key: UserID, NickName, LV, Exp, Energy, ..., UserCat, UserPet, ..., UserStage.
		public JsonObject Info { get; }
		// 1 Facebook, 2 Google, 3 guest; 0 for the data file's players, who never log in.
		public int SocialType { get; set; }
		public string SocialID { get; set; }
		public bool Bot { get { return SocialType == 0; } }

		public string UserID { get { return (string)Info["UserID"]; } }
		public string Nickname { get { return (string)Info["NickName"]; } }
		[IndexerName("Field")]
		public int this[string key] { get { return (int)Info[key]; } set { Info[key] = value; } }
		public long EnergyTime { get { return (long)Info["EnergyTime"]; } set { Info["EnergyTime"] = value; } }

		// The entry of a user list ("UserCat", "UserStage"...) whose id ("CatID", "StageID"...) is id.
		public JsonObject Item(string list, int id)
		{
			string key = list.Substring(4) + "ID";
			return Info[list].AsArray().FirstOrDefault(n => (int)n[key] == id)?.AsObject();
		}

		public IEnumerable<JsonNode> Items(string list)
		{
			return Info[list].AsArray();
		}

		public JsonNode InUse(string list)
		{
			return Items(list).FirstOrDefault(n => (int)n["isUse"] == 1);
		}

		public int GiftPoint;
		public List<string> Friends = new List<string>();
		public List<string> Invites = new List<string>();              // friend invitations sent and not yet answered
		public Dictionary<string, long> CookieSent = new Dictionary<string, long>();   // friend → when the last cookie went (ms)
		public DateTime CookieDay;
		public int CookiePoints;                                                // gift points earned with cookies on CookieDay
		public List<JsonObject> Gifts = new List<JsonObject>();       // the mailbox, as getGiftBoxList sends it (+ "_Time")
		public int LastGift;
		public DateTime RewardDay;                                              // the day of the last daily login reward
		public HashSet<int> Done = new HashSet<int>();                 // activities whose task is done and paid
		public Dictionary<int, int> Collect = new Dictionary<int, int>();   // GAME_COLLECT activity → items collected
		public Run Run;
		public List<Order> Orders = new List<Order>();                // real-money orders not yet paid
	}

	// An open run (SingleRunStart → SingleRunEnd).
	public class Run
	{
		public int LogID, StageID, Revives;
		public int[] Clues;
	}

	// A real-money order from getPurchaseID, waiting for BuyDiamond.
	public class Order
	{
		public string PurchaseID, ProductID;
		public int StoreID;
	}
}
