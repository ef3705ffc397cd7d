// Stand-in for the AutoFade script (AutoFade): LoadLevel waits the fade-out time (frames driven
// by UnityHost.Frame), then loads the level through Application.LoadLevel; calls made while a
// fade-out is under way are ignored. Nothing is drawn, and the fade-in does not hold anything up.
using UnityEngine;

public static class AutoFade
{
	static string level;
	static float loadAt;
	static bool fading;

	/// <summary>True from a LoadLevel call until its level is loaded.</summary>
	public static bool Fading { get { return fading; } }

	public static void LoadLevel(string levelName, float fadeOutTime, float fadeInTime, Color color)
	{
		if (fading) return;
		fading = true;
		level = levelName;
		loadAt = Time.time + fadeOutTime;
	}

	internal static void RunFrame()
	{
		if (fading && Time.time >= loadAt)
		{
			fading = false;
			Application.LoadLevel(level);
		}
	}

	internal static void Cancel()
	{
		fading = false;
	}
}
