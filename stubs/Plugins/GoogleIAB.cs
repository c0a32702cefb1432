// Stand-in for Prime31's Google Play in-app billing plug-in (GoogleIAB): billing is not here, so every purchase ends unpaid.
using UnityEngine;

public static class GoogleIAB
{
	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB: init");
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		Debug.Log("GoogleIAB: purchase " + sku + " not paid");
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("GoogleIAB: consume " + sku);
	}
}
