// Stand-in for the CatTrip server's activities, rewards and mailbox: daily and task rewards, gift points and their draw, the mailbox.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public static partial class CatTripServer
	{
		// Puts a gift in the user's mailbox (GiftBoxMax at most: the oldest goes); it keeps GiftBoxDays days.
		static void Give(UserRecord p, string sourceType, string sourceID, string sourceName, string giftName, string giftType, string giftID, int count)
		{
			p.Gifts.Add(new JsonObject {
				["id"] = ++p.LastGift, ["SourceID"] = sourceID, ["SourceType"] = sourceType, ["SourceName"] = sourceName,
				["GiftType"] = giftType, ["GiftID"] = giftID, ["GiftCount"] = count.ToString(), ["GiftName"] = giftName, ["_Time"] = Now
			});
			if (p.Gifts.Count > Rule("GiftBoxMax")) p.Gifts.RemoveAt(0);
		}

		static void Give(UserRecord p, string sourceType, string sourceID, string name, JsonNode gift)
		{
			Give(p, sourceType, sourceID, name, name, (string)gift["GiftType"], (string)gift["GiftID"], gift.I("GiftCount"));
		}

		static void ExpireGifts(UserRecord p)
		{
			p.Gifts.RemoveAll(g => Now - (long)g["_Time"] > Rule("GiftBoxDays") * 86400000L);
		}

		static bool Today(DateTime day)
		{
			return day == Clock().Date;
		}

		static ISFSObject getActivityList(UserRecord p, ISFSObject req)
		{
			ISFSObject r = new SFSObject();
			r.PutSFSArray("ActivityList", Arr(List("ActivityList").Select(a => {
				ISFSObject o = Sfs(a);
				o.PutBool("Done", (string)a["TaskType"] == "LOGIN" ? Today(p.RewardDay) : p.Done.Contains(a.I("ID")));
				return o;
			}).ToArray()));
			return r;
		}

		// The first call of a day pays the day's gift points and each active LOGIN activity's gift (to the mailbox); later calls that day pay nothing.
		static ISFSObject loginReward(UserRecord p, ISFSObject req)
		{
			bool first = !Today(p.RewardDay);
			if (first) {
				p.RewardDay = Clock().Date;
				p.GiftPoint += Rule("DailyGiftPoint");
			}
			return PayActivities(p, List("ActivityList").Where(a => first && a.I("Active") == 1 && (string)a["TaskType"] == "LOGIN").ToList());
		}

		// Counts the items collected for a GAME_COLLECT activity, then pays each task (friends, stage passed, treasures, collection) newly achieved.
		static ISFSObject taskReward(UserRecord p, ISFSObject req)
		{
			JsonNode collect = Row("ActivityList", "ID", req.GetInt("ActivityID"));
			if (collect != null && (string)collect["TaskType"] == "GAME_COLLECT" && req.GetInt("eatCount") > 0)
				p.Collect[collect.I("ID")] = p.Collect.GetValueOrDefault(collect.I("ID")) + req.GetInt("eatCount");
			List<JsonNode> done = List("ActivityList").Where(a => a.I("Active") == 1 && !p.Done.Contains(a.I("ID")) && Achieved(p, a)).ToList();
			p.Done.UnionWith(done.Select(a => a.I("ID")));
			return PayActivities(p, done);
		}

		static bool Achieved(UserRecord p, JsonNode activity)
		{
			int n = activity.I("TaskValue2");
			switch ((string)activity["TaskType"]) {
				case "FRIEND_COUNT": return p.Friends.Count >= n;
				case "STAGE_PASS": return p.Item("UserStage", n)?.I("Status") == 2;
				case "TREASURE_COUNT": return p.Items("UserTreasure").Sum(t => t.I("Count")) >= n;
				case "GAME_COLLECT": return p.Collect.GetValueOrDefault(activity.I("ID")) >= n;
			}
			return false;
		}

		// Puts each activity's gift in the mailbox and answers with their task types.
		static ISFSObject PayActivities(UserRecord p, List<JsonNode> activities)
		{
			foreach (JsonNode a in activities) Give(p, "ACTIVITY", a.I("ID").ToString(), (string)a["Name"], a["_Gift"]);
			ISFSObject r = Ok();
			r.PutSFSArray("ActivityList", Arr(activities, "TaskType"));
			return r;
		}

		static ISFSObject getGameCollectCount(UserRecord p, ISFSObject req)
		{
			ISFSObject r = Ok();
			r.PutInt("CurrentCount", p.Collect.GetValueOrDefault(req.GetInt("ActivityID")));
			return r;
		}

		static ISFSObject getUserGiftPoint(UserRecord p, ISFSObject req)
		{
			ISFSObject r = Ok();
			r.PutInt("GiftPoint", p.GiftPoint);
			return r;
		}

		// A draw costs GiftDraw's Cost in gift points and picks one of its five gifts by Ratio; the prize goes to the mailbox.
		static ISFSObject drawGift(UserRecord p, ISFSObject req)
		{
			JsonNode draw = Data["GiftDraw"];
			if (p.GiftPoint < draw.I("Cost")) return Fail("DG001", "禮物點數不足");
			p.GiftPoint -= draw.I("Cost");
			JsonArray set = draw["Set"].AsArray();
			JsonNode prize = Pick(set, "Ratio");
			Give(p, "DRAWGIFT", "0", "禮物抽獎", prize);
			ISFSObject r = Ok();
			r.PutInt("GiftPoint", p.GiftPoint);
			r.PutInt("DrawingNumber", set.IndexOf(prize));
			r.PutSFSArray("DrawingSet", Arr(set));
			return r;
		}

		static ISFSObject getGiftBoxList(UserRecord p, ISFSObject req)
		{
			ExpireGifts(p);
			ISFSObject r = new SFSObject();
			r.PutSFSArray("UserGiftList", Arr(p.Gifts));
			return r;
		}

		// Claims a mailbox gift: it is added to the user (ADDFRIEND makes its sender a friend).
		static ISFSObject getGift(UserRecord p, ISFSObject req)
		{
			ExpireGifts(p);
			JsonObject gift = p.Gifts.Find(g => g.I("id") == req.GetInt("id"));
			if (gift == null) return Fail("GG001", "沒有這個禮物");
			p.Gifts.Remove(gift);
			string type = (string)gift["GiftType"];
			int id = int.TryParse((string)gift["GiftID"], out int n) ? n : 0, count = int.TryParse((string)gift["GiftCount"], out n) ? n : 0;
			ISFSObject r = Ok();
			r.PutBool("SendGift", true);
			r.PutUtfString("GiftType", type);
			switch (type) {
				case "COIN":
				case "BDD":
				case "RDD":
				case "ENERGY":
					string key = type == "COIN" ? "Coin" : type == "BDD" ? "BlueDiamond" : type == "RDD" ? "RedDiamond" : "ExtraEnergy";
					p[key] += count;
					if (type != "ENERGY") PutWallet(r, p, key);
					break;
				case "GIFTPOINT":
					p.GiftPoint += count;
					break;
				case "CONSUMEITEM":
				case "LVUPITEM":
				case "TREASURE":
					JsonObject item = p.Item(type == "CONSUMEITEM" ? "UserConsumeItem" : type == "LVUPITEM" ? "UserLevelUpItem" : "UserTreasure", id);
					if (item == null) return Fail("GG002", "沒有這個道具");
					item.Plus("Count", count);
					if (type == "CONSUMEITEM") r.PutSFSObject("UserConsumeItem", Sfs(item));
					break;
				case "CAT":
				case "PET":
					JsonObject own = p.Item(type == "CAT" ? "UserCat" : "UserPet", id);
					if (own != null) own["Status"] = 1;
					break;
				case "ADDFRIEND":
					Befriend(p, (string)gift["SourceID"]);
					PutChanged(r, "UserCat", UnlockCats(p), catSkinKeys);
					break;
				case "SKIN":
					// GiftID is the cat; the gift is its first skin not owned yet
					JsonObject cat = p.Item("UserCat", id);
					JsonNode skin = cat?["UserCatSkin"].AsArray().FirstOrDefault(s => s.I("SkinOwn") == 0);
					if (skin == null) return Fail("GG003", "沒有這個造型");
					skin["SkinOwn"] = 1;
					PutChanged(r, "UserCat", new JsonNode[] { cat }, catSkinKeys);
					break;
			}
			return r;
		}

		// A free reward, once each: 1 for liking the fan page, 2 for rating the game (rewardAdCode 1 paid, 0 paid before, -1 no such reward).
		static ISFSObject setRewardAd(UserRecord p, ISFSObject req)
		{
			int type = req.GetInt("RewardAdType");
			string flag = type == 1 ? "FBLike" : type == 2 ? "StoreRate" : null;
			int code = flag == null ? -1 : p[flag] == 1 ? 0 : 1;
			if (code == 1) {
				p[flag] = 1;
				JsonNode gift = Data["Rules"]["RewardAd"][type.ToString()];
				Give(p, "REWARD", type.ToString(), (string)gift["Name"], gift);
			}
			ISFSObject r = Ok();
			r.PutInt("rewardAdCode", code);
			return r;
		}
	}
}
