using System.Collections;
using UnityEngine;

/// <summary>
/// The menus' sound player. Scripts queue a sound in numsound: "0" and "3" are the button clicks,
/// "10" starts the background music, "100" stops it. The music plays at volumebackground while the
/// music setting is on.
/// </summary>
public class ListAudio : MonoBehaviour
{
	public static ArrayList numsound = new ArrayList();
	public static float volumebackground = 1.0f;

	public AudioClip clickbutton;
	public AudioClip clickbutton2;
	public AudioClip nhacnen;
	public AudioSource nguonnhacnen;

	void FixedUpdate()
	{
		nguonnhacnen.volume = UnityPluginForWindowsPhone.ShareNetWork.isMusic ? volumebackground : 0f;
		while (numsound.Count > 0)
		{
			string s = (string) numsound[0];
			numsound.RemoveAt(0);
			switch (s)
			{
			case "0":
				this.GetComponent<AudioSource>().PlayOneShot(clickbutton);
				break;
			case "3":
				this.GetComponent<AudioSource>().PlayOneShot(clickbutton2);
				break;
			case "10":
				nguonnhacnen.clip = nhacnen;
				nguonnhacnen.Play();
				break;
			case "100":
				nguonnhacnen.Stop();
				break;
			}
		}
	}
}
