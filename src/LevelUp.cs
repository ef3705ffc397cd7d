/*
 * Handles the three buttons of the level-up dialog. Two share a message with the player's new
 * level to Facebook or Twitter. The third closes the dialog and shows one of two game-over frames,
 * chosen by ShareNetWork.isdangogameovertattay.
 */
using UnityEngine;
using UnityPluginForWindowsPhone;

public class LevelUp : MonoBehaviour
{
	
	public GameObject sDialogLevelup;
		
	// Use this for initialization
	void Start ()
	{
	
	}
	
	public GameObject FrameGameover;
	public GameObject FrameGameoverTatTay;
	
	public void CallShareFaceBookLevelUp ()
	{
		ListAudio.numsound.Add ("3");
		
		// An existing Face object posts the feed directly. Otherwise a new one is created with the
		// message and initialised through CallFBInit.
		if (ShareNative.face != null) {
			ShareNative.face.CallFBFeed (VN.capdo + ShareNetWork.player.getLevel (), ShareNetWork.player.name + VN.vualencapnhan1kimcuong);
		} else {
			ShareNative.face=new Face(this,VN.capdo+ShareNetWork.player.getLevel(),ShareNetWork.player.name+VN.vualencapnhan1kimcuong);
			ShareNative.face.CallFBInit();
		}
	}
	
	public void CallShareTwiterLevelUp ()
	{
		ListAudio.numsound.Add ("3");

		ShareNative.ShareTwitter (VN.capdo + ShareNetWork.player.getLevel(), "http://studio.example", ShareNetWork.player.name + VN.vualencapnhan1kimcuong, "en");
	}
	
	public void CallCloseDialogLevelUp ()
	{
		// Plays one sound cue when table.iwin is 0 and another for any other value.
		if (ShareNetWork.player.table.iwin == 0) {
			ListAudio.numsound.Add ("1");
		} else {
			ListAudio.numsound.Add ("5");
		}
		
		if (ShareNetWork.isdangogameovertattay) {
			sDialogLevelup.SetActive (false);
			FrameGameoverTatTay.SetActive (true);
		} else {
			sDialogLevelup.SetActive (false);
			FrameGameover.SetActive (true);
		}
	}
}
