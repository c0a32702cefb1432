// Stand-in for the CatTrip server's sign-in: its web hosts (version notice, sign-in result pages), the sign-in services' profiles (Facebook,
// Google+) for the tokens it issued, the zone's login and the tables the login chain loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text.Json.Nodes;
using System.Web;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

namespace GameServer
{
	public static partial class CatTripServer
	{
		// Answers a URL of the game's own web hosts (cattrip.example, social.example) and of the sign-in services' profiles
		// (graph.facebook.com, www.googleapis.com); null for any other host.
		// Pages other than the version notice, the sign-in result and the profiles (the activity images, the pictures...) are empty.
		public static string HandleHttp(string url)
		{
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri)) return null;
			int service = Array.IndexOf(profileHosts, uri.Host) + 1;
			if (service > 0) return Profile(uri, service);
			if (uri.Host != "cattrip.example" && uri.Host != "social.example") return null;
			if (uri.AbsolutePath == "/CatTrip/getVersion") {
				JsonObject notice = Data["Notice"].DeepClone().AsObject();
				notice["result"] = "success";
				return notice.ToJsonString(jsonOptions);
			}
			if (uri.AbsolutePath != "/CatTrip/SocialResult") return string.Empty;
			NameValueCollection q = HttpUtility.ParseQueryString(uri.Query);
			string page = SignIn(q["code"] ?? string.Empty, q["state"] ?? string.Empty, q["Login"], q["Register"]);
			Save();
			return "/login_close?" + page;
		}

		// The hosts of the sign-in services' profiles, by social type (1 Facebook, 2 Google+).
		static readonly string[] profileHosts = { "graph.facebook.com", "www.googleapis.com" };

		// The signed-in user's profile, for a token this server issued to an account of that service: Facebook's /v2.0/me with its
		// picture (picture.data.url), Google+'s /plus/v1/people/me (image.url); the picture is a blank placeholder on the same host.
		// Another token is refused (HTTP 400 or 401), which leaves WWW.text empty on the phone.
		static string Profile(Uri uri, int type)
		{
			string me = type == 1 ? "v2.0/me" : "plus/v1/people/me";
			if (uri.AbsolutePath.Trim('/') != me) return string.Empty;
			string[] account = (Account(HttpUtility.ParseQueryString(uri.Query)["access_token"]) ?? string.Empty).Split(':', 2);
			if (account[0] != type.ToString()) return string.Empty;
			string id = account[1];
			JsonObject picture = new JsonObject { ["url"] = "https://" + uri.Host + "/" + Uri.EscapeDataString(id) + "/picture" };
			JsonObject profile = new JsonObject { ["id"] = id };
			if (type == 1) profile["picture"] = new JsonObject { ["data"] = picture };
			else profile["image"] = picture;
			return profile.ToJsonString(jsonOptions);
		}

		// The result page of a sign-in, as GameData.WebViewCallBack parses it: Result=R&SocialType=T&SocialToken=K&SocialID=I.
		// Result 1 signed in, 0 refused; binding a guest: 2 bound, 3 no guest ID, 4 failed, 5 the social account has its own user, 6 already bound.
		static string SignIn(string code, string state, string login, string register)
		{
			if (register == "true") return Issue(3, "guest" + ++lastGuest, "1");
			if (login == "true") return Account(code) == Key(3, state) ? Issue(3, state, "1") : Page("0", 3, state, string.Empty);
			// An OAuth redirect: the code names the signed-in account; the state names the service, and for a bind the guest (@SocialID@SocialToken...).
			int type = state.StartsWith("2xxfacebook") ? 1 : state.StartsWith("google") ? 2 : 0;
			string[] bind = state.Split('@');
			if (type == 0 || code == string.Empty) return Page("0", type, code, string.Empty);
			if (bind.Length == 1) return Issue(type, code, "1");
			if (bind.Length < 3 || bind[1] == string.Empty) return Page("3", type, code, string.Empty);
			string guest = bind.Skip(2).Select(Account).FirstOrDefault(k => k != null);   // the guest's token (a social ID may hold '@')
			if (guest != null && !guest.StartsWith("3:")) return Page("6", type, code, string.Empty);
			UserRecord p = guest == Key(3, bind[1]) ? FindAccount(3, bind[1]) : null;
			if (p == null) return Page("4", type, code, string.Empty);
			if (FindAccount(type, code) != null) return Page("5", type, code, string.Empty);
			p.SocialType = type;
			p.SocialID = code;
			Revoke(guest);
			return Issue(type, code, "2");
		}

		// A new sign-in token for the account; the account's earlier tokens no longer log in.
		static string Issue(int type, string id, string result)
		{
			Revoke(Key(type, id));
			string token = Guid.NewGuid().ToString("N");
			tokens[token] = Key(type, id);
			return Page(result, type, id, token);
		}

		static void Revoke(string account)
		{
			foreach (string token in tokens.Where(t => t.Value == account).Select(t => t.Key).ToList()) tokens.Remove(token);
		}

		static UserRecord FindAccount(int type, string id)
		{
			return Users.Find(x => x.SocialType == type && x.SocialID == id);
		}

		static string Page(string result, int type, string id, string token)
		{
			string name = type == 1 ? "facebook" : type == 2 ? "google" : "guest";
			return "Result=" + result + "&SocialType=" + name + "&SocialToken=" + token + "&SocialID=" + id;
		}

		static string Key(int type, string id)
		{
			return type + ":" + id;
		}

		static string Account(string token)
		{
			return token != null && tokens.TryGetValue(token, out string key) ? key : null;
		}

		// LoginRequest("", "", "CatTrip", {SocialType, SocialID, SocialToken, ...}): only with a token the server issued for that account.
		static void Login(Session s, LoginRequest req)
		{
			ISFSObject a = req.Params;
			string error = s.Record != null ? "Already logged in"
				: req.ZoneName != (string)Data["Server"]["Zone"] ? "Zone " + req.ZoneName + " does not exist"
				: a == null || Account(a.GetUtfString("SocialToken")) != Key(a.GetInt("SocialType"), a.GetUtfString("SocialID")) ? "Login failed: invalid sign-in"
				: null;
			if (error != null) {
				s.Push(SFSEvent.LOGIN_ERROR, new Hashtable { ["errorMessage"] = error, ["errorCode"] = (short)2 });
				return;
			}
			int type = a.GetInt("SocialType");
			string id = a.GetUtfString("SocialID");
			UserRecord p = FindAccount(type, id);
			if (p == null) {
				lastUser++;
				Users.Add(p = new UserRecord(NewInfo((100000000 + lastUser).ToString("000-000-000"), "喵友" + lastUser, 1), type, id));
			}
			s.Record = p;
			s.User = new User(s.Id, p.UserID);
			Refill(p);
			ISFSObject data = Ok();
			data.PutSFSObject("UserInfo", Sfs(p.Info));
			s.Push(SFSEvent.LOGIN, new Hashtable { ["user"] = s.User, ["zone"] = req.ZoneName, ["data"] = data });
		}

		// A new user from the data file: level 1, the first cat and pet owned and used, every other item listed with nothing of it,
		// the maps of level 1 open with their first stage.
		static JsonObject NewInfo(string userID, string nickname, int lv)
		{
			JsonNode rules = Data["Rules"];
			JsonArray stages = new JsonArray();
			JsonArray maps = new JsonArray(List("MapList").Select(m => {
				int open = lv >= m.I("_UnlockLV") ? 1 : 0;
				foreach (JsonNode s in m["StageList"].AsArray())
					stages.Add(new JsonObject { ["StageID"] = s.I("StageID"), ["Status"] = s.I("StageIndex") == 1 ? open : 0, ["Medals"] = 0, ["SingleMaxScore"] = 0, ["SingleMaxLength"] = 0 });
				return (JsonNode)new JsonObject { ["MapID"] = m.I("MapID"), ["Status"] = open };
			}).ToArray());
			int firstCat = List("CatList")[0].I("CatID"), firstPet = List("PetList")[0].I("PetID");
			return new JsonObject {
				["UserID"] = userID, ["NickName"] = nickname, ["LV"] = lv, ["Exp"] = lv > 1 ? LevelExp(lv - 1) : 0,
				["Energy"] = rules.I("MaxEnergy"), ["ExtraEnergy"] = 0, ["EnergyTime"] = Now,
				["Coin"] = rules.I("Coin"), ["BlueDiamond"] = rules.I("BlueDiamond"), ["RedDiamond"] = rules.I("RedDiamond"),
				["HadPay"] = 0, ["FBLike"] = 0, ["StoreRate"] = 0, ["NotShowName"] = 0,
				["UserCat"] = new JsonArray(List("CatList").Select(c => (JsonNode)new JsonObject {
					["CatID"] = c.I("CatID"), ["HPLV"] = 1, ["Status"] = c.I("CatID") == firstCat ? 1 : Locked(c) ? -1 : 0,
					["isUse"] = c.I("CatID") == firstCat ? 1 : 0, ["UseSkin"] = 0,
					["UserCatSkin"] = new JsonArray(c["_Skins"].AsArray().Select(k => (JsonNode)new JsonObject { ["SkinIndex"] = (int)k, ["SkinOwn"] = 0 }).ToArray()),
					["UserCatSkill"] = new JsonArray(c["CatSkill"].AsArray().Select(k => (JsonNode)new JsonObject { ["SkillIndex"] = k.I("SkillIndex"), ["SkillLV"] = 1 }).ToArray())
				}).ToArray()),
				["UserPet"] = new JsonArray(List("PetList").Select(x => (JsonNode)new JsonObject {
					["PetID"] = x.I("PetID"), ["PetSkillLV"] = 1, ["Status"] = x.I("PetID") == firstPet ? 1 : 0, ["isUse"] = x.I("PetID") == firstPet ? 1 : 0 }).ToArray()),
				["UserConsumeItem"] = new JsonArray(List("ConsumeItemList").Select(x => (JsonNode)new JsonObject {
					["ConsumeItemID"] = x.I("ConsumeItemID"), ["Count"] = (int?)rules["ConsumeItem"][x.I("ConsumeItemID").ToString()] ?? 0 }).ToArray()),
				["UserLevelUpItem"] = new JsonArray(List("LevelUpItemList").Select(x => (JsonNode)new JsonObject {
					["LevelUpItemID"] = x.I("LevelUpItemID"), ["Count"] = (int?)rules["LevelUpItem"]?[x.I("LevelUpItemID").ToString()] ?? 0, ["UsedCount"] = 0, ["isRedeemAward"] = 0 }).ToArray()),
				["UserTreasure"] = new JsonArray(List("TreasureList").Select(x => (JsonNode)new JsonObject { ["TreasureID"] = x.I("TreasureID"), ["Count"] = 0 }).ToArray()),
				["UserClue"] = new JsonArray(List("ClueList").Select(x => (JsonNode)new JsonObject { ["ClueID"] = x.I("ClueID"), ["Count"] = 0 }).ToArray()),
				["UserMap"] = maps,
				["UserStage"] = stages
			};
		}

		// One of the data file's other players: its level, the cat and pet it uses and its best scores (those stages cleared).
		static UserRecord NewBot(JsonNode bot)
		{
			UserRecord p = new UserRecord(NewInfo((string)bot["UserID"], (string)bot["NickName"], bot.I("LV")), 0, null);
			p["NotShowName"] = bot.I("NotShowName");
			p.Info["_SocialType"] = bot.I("SocialType");
			foreach (string list in new[] { "UserCat", "UserPet" }) {
				JsonObject own = p.Item(list, bot.I(list.Substring(4) + "ID"));
				foreach (JsonNode n in p.Items(list)) n["isUse"] = n == own ? 1 : 0;
				own["Status"] = 1;
			}
			foreach (KeyValuePair<string, JsonNode> score in bot["Scores"].AsObject()) {
				JsonObject stage = p.Item("UserStage", int.Parse(score.Key));
				stage["Status"] = 2;
				stage["SingleMaxScore"] = (int)score.Value;
				stage["Medals"] = Medals((int)score.Value);
			}
			return p;
		}

		static ISFSObject getGlobalTable(UserRecord p, ISFSObject req)
		{
			string[] flags = { "getAllLevels", "getAllCats", "getAllPets", "getAllConsumeItems", "getAllLevelUpItems", "getAllTreasures", "getAllClues", "getAllMaps" };
			string[] tables = { "LevelList", "CatList", "PetList", "ConsumeItemList", "LevelUpItemList", "TreasureList", "ClueList", "MapList" };
			ISFSObject r = new SFSObject();
			for (int i = 0; i < flags.Length; i++)
				if (req.GetBool(flags[i])) {
					r.PutSFSArray(tables[i], Arr(List(tables[i])));
					r.PutUtfString(tables[i] + "Json", Json(List(tables[i])));
				}
			return r;
		}
	}
}
