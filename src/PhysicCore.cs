/*
 * Advances the simulation held in myProgram by steps of 0.0135 passed to proceed_dt, and records
 * each step's per-ball position, rotation and in_game state into a static 1000-entry balllog.
 * Stepping begins when runflag is set true elsewhere. It stops when proceed_dt returns anything
 * other than 1 or when the log is full.
 */
using AssemblyCSharp;
using UnityEngine;

	public class PhysicCore : MonoBehaviour
	{
		private double max;
		public static int balls_moving;
		public static bool runflag;
		public static int count ;
		public static int t;
		private float dtime;
		private bool cochay;
	
		public static BallStatLog[] balllog = new BallStatLog[1000];
	
		void OnEnable(){

		    
		    max = 0;
			Time.fixedDeltaTime = 0.019f;
			runflag = false;
			count = 0;
			// Once proceed_dt returns another value, stepping stays off until OnEnable resets this
			// to 1.
			balls_moving = 1;
			for(int i=0;i<1000;i++){
				balllog[i] = new BallStatLog();}
					}
		void FixedUpdate () {
		
			for(int i=0;i<1;i++){
		
						if(runflag == true  && balls_moving == 1){balls_moving = myProgram.proceed_dt(myProgram.balls, myProgram.walls,myProgram.outwalls, 0.0135);
								if(balls_moving == 1){
										for(int j =0;j<16;j++){
											// One snapshot per step for all 16 balls. Stepping
											// stops when all 1000 entries of balllog are filled.
											balllog[count].registerPosLog(j, myProgram.balls.ball[j].r,myProgram.balls.ball[j].outwallfirstcollision);
											balllog[count].registerRotateLog(j, myProgram.balls.ball[j].w);
											balllog[count].registerIngame(j, myProgram.balls.ball[j].in_game);
											}
										count++;
										if(count == balllog.Length) runflag = false;}
								else {runflag = false;
									}
							}}
				// t advances by at most one per fixed step and never passes count.
				if(t<count)
					t++;
				}
	}
