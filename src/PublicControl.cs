using UnityEngine;

/// <summary>
/// The message box of every screen: a script sets tvmessage and iscallmessage, and the next frame
/// shows it. MessagePublic is the same box under its other name.
/// </summary>
public class PublicControl : MonoBehaviour
{
	public static string tvmessage = string.Empty;
	public static bool iscallmessage = false;
	public static Sprite[] StickTable;

	public GameObject DialogMessage;
	public UILabel tvnoidung;

	void Update()
	{
		if (iscallmessage)
		{
			iscallmessage = false;
			tvnoidung.text = tvmessage;
			DialogMessage.SetActive(true);
		}
	}

	public void CallCloseMessage()
	{
		ListAudio.numsound.Add("3");
		DialogMessage.SetActive(false);
	}
}

public class MessagePublic : PublicControl
{
}
