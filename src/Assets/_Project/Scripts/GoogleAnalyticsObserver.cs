// The Google Analytics plug-in is not in this project, so nothing is reported.
using UnityEngine;

public class GoogleAnalyticsObserver : MonoBehaviour
{
	public static void init()
	{
	}

	public static void start()
	{
	}
}
