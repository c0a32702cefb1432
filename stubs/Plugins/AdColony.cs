// Stand-in for the AdColony Unity plug-in: no ad network here; a video is available, shows nothing and logs.
using UnityEngine;

public static class AdColony
{
	public static bool IsVideoAvailable(string zoneID) { return true; }

	public static void SetCustomID(string customID)
	{
		Debug.Log("AdColony: custom id " + customID);
	}

	public static bool ShowV4VC(bool popup_result, string zoneID)
	{
		Debug.Log("AdColony: V4VC video " + zoneID + " played");
		return true;
	}
}
