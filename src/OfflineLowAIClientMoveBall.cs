using UnityEngine;

/// <summary>
/// Hands the stick's shot to the physics core (PhysicCore) and moves the ball objects along the
/// steps it logs; when they rest the game is told.
/// </summary>
public class OfflineLowAIClientMoveBall : MonoBehaviour
{
	public static float dx, dy, dz, pw, hitx, hity, cuex, cuey;
	public static bool shoted;

	public GameObject balls;	// holds ball0 .. ball15
	static BanBi banbi = new BanBi();

	void OnEnable()
	{
		shoted = false;
		OfflineLowAIStick.stickshot = false;
		banbi.timbi(balls);
	}

	void Update()
	{
		if (OfflineLowAIStick.stickshot)
		{
			OfflineLowAIStick.stickshot = false;
			BanBi.danh(cuex, cuey, dx, dy, pw, hitx, hity);
			PhysicCore.count = 0;
			PhysicCore.t = 0;
			PhysicCore.balls_moving = 1;
			PhysicCore.runflag = true;
			shoted = true;
			return;
		}
		if (!shoted)
			return;
		if (PhysicCore.t > 0)
			banbi.theolog(PhysicCore.balllog[PhysicCore.t - 1]);
		if (PhysicCore.count >= BanBi.BUOCTOIDA)
		{
			PhysicCore.runflag = false;
			BanBi.dunglai();
		}
		// the core has stopped and every logged step is shown
		if (!PhysicCore.runflag && PhysicCore.t >= PhysicCore.count)
		{
			shoted = false;
			datbi();
			OfflineLowAIEightBallClientGamePlay.ketthucluot();
		}
	}

	public static void datbi()
	{
		banbi.datbi();
	}
}
