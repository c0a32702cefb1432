using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using GameServer;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;
using static Game;

public class CatsTests
{
	static int Status(string list, int id) => (int)Me.Item(list, id)["Status"];

	// each tap or click, then the time a view takes to fade in
	static void Do(UnityPlayer.Player player, params string[] commands)
	{
		foreach (string c in commands) Game.Do(player, c, c.StartsWith("wait") ? "" : "wait 0.3");
	}

	[Fact]
	public void BuyingACatWithCoinsPaysOwnsAndUnlocksTheNextCat()
	{
		var player = Menu();
		Do(player, "tap main_btn_role", "click 260 512", "tap roleroom_btn_buy3", "wait 2");
		Assert.Equal(2500, Me["Coin"]);
		Assert.Contains("label \"2,500\"", player.Screen);
		Assert.Equal(1, Status("UserCat", 2));
		Assert.Equal(1, Info.UserCat.Find(c => c.CatID == 2).Status);
		Assert.Equal(0, Status("UserCat", 7));
		Assert.Contains("\"解鎖喵喵\"", player.Screen);
		Assert.Equal(7, Data.UnlockCatID);
	}

	[Fact]
	public void ACatYouCannotAffordShowsTheNoCoinBoxWithoutACall()
	{
		var player = Menu(d => d["Rules"]["Coin"] = 400);
		Do(player, "tap main_btn_role", "click 260 512", "tap roleroom_btn_buy3", "wait 2");
		Assert.Equal(20, Data.msgType);
		Assert.Contains("金幣不足", player.Screen);
		Assert.DoesNotContain(player.Log, l => l.Contains("call api name:BuyCat"));
		Assert.Equal(0, Status("UserCat", 2));
	}

	[Fact]
	public void ALockedCatIsBoughtWithDiamonds()
	{
		var player = Menu(d => d["Rules"]["RedDiamond"] = 100);
		Do(player, "tap main_btn_role", "click 460 512", "tap roleroom_btn_buy", "wait 2");
		Assert.Equal(1, Status("UserCat", 3));
		Assert.Equal(40, Me["RedDiamond"]);
		Assert.Equal(40, Info.RedDiamond);
	}

	[Fact]
	public void TheSelectedCatIsUsedOnLeaving()
	{
		var player = Menu();
		Do(player, "tap main_btn_role", "click 260 512", "tap roleroom_btn_buy3", "wait 2", "tap btn_ok", "tap roleroom_btn_select", "tap roleroom_sort1_0");
		Assert.Contains("\"roleroom_cat02\"", player.Screen);
		Assert.DoesNotContain("\"roleroom_cat03\"", player.Screen);
		Do(player, "tap equip_btn_back", "wait 2");
		Assert.Equal(2, Data.catID);
		Assert.Equal(2, (int)Me.InUse("UserCat")["CatID"]);
		Assert.Contains("\"main_role_cat02_", player.Screen);
	}

	// clearing stage 1 pays its task, the cat's skin, to the mailbox; taken, tapping the cat puts it on, and the next run wears it
	[Fact]
	public void TappingTheCatPutsOnItsSkin()
	{
		var player = Menu();
		Stage(player);
		Run(player);
		Singleton<SFS2XServer>.Instance.ReportGame(true, 120, 30, 10, false, 0, new int[0]);
		Do(player, "wait 5", "tap btn_ok", "wait 2", "tap btn_ok", "tap main_btn_mail", "tap giftbox_take_on", "wait 2", "tap play_btn_close", "wait 2");
		Do(player, "tap main_btn_role", "click 480 210", "click 480 210");
		Assert.Equal(0, Data.skinIndex);
		Do(player, "click 480 210", "tap equip_btn_back", "wait 2");
		Assert.Equal(1, (int)Me.Item("UserCat", 1)["UseSkin"]);
		Assert.Contains("\"main_role_cat01_skin1_", player.Screen);
		Stage(player);
		Do(player, "click 770 541", "wait 6");
		Assert.Equal("cat1_skin1", GameObject.Find("Player1/player").GetComponent<Animator>().runtimeAnimatorController.name);
	}

	[Fact]
	public void LevellingUpHpPaysItsCoins()
	{
		var player = Menu();
		Do(player, "tap main_btn_role", "tap roleroom_btn_levelup", "tap roleroom_btn_buy3", "wait 2");
		Assert.Equal(2, (int)Me.Item("UserCat", 1)["HPLV"]);
		Assert.Equal(2, Info.UserCat[0].HPLV);
		Assert.Equal(2500, Info.Coin);
	}

	[Fact]
	public void LevellingUpASkillUsesALevelUpItem()
	{
		var player = Menu(d => d["Rules"]["LevelUpItem"]["1"] = 1);
		Do(player, "tap main_btn_role", "tap roleroom_btn_levelup", "tap roleroom_btn_buy4", "wait 2");
		Assert.Equal(2, Info.UserCat[0].UserCatSkill[0].SkillLV);
		Assert.Equal(0, Info.UserLevelUpItem[0].Count);
		Assert.Equal(1, (int)Me.Item("UserLevelUpItem", 1)["UsedCount"]);
		Assert.Equal(2500, Me["Coin"]);
	}

	[Fact]
	public void TheSelectedPetIsUsedOnLeaving()
	{
		var player = Menu();
		Me.Item("UserPet", 2)["Status"] = 1;
		Info.UserPet.Find(x => x.PetID == 2).Status = 1;
		Do(player, "tap main_btn_pet", "click 460 512", "tap roleroom_btn_select", "tap equip_btn_back", "wait 2");
		Assert.Equal(2, Data.petID);
		Assert.Equal(2, (int)Me.InUse("UserPet")["PetID"]);
		Assert.Contains("\"roleroom_pet02_", player.Screen);
	}

	[Fact]
	public void LevellingUpAPetPaysItsCoins()
	{
		var player = Menu();
		Do(player, "tap main_btn_pet", "tap roleroom_btn_levelup", "tap roleroom_btn_buy4", "wait 2");
		Assert.Equal(2, (int)Me.Item("UserPet", 1)["PetSkillLV"]);
		Assert.Equal(2, Info.UserPet[0].PetSkillLV);
		Assert.Equal(2000, Me["Coin"]);
	}

	[Fact]
	public void AnEggDrawnWithDiamondsGivesANewPetSeenInPetView()
	{
		var player = Menu(d => d["PetStore"][0]["Pets"] = new JsonArray(1, 2));
		Do(player, "click 392 556", "wait 1", "tap blue_diamond_10_btn", "wait 6");
		Assert.Contains("\"gashapon_new\"", player.Screen);
		Assert.Contains("\"小狗\"", player.Screen);
		Assert.Equal(10, Me["RedDiamond"]);
		Do(player, "tap ok_btn", "wait 1", "tap equip_btn_back", "wait 1", "tap main_btn_pet");
		Assert.Contains("\"roleroom_pet02_1\"", player.Screen);
	}

	[Fact]
	public void AnEggWithoutEnoughDiamondsShowsTheNoDiamondBox()
	{
		var player = Menu(d => d["Rules"]["RedDiamond"] = 5);
		Do(player, "click 392 556", "wait 1", "tap blue_diamond_10_btn", "wait 1");
		Assert.Equal(21, Data.msgType);
		Assert.Contains("鑽石不足", player.Screen);
		Assert.DoesNotContain(player.Log, l => l.Contains("call api name:CachaPet"));
	}

	// ---- the server's rules ----

	static UserRecord NewUser(string setup)
	{
		CatTripServer.Reset();
		var info = (JsonObject)typeof(CatTripServer).GetMethod("NewInfo", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { "999-999-999", "測試", 1 });
		var p = new UserRecord(info, 3, "test");
		// "path=n,...": a path of names and list indexes in the user's info
		foreach (string set in setup.Split(',', StringSplitOptions.RemoveEmptyEntries)) {
			string[] kv = set.Split('='), path = kv[0].Split('/');
			JsonNode node = p.Info;
			foreach (string k in path.SkipLast(1)) node = node is JsonArray a ? a[int.Parse(k)] : node[k];
			node[path[^1]] = int.Parse(kv[1]);
		}
		return p;
	}

	[Theory]
	[InlineData("BuyCat", "CatID=2,buyType=1", "Coin=499", "BC004")]
	[InlineData("BuyCat", "CatID=3,buyType=1", "", "BC003")]
	[InlineData("BuyCat", "CatID=1,buyType=2", "", "BC002")]
	[InlineData("BuyCat", "CatID=3,buyType=2", "RedDiamond=59", "BC004")]
	[InlineData("CatHPLevelUP", "CatID=2", "", "CH001")]
	[InlineData("CatHPLevelUP", "CatID=1", "UserCat/0/HPLV=5", "CH002")]
	[InlineData("CatHPLevelUP", "CatID=1", "Coin=499", "CH003")]
	[InlineData("CatSkillLevelUP", "CatID=2,SkillIndex=1", "", "CS001")]
	[InlineData("CatSkillLevelUP", "CatID=1,SkillIndex=1", "UserLevelUpItem/0/Count=1,UserCat/0/UserCatSkill/0/SkillLV=5", "CS002")]
	[InlineData("CatSkillLevelUP", "CatID=1,SkillIndex=1", "", "CS003")]
	[InlineData("CatSkillLevelUP", "CatID=1,SkillIndex=1", "UserLevelUpItem/0/Count=1,Coin=499", "CS004")]
	[InlineData("PetSkillLevelUP", "PetID=2", "", "PS001")]
	[InlineData("PetSkillLevelUP", "PetID=1", "UserPet/0/PetSkillLV=5", "PS002")]
	[InlineData("PetSkillLevelUP", "PetID=1", "Coin=999", "PS003")]
	[InlineData("UseCat", "CatID=2,CatSkin=0", "", "UC001")]
	[InlineData("UseCat", "CatID=1,CatSkin=1", "", "UC002")]
	[InlineData("UsePet", "PetID=2", "", "UP001")]
	[InlineData("CachaPet", "PetStoreID=3", "", "CP001")]
	[InlineData("CachaPet", "PetStoreID=2", "RedDiamond=19", "CP002")]
	public void ARefusedCommandChangesNothing(string cmd, string req, string setup, string code)
	{
		UserRecord p = NewUser(setup);
		string before = p.Info.ToJsonString();
		ISFSObject r = Call(cmd, p, req);
		Assert.Equal("failed", r.GetUtfString("result"));
		Assert.Equal(code, r.GetUtfString("ErrorCode"));
		Assert.Equal(before, p.Info.ToJsonString());
	}

	[Theory]
	[InlineData("", 0)]
	[InlineData("LV=5", 3)]
	[InlineData("UserStage/2/SingleMaxScore=5000", 4)]
	[InlineData("UserTreasure/0/Count=1", 6)]
	public void BuyingACatUnlocksTheCatsWhoseRulesAreMet(string setup, int unlocked)
	{
		UserRecord p = NewUser(setup);
		ISFSArray cats = Call("BuyCat", p, "CatID=2,buyType=1").GetSFSArray("UserCat");
		var sent = Enumerable.Range(0, cats.Size()).Select(i => cats.GetSFSObject(i)).ToDictionary(c => c.GetInt("CatID"), c => c.GetInt("Status"));
		var expected = new[] { 2, 7, unlocked }.Where(id => id != 0).ToDictionary(id => id, id => id == 2 ? 1 : 0);
		Assert.Equal(expected.OrderBy(x => x.Key), sent.OrderBy(x => x.Key));
		Assert.All(expected, x => Assert.Equal(x.Value, (int)p.Item("UserCat", x.Key)["Status"]));
	}

	[Theory]
	[InlineData("UserPet/2/Status=1", 2, 1, 3000)]
	[InlineData("UserPet/1/Status=1,UserPet/1/PetSkillLV=5,UserPet/2/Status=1,UserPet/2/PetSkillLV=5", 1, 2, 3000)]
	[InlineData("UserPet/0/PetSkillLV=5,UserPet/1/Status=1,UserPet/1/PetSkillLV=5,UserPet/2/Status=1,UserPet/2/PetSkillLV=5", 0, 0, 3300)]
	public void AnEggGivesANewPetThenALevelThenItsCoins(string setup, int pet, int level, int coin)
	{
		UserRecord p = NewUser(setup);
		ISFSObject r = Call("CachaPet", p, "PetStoreID=1");
		Assert.Equal(pet, r.IsNull("UserPet") ? 0 : r.GetSFSObject("UserPet").GetInt("PetID"));
		Assert.Equal(level, pet == 0 ? 0 : (int)p.Item("UserPet", pet)["PetSkillLV"]);
		Assert.Equal(coin, p["Coin"]);
		Assert.Equal(coin - 3000, r.IsNull("addCoin") ? 0 : r.GetInt("addCoin"));
		Assert.Equal(10, r.GetInt("RedDiamond"));
	}

	[Fact]
	public void TheLastLevelUpItemOfTheSetEarnsTheAward()
	{
		UserRecord p = NewUser("UserLevelUpItem/0/Count=1,UserLevelUpItem/0/UsedCount=2");
		ISFSObject item = Call("CatSkillLevelUP", p, "CatID=1,SkillIndex=1").GetSFSObject("UserLevelUpItem");
		Assert.Equal(3, item.GetInt("UsedCount"));
		Assert.Equal(1, item.GetInt("isRedeemAward"));
	}
}
