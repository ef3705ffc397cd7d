using UnityEngine;

/// <summary>
/// Hands the stick's shot to the physics core (OfflineVirUserPhysicCore) and moves the ball objects along the
/// steps it logs; when they rest the game is told.
/// </summary>
public class OfflineVirUserClientMoveBall : MonoBehaviour
{
	public static double dx, dy, dz, pw, hitx, hity, cuex, cuey;
	public static bool shoted;

	public GameObject balls;	// holds ball0 .. ball15
	static BanBi banbi = new BanBi();

	void OnEnable()
	{
		shoted = false;
		OfflineVirUserStick.stickshot = false;
		banbi.timbi(balls);
	}

	void Update()
	{
		if (OfflineVirUserStick.stickshot)
		{
			OfflineVirUserStick.stickshot = false;
			BanBi.danh(cuex, cuey, dx, dy, pw, hitx, hity);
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
			banbi.theolog(OfflineVirUserPhysicCore.balllog[OfflineVirUserPhysicCore.t - 1]);
		if (OfflineVirUserPhysicCore.count >= BanBi.BUOCTOIDA)
		{
			OfflineVirUserPhysicCore.runflag = false;
			BanBi.dunglai();
		}
		// the core has stopped and every logged step is shown
		if (!OfflineVirUserPhysicCore.runflag && OfflineVirUserPhysicCore.t >= OfflineVirUserPhysicCore.count)
		{
			shoted = false;
			datbi();
			OfflineVirUserEightBallClientGamePlay.ketthucluot();
		}
	}

	public static void datbi()
	{
		banbi.datbi();
	}
}
