// Stand-in for Prime31's Google Play in-app billing plug-in (GoogleIAB, GoogleIABManager): billing is not here, so every purchase ends unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	// the purchases (by developer payload) that a test's own call has set paid; no other purchase is ever paid
	static readonly HashSet<string> paid = new HashSet<string>();

	public static void setPaid(string developerPayload) { paid.Add(developerPayload); }

	public static bool isPaid(string developerPayload) { return paid.Contains(developerPayload); }

	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB: init");
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		Debug.Log("GoogleIAB: purchase " + sku + " not paid");
		GoogleIABManager.purchaseFailed("purchase not paid", 1);
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("GoogleIAB: consume " + sku);
	}
}

// The plug-in's results, as events.
public static class GoogleIABManager
{
	public static event Action<string, int> purchaseFailedEvent;

	internal static void purchaseFailed(string error, int response)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error, response);
	}
}
