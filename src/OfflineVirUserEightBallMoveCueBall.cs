/// <summary>
/// The cue ball's first move; the stick takes no touch while it is 2, 3, 6 or 7.
/// </summary>
public class OfflineVirUserEightBallMoveCueBall
{
	public static int firstmove;
}
