using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using GameServer;
using Sfs2X.Entities.Data;
using UnityEngine;
using Xunit;

// what the test files share: a player, a guest on the menu, commands that must land, the guest's records, the server's commands
static class Game
{
	public static GameData Data => Singleton<GameData>.Instance;
	public static UserInfo Info => Singleton<UserInfo>.Instance;
	/// <summary>
	/// Looked up by the client's UserID, so it is null until login has set it.
	/// </summary>
	public static UserRecord Me => CatTripServer.FindUser(Info.UserID);

	// the prefs file of a new folder, where a player starts a new server
	public static string NewPrefs() => Path.Combine(Directory.CreateTempSubdirectory("cattrip").FullName, "PlayerPrefs.txt");

	// a player on a new prefs file, server changing its data before the first frame; on a used one the guest and the server's file are there
	public static UnityPlayer.Player Start(string prefs = null, Action<JsonObject> server = null)
	{
		prefs ??= NewPrefs();
		// Checked before the player is made: the server change only runs on a new prefs file, so a
		// restart keeps the saved data.
		bool fresh = !File.Exists(prefs);
		var player = new UnityPlayer.Player(prefs);
		if (fresh) server?.Invoke(CatTripServer.Data);
		return player;
	}

	// a guest logged in, on the menu (a new guest on a new prefs file); user changes its record before the login chain reads it
	public static UnityPlayer.Player Menu(Action<JsonObject> server = null, Action<UserRecord> user = null, string prefs = null, bool close = true)
	{
		var player = Start(prefs, server);
		// The first demo_btn tap opens the guest box and the second logs in.
		Do(player, "wait 3", "tap demo_btn", "wait 1", "tap demo_btn");
		// Waits up to 500 frames for the server to create the guest's record; the wait is skipped
		// when no edit is asked.
		for (int i = 0; user != null && Me == null && i < 500; i++) player.Frames(1);
		user?.Invoke(Me);
		Notices(player, close);
		return player;
	}

	// the login chain waited out to the menu; close: its daily reward and activities closed, else up to the first of them
	public static void Notices(UnityPlayer.Player player, bool close = true)
	{
		for (int i = 0; i < 1500; i++)
		{
			// Order matters: the login reward comes first, then the activity bar, and the shop
			// button marks the plain menu.
			string next = Data.isGetLoginReward ? "btn_ok" : Data.showActivityBar ? "play_btn_close" : "main_btn_shop";
			if (Application.loadedLevelName != "UI" || !Engine.Drawn.Any(d => d.Name == next)) player.Frames(1);
			else if (close && next != "main_btn_shop") Do(player, "tap " + next);
			else return;
		}
		// 1500 frames without reaching the menu fails the test.
		Assert.Fail("no menu");
	}

	// each command, which must land (a known command, a tap on something there)
	public static void Do(UnityPlayer.Player player, params string[] commands)
	{
		// player.Do returns an empty string when a command lands; any other text is its failure
		// and shows in the assert.
		foreach (string command in commands) Assert.Equal("", player.Do(command));
	}

	// the menu's portal, map 1 and the stage button at (x, y): SelectPlayView
	public static void Stage(UnityPlayer.Player player, float x = 630, float y = 488) => Do(player, "click 676 356", "wait 1", "click 300 370", "wait 1", $"click {x} {y}", "wait 2");

	// the start button, the loading, the first run's six tutorial pages and the count-down: the running cat
	public static CatAction Run(UnityPlayer.Player player)
	{
		Do(player, "click 770 541");
		// Waits up to 500 frames for the tutorial's arrow; five taps then pass pages 1 to 6.
		for (int i = 0; i < 100 && !Engine.Drawn.Any(d => d.Name == "help_arr_r"); i++) player.Frames(5);
		for (int i = 0; i < 5; i++) Do(player, "tap help_arr_r");
		// The 3.5 s wait covers the count-down before the cat runs.
		Do(player, "click 480 570", "wait 3.5");
		return GameObject.Find("Player1/player").GetComponent<CatAction>();
	}

	// a command of the stand-in server as its zone calls it; req "key=value,...": whole numbers put as ints, the rest as strings
	public static ISFSObject Call(string cmd, UserRecord user, string req = "")
	{
		ISFSObject request = new SFSObject();
		// For example "a=1,b=x" puts int a = 1 and string b = "x"; an empty req puts nothing, and
		// a pair without '=' throws.
		foreach (string[] pair in req.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split('=')))
			if (int.TryParse(pair[1], out int number)) request.PutInt(pair[0], number); else request.PutUtfString(pair[0], pair[1]);
		// cmd must name a non-public static method of CatTripServer taking (user, request); any
		// other name makes GetMethod return null.
		return (ISFSObject)typeof(CatTripServer).GetMethod(cmd, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { user, request });
	}
}
