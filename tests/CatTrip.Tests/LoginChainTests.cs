using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;
using static Game;

public class LoginChainTests
{
	// a player on prefs, at the login buttons
	static UnityPlayer.Player Start(string prefs, Action<JsonObject> server = null)
	{
		var player = Game.Start(prefs, server);
		// Three seconds cover the version check that brings up the login buttons.
		player.Do("wait 3");
		return player;
	}

	// Taps a login button of the Login screen ("guest": the demo button, then the guest box's) and waits out the login chain.
	static void LogIn(UnityPlayer.Player player, string button)
	{
		if (button == "guest") Do(player, "tap demo_btn", "wait 0.5");
		// Twelve seconds cover the whole login chain.
		Do(player, "tap " + (button == "guest" ? "demo_btn" : button), "wait 12");
	}

	static string Label(float x, float y)
	{
		// Matches the label's exact rect position; null when none is drawn there.
		return Engine.Drawn.FirstOrDefault(d => d.Kind == "label" && d.Rect.x == x && d.Rect.y == y)?.Name;
	}

	static string Tables()
	{
		GlobalTable table = Singleton<GlobalTable>.Instance;
		// IncludeFields is needed because the tables are fields; the JSON lets two loads be
		// compared by value.
		return JsonSerializer.Serialize(new object[] { table.mLevelExp, table.mCat, table.mPet, table.mConsumeItem, table.mLevelUpItem, table.mTreasure, table.mClue, table.mMapStage }, new JsonSerializerOptions { IncludeFields = true });
	}

	[Theory]
	[InlineData("splash_btn_fb", 1)]
	[InlineData("splash_btn_g", 2)]
	[InlineData("guest", 3)]
	public void LoginOpensTheMenuWithTheServersNumbers(string button, int socialType)
	{
		// Coin 12345 set on the fresh server appears as "12,345" with its thousands separator.
		var player = Start(NewPrefs(), d => { d["Rules"]["Coin"] = 12345; d["Rules"]["BlueDiamond"] = 4; });
		LogIn(player, button);
		Assert.Equal("UI", Application.loadedLevelName);
		UserRecord user = Me;
		Assert.Equal(socialType, user.SocialType);
		// Only the social logins, types 1 and 2, bring a profile image; a guest has none.
		Assert.Equal(socialType != 3, Info.Image != null);
		Assert.Equal(user["LV"].ToString(), Label(34.5f, 22));
		Assert.Equal(user["Energy"], Engine.Drawn.Count(d => d.Name == "main_live"));
		Assert.Equal(user["RedDiamond"].ToString(), Label(587.5f, 25));
		Assert.Equal(user["BlueDiamond"].ToString(), Label(727.5f, 25));
		Assert.Equal("12,345", Label(899.5f, 25));
		Assert.Contains("\"每日登入獎勵\"", player.Screen);
	}

	// A second start in the same folder, on the prefs and the server's file: the guest box logs the saved guest in again, the
	// tables come from the cache, and the day's login reward is not paid twice; the next day it is.
	[Fact]
	public void SecondGuestLoginIsTheSameAccountWithCachedTablesAndNoSecondReward()
	{
		string prefs = NewPrefs();
		LogIn(Start(prefs), "guest");
		string user = Info.UserID, tables = Tables();
		// A new guest's only gift is the day's login reward.
		Assert.Single(Me.Gifts);

		var player = Start(prefs);
		// The restart has not fetched the maps, so the tables must come from the cache.
		Assert.False(Data.getAllMaps);
		LogIn(player, "guest");
		Assert.Equal("UI", Application.loadedLevelName);
		Assert.Equal(user, Info.UserID);
		Assert.Contains("Load Map Local", player.Log);
		Assert.Equal(tables, Tables());
		Assert.DoesNotContain("\"每日登入獎勵\"", player.Screen);
		Assert.Single(Me.Gifts);

		player = Start(prefs);
		// The old clock is captured first so the new one calls it rather than itself.
		var clock = CatTripServer.Clock;
		CatTripServer.Clock = () => clock().AddDays(1);
		LogIn(player, "guest");
		Assert.Contains("\"每日登入獎勵\"", player.Screen);
		Assert.Equal(2, Me.Gifts.Count);
	}

	// A guest saved by an earlier server, and a sign-in page answering with a token the stand-in sign-in never issued:
	// the server refuses both, and the login error box shows.
	[Fact]
	public void LoginWithATokenNotIssuedIsRefused()
	{
		string prefs = NewPrefs();
		// A prefs line is key, tab, then a value marked i: for int or s: for string.
		File.WriteAllText(prefs, "SocialType\ti:3\nSocialID\ts:guest7\nSocialToken\ts:0123456789abcdef\n");
		var player = Start(prefs);
		LogIn(player, "guest");
		Assert.Equal(17, Data.msgType);
		Assert.Contains("\"登入失敗，請重新登入\"", player.Screen);

		player = Start(NewPrefs());
		// Acts as the sign-in page closing with its result, without any button.
		GameObject.Find("Main Camera").SendMessage("WebViewCallBack", "/login_close?Result=1&SocialType=facebook&SocialToken=forged&SocialID=someone");
		player.Do("wait 3");
		Assert.Equal(17, Data.msgType);
		Assert.Contains("\"登入失敗，請重新登入\"", player.Screen);
		// Neither refused social ID got a user.
		Assert.DoesNotContain(CatTripServer.Users, u => u.SocialID == "someone" || u.SocialID == "guest7");
		Do(player, "tap btn_ok", "wait 1");
		Assert.Contains("\"splash_btn_fb\"", player.Screen);
	}

	// From the menu: Settings, bind the guest to Facebook (msg 5; the server's user is now the Facebook account's; msg 8 when that
	// account has its own user already), then the connection drops (msg 14) and OK goes back to the Login screen.
	[Theory]
	[InlineData(false, 5)]
	[InlineData(true, 8)]
	public void GuestBindsToFacebookThenLosesTheConnection(bool facebookUserExists, int msgType)
	{
		string prefs = NewPrefs();
		// The sibling prefs file sits in the same folder, so the Facebook account's user is made
		// on the same server.
		if (facebookUserExists) LogIn(Start(prefs + ".facebook"), "splash_btn_fb");
		var player = Start(prefs);
		LogIn(player, "guest");
		UserRecord user = Me;
		Notices(player);
		Do(player, "tap main_btn_setting", "wait 0.5", "tap setting_btn_binding", "wait 0.5", "tap splash_btn_fb", "wait 1");
		Assert.Equal(msgType, Data.msgType);
		Assert.Contains(facebookUserExists ? "綁定失敗了(錯誤代號#5)" : "恭喜你綁定成功!", player.Screen);
		Assert.Equal(facebookUserExists ? 3 : 1, user.SocialType);
		// The default "x" tells a missing key from an empty one: a bind clears the saved SocialID,
		// and a refused bind keeps the guest's.
		Assert.Equal(facebookUserExists ? user.SocialID : string.Empty, PlayerPrefs.GetString("SocialID", "x"));

		CatTripServer.DropConnections("unknown");
		player.Do("wait 1");
		Assert.Equal(14, Data.msgType);
		Assert.Contains("\"與遊戲伺器服斷線，請重新登入\"", player.Screen);
		Do(player, "tap btn_ok", "wait 1");
		Assert.Equal("Login", Application.loadedLevelName);
	}
}
