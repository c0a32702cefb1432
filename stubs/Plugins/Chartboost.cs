// Stand-in for the Chartboost SDK (ChartboostSDK): no ad network here; a rewarded video is always ready, shows nothing, and reports its end with its reward.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string name;

		CBLocation(string name) { this.name = name; }

		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		public static Action<CBLocation, int> didCompleteRewardedVideo;
		public static Action<CBLocation> didCloseRewardedVideo;

		public static bool hasRewardedVideo(CBLocation location) { return true; }

		public static void cacheRewardedVideo(CBLocation location)
		{
			Debug.Log("Chartboost: cache rewarded video " + location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			Debug.Log("Chartboost: rewarded video " + location + " played");
			if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 1);
			if (didCloseRewardedVideo != null) didCloseRewardedVideo(location);
		}
	}
}
