using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Hands the stick's shot to the physics core (PhysicCore) and moves the ball objects along the
/// steps it logs; when they rest the game is told.
/// </summary>
public class OfflineHelpClientMoveBall : MonoBehaviour
{
	// table units (x ±4, y ±2) in the scene: TILE world units each, the centre at (GOCX, 0)
	public const float TILE = 2f;
	public const float GOCX = -3f;
	// cue ball speed, table units/s, per unit of power (the stick's full pull, 0.8, gives 10)
	public const double TOCDO = 12.5;

	public static float dx, dy, dz, pw, hitx, hity, cuex, cuey;
	public static bool shoted;

	public GameObject balls;	// holds ball0 .. ball15
	static GameObject[] bi = new GameObject[16];

	public static Vector3 vitri(double x, double y)
	{
		return new Vector3(GOCX + TILE*(float)x, TILE*(float)y, 0f);
	}

	void OnEnable()
	{
		for (int i = 0; i < 16; i++)
			bi[i] = balls.transform.Find("ball" + i).gameObject;
		shoted = false;
		OfflineHelpStick.stickshot = false;
		datbi();
	}

	void Update()
	{
		if (OfflineHelpStick.stickshot)
		{
			OfflineHelpStick.stickshot = false;
			myProgram.balls.ball[0].r.x = cuex;
			myProgram.balls.ball[0].r.y = cuey;
			myProgram.cueshot(dx, dy, pw*TOCDO, hitx, hity);
			PhysicCore.count = 0;
			PhysicCore.t = 0;
			PhysicCore.balls_moving = 1;
			PhysicCore.runflag = true;
			shoted = true;
			OfflineHelpListAudio.numsound = 1;
			return;
		}
		if (!shoted)
			return;
		if (PhysicCore.t > 0)
		{
			BallStatLog l = PhysicCore.balllog[PhysicCore.t - 1];
			for (int i = 0; i < 16; i++)
			{
				bi[i].transform.position = vitri(l.posx[i], l.posy[i]);
				bi[i].SetActive(l.ingame[i]);
			}
		}
		// the log holds 1000 steps: a longer shot stops where it is
		if (PhysicCore.count >= 990)
		{
			PhysicCore.runflag = false;
			for (int i = 0; i < 16; i++)
			{
				myProgram.balls.ball[i].v = new myProgram.vec();
				myProgram.balls.ball[i].w = new myProgram.vec();
			}
		}
		// the core has stopped and every logged step is shown
		if (!PhysicCore.runflag && PhysicCore.t >= PhysicCore.count)
		{
			shoted = false;
			datbi();
			OfflineHelpEightBallClientGamePlay.ketthucluot();
		}
	}

	/// <summary>
	/// Every ball object where the table has it; those out of play are hidden.
	/// </summary>
	public static void datbi()
	{
		for (int i = 0; i < 16; i++)
		{
			if (bi[i] == null)
				continue;
			bi[i].transform.position = vitri(myProgram.balls.ball[i].r.x, myProgram.balls.ball[i].r.y);
			bi[i].SetActive(myProgram.balls.ball[i].in_game);
		}
	}
}
