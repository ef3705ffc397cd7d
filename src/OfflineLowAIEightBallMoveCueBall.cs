/// <summary>
/// The cue ball's first move; the stick takes no drag while it is 2, 3, 6 or 7.
/// </summary>
public class OfflineLowAIEightBallMoveCueBall
{
	public static int firstmove;
}
