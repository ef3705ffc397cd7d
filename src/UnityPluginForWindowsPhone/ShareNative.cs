using UnityEngine;

namespace UnityPluginForWindowsPhone
{
	/// <summary>
	/// What the screens share across scenes: avatars, the Facebook wrapper, the lucky box steps, and
	/// the last table kept in PlayerPrefs so a login can ask to resume it.
	/// </summary>
	public class ShareNative
	{
		public static int cacheid = 0;
		public static int[] numgetluckybox = new int[10];
		public static Texture2D textFb2;
		public static Texture2D textFbOther;
		public static Face face;
		public static bool isshowdialogoffline = false;

		public static int LoadTouridFromPref()
		{
			return PlayerPrefs.GetInt("touridpref", -1);
		}

		public static int LoadTableidFromPref()
		{
			return PlayerPrefs.GetInt("tableidpref", -1);
		}

		public static int LoadIdTournamentFromPref()
		{
			return PlayerPrefs.GetInt("idtournamentpref", -1);
		}

		public static int LoadSimpleFromPref()
		{
			return PlayerPrefs.GetInt("simplepref", 0);
		}

		public static void SaveInformationToPref(int tourid, int tableid, int idtournament, bool simple)
		{
			PlayerPrefs.SetInt("touridpref", tourid);
			PlayerPrefs.SetInt("tableidpref", tableid);
			PlayerPrefs.SetInt("idtournamentpref", idtournament);
			PlayerPrefs.SetInt("simplepref", simple ? 1 : 0);
		}

		/// <summary>
		/// Opens Twitter's share page with the text, the link and the language.
		/// </summary>
		public static void ShareTwitter(string title, string link, string description, string lang)
		{
			Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(title + " " + description) + "&url=" + System.Uri.EscapeDataString(link) + "&lang=" + lang);
		}
	}
}
