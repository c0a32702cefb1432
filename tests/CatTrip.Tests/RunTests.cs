using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using GameServer;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

public class RunTests
{
	// a new guest logged in, on the menu with the login reward and the activities closed
	static UnityPlayer.Player Menu(string prefs = null, bool reset = true)
	{
		if (reset) CatTripServer.Reset();
		var player = new UnityPlayer.Player(prefs ?? Path.GetTempFileName());
		foreach (string c in new[] { "wait 3", "tap demo_btn", "wait 1", "tap demo_btn", "wait 12", "tap btn_ok", "wait 0.5" }) player.Do(c);
		while (player.Screen.Contains("\"play_btn_close\"")) { player.Do("tap play_btn_close"); player.Do("wait 0.3"); }
		return player;
	}

	// portal, map 1, stage 1: SelectPlayView
	static void PickStageOne(UnityPlayer.Player player)
	{
		foreach (string c in new[] { "click 676 356", "wait 1", "click 306 370", "wait 1", "click 630 488", "wait 2" }) player.Do(c);
	}

	// the start button, the loading, and on the first run the tutorial's six pages
	static CatAction StartRun(UnityPlayer.Player player)
	{
		player.Do("click 770 541");
		player.Do("wait 5");
		for (int i = 0; i < 5 && player.Screen.Contains("\"help_arr_r\""); i++) { player.Do("tap help_arr_r"); player.Do("wait 0.3"); }
		if (player.Screen.Contains("\"help_6\"")) { player.Do("click 480 570"); player.Do("wait 3.5"); }
		return GameObject.Find("Player1/player").GetComponent<CatAction>();
	}

	static void WaitFor(UnityPlayer.Player player, System.Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 10 && !done(); i++) player.Do("wait 0.1");
		Assert.True(done());
	}

	static UserRecord User => CatTripServer.FindUser(Singleton<UserInfo>.Instance.UserID);

	[Fact]
	public void PickMapOneStageOne()
	{
		var player = Menu();
		PickStageOne(player);
		Assert.Equal(1, Singleton<GameData>.Instance.StageID);
		Assert.Contains("label \"小鎮入口\"", player.Screen);
		Assert.Contains("\"select_btn_into_", player.Screen);
	}

	[Fact]
	public void FirstRunTakesAnEnergyAndShowsTheTutorial()
	{
		var player = Menu();
		PickStageOne(player);
		player.Do("click 770 541");
		player.Do("wait 2.5");
		Assert.Equal("GameLoad", Application.loadedLevelName);
		Assert.Contains("\"main_lvbar\"", player.Screen);
		player.Do("wait 2.5");
		Assert.Equal("GameNever", Application.loadedLevelName);
		Assert.Equal(4, Singleton<UserInfo>.Instance.Energy);
		Assert.Equal(4, User["Energy"]);
		Assert.Equal(User.Run.LogID, Singleton<GameData>.Instance.OpenGameLogID);
		Assert.Contains("\"help_1\"", player.Screen);
		Assert.True(Singleton<GameData>.Instance.hadSeeTutorial);
		var cat = StartRun(player);
		Assert.False(cat.isPause);
		Assert.True(cat.grounded);
	}

	[Fact]
	public void JumpSlidePauseAndResume()
	{
		var player = Menu();
		PickStageOne(player);
		var cat = StartRun(player);
		player.Do("key J");
		Assert.Contains("cat_jump_01", player.Scene);
		Assert.True(GameObject.Find("Player1").rigidbody2D.velocity.y > 0);
		player.Do("wait 1.5");
		Assert.True(cat.grounded);
		Input.SetKey(KeyCode.S, true);
		player.Do("wait 0.3");
		Assert.True(cat.isSlide);
		Assert.Contains("\"play_btn_slide_1\"", player.Screen);
		Input.SetKey(KeyCode.S, false);
		player.Do("wait 0.1");
		Assert.False(cat.isSlide);
		Assert.Contains("cat_run", player.Scene);
		player.Do("key P");
		Assert.True(cat.isPause);
		Assert.Contains("\"btn_continue\"", player.Screen);
		player.Do("tap btn_continue");
		player.Do("wait 3.5");
		Assert.False(cat.isPause);
		player.Do("tap Pause");
		Assert.True(cat.isPause);
	}

	[Fact]
	public void DiesRevivesWithCoinsDiesAgainAndTheMenuShowsTheReport()
	{
		CatTripServer.Reset();
		CatTripServer.Data["CatList"][0]["CatHP"][0]["HP"] = 6;
		CatTripServer.Data["Rules"]["ConsumeItem"] = new JsonObject();
		var player = Menu(reset: false);
		PickStageOne(player);
		var cat = StartRun(player);
		WaitFor(player, () => player.Screen.Contains("\"continue_buy1\""), 12);
		Assert.True(cat.isDie);
		Assert.Contains("label \"500\"", player.Screen);
		player.Do("tap continue_buy1");
		WaitFor(player, () => !cat.isDie, 4);
		Assert.Equal(2500, User["Coin"]);
		Assert.Equal(2500, Singleton<UserInfo>.Instance.Coin);
		Assert.Equal(3, cat.getHP());
		WaitFor(player, () => Application.loadedLevelName == "GameReport", 15);
		Assert.Equal(5, Singleton<ReportData>.Instance.addEXP);
		Assert.Equal(5, User["Exp"]);
		player.Do("wait 4");
		player.Do("tap btn_ok");
		player.Do("wait 2");
		Assert.Equal("UI", Application.loadedLevelName);
		Assert.Contains("label \"" + ((int)User["Coin"]).ToString("N0", System.Globalization.CultureInfo.InvariantCulture) + "\"", player.Screen);
		Assert.Contains("label \"5%\"", player.Screen);
		CatTripServer.Reset();
	}

	[Fact]
	public void AStartTheServerRefusesShowsTheLoadingError()
	{
		var player = Menu();
		User.Item("UserCat", 1)["Status"] = 0;
		PickStageOne(player);
		player.Do("click 770 541");
		player.Do("wait 4");
		Assert.Equal("GameLoad", Application.loadedLevelName);
		Assert.Equal(LoadGame.LOAD_START_ERR, Singleton<GameData>.Instance.msgType);
		Assert.Contains("\n沒有這隻貓咪\"", player.Screen);
		player.Do("tap btn_ok");
		player.Do("wait 0.5");
		Assert.Equal("Login", Application.loadedLevelName);
	}

	[Fact]
	public void QuittingFromThePauseMenuEndsInTheReport()
	{
		var player = Menu();
		PickStageOne(player);
		StartRun(player);
		player.Do("key P");
		player.Do("tap btn_end");
		player.Do("wait 2");
		Assert.Equal("GameReport", Application.loadedLevelName);
		Assert.Null(User.Run);
		Assert.Equal(0, PlayerPrefs.GetInt("LogID"));
	}

	[Fact]
	public void NoEnergyShowsMessage22AndAsksNothing()
	{
		string prefs = Path.GetTempFileName();
		var player = Menu(prefs);
		User["Energy"] = 0;
		player = Menu(prefs, false);
		PickStageOne(player);
		int logged = player.Log.Count;
		player.Do("click 770 541");
		player.Do("wait 1");
		Assert.Equal(22, Singleton<GameData>.Instance.msgType);
		Assert.Equal("UI", Application.loadedLevelName);
		Assert.DoesNotContain(player.Log.Skip(logged), l => l.StartsWith("call api name:"));
	}

	[Fact]
	public void ARunCutOffByALostConnectionIsReportedAtTheNextLogin()
	{
		string prefs = Path.GetTempFileName();
		var player = Menu(prefs);
		PickStageOne(player);
		StartRun(player);
		int log = User.Run.LogID;
		CatTripServer.DropConnections("idle");
		player.Do("wait 1");
		Assert.Equal(log, PlayerPrefs.GetInt("LogID"));
		player = new UnityPlayer.Player(prefs);
		foreach (string c in new[] { "wait 3", "tap demo_btn", "wait 1", "tap demo_btn", "wait 14" }) player.Do(c);
		Assert.Equal("GameReport", Application.loadedLevelName);
		Assert.Null(User.Run);
		Assert.Equal(5, User["Exp"]);
		Assert.Equal(0, PlayerPrefs.GetInt("LogID"));
	}

	// a command of the stand-in server, as its zone calls it
	static ISFSObject Call(string cmd, UserRecord p, params (string key, int value)[] ints)
	{
		ISFSObject req = new SFSObject();
		foreach (var (key, value) in ints) req.PutInt(key, value);
		return (ISFSObject)typeof(CatTripServer).GetMethod(cmd, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { p, req });
	}

	[Theory]
	[InlineData(5, 0, 0, 4, 0)]
	[InlineData(0, 2, 0, 0, 1)]
	[InlineData(0, 0, 2, 0, 0)]
	public void ARunCostsOneEnergyThenOneExtra(int energy, int extra, int result, int energyAfter, int extraAfter)
	{
		CatTripServer.Reset();
		UserRecord p = CatTripServer.Users[0];
		p["Energy"] = energy;
		p["ExtraEnergy"] = extra;
		Assert.Equal(result, Call("minusEnergy", p).GetInt("result"));
		Assert.Equal(energyAfter, p["Energy"]);
		Assert.Equal(extraAfter, p["ExtraEnergy"]);
	}

	[Fact]
	public void EveryReviveButAnOwnedPotionRaisesTheNextPrice()
	{
		CatTripServer.Reset();
		UserRecord p = CatTripServer.Users[0];
		p.Run = new Run { LogID = 7, StageID = 1, Clues = new[] { 1, 2, 3 } };
		p["Coin"] = 3000;
		p["RedDiamond"] = 20;
		p["BlueDiamond"] = 0;
		p.Item("UserConsumeItem", 1)["Count"] = 1;
		Assert.Equal(2500, Call("RunRevive", p, ("reviveType", 1), ("RunLog", 7)).GetInt("Coin"));
		Assert.Equal(0, Call("RunRevive", p, ("reviveType", 2), ("RunLog", 7)).GetSFSObject("UserConsumeItem").GetInt("Count"));
		Assert.Equal("success", Call("RunRevive", p, ("reviveType", 4), ("RunLog", 7)).GetUtfString("result"));
		Assert.Equal(5, Call("RunRevive", p, ("reviveType", 3), ("RunLog", 7)).GetInt("RedDiamond"));
		Assert.Equal(500, Call("RunRevive", p, ("reviveType", 1), ("RunLog", 7)).GetInt("Coin"));
		Assert.Equal("RR002", Call("RunRevive", p, ("reviveType", 1), ("RunLog", 7)).GetUtfString("ErrorCode"));
		Assert.Equal("RR004", Call("RunRevive", p, ("reviveType", 3), ("RunLog", 7)).GetUtfString("ErrorCode"));
		Assert.Equal("RR001", Call("RunRevive", p, ("reviveType", 4), ("RunLog", 8)).GetUtfString("ErrorCode"));
	}

	[Fact]
	public void AClearedRunPaysAndOpensTheNextStageOnTheClient()
	{
		var player = Menu();
		PickStageOne(player);
		StartRun(player);
		Singleton<SFS2XServer>.Instance.ReportGame(true, 120, 8000, 30, false, 2, new[] { 1, 0, 0 });
		player.Do("wait 1.5");
		Assert.Equal("GameReport", Application.loadedLevelName);
		var report = Singleton<ReportData>.Instance;
		var user = Singleton<UserInfo>.Instance;
		Assert.Equal((105, 30, 8010, 3, true), (report.addEXP, report.addCoin, report.eatScore, report.getMedals, report.isLVUP));
		Assert.Equal((2, 105, 3030, 25), (user.LV, user.Exp, user.Coin, user.RedDiamond));
		Assert.Equal(user.RedDiamond, User["RedDiamond"]);
		Assert.Equal(new[] { 2, 1, 0 }, new[] { 1, 2, 8 }.Select(id => user.UserStage.Find(x => x.StageID == id).Status));
		Assert.Equal(1, user.UserClue.Find(x => x.ClueID == 1).Count);
		Assert.Equal(new[] { 1 }, report.clue_id);
		Assert.Equal("RE001", Call("SingleRunEnd", User, ("LogID", 1)).GetUtfString("ErrorCode"));
	}
}
