// Stand-in for the CatTrip server's energy and runs: energy refill and spending, opening a run, reviving, and the rewards of a reported run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public static partial class CatTripServer
	{
		// One energy comes back every EnergySeconds up to MaxEnergy; EnergyTime is when the point being refilled began.
		static void Refill(UserRecord p)
		{
			long step = Rule("EnergySeconds") * 1000L, n = (Now - p.EnergyTime) / step;
			if (p["Energy"] >= Rule("MaxEnergy") || n <= 0) return;
			p["Energy"] = (int)Math.Min(Rule("MaxEnergy"), p["Energy"] + n);
			p.EnergyTime = p["Energy"] >= Rule("MaxEnergy") ? Now : p.EnergyTime + n * step;
		}

		// The energy detail the client reads as element 0 of "Energy Detail" (or "UserEnergy").
		static ISFSArray EnergyDetail(UserRecord p)
		{
			ISFSObject o = new SFSObject();
			PutWallet(o, p, "Energy", "ExtraEnergy");
			o.PutLong("EnergyTime", p.EnergyTime);
			o.PutLong("NowTime", Now);
			return Arr(o);
		}

		static ISFSObject getEnergy(UserRecord p, ISFSObject req)
		{
			Refill(p);
			ISFSObject r = new SFSObject();
			r.PutInt("result", 0);
			r.PutSFSArray("Energy Detail", EnergyDetail(p));
			return r;
		}

		// A run costs one energy: the refilling kind first, then the extra (bought or given) kind; result 2 when there is none.
		static ISFSObject minusEnergy(UserRecord p, ISFSObject req)
		{
			Refill(p);
			int result = 0;
			if (p["Energy"] > 0) {
				if (p["Energy"] >= Rule("MaxEnergy")) p.EnergyTime = Now;
				p["Energy"]--;
			} else if (p["ExtraEnergy"] > 0) p["ExtraEnergy"]--;
			else result = 2;
			ISFSObject r = new SFSObject();
			r.PutInt("result", result);
			r.PutSFSArray("Energy Detail", EnergyDetail(p));
			return r;
		}

		// Opens a run on an open stage with an owned cat (and pet), taking the equipped consume items.
		static ISFSObject SingleRunStart(UserRecord p, ISFSObject req)
		{
			int stageID = req.GetInt("StageID");
			JsonNode stage = Stage(stageID), cat = Owned(p, "UserCat", req.GetInt("CatID")), pet = Owned(p, "UserPet", req.GetInt("PetID"));
			int[] items = req.GetIntArray("ConsumeItem") ?? new int[0], treasures = req.GetIntArray("Treasure") ?? new int[0], awards = req.GetIntArray("Award") ?? new int[0];
			if (stage == null || p.Item("UserStage", stageID).I("Status") < 1) return Fail("RS001", "關卡尚未開啟");
			if (cat == null) return Fail("RS002", "沒有這隻貓咪");
			if (req.GetInt("PetID") != 0 && pet == null) return Fail("RS003", "沒有這隻寵物");
			if (items.Length > 5 || treasures.Length + awards.Length > 3) return Fail("RS004", "裝備太多了");
			if (items.GroupBy(id => id).Any(g => (p.Item("UserConsumeItem", g.Key)?.I("Count") ?? 0) < g.Count())
				|| treasures.Any(id => (p.Item("UserTreasure", id)?.I("Count") ?? 0) < 1)
				|| awards.Any(id => p.Item("UserLevelUpItem", id)?.I("isRedeemAward") != 1))
				return Fail("RS005", "沒有這個道具");
			foreach (int id in items) p.Item("UserConsumeItem", id).Plus("Count", -1);
			p.Run = new Run { LogID = ++lastLog, StageID = stageID, Clues = stage["Clue"].AsArray().Select(c => (int)c).ToArray() };
			ISFSObject r = Ok();
			r.PutIntArray("Clue", p.Run.Clues);
			r.PutInt("LogID", p.Run.LogID);
			r.PutUtfString("RunData", Layout(stage));
			r.PutSFSObject("RunEffect", RunEffect(cat, pet, items.Select(id => Row("ConsumeItemList", "ConsumeItemID", id))
				.Concat(treasures.Select(id => Row("TreasureList", "TreasureID", id))).Concat(awards.Select(id => Row("LevelUpItemList", "LevelUpItemID", id)))));
			r.PutSFSArray("UserConsumeItem", Arr(items.Distinct().Select(id => p.Item("UserConsumeItem", id))));
			return r;
		}

		// The run's effects: the cat's HP (basicHP) plus the "_Effect" [value, trigger time, keep time] of the cat's and pet's skill
		// levels and of the equipment (consume items, treasures, level-up awards), added up by key.
		static ISFSObject RunEffect(JsonNode cat, JsonNode pet, IEnumerable<JsonNode> equipment)
		{
			JsonNode catData = Row("CatList", "CatID", cat.I("CatID"));
			IEnumerable<JsonNode> sources = cat["UserCatSkill"].AsArray().Select(k => SkillLevels(catData, k.I("SkillIndex"))[k.I("SkillLV") - 1]);
			if (pet != null) sources = sources.Append(PetLevels(pet.I("PetID"))[pet.I("PetSkillLV") - 1]);
			Dictionary<string, double[]> sum = new Dictionary<string, double[]> {
				["basicHP"] = new double[] { catData["CatHP"].AsArray().First(h => h.I("LV") == cat.I("HPLV")).I("HP"), 0, 0 }
			};
			foreach (JsonNode source in sources.Concat(equipment))
				foreach (KeyValuePair<string, JsonNode> e in source["_Effect"]?.AsObject() ?? new JsonObject()) {
					if (!sum.TryGetValue(e.Key, out double[] s)) sum[e.Key] = s = new double[3];
					for (int i = 0; i < 3; i++) s[i] += (double)e.Value[i];
				}
			ISFSObject effects = new SFSObject();
			foreach (KeyValuePair<string, double[]> e in sum) {
				ISFSObject o = new SFSObject();
				o.PutDouble("EffectValue", e.Value[0]);
				o.PutDouble("EffectTriggerTime", e.Value[1]);
				o.PutDouble("EffectKeepTime", e.Value[2]);
				effects.PutSFSObject(e.Key, o);
			}
			return effects;
		}

		// Revives in the open run: 1 buys a potion with coins, 2 uses an owned potion, 3 pays diamonds, 4 after a rewarded video.
		// As the client counts them, each revive but an owned potion raises the next price: (n+1) times the potion price or ReviveDiamond.
		static ISFSObject RunRevive(UserRecord p, ISFSObject req)
		{
			Run run = p.Run;
			if (run == null || run.LogID != req.GetInt("RunLog")) return Fail("RR001", "找不到這場遊戲");
			JsonNode potion = List("ConsumeItemList").First(c => (string)c["ConsumeItemName"] == "復活藥水");
			JsonObject owned = p.Item("UserConsumeItem", potion.I("ConsumeItemID"));
			ISFSObject r = Ok();
			switch (req.GetInt("reviveType")) {
				case 1:
					int cost = potion.I("ConsumeItemBuyCoin") * (run.Revives + 1);
					if (!PayCoin(p, cost)) return Fail("RR002", "金幣不足");
					r.PutInt("addCoin", -cost);
					PutWallet(r, p, "Coin");
					break;
				case 2:
					if (owned.I("Count") < 1) return Fail("RR003", "沒有復活藥水");
					owned.Plus("Count", -1);
					r.PutSFSObject("UserConsumeItem", Sfs(owned));
					return r;
				case 3:
					if (!PayDiamond(p, Rule("ReviveDiamond") * (run.Revives + 1))) return Fail("RR004", "鑽石不足");
					PutWallet(r, p, "BlueDiamond", "RedDiamond");
					break;
				case 4:
					break;
				default:
					return Fail("RR006", "沒有這種復活方式");
			}
			run.Revives++;
			return r;
		}

		// Closes the open run and pays it: its coins, experience (maybe a level), the stage's records and medals (a clear opens the
		// next stage), the kicked box's prize, the clues found (three kinds make a treasure), cats it unlocks; the score it shows
		// adds StageItemScore for each stage item; then the stage's friend ranking.
		static ISFSObject SingleRunEnd(UserRecord p, ISFSObject req)
		{
			Run run = p.Run;
			if (run == null || run.LogID != req.GetInt("LogID")) return Fail("RE001", "找不到這場遊戲");
			p.Run = null;
			bool clear = req.GetBool("Clear");
			int score = Math.Max(0, req.GetInt("Score")), length = Math.Max(0, req.GetInt("Length")), coin = Math.Max(0, req.GetInt("Coin"));
			List<UserRecord> before = StageRanking(p, run.StageID);
			bool played = StageScore(p, run.StageID) > 0;

			List<JsonNode> maps = new List<JsonNode>(), stages = new List<JsonNode>(), treasures = new List<JsonNode>(), lvups = new List<JsonNode>(), clues = new List<JsonNode>();
			JsonObject us = p.Item("UserStage", run.StageID);
			int medals = clear ? Medals(score) : 0;
			if (score > us.I("SingleMaxScore") || length > us.I("SingleMaxLength") || medals > us.I("Medals")) stages.Add(us);
			us["SingleMaxScore"] = Math.Max(score, us.I("SingleMaxScore"));
			us["SingleMaxLength"] = Math.Max(length, us.I("SingleMaxLength"));
			us["Medals"] = Math.Max(medals, us.I("Medals"));
			if (clear && us.I("Status") == 1) {
				us["Status"] = 2;
				stages.Add(us);
				int index = Stage(run.StageID).I("StageIndex");
				JsonNode next = List("MapList").Select(m => m["StageList"].AsArray()).First(l => l.Any(s => s.I("StageID") == run.StageID))
					.FirstOrDefault(s => s.I("StageIndex") == index + 1);
				JsonObject opened = next == null ? null : p.Item("UserStage", next.I("StageID"));
				if (opened?.I("Status") == 0) {
					opened["Status"] = 1;
					stages.Add(opened);
				}
			}

			p["Coin"] += coin;
			int exp = Rule("RunExp") + (clear ? Rule("ClearExp") : 0) + score / Rule("ScorePerExp");
			bool levelUp = AddExp(p, exp, maps, stages);

			int boxCoin = req.GetBool("Box") ? OpenBox(p, Stage(run.StageID), treasures, lvups) : 0;
			foreach (int id in req.GetIntArray("Clue") ?? new int[0])
				if (id != 0 && run.Clues.Contains(id)) clues.Add(p.Item("UserClue", id).Plus("Count", 1));
			MakeTreasures(p, treasures);

			ISFSObject r = Ok();
			r.PutInt("addEXP", exp);
			r.PutInt("addCoin", coin);
			r.PutInt("BoxCoin", boxCoin);
			r.PutInt("eatScore", score + Math.Max(0, req.GetInt("StageItem")) * Rule("StageItemScore"));
			r.PutInt("Medals", medals);
			r.PutBool("isLevelUP", levelUp);
			r.PutInt("LV", p["LV"]);
			r.PutInt("EXP", p["Exp"]);
			PutWallet(r, p, "Coin");
			PutChanged(r, "UserCat", UnlockCats(p), catKeys);
			PutChanged(r, "UserLevelUpItem", lvups);
			PutChanged(r, "UserTreasure", treasures);
			PutChanged(r, "UserClue", clues);
			PutChanged(r, "UserMap", maps);
			PutChanged(r, "UserStage", stages);

			List<UserRecord> after = StageRanking(p, run.StageID);
			int lastRank = played ? before.IndexOf(p) + 1 : 0, rank = after.IndexOf(p) + 1;
			r.PutSFSArray("StageFriendRankList", Arr(after.Select((x, i) => StageRank(x, run.StageID, before.IndexOf(x) + 1, i + 1, false)).ToArray()));
			r.PutInt("MyLastRank", lastRank);
			r.PutInt("MyRank", rank);
			r.PutInt("WinCount", played ? Math.Max(0, lastRank - rank) : after.Count - rank);
			return r;
		}

		// The box kicked in a run holds one of the stage's treasures, level-up items or its coins; returns the coins.
		static int OpenBox(UserRecord p, JsonNode stage, List<JsonNode> treasures, List<JsonNode> lvups)
		{
			List<JsonObject> prizes = stage["BoxTreasure"].AsArray().Where(t => (int)t != 0).Select(t => p.Item("UserTreasure", (int)t))
				.Concat(stage["BoxLVUpItem"].AsArray().Where(t => (int)t != 0).Select(t => p.Item("UserLevelUpItem", (int)t))).ToList();
			int pick = rng.Next(prizes.Count + (stage.I("BoxCoin") > 0 ? 1 : 0));
			if (pick == prizes.Count) {
				p["Coin"] += stage.I("BoxCoin");
				return stage.I("BoxCoin");
			}
			(prizes[pick].ContainsKey("TreasureID") ? treasures : lvups).Add(prizes[pick].Plus("Count", 1));
			return 0;
		}

		// The clues a treasure names (TreasureClueNID, TreasureClueNCount), once all collected, make that treasure when the user has none;
		// the clues stay, as the client equips a treasure only while its clues are held.
		static void MakeTreasures(UserRecord p, List<JsonNode> treasures)
		{
			foreach (JsonNode t in List("TreasureList")) {
				JsonObject treasure = p.Item("UserTreasure", t.I("TreasureID"));
				if (treasure.I("Count") > 0 || Enumerable.Range(1, 3).Any(k => (p.Item("UserClue", t.I("TreasureClue" + k + "ID"))?.I("Count") ?? 0) < t.I("TreasureClue" + k + "Count"))) continue;
				treasures.Add(treasure.Plus("Count", 1));
			}
		}

		// The cumulative experience that completes a level (LevelList's Exp).
		static int LevelExp(int lv)
		{
			return Row("LevelList", "Level", lv).I("Exp");
		}

		static int Medals(int score)
		{
			return Data["Rules"]["MedalScores"].AsArray().Count(m => score >= (int)m);
		}

		// Adds experience; a new level refills the energy, pays LevelUpRedDiamond (once, as the client shows it) and opens the maps of
		// that level with their first stage. Returns whether the level went up.
		static bool AddExp(UserRecord p, int exp, List<JsonNode> maps, List<JsonNode> stages)
		{
			p["Exp"] += exp;
			int lv = p["LV"], top = List("LevelList").Max(l => l.I("Level"));
			while (lv < top && p["Exp"] >= LevelExp(lv)) lv++;
			if (lv == p["LV"]) return false;
			p["LV"] = lv;
			p["Energy"] = Math.Max(p["Energy"], Rule("MaxEnergy"));
			p.EnergyTime = Now;
			p["RedDiamond"] += Rule("LevelUpRedDiamond");
			foreach (JsonNode map in List("MapList")) {
				JsonObject um = p.Item("UserMap", map.I("MapID"));
				if (um.I("Status") != 0 || lv < map.I("_UnlockLV")) continue;
				um["Status"] = 1;
				maps.Add(um);
				foreach (JsonNode s in map["StageList"].AsArray().Where(s => s.I("StageIndex") == 1)) {
					p.Item("UserStage", s.I("StageID"))["Status"] = 1;
					stages.Add(p.Item("UserStage", s.I("StageID")));
				}
			}
			return true;
		}

		static bool PayCoin(UserRecord p, int cost)
		{
			if (cost < 0 || p["Coin"] < cost) return false;
			p["Coin"] -= cost;
			return true;
		}

		// Diamonds are paid with the free red ones first, then the bought blue ones.
		static bool PayDiamond(UserRecord p, int cost)
		{
			if (cost < 0 || p["RedDiamond"] + p["BlueDiamond"] < cost) return false;
			int red = Math.Min(cost, p["RedDiamond"]);
			p["RedDiamond"] -= red;
			p["BlueDiamond"] -= cost - red;
			return true;
		}
	}
}
