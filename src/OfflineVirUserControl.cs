/// <summary>
/// danhlandau: the local player has not shot yet in this match.
/// </summary>
public class OfflineVirUserControl
{
	public static bool danhlandau;
}
