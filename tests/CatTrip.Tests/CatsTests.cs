/*
 * Drives the role room, pet room and egg draw through a Player with taps, screen clicks and waits,
 * then checks each result in Me's records, in the client's Info and Data, and in the text of
 * player.Screen. Menu's optional setup edits the starting data before the menu shows, which is how
 * a test sets a balance such as 400 coins or 5 diamonds. Player.Log tells whether a request went
 * out, as each leaves a "call api name:" line.
 */
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static Game;

public class CatsTests
{
	/// <summary>
	/// Reads the Status field of the item with this id in one of Me's lists; after a buy the tests
	/// expect 1, and 0 for a cat still locked.
	/// </summary>
	static int Status(string list, int id) => (int)Me.Item(list, id)["Status"];

	// each tap or click, then the time a view takes to fade in
	static void Do(UnityPlayer.Player player, params string[] commands)
	{
		// A wait gets an empty follow-up, so it is not lengthened by the extra 0.3 seconds.
		foreach (string command in commands) Game.Do(player, command, command.StartsWith("wait") ? "" : "wait 0.3");
	}

	[Fact]
	public void BuyingACatWithCoinsPaysOwnsAndUnlocksTheNextCat()
	{
		var player = Menu();
		// Clicks are points on the 960x640 screen with y counted down, while a tap finds the last
		// drawn item of that name or else an active collider of that name.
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
		// Starting with 400 coins, the view refuses before asking: msgType 20 and no BuyCat line
		// in the log.
		var player = Menu(d => d["Rules"]["Coin"] = 400);
		Do(player, "tap main_btn_role", "click 260 512", "tap roleroom_btn_buy3", "wait 2");
		Assert.Equal(20, Data.msgType);
		Assert.Contains("金幣不足", player.Screen);
		Assert.DoesNotContain(player.Log, l => l.Contains("call api name:BuyCat"));
		// asked anyway, the server refuses: its message, nothing paid or owned
		Singleton<SFS2XServer>.Instance.buyCat(2, 1);
		Do(player, "wait 2");
		Assert.Equal((CharSelectView.CAT_BUY_ERR, 400, 0), (Data.msgType, Info.Coin, Status("UserCat", 2)));
	}

	[Fact]
	public void ALockedCatIsBoughtWithDiamonds()
	{
		var player = Menu(d => d["Rules"]["RedDiamond"] = 100);
		Do(player, "tap main_btn_role", "click 460 512", "tap roleroom_btn_buy", "wait 2");
		Assert.Equal(1, Status("UserCat", 3));
		// 100 red diamonds before and 40 after, so this cat took 60.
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
		// Two clicks on the cat leave skinIndex at 0; the third, made before leaving, is the one
		// that ends with UseSkin 1.
		Do(player, "tap main_btn_role", "click 480 210", "click 480 210");
		Assert.Equal(0, Data.skinIndex);
		Do(player, "click 480 210", "tap equip_btn_back", "wait 2");
		Assert.Equal(1, (int)Me.Item("UserCat", 1)["UseSkin"]);
		Assert.Contains("\"main_role_cat01_skin1_", player.Screen);
		Stage(player);
		Do(player, "click 770 541", "wait 6");
		// The controller name carries the skin, but Player looks up transitions by its leading
		// letters only, so cat1_skin1 gets the same cat states.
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
		// One level-up item of id 1; the skill level-up uses it, Info's Count falling to 0 and
		// Me's UsedCount rising to 1.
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
		// Pet 2 is marked owned in both Me and Info, so the two sides agree before the pet room
		// opens.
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
		// The click opens the Egg scene, whose blue_diamond_10_btn is a collider that tap reaches
		// through the camera; the wait covers the showPet event the Egg_Effect animator queues one
		// second into Show.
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
		// With 5 red diamonds the draw is refused with msgType 21 and no CachaPet request is
		// logged.
		var player = Menu(d => d["Rules"]["RedDiamond"] = 5);
		Do(player, "click 392 556", "wait 1", "tap blue_diamond_10_btn", "wait 1");
		Assert.Equal(21, Data.msgType);
		Assert.Contains("鑽石不足", player.Screen);
		Assert.DoesNotContain(player.Log, l => l.Contains("call api name:CachaPet"));
	}
}
