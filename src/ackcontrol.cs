using UnityEngine;
using UnityPluginForWindowsPhone;

/// <summary>
/// Active once a login is sent: hands each frame the messages received so far to the Messenger.
/// </summary>
public class ackcontrol : MonoBehaviour
{
	void Update()
	{
		if (ShareNetWork.session != null)
		{
			ShareNetWork.treatmessage();
		}
	}
}
