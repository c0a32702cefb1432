// Stand-in for the CatTrip server's friends and rankings: invitations, energy cookies, and the stage, map and world rankings.
using System;
using System.Collections.Generic;
using System.Linq;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public static partial class CatTripServer
	{
		static ISFSObject getFriendList(UserRecord p, ISFSObject req)
		{
			ISFSObject r = Ok();
			r.PutInt("waitAddFriendCount", p.Invites.Count);
			r.PutSFSArray("FriendList", Arr(p.Friends.Select(FindUser).Select(f => {
				ISFSObject o = new SFSObject();
				o.PutUtfString("UserID", f.UserID);
				o.PutInt("LV", f["LV"]);
				o.PutInt("NotShowName", f["NotShowName"]);
				o.PutUtfString("SocialType", (f.Bot ? (int)f.Info["_SocialType"] : f.SocialType).ToString());
				o.PutUtfString("Nickname", f.Nickname);
				o.PutUtfString("ImageURL", string.Empty);
				o.PutUtfString("CatID", f.InUse("UserCat")["CatID"].ToString());
				o.PutLong("TimeLeft", Math.Max(0, p.CookieSent.GetValueOrDefault(f.UserID) + Rule("CookieHours") * 3600000L - Now));
				return o;
			}).ToArray()));
			return r;
		}

		// An invitation goes to the other user's mailbox as an ADDFRIEND gift; claiming it makes them friends. The data file's
		// players accept at once: their acceptance comes back to the inviter's mailbox the same way.
		static ISFSObject addFriend(UserRecord p, ISFSObject req)
		{
			UserRecord f = FindUser(req.GetUtfString("FriendID"));
			if (f == null || f == p) return Fail("AF001", "查無此玩家");
			if (p.Friends.Contains(f.UserID)) return Fail("AF002", "你們已經是好友了");
			if (p.Invites.Contains(f.UserID)) return Fail("AF003", "已經邀請過了，等待朋友回覆");
			p.Invites.Add(f.UserID);
			if (f.Bot) Give(p, "FRIEND", f.UserID, f.Nickname, "好友邀請", "ADDFRIEND", "0", 1);
			else Give(f, "FRIEND", p.UserID, p.Nickname, "好友邀請", "ADDFRIEND", "0", 1);
			return Ok();
		}

		static void Befriend(UserRecord p, string userID)
		{
			UserRecord f = FindUser(userID);
			if (f == null || f == p) return;
			if (!p.Friends.Contains(f.UserID)) p.Friends.Add(f.UserID);
			if (!f.Friends.Contains(p.UserID)) f.Friends.Add(p.UserID);
			p.Invites.Remove(f.UserID);
			f.Invites.Remove(p.UserID);
		}

		// One cookie to a friend every CookieHours: the friend gets an energy gift, the sender CookieGiftPoint gift points (CookieDailyMax a day).
		static ISFSObject sendEnergyCookie(UserRecord p, ISFSObject req)
		{
			UserRecord f = FindUser(req.GetUtfString("FriendID"));
			if (f == null || !p.Friends.Contains(f.UserID)) return Fail("EC001", "不是你的好友");
			if (Now - p.CookieSent.GetValueOrDefault(f.UserID) < Rule("CookieHours") * 3600000L) return Fail("EC002", "冷卻時間還沒到");
			p.CookieSent[f.UserID] = Now;
			if (!f.Bot) Give(f, "FRIEND", p.UserID, p.Nickname, "好友送的餅乾", "ENERGY", "0", 1);
			if (!Today(p.CookieDay)) {
				p.CookieDay = Clock().Date;
				p.CookiePoints = 0;
			}
			int points = Math.Min(Rule("CookieGiftPoint"), Rule("CookieDailyMax") - p.CookiePoints);
			p.CookiePoints += points;
			p.GiftPoint += points;
			ISFSObject r = Ok();
			r.PutInt("GiftPoint", p.GiftPoint);
			return r;
		}

		static ISFSObject setNotShowName(UserRecord p, ISFSObject req)
		{
			p["NotShowName"] = req.GetInt("NotShowName") == 1 ? 1 : 0;
			ISFSObject r = Ok();
			r.PutInt("NotShowName", p["NotShowName"]);
			return r;
		}

		// ---- rankings: the user and the friends (every friend, played or not, so that each stage's list is as long), best first ----

		static int StageScore(UserRecord p, int stageID)
		{
			return p.Item("UserStage", stageID)?.I("SingleMaxScore") ?? 0;
		}

		static int MapScore(UserRecord p, int mapID)
		{
			return Row("MapList", "MapID", mapID)?["StageList"].AsArray().Sum(s => StageScore(p, s.I("StageID"))) ?? 0;
		}

		static List<UserRecord> Circle(UserRecord p)
		{
			return new[] { p }.Concat(p.Friends.Select(FindUser)).ToList();
		}

		static List<UserRecord> StageRanking(UserRecord p, int stageID)
		{
			return Circle(p).OrderByDescending(x => StageScore(x, stageID)).ToList();
		}

		static ISFSObject StageRank(UserRecord x, int stageID, int lastRank, int rank, bool withNotShowName)
		{
			ISFSObject o = RankEntry(x, rank, withNotShowName);
			o.PutInt("StageID", stageID);
			o.PutInt("LastRank", lastRank);
			o.PutInt("SingleMaxScore", StageScore(x, stageID));
			return o;
		}

		static ISFSObject RankEntry(UserRecord x, int rank, bool withNotShowName)
		{
			ISFSObject o = new SFSObject();
			o.PutInt("Rank", rank);
			o.PutInt("CatID", x.InUse("UserCat").I("CatID"));
			o.PutInt("LV", x["LV"]);
			o.PutInt("PetID", x.InUse("UserPet")?.I("PetID") ?? 0);
			o.PutUtfString("UserID", x.UserID);
			if (withNotShowName) o.PutInt("NotShowName", x["NotShowName"]);
			o.PutUtfString("Nickname", x.Nickname);
			return o;
		}

		static ISFSObject MapRank(UserRecord x, int mapID, int rank)
		{
			ISFSObject o = RankEntry(x, rank, true);
			o.PutInt("MapID", mapID);
			o.PutInt("TotalScore", MapScore(x, mapID));
			return o;
		}

		static ISFSObject getStageFriendRank(UserRecord p, ISFSObject req)
		{
			int stageID = req.GetInt("StageID");
			if (Stage(stageID) == null) return Fail("SR001", "沒有這個關卡");
			ISFSObject r = Ok();
			r.PutSFSArray("StageFriendRankList", Arr(StageRanking(p, stageID).Select((x, i) => StageRank(x, stageID, i + 1, i + 1, true)).ToArray()));
			return r;
		}

		static ISFSObject getMapFriendRank(UserRecord p, ISFSObject req)
		{
			int mapID = req.GetInt("MapID");
			if (Row("MapList", "MapID", mapID) == null) return Fail("MR001", "沒有這張地圖");
			ISFSObject r = Ok();
			r.PutSFSArray("MapFriendRankList", Arr(Circle(p).OrderByDescending(x => MapScore(x, mapID)).Select((x, i) => MapRank(x, mapID, i + 1)).ToArray()));
			return r;
		}

		// The RankCount best of every user who scored on the map, then the user's own entry (Rank RankCount+1 when not among them).
		static ISFSObject getMapAllUserRank(UserRecord p, ISFSObject req)
		{
			int mapID = req.GetInt("MapID"), count = Math.Max(0, req.GetInt("RankCount"));
			if (Row("MapList", "MapID", mapID) == null) return Fail("AR001", "沒有這張地圖");
			List<UserRecord> all = Users.Where(x => x == p || MapScore(x, mapID) > 0).OrderByDescending(x => MapScore(x, mapID)).ToList();
			int mine = all.IndexOf(p) + 1;
			ISFSObject r = Ok();
			r.PutSFSArray("MapAllUserRankList", Arr(all.Take(count).Select((x, i) => MapRank(x, mapID, i + 1))
				.Append(MapRank(p, mapID, mine <= count ? mine : count + 1)).ToArray()));
			return r;
		}
	}
}
