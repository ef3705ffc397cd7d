// Stand-in for the Unibill store plug-in (Unibiller): the store is not rebuilt. It answers unpaid:
// a purchase fails and no receipt comes. Only a test's own call to payNextPurchaseForTest makes
// the next purchase complete, with a receipt the stand-in records as issued.
using System;
using System.Collections.Generic;

public static class Unibiller
{
	public static event Action<bool> onBillerReady;
	public static event Action<string, string> onPurchaseCompleteEvent;
	public static event Action<string> onPurchaseFailedEvent;

	public static List<string> issuedReceipts = new List<string>();
	private static bool paynext;

	public static void Initialise()
	{
		if (onBillerReady != null) onBillerReady(true);
	}

	public static void payNextPurchaseForTest()
	{
		paynext = true;
	}

	public static void clearTransactions()
	{
	}

	public static void initiatePurchase(string item, string developerPayload)
	{
		Console.WriteLine("[Unibiller] purchase " + item + (paynext ? ": paid" : ": unpaid"));
		if (!paynext)
		{
			if (onPurchaseFailedEvent != null) onPurchaseFailedEvent(item);
			return;
		}
		paynext = false;
		string receipt = item + ":" + Guid.NewGuid().ToString("N");
		issuedReceipts.Add(receipt);
		if (onPurchaseCompleteEvent != null) onPurchaseCompleteEvent(item, receipt);
	}

	public static void restoreTransactions()
	{
	}
}
