using System;
using UnityEngine;
using OfflineVirUserAssemblyCSharp;

/// <summary>
/// The game against a virtual user: the balls racked, the turn passing after each shot, the
/// virtual user's shot on its turn (left in PlayerPrefs for the stick), the potted balls on the
/// markers, over once the 8 leaves play.
/// </summary>
public class OfflineVirUserEightBallClientGamePlay : MonoBehaviour
{
	// the virtual user's power
	public const float LUCMAY = 0.5f;

	public OfflineVirUserMessageManager messagemanager;

	public static Vector3 cueballpos;	// the cue ball, in table units
	public static bool isnewshot;		// a turn is on and nothing is shot yet
	public static bool isfinished;
	public static bool initflag;
	public static bool batmes;
	public static bool player1;			// the local player's turn
	public static bool player2;			// the virtual user's turn
	public static bool isselecthole;
	public static int isshooting;		// 1: the virtual user's shot waits in PlayerPrefs
	public static int turnnum;
	public static bool dangdanh;		// a shot is under way
	static OfflineVirUserMessageManager mm;
	static bool[] davaolo = new bool[16];	// potted balls already on a marker
	static int sobi;

	void OnEnable()
	{
		mm = messagemanager;
		myProgram.init();
		isfinished = false;
		dangdanh = false;
		isselecthole = false;
		isshooting = 0;
		turnnum = 0;
		sobi = 0;
		davaolo = new bool[16];
		mm.setoldball(new int[15], 0);
		OfflineVirUserEightBallMoveCueBall.firstmove = 0;
		OfflineVirUserHitPoint.hitpoint_x = 0f;
		OfflineVirUserHitPoint.hitpoint_y = 0f;
		OfflineVirUserControl.danhlandau = true;
		OfflineVirUserClientMoveBall.datbi();
		player1 = true;
		player2 = false;
		batmes = true;
		batdauluot();
		initflag = true;
	}

	void OnDisable()
	{
		initflag = false;
	}

	// a turn from where the cue ball rests; on the virtual user's, its shot
	static void batdauluot()
	{
		if (BanBi.bicaivecho())
			OfflineVirUserClientMoveBall.datbi();
		myProgram.ballinfo b = myProgram.balls.ball[0];
		cueballpos = new Vector3((float)b.r.x, (float)b.r.y, 0f);
		OfflineVirUserClientClickManager.datgay();
		OfflineVirUserEightBallTimeLine.timeRemaining = OfflineVirUserEightBallTimeLine.THOIGIAN;
		OfflineVirUserTotalTimer.canceltime = false;
		isnewshot = true;
		if (player2)
			maydanh();
	}

	public static void setparabeforeshot()
	{
		isnewshot = false;
		dangdanh = true;
	}

	// the virtual user aims the cue ball at a ball in play; the stick reads the shot
	static void maydanh()
	{
		myProgram.ballinfo c = myProgram.balls.ball[0];
		myProgram.ballinfo b = myProgram.balls.ball[myProgram.bigan()];
		double x = b.r.x - c.r.x, y = b.r.y - c.r.y;
		double l = Math.Sqrt(x*x + y*y);
		OfflineVirUserClientClickManager.ngam(x, y);
		OfflineVirUserClientClickManager.datgay();
		PlayerPrefs.SetString("dxx", "" + (float)(x/l));
		PlayerPrefs.SetString("dyy", "" + (float)(y/l));
		PlayerPrefs.SetString("dzz", "0");
		PlayerPrefs.SetString("pww", "" + LUCMAY);
		PlayerPrefs.SetString("hitxx", "0");
		PlayerPrefs.SetString("hityy", "0");
		PlayerPrefs.SetString("cuexx", "" + (float)c.r.x);
		PlayerPrefs.SetString("cueyy", "" + (float)c.r.y);
		isshooting = 1;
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
		OfflineVirUserStick.moveupstick();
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
		isshooting = 0;
		OfflineVirUserStick.setrestart();
		doiluot();
	}
}
