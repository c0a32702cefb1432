using UnityEngine;

public class SystemObserver : MonoBehaviour
{
	public static void CallAlertDialog(string[] parameters)
	{
	}
}
