/*
 * Drives myProgram's static table simulation directly. Only re-initialises it and keeps the chosen
 * balls in play, and Run steps proceed_dt at 0.0135 for as long as it returns 1, which the tests
 * treat as balls still moving. The cases check straight-line slowing, passing speed on a head-on
 * hit, a mirrored cushion bounce and potting. The last test calls PhysicCore's private FixedUpdate
 * through reflection to check its per-step ball log and its runflag stop.
 */
using System;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

// The ball physics and PhysicCore's frame log.
[Collection("server")]
public class PhysicsTests
{
	/// <summary>
	/// Of the 16 balls after init, only the listed indices stay in play.
	/// </summary>
	static myProgram.ballinfo[] Only(params int[] which)
	{
		myProgram.init();
		myProgram.ballinfo[] b = myProgram.balls.ball;
		for (int i = 0; i < 16; i++) b[i].in_game = Array.IndexOf(which, i) >= 0;
		return b;
	}

	/// <summary>
	/// Returns the number of moving steps. max caps the loop so a simulation that never settles
	/// still ends the test.
	/// </summary>
	static int Run(int max = 2000)
	{
		int n = 0;
		while (myProgram.proceed_dt(myProgram.balls, myProgram.walls, myProgram.outwalls, 0.0135) == 1 && n < max) n++;
		return n;
	}

	[Fact]
	public void LoneBallSlowsToRestInAStraightLine()
	{
		myProgram.ballinfo[] b = Only(0);
		// With no ball moving, the very first step already reports rest (0).
		Assert.Equal(0, myProgram.proceed_dt(myProgram.balls, myProgram.walls, myProgram.outwalls, 0.0135));
		b[0].r = new myProgram.vec(-3, -1);
		b[0].v = new myProgram.vec(4, 2);
		int n = Run();
		Assert.InRange(n, 10, 999);
		// Starting at (-3, -1) with velocity (4, 2), the path keeps the 2:1 ratio, so x + 3 = 2(y
		// + 1) to six places means no sideways drift. x > -2 shows it travelled at least one unit.
		Assert.Equal(b[0].r.x + 3, 2 * (b[0].r.y + 1), 6);
		Assert.True(b[0].r.x > -2);
		Assert.Equal(0, myProgram.proceed_dt(myProgram.balls, myProgram.walls, myProgram.outwalls, 0.0135));
	}

	[Fact]
	public void HeadOnHitPassesTheSpeed()
	{
		myProgram.ballinfo[] b = Only(0, 1);
		b[0].r = new myProgram.vec(-1, 0);
		b[1].r = new myProgram.vec(0, 0);
		b[0].v = new myProgram.vec(3, 0);
		while (b[1].v.x == 0) myProgram.proceed_dt(myProgram.balls, myProgram.walls, myProgram.outwalls, 0.0135);
		Assert.True(b[1].v.x > 1.5);
		Assert.True(Math.Abs(b[0].v.x) < 0.2);
		Assert.Equal(0, b[1].v.y, 9);
	}

	[Fact]
	public void CushionMirrorsTheAngle()
	{
		myProgram.ballinfo[] b = Only(0);
		b[0].r = new myProgram.vec(3, 0);
		// Aimed 30° above +x toward the right cushion; after the bounce the angle is 150°,
		// mirrored about the vertical, and the centre stays within HALF_W - R.
		b[0].v = new myProgram.vec(3 * Math.Cos(Math.PI / 6), 3 * Math.Sin(Math.PI / 6));
		while (b[0].v.x > 0) myProgram.proceed_dt(myProgram.balls, myProgram.walls, myProgram.outwalls, 0.0135);
		Assert.Equal(150, Math.Atan2(b[0].v.y, b[0].v.x) * 180 / Math.PI, 1);
		Assert.True(b[0].r.x <= myProgram.HALF_W - myProgram.R + 1e-6);
	}

	[Fact]
	public void BallDrivenAtAPocketLeavesPlay()
	{
		myProgram.ballinfo[] b = Only(0, 5);
		// From (3, 1) at 45°, the ball runs toward a corner and leaves play, while the untouched
		// cue ball stays in.
		b[5].r = new myProgram.vec(3, 1);
		b[5].v = new myProgram.vec(2, 2);
		Run();
		Assert.False(b[5].in_game);
		Assert.Equal(3, b[5].outwallfirstcollision);
		Assert.True(b[0].in_game);
	}

	[Fact]
	public void PhysicCoreLogsEachStepWhileTheBallsMove()
	{
		UnityHost.UnloadScene();
		PhysicCore core = new GameObject("core").AddComponent<PhysicCore>();
		System.Reflection.MethodInfo fixedupdate = typeof(PhysicCore).GetMethod("FixedUpdate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		myProgram.init();
		myProgram.cueshot(1, 0, 10, 0, 0);
		// Setting runflag makes FixedUpdate log each step; the loop runs until FixedUpdate clears
		// it, capped at 3000 calls.
		PhysicCore.runflag = true;
		for (int i = 0; i < 3000 && PhysicCore.runflag; i++) fixedupdate.Invoke(core, null);
		Assert.False(PhysicCore.runflag);
		Assert.InRange(PhysicCore.count, 50, 999);
		Assert.Equal(PhysicCore.count, PhysicCore.t);
		BallStatLog last = PhysicCore.balllog[PhysicCore.count - 1];
		// The last log entry holds ball 0's final position, to two places.
		Assert.Equal(myProgram.balls.ball[0].r.x, last.posx[0], 2);
		int count = PhysicCore.count;
		// With runflag cleared, a further FixedUpdate adds no entry.
		fixedupdate.Invoke(core, null);
		Assert.Equal(count, PhysicCore.count);
		UnityHost.UnloadScene();
	}
}
