using System.Collections;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// The practice game: the balls racked, one shot after another, over once the 8 leaves play.
/// </summary>
public class OfflineHelpEightBallClientGamePlay : MonoBehaviour
{
	public static Vector3 cueballpos;	// the cue ball, in table units
	public static bool isnewshot;		// the stick may shoot
	public static bool isfinished;
	public static bool dangdanh;		// a shot is under way
	static int sobi;					// balls out of play before the shot

	void OnEnable()
	{
		myProgram.init();
		isfinished = false;
		dangdanh = false;
		OfflineHelpClientMoveBall.datbi();
		batdauluot();
	}

	// the start sound, asked for once every Start has run: OfflineHelpListAudio.Start clears requests
	IEnumerator Start()
	{
		yield return null;
		OfflineHelpListAudio.numsound = 2;
	}

	// a new shot from where the cue ball rests
	static void batdauluot()
	{
		if (BanBi.bicaivecho())
			OfflineHelpClientMoveBall.datbi();
		myProgram.ballinfo b = myProgram.balls.ball[0];
		cueballpos = new Vector3((float)b.r.x, (float)b.r.y, 0f);
		OfflineHelpClientClickManager.datgay();
		isnewshot = true;
	}

	public static void setparabeforeshot()
	{
		isnewshot = false;
		dangdanh = true;
		sobi = songoai();
	}

	static int songoai()
	{
		int n = 0;
		for (int i = 1; i < 16; i++)
		{
			if (!myProgram.balls.ball[i].in_game)
				n++;
		}
		return n;
	}

	/// <summary>
	/// The balls rest: the stick slides back, and the next shot is set unless the 8 is down.
	/// </summary>
	public static void ketthucluot()
	{
		dangdanh = false;
		if (songoai() > sobi)
			OfflineHelpListAudio.numsound = 4;
		OfflineHelpStick.moveupstick();
		if (!myProgram.balls.ball[8].in_game)
		{
			isfinished = true;
			return;
		}
		batdauluot();
	}
}
