// Stand-in for the Google Analytics V3 Unity plug-in (GoogleAnalyticsV3): prints the screens it is told about.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogScreen(string title)
	{
		System.Console.WriteLine("[GA] " + title);
	}
}
