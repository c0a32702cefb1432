/*
 * Runs of map 1 are driven through the Menu, Stage and Run helpers and checked on both sides: the
 * client's singletons and cat, and the server's record Me, which must agree after each step.
 * WaitFor polls in 0.1-second steps and fails if its condition never holds. Some tests change the
 * server's record first, or call SFS2XServer directly, to reach cases that the buttons alone do
 * not.
 */
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;
using static Game;

public class RunTests
{
	static void WaitFor(UnityPlayer.Player player, System.Func<bool> done, float seconds)
	{
		// seconds × 10 steps of 0.1 s, so 12 seconds gives at most 120 checks, and the final check
		// decides.
		for (int i = 0; i < seconds * 10 && !done(); i++) player.Do("wait 0.1");
		Assert.True(done());
	}

	[Fact]
	public void PickMapOneStageOneAndTheFirstRunTakesAnEnergyAndShowsTheTutorial()
	{
		// the pet's skill a cat magnet: effects with a cat magnet and no pet magnet
		var player = Menu(d => d["PetList"][0]["PetSkill"]["SkillEffect"][0]["_Effect"] = JsonNode.Parse("{\"magneticCat\": [0.4, 11, 3]}"));
		Stage(player);
		Assert.Equal(1, Data.StageID);
		Assert.Contains("label \"小鎮入口\"", player.Screen);
		Assert.Contains("\"select_btn_into_", player.Screen);
		// 2.5 s after the start button the client is still in GameLoad with the level bar showing;
		// 2.5 s more reaches the run scene.
		Do(player, "click 770 541", "wait 2.5");
		Assert.Equal("GameLoad", Application.loadedLevelName);
		Assert.Contains("\"main_lvbar\"", player.Screen);
		player.Do("wait 2.5");
		Assert.Equal("GameNever", Application.loadedLevelName);
		// The start took one energy on both sides, from 5 to 4.
		Assert.Equal(4, Info.Energy);
		Assert.Equal(4, Me["Energy"]);
		// The client keeps the LogID of the run the server opened.
		Assert.Equal(Me.Run.LogID, Data.OpenGameLogID);
		Assert.Contains("\"help_1\"", player.Screen);
		Assert.True(Data.hadSeeTutorial);
		var cat = Run(player);
		Assert.False(cat.isPause);
		Assert.True(cat.grounded);
		Assert.Equal(60, cat.getHPMax());
	}

	// map 2 as the menu's portal opens it for the map last picked, its second stage a boss: each button and medal is its own stage's
	[Fact]
	public void TheSecondMapsBossButtonAndMedalsAreItsOwnStages()
	{
		var player = Menu(d => d["MapList"][1]["StageList"][1]["StageType"] = 2);
		var stages = Info.UserStage;
		// The chained assignment sets stage 16's Status and Medals both to 2, while stage 17 is
		// only opened.
		stages.Find(s => s.StageID == 16).Status = stages.Find(s => s.StageID == 16).Medals = 2;
		stages.Find(s => s.StageID == 17).Status = 1;
		// MapID is set directly, so SubMapView opens on map 2.
		Data.MapID = 2;
		Do(player, "open SubMapView", "wait 1");
		Assert.Contains("\"stage_reward_2\"", player.Screen);
		Do(player, "click 748 402", "wait 1");
		// The button at (748, 402) picks stage 17, map 2's second stage, now a boss.
		Assert.Equal(17, Data.StageID);
	}

	[Fact]
	public void JumpSlidePauseAndResume()
	{
		var player = Menu();
		Stage(player);
		var cat = Run(player);
		player.Do("key J");
		Assert.Contains("cat_jump_01", player.Scene);
		Assert.True(GameObject.Find("Player1").rigidbody2D.velocity.y > 0);
		player.Do("wait 1.5");
		Assert.True(cat.grounded);
		// S is held through Input.SetKey rather than pressed once, so the slide lasts until it is
		// let go.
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
		Do(player, "tap btn_continue", "wait 3.5");
		Assert.False(cat.isPause);
		// After the resume, the on-screen Pause object pauses the run just as P did.
		player.Do("tap Pause");
		Assert.True(cat.isPause);
	}

	// once a key was pressed, only the end of the slide clip lets go of a touch slide
	[Fact]
	public void ATouchSlideAfterAKeyEndsWithItsClip()
	{
		var player = Menu();
		Stage(player);
		var cat = Run(player);
		Do(player, "key J", "wait 1.5", "tap Slide", "wait 0.1");
		Assert.True(cat.isSlide);
		// 0.5 s later the slide is over with no release given.
		player.Do("wait 0.5");
		Assert.False(cat.isSlide);
		Assert.Contains("cat_run", player.Scene);
	}

	[Fact]
	public void DiesRevivesWithCoinsDiesAgainAndTheMenuShowsTheReport()
	{
		// HP 6 so that the first death comes within 12 seconds.
		var player = Menu(d => { d["CatList"][0]["CatHP"][0]["HP"] = 6; d["Rules"]["ConsumeItem"] = new JsonObject(); });
		Stage(player);
		var cat = Run(player);
		WaitFor(player, () => player.Screen.Contains("\"continue_buy1\""), 12);
		Assert.True(cat.isDie);
		// The first revive is priced at 500 coins.
		Assert.Contains("label \"500\"", player.Screen);
		player.Do("tap continue_buy1");
		WaitFor(player, () => !cat.isDie, 4);
		// the revive stopped the count-down where it was set to 0
		Assert.Equal(0, cat.reviveCounter);
		// 3000 starting coins less the 500 shown leaves 2500 on both sides.
		Assert.Equal(2500, Me["Coin"]);
		Assert.Equal(2500, Info.Coin);
		Assert.Equal(3, cat.getHP());
		// the server counts the revive as the panel does: the next price it charges is the one shown
		Assert.Equal(cat.UseReviveToolCount, Me.Run.Revives);
		WaitFor(player, () => Application.loadedLevelName == "GameReport", 15);
		// The run pays 5 experience, which the menu later shows as 5%.
		Assert.Equal(5, Singleton<ReportData>.Instance.addEXP);
		Assert.Equal(5, Me["Exp"]);
		Do(player, "wait 4", "tap btn_ok", "wait 2");
		Assert.Equal("UI", Application.loadedLevelName);
		Assert.Contains("label \"" + Me["Coin"].ToString("N0", System.Globalization.CultureInfo.InvariantCulture) + "\"", player.Screen);
		Assert.Contains("label \"5%\"", player.Screen);
	}

	[Fact]
	public void AStartTheServerRefusesShowsTheLoadingError()
	{
		var player = Menu();
		// The server's record loses cat 1 while the client still offers it, so the start is
		// refused with the no-such-cat text.
		Me.Item("UserCat", 1)["Status"] = 0;
		Stage(player);
		Do(player, "click 770 541", "wait 4");
		Assert.Equal("GameLoad", Application.loadedLevelName);
		Assert.Equal(LoadGame.LOAD_START_ERR, Data.msgType);
		Assert.Contains("\n沒有這隻貓咪\"", player.Screen);
		Do(player, "tap btn_ok", "wait 0.5");
		// OK on that error goes back to the Login scene.
		Assert.Equal("Login", Application.loadedLevelName);
	}

	// with a collect activity that has no banner image
	[Fact]
	public void QuittingFromThePauseMenuEndsInTheReport()
	{
		var player = Menu(d => d["ActivityList"][4]["URL"] = "");
		Stage(player);
		Run(player);
		Do(player, "key P", "tap btn_end", "wait 2");
		Assert.Equal("GameReport", Application.loadedLevelName);
		// Quitting closes the run on the server and clears the LogID saved in the prefs.
		Assert.Null(Me.Run);
		Assert.Equal(0, PlayerPrefs.GetInt("LogID"));
	}

	[Fact]
	public void NoEnergyShowsMessage22AndAsksNothingThenAnExtraEnergyStartsTheRun()
	{
		// Energy is set to 0 after login but before the login chain reads the record.
		var player = Menu(user: me => me["Energy"] = 0);
		Stage(player);
		int logged = player.Log.Count;
		Do(player, "click 770 541", "wait 1");
		Assert.Equal(22, Data.msgType);
		Assert.Equal("UI", Application.loadedLevelName);
		// No API call is logged after the tap, so the client stopped before asking the server.
		Assert.DoesNotContain(player.Log.Skip(logged), l => l.StartsWith("call api name:"));
		// One extra energy on both sides lets the same start go through; it is spent while Energy
		// stays 0.
		Me["ExtraEnergy"] = Info.ExtraEnergy = 1;
		Do(player, "tap btn_cancel", "wait 0.5", "click 770 541", "wait 2.5");
		Assert.Equal(("GameLoad", 0, 0), (Application.loadedLevelName, Me["ExtraEnergy"], Me["Energy"]));
	}

	[Fact]
	public void ARunCutOffByALostConnectionIsReportedAtTheNextLogin()
	{
		string prefs = NewPrefs();
		var player = Menu(prefs: prefs);
		Stage(player);
		Run(player);
		int logID = Me.Run.LogID;
		CatTripServer.DropConnections("idle");
		player.Do("wait 1");
		// The run's LogID stays in the prefs when the connection drops mid-run.
		Assert.Equal(logID, PlayerPrefs.GetInt("LogID"));
		player = Start(prefs);
		// Menu's taps on the same prefs, with time for the login chain to report the cut-off run.
		Do(player, "wait 3", "tap demo_btn", "wait 1", "tap demo_btn", "wait 14");
		Assert.Equal("GameReport", Application.loadedLevelName);
		Assert.Null(Me.Run);
		// The run is closed and pays the same 5 experience as a run reported in the usual way.
		Assert.Equal(5, Me["Exp"]);
		Assert.Equal(0, PlayerPrefs.GetInt("LogID"));
	}

	// the box kicked holds level-up item 1 only; the run end keeps the count of those used
	[Fact]
	public void AClearedRunPaysAndOpensTheNextStageOnTheClient()
	{
		// Stage 1's box holds no treasure, level-up item 1 and no coins, and the user has used
		// item 1 twice already.
		var player = Menu(d => { var stage = d["MapList"][0]["StageList"][0]; stage["BoxTreasure"] = new JsonArray(0); stage["BoxLVUpItem"] = new JsonArray(1, 0); stage["BoxCoin"] = 0; },
			me => me.Item("UserLevelUpItem", 1)["UsedCount"] = 2);
		Stage(player);
		Run(player);
		// The run's end is reported directly instead of being played out.
		Singleton<SFS2XServer>.Instance.ReportGame(true, 120, 8000, 30, true, 2, new[] { 1, 0, 0 });
		player.Do("wait 1.5");
		Assert.Equal("GameReport", Application.loadedLevelName);
		var report = Singleton<ReportData>.Instance;
		var user = Info;
		// 105 experience brings level 2, and 3000 + 30 coins give 3030.
		Assert.Equal((105, 30, 8010, 3, true), (report.addEXP, report.addCoin, report.eatScore, report.getMedals, report.isLVUP));
		Assert.Equal((2, 105, 3030, 25), (user.LV, user.Exp, user.Coin, user.RedDiamond));
		Assert.Equal(user.RedDiamond, Me["RedDiamond"]);
		// Stage 1 cleared, stage 2 opened, stage 8 still closed.
		Assert.Equal(new[] { 2, 1, 0 }, new[] { 1, 2, 8 }.Select(id => user.UserStage.Find(x => x.StageID == id).Status));
		Assert.Equal(1, user.UserClue.Find(x => x.ClueID == 1).Count);
		Assert.Equal(new[] { 1 }, report.clue_id);
		// Item 1 has one in stock, and its used count is still 2.
		Assert.Equal((1, 2), (user.UserLevelUpItem[0].Count, user.UserLevelUpItem[0].UsedCount));
		// SingleRunEnd called again for LogID 1 after the report gets RE001.
		Assert.Equal("RE001", Call("SingleRunEnd", Me, "LogID=1").GetUtfString("ErrorCode"));
	}
}
