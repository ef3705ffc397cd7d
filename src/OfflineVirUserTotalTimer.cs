/// <summary>
/// canceltime: the shot has begun, so the turn's clock stops until the next turn.
/// </summary>
public class OfflineVirUserTotalTimer
{
	public static bool canceltime;
}
