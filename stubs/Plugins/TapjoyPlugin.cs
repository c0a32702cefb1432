// Stand-in for the Tapjoy Unity plug-in: no offer wall here; calls log.
using UnityEngine;

public static class TapjoyPlugin
{
	public static void SetUserID(string userID)
	{
		Debug.Log("Tapjoy: user " + userID);
	}

	/// <summary>
	/// Only logs in this stub; the Tapjoy plug-in's ShowOffers opens the offer wall.
	/// </summary>
	public static void ShowOffers()
	{
		Debug.Log("Tapjoy: offer wall shown");
	}
}
