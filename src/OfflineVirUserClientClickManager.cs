using System;
using UnityEngine;
using OfflineVirUserAssemblyCSharp;

/// <summary>
/// The cue of the scene against a virtual user. It is drawn by its own camera, so a place on the
/// table goes to the screen through the main camera and back through the cue's. Before a shot
/// it moves in to the ball (ismovebeforehit 1, or 100 from posforcuestickmovebeforehit, then 2
/// when it arrives). A tap on the stick shows or hides the aim line.
/// </summary>
public class OfflineVirUserClientClickManager : MonoBehaviour
{
	// how far the cue moves in each frame, and how much nearer than at rest its tip meets the ball
	public const float BUOC = 0.5f;
	public const float CHAM = 1f;
	// length of the aim line
	public const float DAIDUONG = 4f;

	public GameObject cue;
	public GameObject guideline;
	public GameObject maincamera;
	public GameObject cuestickcamera;

	public static GameObject cuestick;
	public static GameObject duongngam;
	static Camera cammain, camgay;
	public static Vector3 fixpointforcuestick;		// the cue ball on the table
	public static double alpha;
	public static double alphaforcuestick;
	public static int ismovebeforehit;				// 0 still, 1 or 100 moving in, 2 arrived
	public static float posforcuestickmovebeforehit;	// cue to ball while moving in
	public static bool veguideline;					// a tap asks for the aim line
	public static Vector3 downtouchstick;
	public static Vector3 uptouchstick;

	void OnEnable()
	{
		cuestick = cue;
		duongngam = guideline;
		cammain = maincamera.GetComponent<Camera>();
		camgay = cuestickcamera.GetComponent<Camera>();
		duongngam.SetActive(false);
		veguideline = false;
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
		alpha = alphaforcuestick = Math.Atan2(-x, y);
	}

	/// <summary>
	/// The cue ball's place on the table, the cue at rest behind it and the aim line from it.
	/// </summary>
	public static void datgay()
	{
		fixpointforcuestick = BanBi.vitri(myProgram.balls.ball[0].r.x, myProgram.balls.ball[0].r.y);
		dichgay(OfflineVirUserLoadingControl.dichgay);
		if (duongngam != null)
			duongngam.transform.position = new Vector3(fixpointforcuestick.x - DAIDUONG/2*(float)Math.Sin(alpha),
				fixpointforcuestick.y + DAIDUONG/2*(float)Math.Cos(alpha), 0f);
	}

	static void dichgay(float d)
	{
		if (cuestick == null || cammain == null)
			return;
		Vector3 p = new Vector3(fixpointforcuestick.x + d*(float)Math.Sin(alphaforcuestick),
			fixpointforcuestick.y - d*(float)Math.Cos(alphaforcuestick), -1f);
		cuestick.transform.position = camgay.ScreenToWorldPoint(cammain.WorldToScreenPoint(p));
	}

	public static void MoveBeforeHit(double a)
	{
		alpha = alphaforcuestick = a;
		duongngam.SetActive(false);
		Vector3 p = cammain.ScreenToWorldPoint(camgay.WorldToScreenPoint(cuestick.transform.position)) - fixpointforcuestick;
		posforcuestickmovebeforehit = (float)Math.Sqrt(p.x*p.x + p.y*p.y);
		ismovebeforehit = 1;
	}

	void Update()
	{
		// the player aims by touching the table, while the shot is still to be played
		double x, y;
		if (OfflineVirUserEightBallClientGamePlay.isnewshot && OfflineVirUserEightBallClientGamePlay.player1 && ismovebeforehit == 0 && !OfflineVirUserEightBallClientGamePlay.isfinished && BanBi.cham(out x, out y))
		{
			ngam(x, y);
			datgay();
		}
		if (veguideline)
		{
			veguideline = false;
			duongngam.SetActive(!duongngam.activeSelf);
		}
		if (ismovebeforehit != 1 && ismovebeforehit != 100)
			return;
		if (ismovebeforehit == 100)
			duongngam.SetActive(false);
		float cham = OfflineVirUserLoadingControl.dichgay - CHAM;
		posforcuestickmovebeforehit -= BUOC;
		if (posforcuestickmovebeforehit <= cham)
		{
			posforcuestickmovebeforehit = cham;
			ismovebeforehit = 2;
		}
		dichgay(posforcuestickmovebeforehit);
	}
}
