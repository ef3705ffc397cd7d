namespace AssemblyCSharp
{
	/// <summary>
	/// One logged step of the 16 balls, copied from myProgram.balls so the shot can be played back.
	/// </summary>
	public class BallStatLog
	{
		public double[] posx = new double[16];
		public double[] posy = new double[16];
		public myProgram.vec[] rotation = new myProgram.vec[16];	// spin w, rad/s
		public bool[] ingame = new bool[16];
		public int[] outwall = new int[16];		// outwallfirstcollision: 0, or the pocket 1..6

		public BallStatLog()
		{
			for(int i=0;i<16;i++)
			{
				rotation[i] = new myProgram.vec();
				ingame[i] = true;
			}
		}

		public void registerPosLog(int i, myProgram.vec r, int outwallfirstcollision)
		{
			posx[i] = r.x;
			posy[i] = r.y;
			outwall[i] = outwallfirstcollision;
		}

		public void registerRotateLog(int i, myProgram.vec w)
		{
			rotation[i] = new myProgram.vec(w.x, w.y, w.z);
		}

		public void registerIngame(int i, bool in_game)
		{
			ingame[i] = in_game;
		}
	}
}
