/*
 * Plays sound effects requested through the shared static numsound: a caller sets it to an index,
 * and the next FixedUpdate plays that clip once through this object's AudioSource at the static
 * volume and sets the slot back to -1. Values 0 to 6 pick a clip, and 100 stops the source. Any
 * other value matches no case and stays set.
 */
using UnityEngine;

public class OfflineHelpListAudio : MonoBehaviour {

	public AudioClip vachambongcai;
	public AudioClip codanhbicai;
	public AudioClip batdauchoi;
	public AudioClip saphetgio;
	public AudioClip biroi;
	public AudioClip chuyenturn;
	public AudioClip vabang;
	/// <summary>
	/// -1 means nothing is pending. A single slot holds only one request per physics step, so a
	/// later write replaces an earlier one that hasn't played yet.
	/// </summary>
	public static int numsound=-1;
	public static float volume=0.0f;
	// Use this for initialization
	void Start () {
		numsound=-1;
		// Static fields survive scene reloads, so the request is cleared here to keep a stale one
		// from playing on load; the volume follows the music setting.
		volume=UnityPluginForWindowsPhone.ShareNetWork.isMusic ? 1.0f : 0.0f;
	}

	void FixedUpdate()
	{
		switch(numsound)
		{
		case 0:
			numsound=-1;
			// The volume is set again before each play, so a change to the static volume takes
			// effect on the next request.
			this.GetComponent<AudioSource>().volume=volume;
			this.GetComponent<AudioSource>().PlayOneShot(vachambongcai);
			break;
		case 1:
			numsound=-1;
			this.GetComponent<AudioSource>().volume=volume;
			this.GetComponent<AudioSource>().PlayOneShot(codanhbicai);
			break;
		case 2:
			numsound=-1;
			this.GetComponent<AudioSource>().volume=volume;
			this.GetComponent<AudioSource>().PlayOneShot(batdauchoi);
			break;
		case 3:
			numsound=-1;
			this.GetComponent<AudioSource>().volume=volume;
			this.GetComponent<AudioSource>().PlayOneShot(saphetgio);
			break;
		case 4:
			numsound=-1;
			this.GetComponent<AudioSource>().volume=volume;
			this.GetComponent<AudioSource>().PlayOneShot(biroi);
			break;
		case 5:
			numsound=-1;
			this.GetComponent<AudioSource>().volume=volume;
			this.GetComponent<AudioSource>().PlayOneShot(chuyenturn);
			break;
		case 6:
			numsound=-1;
			this.GetComponent<AudioSource>().volume=volume;
			this.GetComponent<AudioSource>().PlayOneShot(vabang);
			break;
		case 100:
			numsound =-1;
			this.GetComponent<AudioSource>().volume=volume;
			this.GetComponent<AudioSource>().Stop();
			break;
		}
	}
}
