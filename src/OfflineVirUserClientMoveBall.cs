using UnityEngine;
using OfflineVirUserAssemblyCSharp;

/// <summary>
/// Hands the stick's shot to the physics core of this scene (OfflineVirUserPhysicCore) and moves
/// the ball objects along the steps it logs; when they rest the game is told.
/// </summary>
public class OfflineVirUserClientMoveBall : MonoBehaviour
{
	// table units (x ±4, y ±2) in the scene: TILE world units each, the centre at (GOCX, 0)
	public const float TILE = 2f;
	public const float GOCX = -3f;
	// cue ball speed, table units/s, per unit of power (the stick's full pull, 0.8, gives 10)
	public const double TOCDO = 12.5;

	public static double dx, dy, dz, pw, hitx, hity, cuex, cuey;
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
		OfflineVirUserStick.stickshot = false;
		datbi();
	}

	void Update()
	{
		if (OfflineVirUserStick.stickshot)
		{
			OfflineVirUserStick.stickshot = false;
			myProgram.balls.ball[0].r.x = cuex;
			myProgram.balls.ball[0].r.y = cuey;
			myProgram.cueshot(dx, dy, pw*TOCDO, hitx, hity);
			OfflineVirUserPhysicCore.count = 0;
			OfflineVirUserPhysicCore.t = 0;
			OfflineVirUserPhysicCore.balls_moving = 1;
			OfflineVirUserPhysicCore.runflag = true;
			shoted = true;
			return;
		}
		if (!shoted)
			return;
		if (OfflineVirUserPhysicCore.t > 0)
		{
			BallStatLog l = OfflineVirUserPhysicCore.balllog[OfflineVirUserPhysicCore.t - 1];
			for (int i = 0; i < 16; i++)
			{
				bi[i].transform.position = vitri(l.posx[i], l.posy[i]);
				bi[i].SetActive(l.ingame[i]);
			}
		}
		// the log holds 1000 steps: a longer shot stops where it is
		if (OfflineVirUserPhysicCore.count >= 990)
		{
			OfflineVirUserPhysicCore.runflag = false;
			for (int i = 0; i < 16; i++)
			{
				myProgram.balls.ball[i].v = new myProgram.vec();
				myProgram.balls.ball[i].w = new myProgram.vec();
			}
		}
		// the core has stopped and every logged step is shown
		if (!OfflineVirUserPhysicCore.runflag && OfflineVirUserPhysicCore.t >= OfflineVirUserPhysicCore.count)
		{
			shoted = false;
			datbi();
			OfflineVirUserEightBallClientGamePlay.ketthucluot();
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
