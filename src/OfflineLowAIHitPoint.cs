/// <summary>
/// Where the cue hits the cue ball, in fractions of its radius; the centre by default.
/// </summary>
public class OfflineLowAIHitPoint
{
	public static float hitpoint_x;
	public static float hitpoint_y;
}
