using UnityEngine;

/// <summary>
/// The turn's clock: it runs while a turn waits for its shot; at 0 the turn passes.
/// </summary>
public class OfflineLowAIEightBallTimeLine : MonoBehaviour
{
	public const float THOIGIAN = 30f;	// seconds for a turn

	public static float timeRemaining;

	void Update()
	{
		if (OfflineLowAIEightBallClientGamePlay.isfinished || !OfflineLowAIEightBallClientGamePlay.isnewshot)
			return;
		timeRemaining -= Time.deltaTime;
		if (timeRemaining <= 0f)
		{
			timeRemaining = 0f;
			OfflineLowAIEightBallClientGamePlay.hetgio();
		}
	}
}
