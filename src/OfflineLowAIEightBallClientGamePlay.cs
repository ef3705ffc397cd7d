using System;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The game against the computer: the balls racked, the turn passing after each shot, the
/// computer's shot on its turn, the potted balls on the markers, over once the 8 leaves play.
/// </summary>
public class OfflineLowAIEightBallClientGamePlay : MonoBehaviour
{
	// the computer's power, and the frames it waits before shooting
	public const float LUCMAY = 0.5f;
	public const int CHOMAY = 50;

	public MessageManager messagemanager;

	public static Vector3 cueballpos;	// the cue ball, in table units
	public static bool isnewshot;		// a turn is on and nothing is shot yet
	public static bool isfinished;
	public static bool batmes;
	public static bool player1;			// the local player's turn
	public static bool player2;			// the computer's turn
	public static int turnnum;
	public static bool dangdanh;		// a shot is under way
	static MessageManager mm;
	static bool[] davaolo = new bool[16];	// potted balls already on a marker
	static int sobi;
	int cho;

	void OnEnable()
	{
		mm = messagemanager;
		myProgram.init();
		isfinished = false;
		dangdanh = false;
		turnnum = 0;
		sobi = 0;
		davaolo = new bool[16];
		mm.setoldball(new int[15], 0);
		OfflineLowAIEightBallMoveCueBall.firstmove = 0;
		OfflineLowAIHitPoint.hitpoint_x = 0f;
		OfflineLowAIHitPoint.hitpoint_y = 0f;
		OfflineLowAIClientMoveBall.datbi();
		player1 = true;
		player2 = false;
		batmes = true;
		batdauluot();
	}

	// a turn from where the cue ball rests
	static void batdauluot()
	{
		if (BanBi.bicaivecho())
			OfflineLowAIClientMoveBall.datbi();
		myProgram.ballinfo b = myProgram.balls.ball[0];
		cueballpos = new Vector3((float)b.r.x, (float)b.r.y, 0f);
		OfflineLowAIClientClickManager.datgay();
		OfflineLowAIEightBallTimeLine.timeRemaining = OfflineLowAIEightBallTimeLine.THOIGIAN;
		isnewshot = true;
	}

	public static void setparabeforeshot()
	{
		isnewshot = false;
		dangdanh = true;
	}

	void Update()
	{
		if (!player2 || !isnewshot || isfinished)
		{
			cho = 0;
			return;
		}
		if (++cho > CHOMAY)
		{
			cho = 0;
			maydanh();
		}
	}

	// the computer aims the cue ball at a ball in play and shoots through the stick
	static void maydanh()
	{
		myProgram.ballinfo c = myProgram.balls.ball[0];
		myProgram.ballinfo b = myProgram.balls.ball[myProgram.bigan()];
		double x = b.r.x - c.r.x, y = b.r.y - c.r.y;
		double l = Math.Sqrt(x*x + y*y);
		OfflineLowAIClientClickManager.ngam(x, y);
		OfflineLowAIClientClickManager.datgay();
		setparabeforeshot();
		OfflineLowAIStick.mastershootball((float)(x/l), (float)(y/l), 0f, 0f, 0f, LUCMAY, cueballpos.x, cueballpos.y, OfflineLowAIClientClickManager.alpha);
	}

	/// <summary>
	/// The balls rest: potted balls go on the markers, the stick slides back and the turn passes,
	/// unless the 8 is down.
	/// </summary>
	public static void ketthucluot()
	{
		dangdanh = false;
		for (int i = 1; i < 16; i++)
		{
			if (i == 8 || davaolo[i] || myProgram.balls.ball[i].in_game)
				continue;
			davaolo[i] = true;
			mm.pottedball[sobi] = i;
			sobi++;
			mm.setoldball(mm.pottedball, sobi);
			// six markers: the first six potted balls
			if (sobi <= 6)
			{
				mm.setBallMenuVisible(sobi);
				mm.setVisible(i);
				mm.setBallPos(i, sobi);
			}
		}
		OfflineLowAIStick.moveupstick();
		if (!myProgram.balls.ball[8].in_game)
		{
			isfinished = true;
			return;
		}
		doiluot();
	}

	static void doiluot()
	{
		player1 = !player1;
		player2 = !player1;
		batdauluot();
	}

	/// <summary>
	/// The turn's clock ran out: the turn passes without a shot.
	/// </summary>
	public static void hetgio()
	{
		OfflineLowAIStick.setrestart();
		doiluot();
	}
}
