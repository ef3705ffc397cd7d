/*
 * Drives the login screen's less common paths with Do clicks and key presses, then checks
 * ShareNetWork, PlayerPrefs and Application against the fixture's GameServer. The constructor
 * calls Fresh and clears FB.UserId and FB.UserName, so each test starts with no Facebook user and
 * sets one only when it needs it. Tests that change server settings (phienbantoithieu, baotri) set
 * them back to 0, because every test in the "server" collection reads the same ServerFixture.
 * ServerGoneThenTheReconnectDialog stops the server and stores a new one in fixture.server, so
 * later tests built from the fixture use the restarted server.
 */
using System;
using Facebook;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;
using static TestHost;

// Facebook, auto login, the server's login-time notices, resume, offline play, quit.
[Collection("server")]
public class LoginMoreTests
{
	/// <summary>
	/// Kept next to server so the reconnect test can put its restarted GameServer back into the
	/// shared fixture.
	/// </summary>
	readonly ServerFixture fixture;
	/// <summary>
	/// Not readonly: ServerGoneThenTheReconnectDialog reassigns it to the restarted server.
	/// </summary>
	GameServer server;

	public LoginMoreTests(ServerFixture f)
	{
		fixture = f;
		server = f.server;
		Fresh();
		// With no FB user id, a Facebook login ends on the Login scene with no player, as the
		// first half of the Facebook test checks.
		FB.UserId = null;
		FB.UserName = null;
	}

	[Fact]
	public void FacebookLoginWithAndWithoutTheStandInsUser()
	{
		StartLogin();
		Do("click CallLoginFace");
		// Waits for the loading panel to close; without a Facebook user the click must leave
		// ShareNetWork.player null and the scene on Login.
		Assert.True(Until(() => !Program.Find("PanelLoading").activeSelf));
		Assert.Null(ShareNetWork.player);
		Assert.Equal("Login", Program.scene);

		// Once a user is set, the same button logs in: the nick is the FB user id, ilogin is 0 and
		// stylelogin is saved as 1.
		FB.UserId = "fb77";
		FB.UserName = "Ann Facebook";
		System.Threading.Thread.Sleep(2100);
		Do("click CallLoginFace");
		Assert.True(Until(() => Program.scene == "GamePlayHelpScene"));
		Assert.Equal("fb77", ShareNetWork.player.nick);
		Assert.Equal(0, ShareNetWork.player.ilogin);
		Assert.NotNull(ShareNative.textFb2);
		Assert.Equal(1, PlayerPrefs.GetInt("stylelogin"));
	}

	[Fact]
	public void AutoLoginBySavedStyle()
	{
		// One account serves all three styles; its name and password are the ones the saved prefs
		// give for style 3.
		server.TaoTaiKhoan("erin", "Erin", "pw", 1);
		FB.UserId = "fb88";
		FB.UserName = "Fay";
		foreach (int style in new[] { 1, 2, 3 })
		{
			// Each style starts from Fresh state with chaygamelandau, stylelogin and the saved
			// credentials set; loading Login must then log in without any click and reach Game.
			Fresh();
			PlayerPrefs.SetInt("chaygamelandau", 1);
			PlayerPrefs.SetInt("stylelogin", style);
			PlayerPrefs.SetString("loginname", "erin");
			PlayerPrefs.SetString("loginpass", "pw");
			Load("Login");
			Assert.True(Until(() => Program.scene == "Game"), "style " + style);
			string nick = ShareNetWork.player.nick;
			// Worked mapping: style 1 logs in as fb88 with ilogin 0, style 2 as a guest with
			// ilogin 2, style 3 as erin with ilogin 1; index 0 of the array only pads it so the
			// style can index it.
			Assert.True(style == 1 ? nick == "fb88" : style == 3 ? nick == "erin" : nick.StartsWith("guest"), nick);
			Assert.Equal(new[] { 0, 0, 2, 1 }[style], ShareNetWork.player.ilogin);
		}
	}

	[Fact]
	public void AccountInUseUpdateAndMaintenanceNotices()
	{
		GameServer.TaiKhoan t = server.TaoTaiKhoan("gil", "Gil", "pw", 1);
		// The account is given a KetNoi before the login, and logging in with its password must
		// then bring the already-playing message.
		t.ketnoi = new GameServer.KetNoi();
		StartLogin();
		Do("click CallDialogLoginUser", "type sUserName gil", "type sPass pw", "click CallLogin");
		Assert.True(Message("The account gil is already playing on another device."));

		// A minimum version of 99 makes the guest login open the update dialog; CallNoUpdate only
		// closes it, and the value goes back to 0 so the next login passes.
		server.phienbantoithieu = 99;
		Do("click CallLoginQuest");
		Assert.True(Until(() => Program.Find("sDialogUpdate").activeSelf));
		Do("click CallNoUpdate");
		Assert.False(Program.Find("sDialogUpdate").activeSelf);
		server.phienbantoithieu = 0;

		// With baotri 30 the guest login opens the maintenance panel, whose label is "30" followed
		// by VN.phutnua, and no player is made.
		server.baotri = 30;
		System.Threading.Thread.Sleep(2100);
		Do("click CallLoginQuest");
		Assert.True(Until(() => Program.Find("PanelBaotri").activeSelf));
		Assert.Equal("30" + VN.phutnua, Program.Find("tvminbaotri").GetComponent<UILabel>().text);
		server.baotri = 0;
		Assert.Null(ShareNetWork.player);
	}

	[Fact]
	public void UpdateRequiredOpensTheStoreAndQuits()
	{
		server.phienbantoithieu = 99;
		StartLogin();
		Do("click CallLoginQuest");
		Assert.True(Until(() => Program.Find("sDialogUpdate").activeSelf));
		// Reset as soon as the dialog shows, so the shared server is at 0 again before
		// CallYesUpdate must set Application.isQuit.
		server.phienbantoithieu = 0;
		Do("click CallYesUpdate");
		Assert.True(Application.isQuit);
	}

	[Fact]
	public void ResumeIntoEachScene()
	{
		// Each kind from 1 to 3 is put in tranchuaxong for its own account; logging in resumes
		// into GamePlayScene for kinds 1 and 2 and GamePlayVirUserComputerScene for 3, with
		// table.sale named "virtual" and ShareNetWork.tempplayer1 as table.you.
		foreach (int kind in new[] { 1, 2, 3 })
		{
			Fresh();
			server.TaoTaiKhoan("res" + kind, "Res", "pw", 1);
			server.tranchuaxong["res" + kind] = kind;
			StartLogin();
			Do("click CallDialogLoginUser", "type sUserName res" + kind, "type sPass pw", "click CallLogin");
			string scene = kind == 3 ? "GamePlayVirUserComputerScene" : "GamePlayScene";
			Assert.True(Until(() => Program.scene == scene), "kind " + kind);
			Assert.Equal("virtual", ShareNetWork.player.table.sale.nick);
			Assert.Same(ShareNetWork.tempplayer1, ShareNetWork.player.table.you);
		}
	}

	[Fact]
	public void OfflineLimitAndItsSettlement()
	{
		StartLogin();
		// Nine offline games already counted and 450 in moneyusingplayoffline: one more computer
		// game raises the stored amount to "500", a step of 50.
		PlayerPrefs.SetInt("numplayofflinenotlogin", 9);
		LoginControl lc = Program.Find("LoginControl").GetComponent<LoginControl>();
		ShareNetWork.numplayofflinenotlogin = 9;
		ShareNetWork.moneyusingplayoffline = 450;
		Do("click CallPlayOffline");
		Assert.True(Program.Find("DialogPlayOffline").activeSelf);
		Do("click CallComPlay");
		Assert.True(Until(() => Program.scene == "GamePlayLowAIComputerScene"));
		Assert.Equal("500", PlayerPrefs.GetString("moneyusingplayoffline"));

		// Back on Login the count is 10, and the two-player offline game is refused until the
		// player logs in.
		Load("Login");
		Assert.True(Until(() => !Program.Find("PanelLoading").activeSelf));
		Do("click CallPlayOffline", "click Call2Play");
		Assert.True(Message(VN.bancandangnhapdetieptucchoi));
		Assert.Equal(10, PlayerPrefs.GetInt("numplayofflinenotlogin"));

		// Logging in to an account holding 2000 settles the 500 owed: the client shows 1500, the
		// server account reaches 1500 within the 5 given to Until, and the offline count is reset
		// to 0.
		server.TaoTaiKhoan("hal", "Hal", "pw", 1).moneys = 2000;
		PlayerPrefs.SetInt("chaygamelandau", 1);
		Do("click CallDialogLoginUser", "type sUserName hal", "type sPass pw", "click CallLogin");
		Assert.True(Until(() => Program.scene == "Game"));
		Assert.Equal(1500, ShareNetWork.player.moneys);
		Assert.True(Until(() => server.taikhoan.Find(a => a.nick == "hal").moneys == 1500, 5));
		Assert.Equal(0, PlayerPrefs.GetInt("numplayofflinenotlogin"));
	}

	[Fact]
	public void EscapeQuitsThroughTheDialogAndShareFeeds()
	{
		StartLogin();
		// Escape opens the quit dialog and CallNo closes it; after a trip to TroGiup and back to
		// Login, Escape opens it again and only CallYes sets Application.isQuit.
		Do("key Escape");
		Assert.True(Until(() => Program.Find("sDialogQuit").activeSelf));
		Do("click CallNo");
		Assert.False(Program.Find("sDialogQuit").activeSelf);
		Do("click CallTroGiup");
		Assert.True(Until(() => Program.scene == "TroGiup"));
		Load("Login");
		Assert.True(Until(() => !Program.Find("PanelLoading").activeSelf));
		Do("key Escape");
		Assert.True(Until(() => Program.Find("sDialogQuit").activeSelf));
		Do("click CallYes");
		Assert.True(Application.isQuit);
	}

	[Fact]
	public void ServerGoneThenTheReconnectDialog()
	{
		StartLogin();
		// Stopping the server must set ShareNetWork.disconnect; the guest login then opens the
		// reconnect dialog, which CallNoReConnect closes and a later click opens again.
		server.Stop();
		Assert.True(Until(() => ShareNetWork.disconnect));
		Do("click CallLoginQuest");
		Assert.True(Until(() => Program.Find("sFrameDialogReconnect").activeSelf));
		Do("click CallNoReConnect");
		Assert.False(Program.Find("sFrameDialogReconnect").activeSelf);
		System.Threading.Thread.Sleep(2100);
		Do("click CallLoginQuest");
		Assert.True(Until(() => Program.Find("sFrameDialogReconnect").activeSelf));

		// A new GameServer on the same port and web port replaces the stopped one, both here and
		// in the fixture; CallYesReconnect then completes the guest login with ilogin 2.
		server = fixture.server = new GameServer(server.port, server.webport);
		server.Start();
		System.Threading.Thread.Sleep(2100);
		Do("click CallYesReconnect");
		Assert.True(Until(() => Program.scene == "GamePlayHelpScene"));
		Assert.Equal(2, ShareNetWork.player.ilogin);
	}
}
