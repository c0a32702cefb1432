/*
 * Gives each type T one lazily created component on its own GameObject, which DontDestroyOnLoad
 * keeps across scene loads.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject obj = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(obj);
				_instance = obj.AddComponent<T>();
			}
			return _instance;
		}
	}
}
