using UnityEngine;

public class SystemObserver : MonoBehaviour
{
	// parameters: {gameObjectName, title, message, yes, no}; the native dialog answers ClickYES / ClickNO on that GameObject
	public static void CallAlertDialog(string[] parameters)
	{
		using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject act = ajc.GetStatic<AndroidJavaObject>("currentActivity");

			using (AndroidJavaObject ob = new AndroidJavaObject("com.brisavan.plugin.SystemPlugin", act))
			{
				ob.Call("callAlertDialog", parameters[0], parameters[1], parameters[2], parameters[3], parameters[4]);
			}
		}
	}
}
