using UnityEngine;

/// <summary>
/// The turn's clock: it runs while a turn waits for its shot, unless the shot has begun
/// (TotalTimer.canceltime); at 0 the turn passes.
/// </summary>
public class OfflineVirUserEightBallTimeLine : MonoBehaviour
{
	public const float THOIGIAN = 30f;	// seconds for a turn

	public static float timeRemaining;

	void Update()
	{
		if (!OfflineVirUserEightBallClientGamePlay.initflag || OfflineVirUserEightBallClientGamePlay.isfinished
			|| OfflineVirUserEightBallClientGamePlay.dangdanh || OfflineVirUserTotalTimer.canceltime)
			return;
		timeRemaining -= Time.deltaTime;
		if (timeRemaining <= 0f)
		{
			timeRemaining = 0f;
			OfflineVirUserEightBallClientGamePlay.hetgio();
		}
	}
}
