/*
 * Drives a game player through scripted step strings (open, tap, wait, frames) and checks the
 * results in its quoted Screen text, its Log, and whether a view component on the main camera is
 * enabled. The tests share global singletons such as Data, GlobalTable and Connection, so each one
 * sets the state it relies on before stepping.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Requests;
using UnityEngine;
using Xunit;
using static Game;

public class UnopenedScreensTests
{
	/// <summary>
	/// Looks up the named component on the main camera; a missing component or one that is not a
	/// Behaviour gives null, which compares unequal to true, so the result is false.
	/// </summary>
	static bool Open(string view) => (GameObject.Find("Main Camera").GetComponent(view) as Behaviour)?.enabled == true;

	[Fact]
	public void PetBookPlayReportAndGiftMessageShowAndCloseWithTheirButtons()
	{
		var player = Menu();
		// Each tuple holds the view to open, a label expected while it shows, and the button that
		// should close it.
		foreach (var (view, shown, close) in new[] { ("PetBookView", "roleroom_bg", "equip_btn_back"), ("PlayReportView", "3124034", "play_btn_ok"), ("GiftMessageView", "磁力道具X1", "msg_btn_ok") })
		{
			Do(player, "open " + view, "wait 1");
			// Screen lists labels in quotes, so quoting stops a match inside a longer label.
			Assert.Contains("\"" + shown + "\"", player.Screen);
			if (view == "PlayReportView")
			{
				// The other two report buttons must leave the view open; only the close button
				// hides it.
				Do(player, "tap play_btn_share", "tap play_btn_sos");
				Assert.True(Open(view));
			}
			Do(player, "tap " + close, "wait 1");
			Assert.False(Open(view));
			Assert.DoesNotContain("\"" + shown + "\"", player.Screen);
		}
	}

	[Fact]
	public void PlayPrepareShowsTheStageAndItsItemsAndStartsTheRun()
	{
		var player = Menu();
		var data = Data;
		// The test expects these ids to select the first stage of the first map in GlobalTable.
		data.MapID = 1; data.StageIndex = 1; data.StageID = 1;
		// Equipping consumable 1 gives the view an item slot whose description shows after tapping
		// it.
		data.ConsumeItemEquipmentsArray.Add(1);
		Do(player, "open PlayPrepareView", "wait 1");
		Assert.Contains("\"" + Singleton<GlobalTable>.Instance.mMapStage[0].StageList[0].StageName + "\"", player.Screen);
		Do(player, "tap play_obtain_b_1");
		Assert.Contains("\"" + Singleton<GlobalTable>.Instance.mConsumeItem.Find(x => x.ConsumeItemID == 1).ConsumeItemDec + "\"", player.Screen);
		// Ready opens the shop and records this view as lastView, so the player can come back to
		// it.
		Do(player, "tap select_btn_ready", "wait 1");
		Assert.True(Open("ShopView"));
		Assert.False(Open("PlayPrepareView"));
		Assert.Equal("PlayPrepareView", data.lastView);
		Do(player, "open PlayPrepareView", "wait 1", "tap select_btn_alone", "frames 2");
		Assert.Equal("GameLoad", Application.loadedLevelName);
		Assert.Equal(1, Singleton<StageData>.Instance.StageID);
	}

	[Fact]
	public void ConnectionGuiConnectsInProcessAndShowsItsLog()
	{
		var player = Start();
		Do(player, "open ConnectionGUI serverName=localhost", "frames 2");
		Assert.Contains("\"Client status: Not connected (client API v1.7.3)\"", player.Screen);
		Do(player, "tap CONNECT", "frames 2");
		Assert.Contains("\"[SFS - DEBUG] Connecting to localhost:9933\"", player.Screen);
		Assert.Contains("\"Client status: Connection successful!\"", player.Screen);
		Do(player, "tap DISCONNECT", "frames 2");
		Assert.Contains("\"Client status: Connection lost; reason: manual\"", player.Screen);
		Assert.Contains("button \"CONNECT\"", player.Screen);
	}

	[Fact]
	public void ConnectionJoinsTheRoomAndMessagesTheOtherPlayer()
	{
		var player = Start();
		var heard = new List<string>();
		// A second client in the test process logs in as player2 and joins Lobby, giving the
		// connection a user to find and message.
		var other = new SmartFox(true);
		other.AddEventListener(SFSEvent.PRIVATE_MESSAGE, e => heard.Add(((User)e.Params["sender"]).Name + ":" + e.Params["message"]));
		other.Connect("game-server.example", 9933);
		other.Send(new LoginRequest("player2", "", "CatTrip"));
		other.Send(new JoinRoomRequest("Lobby"));
		var connection = Singleton<Connection>.Instance;
		connection.serverName = "localhost";
		connection.init();
		connection.startLogin();
		player.Do("frames 3");
		Assert.Contains("Room Lobby joined successfully", player.Log);
		Assert.Equal(other.MySelf.Id, connection.getPlayer());
		connection.sendCommand("jump");
		// The second client's listener only fires when its events are pumped here.
		other.ProcessEvents();
		Assert.Equal(new[] { "player1:jump" }, heard);
		other.Send(new PublicMessageRequest("hello"));
		player.Do("frames 1");
		Assert.Contains(player.Log, l => l.EndsWith("player2 said: hello"));
		other.Send(new LogoutRequest());
		Assert.Equal(0, connection.getPlayer());
	}

	[Fact]
	public void MyCardPurchaseReachesTheDeviceBridgeAndIsNeverPaid()
	{
		var player = Menu();
		var user = Me;
		// The balance is read before the purchase so it can be compared afterwards.
		int diamonds = user["BlueDiamond"];
		Do(player, "open StoreView", "wait 1.5");
		var item = Singleton<StoreInfo>.Instance.MyCardStoreList.Single();
		var data = Data;
		// Purchase fields are set on Data before getPurchaseID, whose id the logged bridge call
		// must carry.
		data.purchaseplatform = "mycard"; data.storeid = item.StoreID; data.productid = item.ProductID;
		Singleton<SFS2XServer>.Instance.getPurchaseID();
		player.Do("wait 2.5");
		Assert.Contains(player.Log, l => l.StartsWith("[android] tw.com.mycard.mycardsdk_unity.MainActivity.StartWebView(" + data.purchaseID + ", " + item.ProductName + ", 150, YOUR_MYCARD_GAME_ID"));
		// The balance and paid flags stay unchanged while exactly one order is recorded.
		Assert.Equal(diamonds, user["BlueDiamond"]);
		Assert.Equal(0, user["HadPay"]);
		Assert.Equal(0, Info.HadPay);
		Assert.Single(user.Orders);
	}
}
