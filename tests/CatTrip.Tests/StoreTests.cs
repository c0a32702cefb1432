/*
 * Store and shop tests, each on a new guest with the server's default rules. Store opens the
 * menu's store, and Shop opens the shop of map 1's first stage. Item turns a list index into the
 * click on its tile, and Shows looks for a label on screen. Purchases are checked on the client's
 * Info and Data and on the server's record Me. The refusal tests change Me alone and call
 * SFS2XServer directly, so only the server's own checks stand between the buy and the record.
 */
using System.Linq;
using Xunit;
using static Game;

public class StoreTests
{
	static UnityPlayer.Player Store()
	{
		var player = Menu();
		Do(player, "tap main_btn_shop", "wait 2");
		return player;
	}

	// the menu's portal, map 1, stage 1, then the stage's shop
	static UnityPlayer.Player Shop()
	{
		var player = Menu();
		Stage(player);
		Do(player, "tap select_btn_shop", "wait 1");
		Assert.Contains("\"shop_bg\"", player.Screen);
		return player;
	}

	// the consume item of index i in the shop's list (2 a column)
	static string Item(int i) => "click " + (557 + 140 * (i / 2)) + " " + (252 + 140 * (i % 2));

	static bool Shows(UnityPlayer.Player player, string label) => player.Screen.Contains("label \"" + label + "\"");

	[Fact]
	public void BuyAConsumableWithCoins()
	{
		var player = Shop();
		Do(player, Item(1), "tap shop_btn_buy", "wait 1.5");
		// The shield at index 1 leaves 2,700 of the 3000 starting coins.
		Assert.True(Shows(player, "2,700"));
		Assert.True(Shows(player, "護盾"));
		// The client's list is indexed from 0, so index 1 here is the server's item ID 2.
		Assert.Equal(1, Info.UserConsumeItem[1].Count);
		Assert.Equal(2700, Me["Coin"]);
		Assert.Equal(1, (int)Me.Item("UserConsumeItem", 2)["Count"]);
	}

	[Fact]
	public void EquipFiveConsumablesAndBeRefusedASixthThenUnequip()
	{
		var player = Shop();
		Do(player, "tap shop_btn_equip");
		// The equip tap before the loop takes the first item; the loop buys and equips indexes 1
		// to 5, and the last equip is refused with message 43 while the item bought stays in
		// stock.
		for (int i = 1; i <= 5; i++) Do(player, Item(i), "tap shop_btn_buy", "wait 1.5", "tap shop_btn_equip");
		Do(player, "wait 0.2");
		Assert.Equal(43, Data.msgType);
		Assert.True(Shows(player, "道具裝備已滿囉!!"));
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Data.ConsumeItemEquipmentsArray);
		Assert.Equal(1, Info.UserConsumeItem[5].Count);
		// A click on the first slot unequips item 1, which is back at a count of 1.
		Do(player, "tap btn_ok", "wait 0.5", "click 84 245");
		Assert.Equal(new[] { 2, 3, 4, 5 }, Data.ConsumeItemEquipmentsArray);
		Assert.Equal(1, Info.UserConsumeItem[0].Count);
	}

	// a run that finds the three clues of a treasure makes it, and they stay: it equips, an award at 100 %; three of them at most;
	// the treasure goes into the next run
	[Fact]
	public void EquipATreasureAndAwardsUpToThree()
	{
		var player = Menu();
		Stage(player);
		Run(player);
		// Clues 1, 2 and 3 are reported found, the three that make treasure 1.
		Singleton<SFS2XServer>.Instance.ReportGame(true, 120, 30, 10, false, 0, new[] { 1, 2, 3 });
		Do(player, "wait 5", "tap btn_ok", "wait 2", "tap btn_ok", "wait 0.5", "tap btn_ok", "wait 0.5");
		// UsedCount 3 on the first three level-up items puts their awards at 100 %; the next
		// test's UsedCount 2 shows 66 %.
		foreach (var item in Info.UserLevelUpItem.Take(3)) item.UsedCount = 3;
		Stage(player);
		Do(player, "tap select_btn_shop", "wait 1", "tap shop_tabs2_0");
		Assert.True(Shows(player, "金色魚骨"));
		Assert.True(Shows(player, Singleton<GlobalTable>.Instance.mClue[2].ClueName));
		Do(player, "tap shop_btn_equip", "tap shop_tabs3_0");
		// The treasure holds one of the three places, so the third award is refused with message
		// 44.
		for (int i = 0; i < 3; i++) Do(player, "click " + (544 + 136 * i) + " 230", "tap shop_btn_equip");
		Do(player, "wait 0.2");
		Assert.Equal(44, Data.msgType);
		Assert.Equal(new[] { 1 }, Data.TreasureEquipmentsArray);
		Assert.Equal(new[] { 1, 2 }, Data.AwardEquipmentsArray);
		// Two clicks on the first award slot take both awards off.
		Do(player, "tap btn_ok", "wait 0.5", "click 204 527", "click 204 527");
		Assert.Empty(Data.AwardEquipmentsArray);
		Do(player, "wait 0.2", "tap equip_btn_back", "wait 1", "click 770 541", "wait 6");
		// The next run's effects include the treasure's createBigCoin at trigger time 15.
		Assert.Contains(Singleton<RunEffect>.Instance.mEffect, e => e.key == "createBigCoin" && e.triggerTime == 15);
		// The treasure and its third clue both still count 1 after the run.
		Assert.Equal((1, 1), ((int)Me.Item("UserTreasure", 1)["Count"], (int)Me.Item("UserClue", 3)["Count"]));
	}

	// picked after the owned treasure, one whose three clues are held before it is made shows no equip (it was the owned one's);
	// nor do a treasure short of its clues and an award short of 100 %
	[Fact]
	public void TreasureWithoutItsThreeCluesAndAwardShortOfFullProgressDoNotEquip()
	{
		var player = Menu();
		// Set on the client only: treasure 1 owned, five clues held and level-up item 1 used
		// twice.
		Info.UserTreasure[0].Count = 1;
		Info.UserClue[3].Count = Info.UserClue[4].Count = Info.UserClue[9].Count = Info.UserClue[10].Count = Info.UserClue[11].Count = 1;
		Info.UserLevelUpItem[0].UsedCount = 2;
		Do(player, "open ShopView", "wait 0.5", "tap shop_tabs2_0", "click 920 230");
		Assert.True(Shows(player, "喵神像"));
		Assert.DoesNotContain("\"shop_btn_equip\"", player.Screen);
		Do(player, "click 680 230");
		Assert.True(Shows(player, "未湊齊線索"));
		Assert.DoesNotContain("\"shop_btn_equip\"", player.Screen);
		Do(player, "tap shop_tabs3_0", "click 544 230");
		Assert.True(Shows(player, "66%"));
		Assert.Contains("\"shop_btn_upgrade\"", player.Screen);
		Assert.DoesNotContain("\"shop_btn_equip\"", player.Screen);
	}

	[Fact]
	public void BuyCoinsAndEnergyWithDiamondsUntilTheyRunOut()
	{
		var player = Store();
		// 5000 coins for red diamonds: 3000 coins become 8,000 and 10 diamonds remain.
		Do(player, "tap stroe_tab2_0", "click 118 528", "wait 1.5");
		Assert.True(Shows(player, "購買成功!!恭喜獲得金幣x5000"));
		Assert.True(Shows(player, "8,000"));
		Assert.Equal(10, Info.RedDiamond);
		// Five extra energy spend the other 10 diamonds.
		Do(player, "tap btn_ok", "wait 0.5", "tap stroe_tab3_0", "click 118 528", "wait 1.5");
		Assert.True(Shows(player, "購買成功!!恭喜獲得餅乾x5"));
		Assert.Equal(5, Info.ExtraEnergy);
		Assert.Equal(0, Info.RedDiamond);
		Do(player, "tap btn_ok", "wait 0.5", "click 118 528", "wait 1.5");
		// With none left, message 23, and the server's totals show nothing more taken.
		Assert.Equal(23, Data.msgType);
		Assert.Equal((0, 0, 8000, 5), (Me["RedDiamond"], Me["BlueDiamond"], Me["Coin"], Me["ExtraEnergy"]));
	}

	// the top bar's energy "+", and the OK of the no-coin box of a cat that costs more than the user has
	[Theory]
	[InlineData("store_item3_1", new[] { "click 447 68" })]
	[InlineData("store_item2_1", new[] { "tap main_btn_role", "wait 0.3", "click 260 512", "wait 0.3", "tap roleroom_btn_buy3", "wait 1", "tap btn_ok" })]
	public void TheStoreOpenedOnItsEnergyOrCoinTabShowsItsItemsOnceTheListComes(string item, string[] open)
	{
		// 400 coins puts the cat's price out of reach, so its no-coin box leads to the store.
		var player = Menu(d => d["Rules"]["Coin"] = 400);
		Do(player, open);
		Do(player, "wait 2");
		Assert.Contains("\"" + item + "\"", player.Screen);
		// Opening on a tab before the list arrives must not throw.
		Assert.DoesNotContain(player.Log, l => l.Contains("Exception"));
	}

	[Fact]
	public void DiamondsForMoneyEndUnpaid()
	{
		var player = Store();
		// The billing leaves the order unpaid: message 60, and no diamonds on either side.
		Do(player, "click 118 542", "wait 14");
		Assert.Contains("GoogleIAB: purchase com.example.cattrip.diamond60 not paid", player.Log);
		Assert.Equal(60, Data.msgType);
		Assert.Contains("這筆訂單尚未付款", player.Screen);
		Assert.Equal((0, 0), (Info.BlueDiamond, Me["BlueDiamond"]));
		Assert.Equal(0, Me["HadPay"]);
	}

	// the server grants an order's diamonds once, and only when the billing holds it paid
	[Fact]
	public void PaidOrderGrantsItsDiamondsOnce()
	{
		var player = Store();
		Do(player, "click 118 542", "wait 1.5");
		// The order is marked paid before the client's wait for the result ends.
		GoogleIAB.setPaid(Data.purchaseID);
		Do(player, "wait 12");
		Assert.Equal(58, Data.msgType);
		Assert.Equal((60, 60, 1), (Info.BlueDiamond, Me["BlueDiamond"], Me["HadPay"]));
		Do(player, "tap btn_ok", "wait 0.5");
		// The same order's result sent again gets message 60 and adds nothing.
		Singleton<SFS2XServer>.Instance.StorePurchaseResult(Data.purchaseID, Data.purchaseID, "", "");
		Do(player, "wait 1.5");
		Assert.Equal(60, Data.msgType);
		Assert.Equal(60, Me["BlueDiamond"]);
	}

	// the server refuses what the client's checks would have stopped, and takes nothing
	[Theory]
	[InlineData("BuyCoin", 6, 59)]      // 100 diamonds
	[InlineData("BuyEnergy", 8, 61)]    // 20 diamonds
	public void ServerRefusesAStoreBuyItCannotCharge(string command, int storeID, int msgType)
	{
		var player = Store();
		// Only the server's record drops to 10 red diamonds; the buy is sent straight through
		// SFS2XServer, past the client's own checks.
		Me["RedDiamond"] = 10;
		if (command == "BuyCoin") Singleton<SFS2XServer>.Instance.buyCoin(storeID);
		else Singleton<SFS2XServer>.Instance.buyEnergy(storeID);
		Do(player, "wait 1.5");
		Assert.Equal(msgType, Data.msgType);
		// Nothing taken: diamonds, the default 3000 coins and extra energy unchanged.
		Assert.Equal((10, 3000, 0), (Me["RedDiamond"], Me["Coin"], Me["ExtraEnergy"]));
	}

	// item 5 costs 800 coins
	[Fact]
	public void ServerRefusesAConsumableItCannotSell()
	{
		var player = Menu();
		// Coins are cut to 700 on the server only, below item 5's price.
		Me["Coin"] = 700;
		Do(player, "open ShopView", "wait 0.5");
		Singleton<SFS2XServer>.Instance.buyConsumeItem(5);
		Do(player, "wait 1.5");
		// Refused with message 46 and error CI003, with no coins taken and no item given.
		Assert.Equal((46, "CI003"), (Data.msgType, Data.ErrorCode));
		Assert.Equal((700, 0), (Me["Coin"], (int)Me.Item("UserConsumeItem", 5)["Count"]));
	}

	[Fact]
	public void FacebookLikeRewardComesOnceToTheMailbox()
	{
		var player = Store();
		// The first free button starts a rewarded video (message 64); the third is the like
		// reward.
		Do(player, "tap store_btn_free", "wait 0.5", "tap store_free_btn1_1", "wait 0.2");
		Assert.Equal(64, Data.msgType);
		Assert.Contains(player.Log, l => l.StartsWith("AdColony: V4VC video"));
		Do(player, "tap btn_ok", "wait 0.5", "tap store_btn_free", "wait 0.5", "tap store_free_btn3_1", "wait 1.5");
		Assert.True(Shows(player, "恭喜獲得獎勵紅鑽石，請至信箱領取唷!"));
		Do(player, "tap btn_ok", "wait 1.5");
		// setRewardAd(1) reports the reward, which then waits in the mailbox.
		Singleton<SFS2XServer>.Instance.setRewardAd(1);
		Do(player, "wait 1.5", "tap equip_btn_back", "wait 1", "tap main_btn_mail", "wait 2");
		Assert.True(Shows(player, "按讚送紅鑽") && Shows(player, "(紅鑽石x5)"));
		// Exactly one such gift is on the server.
		Assert.Single(Me.Gifts, g => (string)g["GiftName"] == "按讚送紅鑽");
	}
}
