using System;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The ball objects of a match scene, placed where the table (myProgram) has the balls. The three
/// modes' ClientMoveBall hand their shots to the physics and follow its log through it.
/// </summary>
public class BanBi
{
	// table units (x ±4, y ±2) in the scene: TILE world units each, the centre at (GOCX, 0)
	public const float TILE = 2f;
	public const float GOCX = -3f;
	// cue ball speed, table units/s, per unit of power (the stick's full pull, 0.8, gives 10)
	public const double TOCDO = 12.5;
	// the cores log 1000 steps: a longer shot stops here
	public const int BUOCTOIDA = 990;

	GameObject[] bi = new GameObject[16];

	public static Vector3 vitri(double x, double y)
	{
		return new Vector3(GOCX + TILE*(float)x, TILE*(float)y, 0f);
	}

	/// <summary>
	/// A press or drag on the table, seen by the main camera: (x, y) from the cue ball to the
	/// touched point in table units. False when nothing touches the table (the power stick is
	/// beside it).
	/// </summary>
	public static bool cham(out double x, out double y)
	{
		Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		x = (p.x - GOCX)/TILE;
		y = p.y/TILE;
		bool trenban = Input.GetMouseButton(0) && Math.Abs(x) <= myProgram.HALF_W && Math.Abs(y) <= myProgram.HALF_H;
		x -= myProgram.balls.ball[0].r.x;
		y -= myProgram.balls.ball[0].r.y;
		return trenban;
	}

	/// <summary>
	/// Finds ball0 .. ball15 under balls and puts them where the table has them.
	/// </summary>
	public void timbi(GameObject balls)
	{
		for (int i = 0; i < 16; i++)
			bi[i] = balls.transform.Find("ball" + i).gameObject;
		datbi();
	}

	/// <summary>
	/// A potted cue ball goes back on its spot: true when it did, so the mode shows it there.
	/// </summary>
	public static bool bicaivecho()
	{
		myProgram.ballinfo b = myProgram.balls.ball[0];
		if (b.in_game)
			return false;
		b.in_game = true;
		b.outwallfirstcollision = 0;
		b.r.x = myProgram.CUE_X;
		b.r.y = myProgram.CUE_Y;
		return true;
	}

	/// <summary>
	/// The stick's shot: the cue ball where the stick saw it, struck along (dx, dy) at power pw
	/// with the hit point (hitx, hity).
	/// </summary>
	public static void danh(double cuex, double cuey, double dx, double dy, double pw, double hitx, double hity)
	{
		myProgram.balls.ball[0].r.x = cuex;
		myProgram.balls.ball[0].r.y = cuey;
		myProgram.cueshot(dx, dy, pw*TOCDO, hitx, hity);
	}

	/// <summary>
	/// The ball objects at one logged step.
	/// </summary>
	public void theolog(BallStatLog l)
	{
		for (int i = 0; i < 16; i++)
		{
			bi[i].transform.position = vitri(l.posx[i], l.posy[i]);
			bi[i].SetActive(l.ingame[i]);
		}
	}

	/// <summary>
	/// Stops every ball where it is.
	/// </summary>
	public static void dunglai()
	{
		for (int i = 0; i < 16; i++)
		{
			myProgram.balls.ball[i].v = new myProgram.vec();
			myProgram.balls.ball[i].w = new myProgram.vec();
		}
	}

	/// <summary>
	/// Every ball object where the table has it; those out of play are hidden.
	/// </summary>
	public void datbi()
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
