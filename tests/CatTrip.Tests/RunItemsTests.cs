/*
 * Two kinds of run tests. Play gives a new guest a menu on a server whose RunLayout was changed,
 * and opens the chosen stage on both the server's record and the client's list. It then taps the
 * stage's button and starts the run, after which the tests step frames and watch the cat, the boss
 * and the report. Lay instead builds a bare scene holding only a cat object and a GainManager fed
 * a run-data string, so Items and Road can read each laid column directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static Game;

public class RunItemsTests
{
	// A new guest (the new server's run layout changed first, then its other data) opens the stage of that ID, taps its button at (x, y) on map 1 and starts the run.
	static UnityPlayer.Player Play(float x, float y, System.Action<JsonNode> layout, System.Action<JsonObject> data = null, int stage = 1)
	{
		// The layout change runs before data, so data can still overwrite RunLayout fields; both
		// reach the server before its first frame.
		var player = Menu(d => { layout(d["RunLayout"]); data?.Invoke(d); });
		// The stage is opened twice, on the server's record and on the client's UserStage list,
		// since each side keeps its own copy.
		Me.Item("UserStage", stage)["Status"] = 1;
		Info.UserStage.Find(s => s.StageID == stage).Status = 1;
		Stage(player, x, y);
		Run(player);
		return player;
	}

	// the number that the digit sprites of the objects path0, path1... show in `screen`, digit i on path + i
	static int Shown(UnityPlayer.Player player, string path, int digits)
	{
		string[] lines = player.Screen.Split('\n');
		// Each digit line ends in ") " plus path plus its index, and the sprite name between its
		// first quotes ends in _digit, weighted by 10^i so digit 0 is the ones: sprites ending _3
		// on coin0 and _1 on coin1 give 13.
		return Enumerable.Range(0, digits).Sum(i => int.Parse(lines.Single(l => l.EndsWith(") " + path + i)).Split('"')[1].Split('_').Last()) * (int)System.Math.Pow(10, i));
	}

	[Fact]
	public void StageRunMeetsItsItemsAndTheEndFlagClearsIt()
	{
		var player = Play(630, 488, l => { l["Columns"] = 80; l["Tools"] = new JsonArray(33); });
		// Columns are the ';' parts of the text before the first '|'.
		string[] columns = Singleton<StageData>.Instance.RunData.Split('|')[0].Split(';');
		// With Columns at 80, every column holds 201, and column 74 is 201,62; runLength is
		// expected below at that index plus 10.
		Assert.DoesNotContain(columns, c => !c.Contains("201"));
		Assert.Equal("201,62", columns[74]);
		var cat = GameObject.Find("Player1/player").GetComponent<CatAction>();
		bool rocket = false, heaven = false;
		float rocketFrom = 0, rocketTo = 0;
		while (Application.loadedLevelName == "GameNever" && Time.time < 200)
		{
			player.Do("frames 5");
			// Start and end times come from the first change of isRocket each way against the
			// previous step's value, so a later flight does not overwrite them.
			if (cat.isRocket && !rocket && rocketFrom == 0) rocketFrom = Time.time;
			if (!cat.isRocket && rocket && rocketTo == 0) rocketTo = Time.time;
			heaven |= cat.isHeaven;
			rocket = cat.isRocket;
			// The level is checked again because the frames just run can end the run; on every
			// step still in GameNever, the coin and score digits must match the cat's counts.
			if (Application.loadedLevelName == "GameNever") Assert.Equal((cat.coinCount, cat.scoreCount), (Shown(player, "UI/Coin/coin", 5), Shown(player, "score", 8)));
		}
		var report = Singleton<ReportData>.Instance;
		Assert.True(report.getHurt > 0);
		// The first flight lasted 5 to 5.5 seconds, measured in five-frame steps.
		Assert.InRange(rocketTo - rocketFrom, 5f, 5.5f);
		Assert.True(heaven);
		Assert.False(cat.isHeaven);
		player.Do("wait 3");
		Assert.True(report.isClearStage);
		Assert.True(report.Coin > 0 && report.Score > 0);
		Assert.Equal(74 + 10, report.runLength);
		// The found clue's sprite must be in one of the report's five slots.
		Assert.Contains("clue_" + report.clue_id.Single(), Enumerable.Range(1, 5).Select(i => GameObject.Find("Report/gameget" + i).GetComponent<SpriteRenderer>().sprite?.name));
		Do(player, "tap btn_ok", "wait 3");
		Assert.Contains("label \"魚市場\"", player.Screen);
		Do(player, "tap btn_ok", "wait 1", "click 676 356", "wait 2");
		Assert.Contains("button \"\" (698, 352,", player.Screen);
	}

	// a rocket picked up in a rocket's flight starts its five seconds again
	[Fact]
	public void ARocketInARocketsFlightLastsFiveSecondsFromItsPickUp()
	{
		var player = Play(630, 488, l => { l["Columns"] = 80; l["Tools"] = new JsonArray(33); l["ToolColumns"] = 8; });
		var cat = GameObject.Find("Player1/player").GetComponent<CatAction>();
		var report = Singleton<ReportData>.Instance;
		float picked = 0;
		// Each change of report.rocket records a pick-up time; the loop ends once a second rocket
		// is counted and the flight is over, or at 100 seconds.
		for (int rockets = 0; !(rockets > 1 && !cat.isRocket) && Time.time < 100; player.Do("frames 1"))
			if (report.rocket != rockets) (rockets, picked) = (report.rocket, Time.time);
		// The flight ended 5 to 5.5 seconds after the last pick-up, not the first.
		Assert.InRange(Time.time - picked, 5f, 5.5f);
	}

	[Fact]
	public void HeavenBallsHurtTheBossAndItsDefeatClearsTheStage()
	{
		// BossHP 4 on map 1's StageList[7] is stage 8, the stage the last argument asks for.
		var player = Play(332, 454, l => { l["Columns"] = 60; l["StageColumns"] = 0; }, d => d["MapList"][0]["StageList"][7]["BossHP"] = 4, 8);
		Assert.Equal(8, Singleton<StageData>.Instance.StageID);
		string[] columns = Singleton<StageData>.Instance.RunData.Split('|')[0].Split(';');
		// At least four columns end in one of the four codes counted, as many as the boss's 4 HP.
		Assert.True(columns.Count(c => new[] { "51", "53", "55", "57" }.Any(b => c.EndsWith("," + b))) >= 4);
		var boss = GameObject.FindWithTag("boss").GetComponent<BossAction>();
		var hits = new List<int>();
		while (Application.loadedLevelName == "GameNever" && Time.time < 200)
		{
			player.Do("frames 5");
			// An HP value is added only while the boss object exists and only when it differs from
			// the last one, so each step appears once.
			if (boss && (hits.Count == 0 || hits.Last() != boss.HP)) hits.Add(boss.HP);
		}
		Assert.Equal(new[] { 4, 3, 2, 1, 0 }, hits);
		player.Do("wait 3");
		Assert.True(Singleton<ReportData>.Instance.isClearStage);
		// The run ended before the first 201,62 column, so the boss's defeat cleared the stage.
		Assert.True(Singleton<ReportData>.Instance.runLength < System.Array.IndexOf(columns, "201,62"));
		Assert.Equal(2, (int)Me.Item("UserStage", 8)["Status"]);
	}

	[Fact]
	public void AStageWithHolesPlaysToItsReportAndTheBarHoldsTheRevivedCatOverAHole()
	{
		// The Holes entry is 44 road columns then two empty ones, and the cat's HP is cut to 6.
		var player = Play(748, 402, l => { l["Columns"] = 300; l["Pieces"] = new JsonArray(); l["Holes"] = new JsonArray(string.Concat(Enumerable.Repeat("201;", 44)) + ";;"); l["Tools"] = new JsonArray(37); },
			d => d["CatList"][0]["CatHP"][0]["HP"] = 6, 2);
		Assert.Equal(2, Singleton<StageData>.Instance.StageID);
		var cat = GameObject.Find("Player1/player").GetComponent<CatAction>();
		var bar = GameObject.Find("Road_Player1").GetComponent<BoxCollider2D>();
		// Up to 500 five-frame steps for the third revive button to show.
		for (int i = 0; i < 500 && !player.Screen.Contains("\"continue_buy3\""); i++) player.Do("frames 5");
		Assert.True(cat.isDie);
		// The dead cat lies at y -2.5, to one decimal place.
		Assert.Equal(-2.5f, cat.transform.position.y, 1);
		player.Do("tap continue_buy3");
		// After the revive, up to 200 frames for the bar's collider to come on.
		for (int i = 0; i < 200 && !bar.enabled; i++) player.Do("frames 1");
		bool overHole = false;
		while (bar.enabled)
		{
			player.Do("frames 1");
			// The column under the cat is the col_ object nearest its x; one whose road collider
			// is off is a hole.
			string under = Engine.Objects.Where(o => o.name.StartsWith("col_")).OrderBy(o => System.Math.Abs(o.transform.position.x - cat.transform.position.x)).First().name;
			overHole |= !Road(under);
			// On each frame the bar is on, the cat stays at -2.5 whatever lies below.
			Assert.Equal(-2.5f, cat.transform.position.y, 1);
		}
		Assert.True(overHole);
		for (int i = 0; i < 100 && Application.loadedLevelName == "GameNever"; i++) player.Do("wait 0.5");
		Assert.Equal("GameReport", Application.loadedLevelName);
		Assert.True(Singleton<ReportData>.Instance.runLength > 40);
		// The server stores the run's length as the stage's SingleMaxLength.
		Assert.Equal(Singleton<ReportData>.Instance.runLength, (int)Me.Item("UserStage", 2)["SingleMaxLength"]);
		Assert.DoesNotContain(player.Log, l => l.Contains("Exception"));
	}

	[Fact]
	public void TappingTheClueAheadFindsIt()
	{
		var player = Play(630, 488, l => l["Columns"] = 40);
		var clue = GameObject.Find("Clue");
		// Up to 2000 frames until the clue is between x 0 and x 4.
		for (int i = 0; i < 2000 && !(clue.transform.position.x > 0 && clue.transform.position.x < 4); i++) player.Do("frames 1");
		Assert.Empty(Data.eatclue_id);
		player.Do("tap Clue");
		// One tap finds exactly one clue, and its ID is among the data's clues.
		Assert.Single(Data.eatclue_id);
		Assert.Contains(Data.eatclue_id[0], Data.clueList);
		player.Do("wait 0.5");
		Assert.Contains("找到線索了", player.Screen);
	}

	// ---- GainManager's rules, in a scene of its own ----

	static GainManager Lay(string runData)
	{
		// A new player on new prefs, then Engine.Reset, so the scene holds only what follows.
		new UnityPlayer.Player(NewPrefs());
		Engine.Reset();
		// An empty cat list and stage 1 of map 1 loaded; RunData is assigned after loadStage, so
		// the test's string is the one laid.
		Singleton<GlobalTable>.Instance.mCat = new List<Cat>();
		Singleton<StageData>.Instance.loadStage(1, 1, 0);
		Singleton<StageData>.Instance.RunData = runData;
		var cat = new GameObject("player");
		cat.transform.parent = new GameObject("Player1").transform;
		// The cat stands at (-2.45, -2.5) with its CatAction disabled, so the frame loop does not
		// run it.
		cat.transform.position = new Vector3(-2.45f, -2.5f, 0);
		cat.AddComponent<CatAction>().enabled = false;
		var gain = new GameObject("gainObject").AddComponent<GainManager>();
		// setScenceData lays the columns from RunData; the tests read them through Items and Road.
		gain.setScenceData();
		return gain;
	}

	/// <summary>
	/// Only active objects named line directly under the column count, so deactivated items drop
	/// out.
	/// </summary>
	static List<GainUnit> Items(string column) =>
		Engine.Objects.Where(o => o.name == "line" && o.activeSelf && o.transform.parent.name == column).Select(o => o.GetComponent<GainUnit>()).ToList();

	static bool Road(string column) => GameObject.Find("gainObject/" + column + "/road").GetComponent<BoxCollider2D>().enabled;

	[Fact]
	public void ColumnsAreLaidFromRunData()
	{
		// Traced: col_1's coin sits at -2.5 and its :1 score at -1.7, col_2's :2 coin at -0.9, so
		// each step after ':' lifts an item 0.8; col_2's empty first entry leaves its road off.
		var gain = Lay("201;201,21,2:1;,22:2;201,401,1:1;201,600,500|201,31");
		// 5 data columns plus 9 empty road columns (col_5 to col_13) make col_index 14.
		Assert.Equal(14, gain.col_index);
		Assert.Equal(14, gain.current_col_index);
		Assert.Empty(Items("col_0"));
		var coin = Items("col_1").Single(u => u.isCoin);
		var score = Items("col_1").Single(u => u.isScore);
		Assert.Equal((1, -2.5, 1, -1.7), (coin.coin, System.Math.Round(coin.transform.position.y, 2), score.score, System.Math.Round(score.transform.position.y, 2)));
		Assert.False(Road("col_2"));
		Assert.Equal((2, -0.9), (Items("col_2").Single().coin, System.Math.Round(Items("col_2").Single().transform.position.y, 2)));
		Assert.Equal(1, Items("col_3").Single(u => !u.isScore).hurtLV);
		Assert.Equal(5, Items("col_3").Single(u => u.isScore).score);
		Assert.True(Items("col_4").Single().isClue);
		Assert.All(Enumerable.Range(5, 9), i => Assert.True(Road("col_" + i) && Items("col_" + i).Count == 0));
	}

	[Fact]
	public void HeavenRelaysTheColumnsAheadAndTheRunLengthCountsStageColumns()
	{
		var gain = Lay(string.Join(";", Enumerable.Range(0, 60).Select(i => "201,21:" + i % 5)) + "|201,2");
		GameObject Last() => Engine.Objects.Where(o => o.name.StartsWith("col_")).OrderBy(o => o.transform.position.x).Last();
		int RunLength() => gain.col_index - gain.total_heaven_col_index - 10;
		// At speed 0.16, 32 frames bring both indexes to 20.
		gain.setSpeed(0.16f);
		for (int i = 0; i < 32; i++) Engine.Frame();
		Assert.Equal((20, 20), (gain.col_index, gain.current_col_index));
		gain.loadHeavenArray();
		gain.isHeaven = true;
		gain.playerChangeRoad();
		for (int i = 0; i < 27; i++) Engine.Frame();
		// In heaven, 27 frames lay 15 columns counted by current_heaven_col_index while
		// current_col_index stays at 20; col_index counts both, 35.
		Assert.Equal((35, 20, 15), (gain.col_index, gain.current_col_index, gain.current_heaven_col_index));
		// The newest column holds a score item, not a coin from the run data.
		Assert.True(Items(Last().name).Single().isScore);
		// Heaven is left by hand: road changed, flag off, current_col_index back 10, road changed
		// again, then the heaven columns moved into the total.
		gain.playerChangeRoad();
		gain.isHeaven = false;
		gain.current_col_index = gain.current_col_index - 10;
		gain.playerChangeRoad();
		gain.total_heaven_col_index = gain.total_heaven_col_index + gain.current_heaven_col_index;
		gain.current_heaven_col_index = 0;
		Assert.Equal((20, 20), (RunLength(), gain.current_col_index));
		// The newest column after heaven holds its item at step 4: -2.5 + 4 × 0.8 = 0.7.
		Assert.Equal(-2.5f + 4 * 0.8f, Items(Last().name).Single().transform.position.y, 3);
		for (int i = 0; i < 15; i++) Engine.Frame();
		// 15 more frames add 3 to the run length, which leaves heaven's columns out.
		Assert.Equal(23, RunLength());
	}

	[Fact]
	public void ItemsChangeTheColumnsOnScreen()
	{
		// Each call changes the columns, so each is checked on a new scene laid from the same
		// string.
		var gain = Lay("201;201,401;;201,402,21:2");
		gain.playerEatAddScore();
		// The score effect turns col_1's item into a score marked playerChange, and col_3's coin
		// is left unchanged.
		Assert.True(Items("col_1").Single().isScore && Items("col_1").Single().playerChange);
		Assert.True(Items("col_3").All(u => u.isScore || u.isCoin && !u.playerChange));
		gain = Lay("201;201,401;;201,402,21:2");
		gain.playerEatAddMoney();
		// The money effect leaves col_3 with two coins.
		Assert.Equal(2, Items("col_3").Count(u => u.isCoin));
		gain = Lay("201;201,401;;201,402,21:2");
		// Destroying obstacles empties col_1 but keeps col_3's coin, and col_2 stays a hole until
		// playerHoleFill turns its road on.
		gain.playerDestroyOB();
		Assert.Empty(Items("col_1"));
		Assert.True(Items("col_3").Single().isCoin);
		Assert.False(Road("col_2"));
		gain.playerHoleFill();
		Assert.True(Road("col_2"));
	}
}
