/*
 * On enable, loads Game when tourId is negative or disconnectudp is set, otherwise sets
 * steptournament to 1 and loads Tournament; pausing calls setnullUDP.
 */
using UnityEngine;

public class OfflineVirUserRangoaiControl : MonoBehaviour
{
	void Start ()
	{
	
	}
	void OnEnable ()
	{
		if(UnityPluginForWindowsPhone.ShareNetWork.player.tourId < 0 || UnityPluginForWindowsPhone.ShareNetWork.disconnectudp)
		{
			AutoFade.LoadLevel("Game",0.5f,0.2f,Color.clear);
		}
		else
		{
			UnityPluginForWindowsPhone.ShareNetWork.steptournament = 1;
			AutoFade.LoadLevel("Tournament",0.5f,0.2f,Color.clear);
		}
	}
	
	void Update()
	{
			
	}
	
	void OnApplicationPause (bool pauseStatus)
	{
		if (pauseStatus) {

			UnityPluginForWindowsPhone.ShareNetWork.session.setnullUDP();

		}
	}
}
