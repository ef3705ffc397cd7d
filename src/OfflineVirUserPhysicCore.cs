/*
 * Advances the ball simulation in fixed steps and logs each step's positions, spins and in-game
 * flags for all 16 balls into the static balllog. OnEnable sets a 21 ms fixed tick and fills the
 * log with new entries. runflag is raised outside this class, and stepping stops when proceed_dt
 * stops returning 1 or the log fills.
 */
using UnityEngine;
using OfflineVirUserAssemblyCSharp;

public class OfflineVirUserPhysicCore : MonoBehaviour
{
	public static BallStatLog[] balllog = new BallStatLog[1000];
    public static int balls_moving = 1;
	public static bool runflag = false;
	public static int count = 0;
	public static int t = 0;
	void OnEnable ()
	{
		Time.fixedDeltaTime = 21 / 1000.0f;
		runflag = false;
		count = 0;
		balls_moving = 1;
		for(int i=0;i<1000;i++)
		{
			balllog[i] = new BallStatLog();
		}

	}
	
	/// <summary>
	/// One simulation step of 0.0135 per fixed tick while a shot runs; count indexes balllog, and
	/// stepping stops when all 1000 entries are filled.
	/// </summary>
	void FixedUpdate ()
	{
		for(int rep = 0; rep < 1; ++rep)
		{
			if(runflag && balls_moving == 1)
			{
				balls_moving = myProgram.proceed_dt(myProgram.balls, myProgram.walls, myProgram.outwalls, 0.0135);
				if (balls_moving == 1)
				{    
					for(int i=0;i< 16;i++)
					{
						balllog[count].registerPosLog(i,myProgram.balls.ball[i].r,myProgram.balls.ball[i].outwallfirstcollision);
						balllog[count].registerRotateLog(i,myProgram.balls.ball[i].w);
						balllog[count].registerIngame(i,myProgram.balls.ball[i].in_game);
					}
					
					++count;
					if(count == balllog.Length) runflag = false;
				}
				else
				{

					runflag = false;
				}
				
			}
		}
		// t advances by one per tick until it reaches count.
		if(t<count)
			++t;
		
	}
	
	
	
}
