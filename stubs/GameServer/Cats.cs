// Stand-in for the CatTrip server's cats and pets: buying, unlocking, levelling up, choosing, and the pet eggs.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public static partial class CatTripServer
	{
		// A user cat as BuyCat, the level-ups, CachaPet and SingleRunEnd send it; getGift sends its skins too.
		static readonly string[] catKeys = { "CatID", "HPLV", "Status", "UserCatSkill" }, catSkinKeys = catKeys.Append("UserCatSkin").ToArray();

		// Cat Status: 1 owned, 0 buyable with coins or diamonds, -1 locked (diamonds only) until its CatUnlock conditions are met.
		static bool Locked(JsonNode cat)
		{
			JsonNode u = cat["CatUnlock"];
			return u.AsObject().Any(kv => kv.Value is JsonValue && (int)kv.Value != 0) || u["UnlockStage"].I("UnlockStageID") != 0;
		}

		// Unlocks (-1 → 0) the cats whose conditions the user now meets, and returns them.
		static List<JsonNode> UnlockCats(UserRecord p)
		{
			List<JsonNode> unlocked = new List<JsonNode>();
			foreach (JsonObject uc in p.Items("UserCat").Where(c => c.I("Status") == -1)) {
				JsonNode u = Row("CatList", "CatID", uc.I("CatID"))["CatUnlock"], stage = u["UnlockStage"];
				if (p["LV"] < u.I("UnlockUserLV") || p.Friends.Count < u.I("UnlockFriendCount")
					|| u.I("UnlcokTreasureID") != 0 && p.Item("UserTreasure", u.I("UnlcokTreasureID")).I("Count") < u.I("UnlcokTreasureCount")
					|| p.Items("UserTreasure").Sum(t => t.I("Count")) < u.I("UnlockTreasureBoxCount")
					|| p.Items("UserCat").Count(c => c.I("Status") == 1) < u.I("UnlockGetCatCount")
					|| p.Items("UserPet").Count(c => c.I("Status") == 1) < u.I("UnlockGetPetCount")
					|| stage.I("UnlockStageID") != 0 && StageScore(p, stage.I("UnlockStageID")) < stage.I("UnlockStageScore")) continue;
				uc["Status"] = 0;
				unlocked.Add(uc);
			}
			return unlocked;
		}

		// The user's cat or pet ("UserCat", "UserPet") of that id, when owned (Status 1).
		static JsonObject Owned(UserRecord p, string list, int id)
		{
			JsonObject x = p.Item(list, id);
			return x?.I("Status") == 1 ? x : null;
		}

		// The levels (SkillEffect) of a cat's skill and of a pet's skill, as the data file lists them.
		static JsonArray SkillLevels(JsonNode catData, int skillIndex)
		{
			return catData["CatSkill"].AsArray().First(k => k.I("SkillIndex") == skillIndex)["SkillEffect"].AsArray();
		}

		static JsonArray PetLevels(int petID)
		{
			return Row("PetList", "PetID", petID)["PetSkill"]["SkillEffect"].AsArray();
		}

		// buyType 1 pays CatBuyCoin (an unlocked cat only), 2 pays CatBuyDiamond.
		static ISFSObject BuyCat(UserRecord p, ISFSObject req)
		{
			JsonObject cat = p.Item("UserCat", req.GetInt("CatID"));
			if (cat == null) return Fail("BC001", "沒有這隻貓咪");
			JsonNode data = Row("CatList", "CatID", cat.I("CatID"));
			if (cat.I("Status") == 1) return Fail("BC002", "已經擁有這隻貓咪");
			int type = req.GetInt("buyType");
			if (type == 1 && cat.I("Status") != 0) return Fail("BC003", "這隻貓咪還沒解鎖");
			if (type == 1 ? !PayCoin(p, data.I("CatBuyCoin")) : type != 2 || !PayDiamond(p, data.I("CatBuyDiamond")))
				return Fail("BC004", type == 1 ? "金幣不足" : "鑽石不足");
			cat["Status"] = 1;
			ISFSObject r = Ok();
			PutWallet(r, p, "Coin", "BlueDiamond", "RedDiamond");
			PutChanged(r, "UserCat", new JsonNode[] { cat }.Concat(UnlockCats(p)), catKeys);
			return r;
		}

		static ISFSObject CatHPLevelUP(UserRecord p, ISFSObject req)
		{
			JsonObject cat = Owned(p, "UserCat", req.GetInt("CatID"));
			if (cat == null) return Fail("CH001", "沒有這隻貓咪");
			JsonNode next = Row("CatList", "CatID", cat.I("CatID"))["CatHP"].AsArray().FirstOrDefault(h => h.I("LV") == cat.I("HPLV") + 1);
			if (next == null) return Fail("CH002", "體力已經最高等");
			if (!PayCoin(p, next.I("LVUpCoin"))) return Fail("CH003", "金幣不足");
			cat["HPLV"] = next.I("LV");
			ISFSObject r = Ok();
			PutWallet(r, p, "Coin");
			r.PutSFSObject("UserCat", Sfs(cat, catKeys));
			return r;
		}

		// A skill level costs the next level's LVUpCoin and one of the cat's level-up items; using LevelUpItemUsedCount of them earns its award.
		static ISFSObject CatSkillLevelUP(UserRecord p, ISFSObject req)
		{
			JsonObject cat = Owned(p, "UserCat", req.GetInt("CatID"));
			JsonNode data = cat == null ? null : Row("CatList", "CatID", cat.I("CatID"));
			JsonNode skill = cat?["UserCatSkill"].AsArray().FirstOrDefault(k => k.I("SkillIndex") == req.GetInt("SkillIndex"));
			if (skill == null) return Fail("CS001", "沒有這個技能");
			JsonArray levels = SkillLevels(data, skill.I("SkillIndex"));
			JsonObject item = p.Item("UserLevelUpItem", data.I("CatLVUPItemID"));
			JsonNode itemData = Row("LevelUpItemList", "LevelUpItemID", data.I("CatLVUPItemID"));
			if (skill.I("SkillLV") >= levels.Count) return Fail("CS002", "技能已經最高等");
			if (item == null || item.I("Count") < 1) return Fail("CS003", "升級道具不足");
			if (!PayCoin(p, levels[skill.I("SkillLV")].I("LVUpCoin"))) return Fail("CS004", "金幣不足");
			skill.AsObject().Plus("SkillLV", 1);
			item.Plus("Count", -1).Plus("UsedCount", 1);
			if (item.I("UsedCount") >= itemData.I("LevelUpItemUsedCount")) item["isRedeemAward"] = 1;
			ISFSObject r = Ok();
			PutWallet(r, p, "Coin");
			r.PutSFSObject("UserCat", Sfs(cat, catKeys));
			r.PutSFSObject("UserLevelUpItem", Sfs(item));
			return r;
		}

		static ISFSObject PetSkillLevelUP(UserRecord p, ISFSObject req)
		{
			JsonObject pet = Owned(p, "UserPet", req.GetInt("PetID"));
			if (pet == null) return Fail("PS001", "沒有這隻寵物");
			JsonArray levels = PetLevels(pet.I("PetID"));
			if (pet.I("PetSkillLV") >= levels.Count) return Fail("PS002", "技能已經最高等");
			if (!PayCoin(p, levels[pet.I("PetSkillLV")].I("LVUpCoin"))) return Fail("PS003", "金幣不足");
			pet.Plus("PetSkillLV", 1);
			ISFSObject r = Ok();
			PutWallet(r, p, "Coin");
			r.PutSFSObject("UserPet", Sfs(pet, "PetID", "PetSkillLV", "Status"));
			return r;
		}

		// Chooses the cat to run with, and its skin (0 the cat's own look, else an owned skin).
		static ISFSObject UseCat(UserRecord p, ISFSObject req)
		{
			JsonObject cat = Owned(p, "UserCat", req.GetInt("CatID"));
			int skin = req.GetInt("CatSkin");
			if (cat == null) return Fail("UC001", "沒有這隻貓咪");
			if (skin != 0 && !cat["UserCatSkin"].AsArray().Any(s => s.I("SkinIndex") == skin && s.I("SkinOwn") == 1)) return Fail("UC002", "沒有這個造型");
			foreach (JsonNode c in p.Items("UserCat")) c["isUse"] = c == cat ? 1 : 0;
			cat["UseSkin"] = skin;
			ISFSObject r = Ok();
			r.PutSFSObject("UserCat", Sfs(cat, "CatID", "HPLV", "Status", "isUse"));
			return r;
		}

		static ISFSObject UsePet(UserRecord p, ISFSObject req)
		{
			JsonObject pet = Owned(p, "UserPet", req.GetInt("PetID"));
			if (pet == null) return Fail("UP001", "沒有這隻寵物");
			foreach (JsonNode x in p.Items("UserPet")) x["isUse"] = x == pet ? 1 : 0;
			ISFSObject r = Ok();
			r.PutSFSObject("UserPet", Sfs(pet, "PetID", "Status", "isUse"));
			return r;
		}

		// An egg (PetStore) costs its diamonds and draws one of its pets: a new pet while the user lacks some, then a skill level of an owned
		// one below the top level; once every pet of the egg is owned at the top level, it gives the egg's coins.
		static ISFSObject CachaPet(UserRecord p, ISFSObject req)
		{
			JsonNode egg = Row("PetStore", "PetStoreID", req.GetInt("PetStoreID"));
			if (egg == null) return Fail("CP001", "沒有這種蛋");
			if (!PayDiamond(p, egg.I("Diamond"))) return Fail("CP002", "鑽石不足");
			List<JsonObject> pets = egg["Pets"].AsArray().Select(id => p.Item("UserPet", (int)id)).ToList();
			List<JsonObject> open = pets.Where(x => x.I("Status") != 1).ToList();
			if (open.Count == 0) open = pets.Where(x => x.I("PetSkillLV") < PetLevels(x.I("PetID")).Count).ToList();
			ISFSObject r = Ok();
			PutWallet(r, p, "RedDiamond", "BlueDiamond");
			if (open.Count > 0) {
				JsonObject pet = open[rng.Next(open.Count)];
				if (pet.I("Status") == 1) pet.Plus("PetSkillLV", 1);
				else pet["Status"] = 1;
				r.PutSFSObject("UserPet", Sfs(pet, "PetID", "PetSkillLV", "Status"));
			} else {
				p["Coin"] += egg.I("Coin");
				PutWallet(r, p, "Coin");
				r.PutInt("addCoin", egg.I("Coin"));
			}
			PutChanged(r, "UserCat", UnlockCats(p), catKeys);
			return r;
		}
	}
}
