// The match scenes as the host builds them, driven by the mouse on the power stick. The stick's
// area is at screen x 589..649 (559..649 against the computer), y 90..360 (see MatchScenes.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using AssemblyCSharp;
using UnityEngine;
using UnityPluginForWindowsPhone;
using Xunit;

/// <summary>
/// Each test builds a scene through the static Load, drives it frame by frame with the mouse
/// helpers, and then checks the game's static flags; xUnit makes a new instance for every test, so
/// the constructor and Dispose run around each one.
/// </summary>
public class MatchTests : IDisposable
{
	/// <summary>
	/// Gathers every exception the host reports during a test; most tests end with
	/// Assert.Empty(loi), so an error thrown inside a frame fails the test even when the other
	/// asserts pass.
	/// </summary>
	readonly List<Exception> loi = new List<Exception>();

	public MatchTests()
	{
		// A fresh temp file per test keeps values saved by one test, such as "pww", out of the
		// next.
		PlayerPrefs.FilePath = Path.GetTempFileName();
		// Level loads asked for by game code, like the leave control's move to "Game" or
		// "Tournament", are built through Scenes.Load.
		UnityHost.OnLoadLevel = Scenes.Load;
		UnityHost.OnException = e => loi.Add(e);
		// NguoiChoi and PowerFollowsTheCuesStrength set a player, so it is cleared here and again
		// in Dispose to keep it from reaching another test.
		ShareNetWork.player = null;
	}

	public void Dispose()
	{
		UnityHost.UnloadScene();
		// loi belongs to this instance, so after the test any later exception is printed to
		// standard error instead of going into a list no one checks.
		UnityHost.OnException = e => Console.Error.WriteLine(e);
		ShareNetWork.player = null;
	}

	// the scene; its physics steps every millisecond so a shot takes frames, not seconds
	static void Load(string scene)
	{
		// Unloading first keeps the previous scene's objects from staying beside the new one.
		UnityHost.UnloadScene();
		Scenes.Load(scene);
		// One frame runs straight after the load, before the physics step is shortened.
		UnityHost.Frame();
		Time.fixedDeltaTime = 0.001f;
	}

	/// <summary>
	/// Checks ok before each frame and stops as soon as it holds, so with frames 5 at most five
	/// frames run and none run if ok already holds; the result is one final call to ok.
	/// </summary>
	static bool Until(Func<bool> ok, int frames = 5000)
	{
		for (int i = 0; i < frames && !ok(); i++)
		{
			UnityHost.Frame();
			Thread.Sleep(1);
		}
		return ok();
	}

	/// <summary>
	/// Runs exactly n frames with no check; the tests use it where they assert that something did
	/// not happen.
	/// </summary>
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			UnityHost.Frame();
		}
	}

	// a press at (x, y0), 20 frames down to y1, a release
	static void Drag(float x, float y0, float y1)
	{
		// 22 frames in all: a press frame, 20 moving frames, then a release frame; for Drag(620,
		// 340, 170) y falls by 8.5 a frame, 331.5, 323, … 170.
		Input.SetMouse(new Vector3(x, y0, 0f), true);
		UnityHost.Frame();
		for (int i = 1; i <= 20; i++)
		{
			Input.SetMouse(new Vector3(x, y0 + (y1 - y0) * i / 20f, 0f), true);
			UnityHost.Frame();
		}
		Input.SetMouse(new Vector3(x, y1, 0f), false);
		UnityHost.Frame();
	}

	// the cue ball at (3, 1.85) and the ball in front of it, towards the top right pocket
	static void TruocLo(int bi)
	{
		// Writes the table positions in myProgram.balls directly: ball 0 and ball bi end up 0.3
		// apart on the same y, and the callers also set cueballpos to the same (3, 1.85).
		myProgram.balls.ball[0].r = new myProgram.vec(3.0, 1.85);
		myProgram.balls.ball[bi].r = new myProgram.vec(3.3, 1.85);
	}

	static GameObject Find(string name)
	{
		return Program.Find(name);
	}

	[Fact]
	public void PracticeDragShootsTheBallsMoveAndRestThenAnotherShot()
	{
		Load("GamePlayHelpScene");
		// the start sound is asked for after the scene's Starts, and played
		Assert.True(Until(() => OfflineHelpListAudio.numsound == 2, 5));
		Assert.True(Until(() => OfflineHelpListAudio.numsound == -1, 5));
		GameObject cue = Find("ball0"), apex = Find("ball1");
		Assert.Equal(new Vector3(-7f, 0f, 0f), cue.transform.position);
		Vector3 rack = apex.transform.position;
		// the cue stands 7.2 behind the cue ball, aimed at the rack
		Assert.Equal(new Vector3(-14.2f, 0f, -1f), Find("cue").transform.position);

		// x 620 lies in the stick's area for both layouts; the pull runs from y 340 down to 170.
		Drag(620, 340, 170);
		Assert.True(Until(() => OfflineHelpClientMoveBall.shoted));
		Assert.True(PhysicCore.runflag);
		// runflag is checked while the balls still move; the cue ball leaving x -7 past -6 shows
		// the shot really moves it.
		Assert.True(Until(() => cue.transform.position.x > -6f));
		Assert.True(Until(() => OfflineHelpEightBallClientGamePlay.isnewshot));
		Assert.False(PhysicCore.runflag);
		Assert.NotEqual(rack, apex.transform.position);
		Vector3 rest = cue.transform.position;
		// The cue ball's rest position matches BanBi.vitri of the game's recorded cueballpos, so
		// table and scene coordinates agree after the shot.
		Assert.Equal(BanBi.vitri(OfflineHelpEightBallClientGamePlay.cueballpos.x, OfflineHelpEightBallClientGamePlay.cueballpos.y), rest);
		// The second drag waits until isinup holds.
		Assert.True(Until(() => OfflineHelpStick.isinup));

		Drag(620, 340, 250);
		Assert.True(Until(() => OfflineHelpClientMoveBall.shoted));
		Assert.True(Until(() => OfflineHelpEightBallClientGamePlay.isnewshot));
		Assert.NotEqual(rest, cue.transform.position);
		Assert.Empty(loi);
	}

	[Fact]
	public void TheGameEndsWhenTheEightIsPotted()
	{
		Load("GamePlayHelpScene");
		TruocLo(8);
		OfflineHelpEightBallClientGamePlay.cueballpos = new Vector3(3f, 1.85f, 0f);
		// A pull to 280, shorter than the one at 170, is enough for the placed 8 ball.
		Drag(620, 340, 280);
		Assert.True(Until(() => OfflineHelpEightBallClientGamePlay.isfinished));
		Assert.False(Find("ball8").activeSelf);

		// After the finish a full drag and 30 frames must leave both shoted and isrecv false.
		Drag(620, 340, 170);
		Frames(30);
		Assert.False(OfflineHelpClientMoveBall.shoted);
		Assert.False(OfflineHelpStick.isrecv);
		Assert.Empty(loi);
	}

	[Fact]
	public void ADragTooShortOrOutsideTheStickShootsNothing()
	{
		Load("GamePlayLowAIComputerScene");
		// The stick's place is recorded so the test can show that none of the three drags moved
		// it.
		Vector3 stick = Find("StickMove").transform.position;
		Drag(620, 340, 320);	// a pull of 0.67: the dead zone
		Drag(300, 340, 170);	// on the table
		Drag(620, 420, 250);	// above the stick
		Frames(30);
		Assert.False(OfflineLowAIClientMoveBall.shoted);
		Assert.False(OfflineLowAIStick.isrecv);
		// isnewshot staying true shows the game is still waiting for its first shot.
		Assert.True(OfflineLowAIEightBallClientGamePlay.isnewshot);
		Assert.Equal(stick, Find("StickMove").transform.position);
		Assert.Empty(loi);
	}

	[Fact]
	public void PowerFollowsTheCuesStrength()
	{
		// arrStick is shared static state, so it is saved here and put back in finally even if an
		// assert fails.
		List<OStick> cu = ShareNetWork.arrStick;
		float[] luc = new float[2];
		try
		{
			for (int k = 0; k < 2; k++)
			{
				ShareNetWork.player = new Player(1, "an", "An", 0L, 1, 7, 0L);
				// The sixth argument, k * 8, gives the cue strength 0 in the first pass and 8 in
				// the second; each pass loads the scene again so the new cue is read.
				ShareNetWork.arrStick = new List<OStick> { new OStick(7, "gay", 0L, 0L, "", k * 8, 0, 0, 0) };
				Load("GamePlayLowAIComputerScene");
				Drag(620, 340, 170);
				Assert.True(Until(() => OfflineLowAIClientMoveBall.shoted));
				luc[k] = OfflineLowAIClientMoveBall.pw;
			}
		}
		finally
		{
			ShareNetWork.arrStick = cu;
		}
		// a pull of 5.67 of 6: (5.67 - 0.7) / 5.3 of the cue's most, 0.8 (strength 0) or 1.2 (8)
		Assert.InRange(luc[0], 0.74f, 0.76f);
		Assert.InRange(luc[1] / luc[0], 1.49f, 1.51f);
		Assert.Empty(loi);
	}

	[Fact]
	public void ATapOnTheStickShowsAndHidesTheGuideLine()
	{
		Load("GamePlayLowAIComputerScene");
		GameObject line = Find("guideline");
		Assert.False(line.activeSelf);
		for (int k = 0; k < 2; k++)
		{
			// A press and release at the same point with no movement toggle the line: shown after
			// the first tap and hidden after the second.
			Input.SetMouse(new Vector3(620, 300, 0f), true);
			UnityHost.Frame();
			Input.SetMouse(new Vector3(620, 300, 0f), false);
			Frames(2);
			Assert.Equal(k == 0, line.activeSelf);
		}
		// the line runs from the cue ball along the aim, at the rack
		Assert.Equal(new Vector3(-5f, 0f, 0f), line.transform.position);
		Assert.False(OfflineLowAIStick.isrecv);
		Assert.False(OfflineLowAIClientMoveBall.shoted);
		Assert.Empty(loi);
	}

	// a press on the table (screen x 250) above (y 330) or below (150) the cue ball at (190, 240)
	static void ChamBan(float y)
	{
		// Unlike Drag, the press and the release each get only one frame, with no movement.
		Input.SetMouse(new Vector3(250f, y, 0f), true);
		UnityHost.Frame();
		Input.SetMouse(new Vector3(250f, y, 0f), false);
		UnityHost.Frame();
	}

	[Theory]
	[InlineData("GamePlayHelpScene", 330f)]
	[InlineData("GamePlayLowAIComputerScene", 150f)]
	[InlineData("GamePlayVirUserComputerScene", 330f)]
	public void ATouchOnTheTableAimsTheShotThere(string scene, float y)
	{
		// The virtual-user scene needs NguoiChoi's player before it loads and must wait for
		// initflag; for the other scenes !viruser makes the wait hold at once.
		bool viruser = scene == "GamePlayVirUserComputerScene";
		if (viruser) NguoiChoi(-1);
		Load(scene);
		Assert.True(Until(() => !viruser || OfflineVirUserEightBallClientGamePlay.initflag));
		Vector3 gay = Find("cue").transform.position;
		ChamBan(y);
		Assert.NotEqual(gay, Find("cue").transform.position);
		float y0 = Find("ball0").transform.position.y;
		Drag(620, 340, 250);
		Assert.True(Until(() => Math.Abs(Find("ball0").transform.position.y - y0) > 0.5f));
		// The touch at y 330 lies above the cue ball's screen y of 240, so the ball must move up;
		// the touch at 150 must move it down.
		Assert.Equal(y > 240f, Find("ball0").transform.position.y > y0);
		Assert.Empty(loi);
	}

	// a screen scaled 10/8: a second load, and the stick enabled again, keep the cue's place, the
	// stick's area (x 640 is inside it only once) and the shot's power
	[Theory]
	[InlineData("GamePlayHelpScene")]
	[InlineData("GamePlayLowAIComputerScene")]
	[InlineData("GamePlayVirUserComputerScene")]
	public void ASecondLoadOfAScaledScreenKeepsTheStickAndCue(string scene)
	{
		bool viruser = scene == "GamePlayVirUserComputerScene", help = scene == "GamePlayHelpScene";
		double[] luc = new double[2];
		Vector3[] gay = new Vector3[2];
		// The scale is put back to 8 in finally so later tests see the usual screen.
		ShareNetWork.resizecameramain = 10f;
		try
		{
			for (int k = 0; k < 2; k++)
			{
				if (viruser) NguoiChoi(-1);
				Load(scene);
				Assert.True(Until(() => !viruser || OfflineVirUserEightBallClientGamePlay.initflag));
				gay[k] = Find("cue").transform.position;
				if (viruser && k == 1)
				{
					OfflineVirUserStick st = Find("playcontrolscript").GetComponent<OfflineVirUserStick>();
					// Turning the component off and on again makes Unity call its OnDisable and
					// OnEnable, and the test checks that this keeps the stick's area unchanged.
					st.enabled = false;
					st.enabled = true;
				}
				Drag(640, 340, 250);
				Assert.True(Until(() => viruser ? OfflineVirUserClientMoveBall.shoted : help ? OfflineHelpClientMoveBall.shoted : OfflineLowAIClientMoveBall.shoted));
				luc[k] = viruser ? OfflineVirUserClientMoveBall.pw : help ? OfflineHelpClientMoveBall.pw : OfflineLowAIClientMoveBall.pw;
			}
		}
		finally
		{
			ShareNetWork.resizecameramain = 8f;
		}
		// Both the cue's place and the power must match exactly between the two loads.
		Assert.Equal(gay[0], gay[1]);
		Assert.Equal(luc[0], luc[1]);
		Assert.Empty(loi);
	}

	[Fact]
	public void NoAimWhileTheShotRunsNorInTheComputersTurn()
	{
		Load("GamePlayLowAIComputerScene");
		float alpha = OfflineLowAIClientClickManager.alpha;
		Drag(620, 340, 250);
		// A table touch while the shot is running must leave the aim angle unchanged.
		ChamBan(330f);
		Assert.Equal(alpha, OfflineLowAIClientClickManager.alpha);
		// Waits for the computer's turn, player2, together with isnewshot.
		Assert.True(Until(() => OfflineLowAIEightBallClientGamePlay.player2 && OfflineLowAIEightBallClientGamePlay.isnewshot));
		Vector3 gay = Find("cue").transform.position;
		// A touch during the computer's turn moves neither the aim angle nor the cue.
		ChamBan(330f);
		Assert.Equal(alpha, OfflineLowAIClientClickManager.alpha);
		Assert.Equal(gay, Find("cue").transform.position);
		Assert.Empty(loi);
	}

	[Fact]
	public void PottedBallsAppearOnTheMarkers()
	{
		Load("GamePlayLowAIComputerScene");
		// ballmes3 is the marker for ball 3; ballmenumes1 is the first slot and ballmenumes2 the
		// second.
		GameObject marker = Find("ballmes3"), slot = Find("ballmenumes1");
		Assert.False(marker.activeSelf);
		TruocLo(3);
		OfflineLowAIEightBallClientGamePlay.cueballpos = new Vector3(3f, 1.85f, 0f);
		Drag(620, 340, 280);
		Assert.True(Until(() => OfflineLowAIEightBallClientGamePlay.player2));
		Assert.False(Find("ball3").activeSelf);
		Assert.True(marker.activeSelf);
		Assert.True(slot.activeSelf);
		// The potted ball's marker sits on the first slot, and the second slot stays hidden.
		Assert.Equal(slot.transform.position, marker.transform.position);
		Assert.False(Find("ballmenumes2").activeSelf);
		// then the computer shoots, and the turn comes back
		Assert.True(Until(() => OfflineLowAIClientMoveBall.shoted));
		Assert.True(Until(() => OfflineLowAIEightBallClientGamePlay.player1));
		Assert.Empty(loi);
	}

	static void NguoiChoi(int tourid)
	{
		// Builds a table whose you is p and whose sale is a second player, with both in
		// Listplayer; tourid -1 sends the leave control to "Game" and 3 sends it to "Tournament".
		Player p = new Player(1, "an", "An", 0L, 1, 1, 0L);
		p.tourId = tourid;
		p.table = new Table();
		p.table.you = p;
		p.table.sale = new Player(2, "may", "May", 0L, 1, 1, 0L);
		p.table.Listplayer.Add(p);
		p.table.Listplayer.Add(p.table.sale);
		ShareNetWork.player = p;
		OfflineVirUserLoadingControl.vaoscene = true;
		OfflineVirUserLoadingControl.vaosceneluon = true;
	}

	[Fact]
	public void TheVirtualUsersTurnPlaysItsShot()
	{
		NguoiChoi(-1);
		Load("GamePlayVirUserComputerScene");
		Assert.True(Until(() => OfflineVirUserEightBallClientGamePlay.initflag));
		Drag(620, 340, 250);
		Assert.True(Until(() => OfflineVirUserClientMoveBall.shoted));
		Assert.True(Until(() => OfflineVirUserEightBallClientGamePlay.player2));
		// its shot is left for the stick, at the ball nearest the cue ball
		Assert.Equal(1, OfflineVirUserEightBallClientGamePlay.isshooting);
		Assert.Equal("0.5", PlayerPrefs.GetString("pww"));
		Vector3 cue = Find("ball0").transform.position;
		Assert.True(Until(() => OfflineVirUserClientMoveBall.shoted));
		// canceltime is checked once shoted holds again.
		Assert.True(OfflineVirUserTotalTimer.canceltime);
		Assert.True(Until(() => OfflineVirUserEightBallClientGamePlay.player1 && OfflineVirUserEightBallClientGamePlay.isnewshot));
		Assert.NotEqual(cue, Find("ball0").transform.position);
		Assert.Empty(loi);
	}

	[Fact]
	public void TheLeaveControlGoesToTheMenuOrToTheTournament()
	{
		// The test changes disconnectudp, so its value is restored in finally.
		bool udp = ShareNetWork.disconnectudp;
		try
		{
			NguoiChoi(-1);
			Load("GamePlayVirUserComputerScene");
			Assert.True(UnityHost.Click(Find("sRoiBan")));
			Assert.True(Until(() => Application.loadedLevelName == "Game" && !AutoFade.Fading));

			NguoiChoi(3);
			// disconnectudp is cleared before the second load, and steptournament starts at 0, so
			// the step to 1 comes from this leave.
			ShareNetWork.disconnectudp = false;
			ShareNetWork.steptournament = 0;
			Load("GamePlayVirUserComputerScene");
			Assert.True(UnityHost.Click(Find("sRoiBan")));
			Assert.True(Until(() => Application.loadedLevelName == "Tournament" && !AutoFade.Fading));
			Assert.Equal(1, ShareNetWork.steptournament);
		}
		finally
		{
			ShareNetWork.disconnectudp = udp;
		}
	}
}

// The online match's notices, logged in against the server stand-in.
[Collection("server")]
public class MatchServerTests
{
	/// <summary>
	/// The server is shared through the "server" collection fixture, and TestHost.Fresh resets the
	/// game's static state for each test.
	/// </summary>
	readonly GameServer server;

	public MatchServerTests(ServerFixture f)
	{
		server = f.server;
		TestHost.Fresh();
	}

	[Fact]
	public void TheOnlineMatchHearsTheOtherPlayerAndTheOutHomeNotice()
	{
		// Creates the account dan with password pw, which the typed login commands then use.
		server.TaoTaiKhoan("dan", "dan", "pw", 1);
		TestHost.StartLogin();
		TestHost.Do("click CallDialogLoginUser", "type sUserName dan", "type sPass pw", "click CallLogin");
		// the first login goes to the practice
		Assert.True(TestHost.Until(() => Program.scene == "GamePlayHelpScene"));
		// After the login the test loads GamePlayScene directly, and after one frame its name
		// label starts with "Loading".
		TestHost.Load("GamePlayScene");
		UnityHost.Frame();
		Assert.StartsWith("Loading", Program.Find("tvname").GetComponent<UILabel>().text);
		OfflineDisConnectManager m = Program.Find("DisConnect").GetComponent<OfflineDisConnectManager>();

		// DoiThu with false must lead to disconnectcase and m.disconnect; with true, to
		// isrecvrecon and reconnect.
		server.DoiThu("dan", false);
		Assert.True(TestHost.Until(() => OfflineDisConnectManager.disconnectcase));
		Assert.True(m.disconnect);
		server.DoiThu("dan", true);
		Assert.True(TestHost.Until(() => m.isrecvrecon && m.reconnect));

		// the leave notice goes out and the server's answer comes back, handled in the next frame
		OfflineDisConnectManager.outhome = false;
		OfflineDisConnectManager.synOutHome(true);
		Assert.True(TestHost.Until(() => OfflineDisConnectManager.outhome));
		UnityHost.Frame();
		// The one extra frame handles the answer and clears the flag.
		Assert.False(OfflineDisConnectManager.outhome);
		// on pause it goes out again and the session is dropped
		UnityHost.Pause(true);
		Assert.True(ShareNetWork.disconnect && ShareNetWork.disconnectudp);
	}
}
