using UnityEngine;

/// <summary>
/// Set-up of the practice scene: the stick beside the table, and the stick free to shoot.
/// </summary>
public class OfflineHelpControl : MonoBehaviour
{
	public static bool isduocdanhbong8;

	void Start()
	{
		OfflineHelpStick.xulycamera();
		isduocdanhbong8 = true;
	}
}
