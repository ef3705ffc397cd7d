/*
 * Drives the login screen with Do steps (clicks and typed fields) and checks ShareNetWork,
 * PlayerPrefs and the fixture server's accounts after each one. Each test begins from Fresh state
 * against the shared server, and a test that raises phienbantoithieu sets it back to 0. The last
 * test works on the Session directly: a UDP message must stay in lack until it is acknowledged,
 * and a frame fed twice must reach the message queue once.
 */
using System;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;
using static TestHost;

// The login screen through LoginControl and the real Session against the game server stand-in.
[Collection("server")]
public class LoginTests
{
	readonly GameServer server;

	public LoginTests(ServerFixture f)
	{
		server = f.server;
		Fresh();
	}

	[Fact]
	public void StartUpReadsAddressAndPricesThenConnects()
	{
		// Four price lists, split by '|' and ':'. The asserts show how they are read:
		// moneysimple[1] is 6 × 1000 = 6000, moneytour[0] is 3 × 1000 = 3000, and
		// numgetluckybox[3] is the fourth number of the last list, 4, taken as it is.
		server.giacuoc = "2:6:10:20:50:250:1000|3:5:10:20:25|12:80:160:320:400|1:2:3:4";
		StartLogin();
		Assert.Equal("127.0.0.1", ShareNetWork.defIP);
		Assert.Equal(server.port, ShareNetWork.port);
		Assert.Equal(6000, ShareNetWork.moneysimple[1]);
		Assert.Equal(3000, ShareNetWork.moneytour[0]);
		Assert.Equal(4, ShareNative.numgetluckybox[3]);
		Assert.Equal(server.port, PlayerPrefs.GetInt("_port"));
	}

	[Fact]
	public void RegisterThenLogInWithThatAccount()
	{
		StartLogin();
		Do("click CallDialogSignUp", "type sRUserName alice", "type sRPass secret", "type sRRePass secret", "click CallRegister");
		// Registering logs the new account in at once with ilogin 1 and goes to the help scene.
		Assert.True(Until(() => Program.scene == "GamePlayHelpScene"));
		Assert.Equal("alice", ShareNetWork.player.nick);
		Assert.Equal(1, ShareNetWork.player.ilogin);

		Load("Login");
		// Waits for the connection and the loading panel before logging in again; an account login
		// goes to Game and saves stylelogin 3 and loginname.
		Assert.True(Until(() => ShareNetWork.isConnect && !Program.Find("PanelLoading").activeSelf));
		Do("click CallDialogLoginUser", "click CallNote", "type sUserName alice", "type sPass secret", "click CallLogin");
		Assert.True(Until(() => Program.scene == "Game"));
		Assert.Equal("alice", ShareNetWork.player.nick);
		Assert.Equal(3, PlayerPrefs.GetInt("stylelogin"));
		Assert.Equal("alice", PlayerPrefs.GetString("loginname"));
	}

	[Fact]
	public void RegisterCarriesTheVersionSoAnOldClientIsToldToUpdate()
	{
		server.phienbantoithieu = 99;
		StartLogin();
		Do("click CallDialogSignUp", "type sRUserName dora", "type sRPass pw", "type sRRePass pw", "click CallRegister");
		// The result is kept in a variable so the shared server is set back to 0 before any assert
		// can fail; registration must show the update dialog and create no account named dora.
		bool update = Until(() => Program.Find("sDialogUpdate").activeSelf);
		server.phienbantoithieu = 0;
		Assert.True(update);
		Assert.DoesNotContain(server.taikhoan, t => t.nick == "dora");
	}

	[Fact]
	public void RefusalsShowTheServersMessage()
	{
		server.TaoTaiKhoan("bob", "bob", "right", 1);
		StartLogin();
		// bob's password is "right", so "wrong" is refused with the server's text and no player.
		Do("click CallDialogLoginUser", "type sUserName bob", "type sPass wrong", "click CallLogin");
		Assert.True(Message("Wrong account or password."));
		Assert.Null(ShareNetWork.player);

		// Mismatched passwords are refused first; then CallRegisterToServer is called directly
		// with the taken name bob, which must bring the server's already-taken message while the
		// scene stays Login.
		Do("click CallDialogSignUp", "type sRUserName carol", "type sRPass one", "type sRRePass two", "click CallRegister");
		Assert.True(Message("The passwords do not match."));
		Do("type sRUserName bob", "type sRPass x", "type sRRePass x");
		LoginControl lc = Program.Find("LoginControl").GetComponent<LoginControl>();
		lc.CallRegisterToServer("bob", "x", "x");
		Assert.True(Message("The account bob is already taken."));
		Assert.Equal("Login", Program.scene);
	}

	[Fact]
	public void GuestLogin()
	{
		StartLogin();
		Do("click CallLoginQuest");
		Assert.True(Until(() => Program.scene == "GamePlayHelpScene"));
		Assert.Equal(2, ShareNetWork.player.ilogin);
		Assert.StartsWith("Guest", ShareNetWork.player.name);
		Assert.Equal(2, PlayerPrefs.GetInt("stylelogin"));
	}

	[Fact]
	public void UdpAckStopsResendAndRepeatsAreHandledOnce()
	{
		StartLogin();
		Do("click CallLoginQuest");
		// Waits for a guest player and for disconnectudp to be false before the UDP checks.
		Assert.True(Until(() => ShareNetWork.player != null && !ShareNetWork.disconnectudp));
		Session s = ShareNetWork.session;

		// Message 79 carries the user id and a long 5; after sendMessageUDP its ID stays in
		// s.lack, and pumping treatmessage must let the ack empty lack within the 5 given to
		// Until.
		Message m = new Message(79);
		myIO.writeInt(ShareNetWork.player.userid, m);
		myIO.writeLong(5, m);
		s.sendMessageUDP(m, 1);
		Assert.True(s.lack.ContainsKey(m.ID));
		Assert.True(Until(() => { ShareNetWork.treatmessage(); return s.lack.Count == 0; }, 5));

		// A 14-byte frame built by hand: first byte 90, the int 4242 at offset 2 and the int 4 at
		// offset 6.
		byte[] frame = new byte[14];
		frame[0] = 90;
		Buffer.BlockCopy(myIO.int2Bytes(4242), 0, frame, 2, 4);
		Buffer.BlockCopy(myIO.int2Bytes(4), 0, frame, 6, 4);
		// The queue is cleared under its lock so only this frame counts; feeding it twice must
		// leave one queued message and 4242 in lbytone.
		lock (ShareNetWork.messagequeue) ShareNetWork.messagequeue.Clear();
		s.initmessageUDP(frame, frame.Length);
		s.initmessageUDP(frame, frame.Length);
		Assert.Single(ShareNetWork.messagequeue);
		Assert.True(s.lbytone.ContainsKey(4242));

		// A message with no listener set is read and dropped.
		Messenger.resetvalue();
		// With Messenger reset, treatmessage must still take the queued message off the queue.
		ShareNetWork.treatmessage();
		Assert.Empty(ShareNetWork.messagequeue);
	}
}
