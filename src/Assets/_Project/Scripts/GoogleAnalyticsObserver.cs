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
