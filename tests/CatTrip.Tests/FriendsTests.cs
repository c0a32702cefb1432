/*
 * Drives the friend, gift, mailbox, rank, settings and energy screens through a Player, arranging
 * the server side first: Menu's setup edits the UserRecord it is given, Befriend and Gift add
 * friends and mail to it, and Bot picks the server's bot users. Checks read the screen text,
 * Engine.Drawn, the client's singletons and the record. Player keeps the server's file beside the
 * prefs, so a second Menu on the same prefs file starts with both sides as the first left them.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;
using static Game;

public class FriendsTests
{
	/// <summary>
	/// The i-th bot in the server's user order; ElementAt throws when there are no more than i
	/// bots.
	/// </summary>
	static UserRecord Bot(int i) => CatTripServer.Users.Where(u => u.Bot).ElementAt(i);
	static long UnixMilliseconds(DateTime time) => new DateTimeOffset(time).ToUnixTimeMilliseconds();

	static UnityPlayer.Player Menu(Action<UserRecord> setup = null, string prefs = null, bool close = true) => Game.Menu(null, setup, prefs, close);

	static void Befriend(UserRecord a, UserRecord b) { a.Friends.Add(b.UserID); b.Friends.Add(a.UserID); }

	/// <summary>
	/// The id comes from the user's incremented LastGift, so gifts added in a row never share one;
	/// the count is stored as text and the time is taken from the server clock, which Player runs
	/// as its start time plus simulated seconds.
	/// </summary>
	static void Gift(UserRecord user, string type, string id, int count, string from = "0") => user.Gifts.Add(new JsonObject {
		["id"] = ++user.LastGift, ["SourceID"] = from, ["SourceType"] = "REWARD", ["SourceName"] = "", ["GiftType"] = type, ["GiftID"] = id,
		["GiftCount"] = count.ToString(), ["GiftName"] = type, ["_Time"] = UnixMilliseconds(CatTripServer.Clock()) });

	[Fact]
	public void BackKeyAsksTheDeviceAndYesQuits()
	{
		var player = Start();
		// With "dialog no" the device answers ClickNO to the quit box, so the game keeps running;
		// the wait matters because Player queues the answer and sends it only while frames run.
		Do(player, "wait 3", "dialog no", "key Escape", "wait 0.5");
		Assert.False(player.Quit);
		Do(player, "dialog yes", "key Escape", "wait 0.5");
		Assert.True(player.Quit);
		Assert.Contains("[device] 離開遊戲 確定要結束遊戲? → 是", player.Log);
	}

	[Theory]
	[InlineData("100000001", 32)]
	[InlineData("123", 33)]
	[InlineData("987654321", 35)]
	[InlineData("123456789", 34)]
	public void AddAFriendById(string id, int msg)
	{
		var player = Menu();
		Do(player, "tap main_btn_friend", "wait 1", "click 337 140", "wait 0.5");
		// The keypad keys sit 83 pixels apart from x 115, so digit 3 is clicked at 364, 468; these
		// clicks have no wait between them.
		foreach (char digit in id) player.Click(115 + 83 * (digit - '0'), 468);
		Do(player, "click 505 560", "wait 2");
		Assert.Equal(msg, Data.msgType);
		// An invite, written with dashes, is recorded only in the case expecting msgType 34.
		Assert.Equal(msg == 34, Me.Invites.Contains("123-456-789"));
	}

	[Fact]
	public void MyIdIsShown()
	{
		var player = Menu();
		Do(player, "tap main_btn_friend", "wait 1", "click 511 140", "wait 0.2");
		// The id is drawn as one number sprite per digit, each name ending in its digit, so the
		// last characters joined in drawing order give the id.
		Assert.Equal("100000001", string.Concat(Engine.Drawn.Where(d => d.Name.StartsWith("play_report_num_2#")).Select(d => d.Name.Last())));
	}

	// five friends (the notice of the three-friend task closed first): the list shows four, a drag up scrolls it to the fifth, who gets the cookie
	[Fact]
	public void SendEnergyToTheFifthFriendAfterScrolling()
	{
		var player = Menu(me => { for (int i = 0; i < 5; i++) Befriend(me, Bot(i)); });
		Do(player, "wait 1", "tap btn_ok", "wait 0.5", "tap main_btn_friend", "wait 1");
		Assert.DoesNotContain("\"咪咪\"", player.Screen);
		// Player.Drag moves the pressed pointer from y 560 to y 300 in ten steps, then lets go.
		Do(player, "drag 480 560 480 300", "wait 1");
		Assert.Contains("\"咪咪\"", player.Screen);
		Do(player, "tap friend_gift_on", "wait 1.5");
		Assert.Contains("\"冷卻倒數\"", player.Screen);
		Assert.Contains("\"目前擁有33點\"", player.Screen);
		Assert.Equal(6 * 3600000L, Singleton<FriendsInfo>.Instance.mFriendsInfo[4].TimeLeft);
		Assert.Equal(new[] { Bot(4).UserID }, Me.CookieSent.Keys);
	}

	[Fact]
	public void DrawAGiftThenTakeItFromTheMailbox()
	{
		var player = Menu(me => me.GiftPoint = 100);
		Do(player, "tap main_btn_gift", "wait 0.5", "tap friend_btn_gift", "wait 0.2", "click 674 280", "wait 6");
		// The newest gift on the record must match what the draw shows in GiftInfo's third entry,
		// compared as one tuple of type, id and count.
		JsonNode prize = Me.Gifts.Last();
		Gift shown = Singleton<GiftInfo>.Instance.mGiftInfo[2];
		Assert.Equal(((string)prize["GiftType"], (string)prize["GiftID"], (string)prize["GiftCount"]), (shown.giftType, shown.giftID, shown.GiftCount.ToString()));
		Assert.Contains("請到禮物信箱領取唷!!", player.Screen);
		Do(player, "tap btn_ok", "wait 0.5", "tap friend_btn_gift", "wait 0.2");
		Assert.Equal(36, Data.msgType);
		// 100 gift points less the first draw leave 30, so that draw took 70; the second try
		// answers msgType 36.
		Assert.Equal(30, Me.GiftPoint);
		Do(player, "tap btn_ok", "wait 0.5", "tap play_btn_close", "wait 0.5", "tap main_btn_mail", "wait 0.5");
		int coin = Info.Coin;
		Do(player, "tap giftbox_take_on", "wait 2");
		Assert.DoesNotContain(prize, Me.Gifts);
		Assert.Equal(coin + 1000, Info.Coin);
	}

	[Theory]
	[InlineData("BDD", "0", 3)]
	[InlineData("RDD", "0", 4)]
	[InlineData("CONSUMEITEM", "2", 2)]
	[InlineData("ENERGY", "0", 2)]
	[InlineData("GIFTPOINT", "0", 50)]
	[InlineData("SKIN", "1", 1)]
	public void TakeEachKindOfGift(string type, string id, int count)
	{
		var player = Menu(me => Gift(me, type, id, count));
		// Picks the client counter that the gift type adds to; the default arm covers SKIN,
		// reading SkinOwn of the first cat's first skin.
		Func<int> has = () => type switch {
			"BDD" => Info.BlueDiamond, "RDD" => Info.RedDiamond, "ENERGY" => Info.ExtraEnergy, "GIFTPOINT" => Info.GiftPoint,
			"CONSUMEITEM" => Info.UserConsumeItem.Find(c => c.ConsumeItemID == 2).Count, _ => Info.UserCat[0].UserCatSkin[0].SkinOwn };
		int before = has();
		Do(player, "tap main_btn_mail", "wait 0.5", "click 660 282", "wait 2.5");
		Assert.Equal(before + count, has());
	}

	[Fact]
	public void AThirdFriendUnlocksACatAndPaysTheTask()
	{
		// Two friends already, and an ADDFRIEND gift from a third bot; taking it brings the friend
		// list to three.
		var player = Menu(me => { Befriend(me, Bot(0)); Befriend(me, Bot(1)); Gift(me, "ADDFRIEND", "0", 1, Bot(2).UserID); });
		Do(player, "tap main_btn_mail", "wait 0.5", "click 660 282", "wait 3");
		Assert.Contains("\"暹羅\"", player.Screen);
		Do(player, "tap btn_ok", "wait 0.5");
		Assert.Contains("\"任務達成\"", player.Screen);
		Do(player, "tap btn_ok", "wait 0.5");
		Assert.Equal(3, Singleton<FriendsInfo>.Instance.mFriendsInfo.Count);
		Assert.Contains(Me.Gifts, g => (string)g["SourceID"] == "2" && (string)g["GiftType"] == "RDD");
	}

	[Fact]
	public void RanksOfAllPlayersOfFriendsAndOfAStage()
	{
		var player = Menu(me => { Befriend(me, Bot(0)); Befriend(me, Bot(2)); });
		Do(player, "tap main_btn_rank", "wait 2.5");
		Assert.Contains("\"喵大王\"", player.Screen);
		Assert.Contains("\"喵喵 No.4\"", player.Screen);
		Do(player, "tap rank_btn_friend_2", "wait 2.5");
		Assert.Contains("\"阿喵\"", player.Screen);
		Assert.Contains("\"喵喵345-678-901\"", player.Screen);
		Assert.DoesNotContain("\"喵大王\"", player.Screen);
		// back to all players, to another map and back: each answers, and the close button still closes
		Do(player, "tap rank_btn_all_2", "wait 2.5", "tap rank_arr_r", "wait 2.5");
		Assert.Contains("\"rank_title_2\"", player.Screen);
		Assert.Contains("\"喵大王\"", player.Screen);
		Do(player, "tap rank_arr_l", "wait 2.5");
		Assert.Contains("\"rank_title_1\"", player.Screen);
		Assert.Contains("\"喵大王\"", player.Screen);
		Do(player, "tap play_btn_close", "wait 0.5");
		Assert.DoesNotContain("\"rank_bg\"", player.Screen);
		Stage(player);
		Assert.Equal(3, Singleton<FriendsInfo>.Instance.mFriendStageRank[0].mFriendRankInfo.Count);
		Assert.Contains("\"52\"", player.Screen);
	}

	// a run on stage 1 meets the ghost of each friend its score passes; a good score earns two medals, and the report shows the friends passed
	[Fact]
	public void AGoodRunPassesFriendsAndEarnsTwoMedals()
	{
		var player = Menu(me => { Befriend(me, Bot(2)); Befriend(me, Bot(4)); });
		Stage(player);
		Run(player);
		// Each sprite line ends with the object's path after the bracket closing its coordinates,
		// so ") Rank/Friend" means an object named Friend under Rank is on screen; this loop waits
		// up to 2000 frames for one, the next loop up to 500 for it to leave.
		for (int i = 0; i < 400 && !player.Screen.Contains(") Rank/Friend"); i++) player.Do("frames 5");
		Assert.Contains("sprite \"cat01_9\"", player.Screen);
		for (int i = 0; i < 100 && player.Screen.Contains(") Rank/Friend"); i++) player.Do("frames 5");
		Assert.DoesNotContain(") Rank/Friend", player.Screen);
		Singleton<SFS2XServer>.Instance.ReportGame(true, 150, 60, 20, false, 0, new int[0]);
		Do(player, "wait 5");
		Assert.Equal(2, Singleton<ReportData>.Instance.getMedals);
		Do(player, "tap btn_ok", "wait 1");
		Assert.Contains("sprite \"report_rank\"", player.Screen);
		Assert.Contains("\"超越了2位好友\"", player.Screen);
	}

	[Fact]
	public void SettingsAreKeptAfterARestart()
	{
		string prefs = NewPrefs();
		var player = Menu(null, prefs);
		Do(player, "tap main_btn_setting", "wait 0.5", "click 396 156", "click 396 246", "click 396 336", "click 396 426", "click 388 510", "tap play_btn_close", "wait 1.5");
		Assert.Equal(1, Me["NotShowName"]);
		// A second Player on the same prefs file must read the five settings back, and the record
		// keeps NotShowName.
		Menu(null, prefs);
		Assert.Equal((false, false, false, 1, 1), (Data.bgMusicOn, Data.soundOn, Data.highQualityOn, Data.operationMode, Info.NotShowName));
		Assert.Equal(-1, MusicManager.Instance.currentMusic);
	}

	[Fact]
	public void TutorialPages()
	{
		var player = Menu();
		Do(player, "tap main_btn_setting", "wait 0.5", "tap setting_btn_guide", "wait 0.5");
		for (int i = 2; i <= 6; i++) { Do(player, "tap help_arr_r", "wait 0.1"); Assert.Contains("\"help_" + i + "\"", player.Screen); }
		Do(player, "tap btn_ok", "wait 0.5");
		Assert.DoesNotContain("\"help_6\"", player.Screen);
	}

	[Fact]
	public void Credits()
	{
		var player = Menu();
		Do(player, "tap main_btn_setting", "wait 0.5", "tap setting_btn_thk", "wait 0.5");
		Assert.Contains("\"setting_thk\"", player.Screen);
		Do(player, "tap play_btn_close", "wait 0.5");
		Assert.DoesNotContain("\"setting_thk\"", player.Screen);
		Assert.Contains("\"setting_bg\"", player.Screen);
	}

	[Fact]
	public void DailyRewardThenActivitiesNotShownAgain()
	{
		string prefs = NewPrefs();
		// With close false the daily reward box is on screen at start, and the record's Collect[5]
		// of 42 must reach Data.collectCount.
		var player = Menu(me => me.Collect[5] = 42, prefs, false);
		Assert.Contains("\"每日登入獎勵\"", player.Screen);
		Do(player, "tap btn_ok", "wait 0.5", "tap event_btn_3_0", "wait 0.2");
		Assert.Equal(42, Data.collectCount);
		Assert.Equal(30, Me.GiftPoint);
		// Restarting on the same prefs shows the activity image at once, matched on its name and
		// the start of its coordinates.
		player = Menu(null, prefs, false);
		Assert.Contains("\"activity2.png\" (72, 87", player.Screen);
	}

	[Fact]
	public void OneEnergyComesBackAfter300Seconds()
	{
		float spent = 0;
		// Energy 4 with its timer starting now on the server clock; spent keeps the Time.time of
		// that moment.
		var player = Menu(me => { me["Energy"] = 4; me.EnergyTime = UnixMilliseconds(CatTripServer.Clock()); spent = Time.time; });
		// Runs to 298 seconds after the spend, truncated to whole frames, just short of 300
		// seconds; the later wait of 4 seconds passes it and a fifth life is drawn.
		player.Frames((int)((spent + 298 - Time.time) / Engine.Step));
		Assert.Equal(4, Engine.Drawn.Count(d => d.Name == "main_live"));
		Do(player, "wait 4");
		Assert.Equal(5, Engine.Drawn.Count(d => d.Name == "main_live"));
		Assert.Equal(5, Call("getEnergy", Me).GetSFSArray("Energy Detail").GetSFSObject(0).GetInt("Energy"));
	}
}
