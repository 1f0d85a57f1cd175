/*
 * Runs the menu scene against a GameServer that reads its accounts and records from a text file.
 * The tests cover login, guest registration, account creation, rankings and shop purchases end to
 * end. StartServer must run before Start so the scene's first requests find the server. Assertions
 * on server replies always come after Program.Settle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The menu scene against the game server's stand-in on a loopback port, reached as the http_proxy
// setting would reach it.
public class ServerTests : MenuScene
{
	GameServer server;
	int port;
	string records;

	/// <summary>
	/// Writes the seed lines to records.txt under dataPath and picks a free loopback port by
	/// binding port 0 and releasing it. It then starts the server on that port and points the
	/// default HTTP proxy at it, so the game's requests reach it.
	/// </summary>
	void StartServer(params string[] lines)
	{
		Directory.CreateDirectory(dataPath);
		records = Path.Combine(dataPath, "records.txt");
		File.WriteAllLines(records, lines);
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server = new GameServer(records);
		server.Start(port);
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
	}

	/// <summary>
	/// The server field always holds the latest server started, so a test that restarts it still
	/// has the live one stopped here.
	/// </summary>
	public override void Dispose()
	{
		server.Stop();
		base.Dispose();
	}

	/// <summary>
	/// Seeds one account, kim, with the MD5 of 1234. Record lines read nick, mode, stage, time in
	/// hundredths, award. lee holds mode 1, stages 1 to 25, with times 3001 to 3025. kim holds mode
	/// 1 stage 3 and mode 2 stage 7.
	/// </summary>
	static string[] Seed()
	{
		List<string> lines = new List<string> { "account kim " + DFSecurity.MD5Hash("1234") };
		for(int stage = 1; stage <= 25; stage++)
		{
			lines.Add("record lee 1 " + stage + " " + (3000 + stage) + " 2");
		}
		lines.Add("record kim 1 3 4567 3");
		lines.Add("record kim 2 7 8901 1");
		return lines.ToArray();
	}

	/// <summary>
	/// Taps the field with that name at the given index, types the text, and lets a frame pass so
	/// the text is taken.
	/// </summary>
	void TypeInto(string field, int index, string text)
	{
		TapOn(field, index);
		Engine.Type(text);
		Frames();
	}

	/// <summary>
	/// Runs a request coroutine on the GUI object, settles, then returns whatever the callback
	/// stored.
	/// </summary>
	string Answer(System.Collections.IEnumerator request, Func<string> result)
	{
		gui.StartCoroutine(request);
		Program.Settle();
		return result();
	}

	[Fact]
	public void LoginChecksThePasswordThenKeepsTheRecords()
	{
		StartServer(Seed());
		Start();
		// A wrong password keeps LOGIN and shows the incorrect message. Retyping hides it again
		// before the next tap.
		TypeInto("createID/original-IDnew_blank_001", 0, "kim");
		TypeInto("createID/original-IDnew_blank_001", 1, "bad");
		TapOn("createID/original-IDnew_Login_001");
		Program.Settle();
		Assert.True(Drew("Login/originalLogin_incorrect_001"));
		Assert.Equal(MainGUI.GUIMode.LOGIN, gui.GetMode());

		TypeInto("createID/original-IDnew_blank_001", 1, "1234");
		Assert.False(Drew("Login/originalLogin_incorrect_001"));
		TapOn("createID/original-IDnew_Login_001");
		Program.Settle();
		Assert.Equal(MainGUI.GUIMode.MAIN_MENU, gui.GetMode());
		// A good login saves the nick and the hashed password and copies kim's server records into
		// PlayerPrefs. Mode 1 maps to Easy keys and mode 2 to Normal keys, so mode 1 stage 3
		// becomes EasyAward 3 = 3 and EasyLap Time 3 = 4567.
		Assert.Equal("kim", PlayerPrefs.GetString("Nick"));
		Assert.Equal(DFSecurity.MD5Hash("1234"), PlayerPrefs.GetString("PW"));
		Assert.Equal(3, PlayerPrefs.GetInt("EasyAward 3"));
		Assert.Equal(4567, PlayerPrefs.GetInt("EasyLap Time 3"));
		Assert.Equal(1, PlayerPrefs.GetInt("NormalAward 7"));
		Assert.Equal(8901, PlayerPrefs.GetInt("NormalLap Time 7"));
	}

	[Fact]
	public void AGuestGetsANickFromTheServerAndRegistersAPassword()
	{
		StartServer(Seed());
		Start();
		TapOn("Login/originalLogin_bttn_Guest_001");
		Program.Settle();
		string nick = PlayerPrefs.GetString("Nick");
		Assert.StartsWith("Guest", nick);
		Assert.Equal(MainGUI.GUIMode.MAIN_MENU, gui.GetMode());

		TapOn("Main/bttn-register");
		Assert.True(Drew(nick));
		TypeInto("createID/original-IDnew_blank_001", 0, "pass");
		TypeInto("createID/original-IDnew_blank_001", 1, "pass");
		TapOn("createID/original-IDnew_Login_001");
		Program.Settle();
		Assert.Equal(MainGUI.GUIMode.MAIN_MENU, gui.GetMode());
		string answer = null;
		// The test expects the answer "0" for the registered nick and the new hash.
		Assert.Equal("0", Answer(RankManager.Instance.Login(nick, DFSecurity.MD5Hash("pass"), t => answer = t), () => answer));

		Engine.Reset();
		Start();
		// After a restart, the guest tap reaches the main menu without a Settle.
		TapOn("Login/originalLogin_bttn_Guest_001");
		Assert.Equal(MainGUI.GUIMode.MAIN_MENU, gui.GetMode());
	}

	[Fact]
	public void ANewAccountNeedsMatchingPasswordsAndAFreeID()
	{
		StartServer(Seed());
		Start();
		TapOn("Login/originalLogin_bttn_CreateID_001");
		TypeInto("createID/original-IDnew_blank_001", 0, "kim");
		TypeInto("createID/original-IDnew_blank_001", 1, "one");
		TypeInto("createID/original-IDnew_blank_001", 2, "two");
		TapOn("createID/original-IDnew_Login_001");
		// Mismatched passwords are reported before any request is sent, so no Settle is needed.
		Assert.True(Drew("createID/original-IDnew_PWdon'tmatch_001"));

		TypeInto("createID/original-IDnew_blank_001", 2, "one");
		TapOn("createID/original-IDnew_Login_001");
		Program.Settle();
		// kim is already taken in the seed, while song is free.
		Assert.True(Drew("createID/original-IDnew_IDcannot_001"));

		TypeInto("createID/original-IDnew_blank_001", 0, "song");
		TapOn("createID/original-IDnew_Login_001");
		Program.Settle();
		Assert.Equal(MainGUI.GUIMode.MAIN_MENU, gui.GetMode());
		Assert.Equal("song", PlayerPrefs.GetString("Nick"));
	}

	[Fact]
	public void TheTotalRankingMarksThePlayerAndTheTopRankingStartsAtOne()
	{
		List<string> lines = new List<string>();
		for(int i = 0; i < 1100; i++)
		{
			// The first 1000 players have award 3 and the rest award 1. "me", with award 2, is
			// expected to show as rank 1001.
			lines.Add("record p" + i + " 1 1 " + (3000 + i) + " " + (i < 1000 ? 3 : 1));
		}
		lines.Add("record me 1 1 5000 2");
		StartServer(lines.ToArray());
		PlayerPrefs.SetString("Nick", "me");
		StartAtMainMenu();
		TapOn("Main/bttn-ranking");
		Program.Settle();
		Assert.Equal(10, Count("Rank/rankingA-rankline-a") + Count("Rank/rankingA-rankline-b") + Count("Rank/rankingA-rankline-c"));
		// Ten lines are shown, and the player's own line is the only b line.
		Assert.Equal(1, Count("Rank/rankingA-rankline-b"));
		Assert.True(Drew("1001") && Drew("me"));
		Assert.True(Drew("Rank/MyRankBar") && Drew("High 90%"));

		TapOn("Rank/bttn-toprank-b");
		Program.Settle();
		// The top ranking starts at rank 1 with p0, and "me" falls outside its ten lines.
		Assert.True(Drew("1") && Drew("p0") && Drew("10"));
		Assert.False(Drew("me"));
	}

	[Fact]
	public void StageRankingGoesPageByPageAndRetriesWhenTheServerWasDown()
	{
		StartServer(Seed());
		// The local best for easy stage 25, 2999, is shown beside lee's 3025, as 00:00:29.99 and
		// 00:00:30.25.
		PlayerPrefs.SetInt("EasyLap Time 25", 2999);
		StartAtMainMenu();
		TapOn("Main/bttn-ranking");
		Program.Settle();
		TapOn("Rank/bttn-Toprecord-off");
		Program.Settle();
		Assert.Equal(10, Count("Rank/RankingB-rankline-a"));
		// lee's 25 records fill ten lines a page, so page 3 holds five.
		TapOn("Rank/bttn-page3-off");
		Assert.Equal(5, Count("Rank/RankingB-rankline-a"));
		Assert.True(Drew("25") && Drew("00:00:30.25") && Drew("00:00:29.99"));

		// With the server stopped, the normal tab shows the not-connected bar. A new server on the
		// same port and records file lets the retry load kim's single normal record, 8901, shown
		// as 00:01:29.01.
		server.Stop();
		TapOn("Rank/bttn-normal-b");
		Program.Settle();
		Assert.True(Drew("Rank/notConnect-bar"));

		server = new GameServer(records);
		server.Start(port);
		TapOn("Rank/notConnect-retry");
		Program.Settle();
		Assert.False(Drew("Rank/notConnect-bar"));
		Assert.Equal(1, Count("Rank/RankingB-rankline-a"));
		Assert.True(Drew("kim") && Drew("00:01:29.01"));
	}

	[Fact]
	public void ShopPurchasesAreUnpaidUntilPaidThenTheServerAddsHeartsAndOil()
	{
		StartServer(Seed());
		StartAtMainMenu();
		TapOn("Main/bttn-play");
		TapOn("Main/original-oilbar-oilbar");
		Assert.Equal(MainGUI.GUIMode.SHOP, gui.GetMode());
		TapOn("Shop/bttn-buy", 0);
		Program.Settle();
		// Starting at -2 proves the callback ran. Before payment the server reports no hearts, and
		// none are saved.
		int count = -2;
		string hearts = "BuyHeart.aspx?id=" + SystemInfo.deviceUniqueIdentifier + "&count=0";
		Answer(RankManager.Instance.SendURL(RankManager.baseURL + hearts, c => count = c), () => null);
		Assert.Equal(0, count);
		Assert.Equal(0, PlayerPrefs.GetInt("Heart"));

		GoogleIAB.SetPaidForTest(true);
		TapOn("Shop/bttn-buy", 0);
		Program.Settle();
		Assert.Equal(1, PlayerPrefs.GetInt("Heart"));
		Assert.True(Drew("Game/original-play-heartNum-1"));

		// The fourth item adds 30 to CashOilCount, and the heart count then draws as 3.
		TapOn("Shop/bttn-buy", 3);
		Program.Settle();
		Assert.Equal(30, PlayerPrefs.GetInt("CashOilCount"));
		Assert.True(Drew("Game/original-play-heartNum-3"));
		Assert.True(Drew("Game/num3"));
		// The paid flag is reset so later tests start unpaid.
		GoogleIAB.SetPaidForTest(false);
	}
}
