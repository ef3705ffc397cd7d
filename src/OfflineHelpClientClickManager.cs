using System;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The cue of the practice scene: it stands behind the cue ball along the aim, and before a shot it
/// moves in to the ball (ismovebeforehit 1, then 2 when it arrives).
/// </summary>
public class OfflineHelpClientClickManager : MonoBehaviour
{
	// cue to cue ball at rest, as the stick places it, and with its tip at the ball
	public const float DICHGAY = 7.2f;
	public const float CHAM = 6.2f;
	// how far the cue moves in each frame
	public const float BUOC = 0.5f;

	public GameObject cue;

	public static GameObject cuestick;
	public static Vector3 fixpointforcuestick;		// the cue ball in the scene
	public static float alpha;
	public static float alphaforcuestick;
	public static int ismovebeforehit;				// 0 still, 1 moving in, 2 arrived
	public static float posforcuestickmovebeforehit;	// cue to ball while moving in

	void OnEnable()
	{
		cuestick = cue;
		ismovebeforehit = 0;
		// aimed at the rack, along +x
		ngam(1.0, 0.0);
		datgay();
	}

	/// <summary>
	/// Aims the shot along (x, y): the shot goes along (-sin, cos) of alpha.
	/// </summary>
	public static void ngam(double x, double y)
	{
		alpha = alphaforcuestick = (float)Math.Atan2(-x, y);
	}

	/// <summary>
	/// The cue ball's place in the scene, and the cue at rest behind it.
	/// </summary>
	public static void datgay()
	{
		fixpointforcuestick = BanBi.vitri(myProgram.balls.ball[0].r.x, myProgram.balls.ball[0].r.y);
		dichgay(DICHGAY);
	}

	static void dichgay(float d)
	{
		if (cuestick == null)
			return;
		cuestick.transform.position = new Vector3(fixpointforcuestick.x + d*(float)Math.Sin(alphaforcuestick),
			fixpointforcuestick.y - d*(float)Math.Cos(alphaforcuestick), -1f);
	}

	public static void MoveBeforeHit(float a)
	{
		alpha = alphaforcuestick = a;
		Vector3 p = cuestick.transform.position - fixpointforcuestick;
		posforcuestickmovebeforehit = (float)Math.Sqrt(p.x*p.x + p.y*p.y);
		ismovebeforehit = 1;
	}

	void Update()
	{
		// the player aims by touching the table, while the shot is still to be played
		double x, y;
		if (OfflineHelpEightBallClientGamePlay.isnewshot && ismovebeforehit == 0 && !OfflineHelpEightBallClientGamePlay.isfinished && BanBi.cham(out x, out y))
		{
			ngam(x, y);
			datgay();
		}
		if (ismovebeforehit != 1)
			return;
		posforcuestickmovebeforehit -= BUOC;
		if (posforcuestickmovebeforehit <= CHAM)
		{
			posforcuestickmovebeforehit = CHAM;
			ismovebeforehit = 2;
		}
		dichgay(posforcuestickmovebeforehit);
	}
}
