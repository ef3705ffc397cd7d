using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store bridge of the shop: items are the store's product ids as the buy buttons index them,
/// isreadybuy is set once the store answers, vdamua holds the receipts of completed purchases
/// until the shop has the server credit them.
/// A receipt is also kept in PlayerPrefs until the server credits it.
/// </summary>
public class WinphoneBilling : MonoBehaviour
{
	public static string[] items = { "gold299", "jewel999", "jewel299", "jewel099", "jewel699", "gold099", "gold699", "gold999" };
	public static bool isreadybuy = false;
	public static List<string> vdamua = new List<string>();
	private static bool dakhoitao = false;

	void Start()
	{
		if (!dakhoitao)
		{
			dakhoitao = true;
			Unibiller.onBillerReady += ok => isreadybuy = ok;
			Unibiller.onPurchaseCompleteEvent += (item, receipt) =>
			{
				// Kept until the server credits it, so a restart resends it.
				PlayerPrefs.SetString(item.StartsWith("gold") ? "skugoldvali" : "skujewelvali", receipt);
				vdamua.Add(receipt);
			};
			Unibiller.Initialise();
		}
	}
}
