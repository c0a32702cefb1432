/*
 * Checks the Login screen on a new prefs file: the version check shows the three login buttons and
 * the version label, unless the server's notice says shutdown.
 */
using GameServer;
using Xunit;
using static Game;

public class LoginTests
{
	[Fact]
	public void VersionCheckShowsTheLoginButtons()
	{
		var player = Start();
		player.Do("wait 3");
		Assert.Contains("\"splash_btn_fb\"", player.Screen);
		Assert.Contains("\"splash_btn_g\"", player.Screen);
		Assert.Contains("\"demo_btn\"", player.Screen);
		Assert.Contains("\"V1.3\"", player.Screen);
		player.Do("tap demo_btn");
		Assert.Equal(10, Data.msgType);
	}

	[Fact]
	public void ShutdownNoticeHidesTheLoginButtons()
	{
		var player = Start();
		// Changed after Start and before the wait that runs the first frames.
		CatTripServer.Data["Notice"]["isShutdownNews"] = "1";
		player.Do("wait 3");
		Assert.Equal(12, Data.msgType);
		Assert.DoesNotContain("\"splash_btn_fb\"", player.Screen);
	}
}
