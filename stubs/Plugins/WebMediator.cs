// Stand-in for the native web-view plug-in (WebMediator) and the sign-in pages it shows (Facebook, Google+, the game's guest page), none of which is here.
// A sign-in URL is answered as its service would: the OAuth dialogs sign in this machine's account and follow their redirect_uri to the game's own
// web host (through WWW.Host); the page that host answers is handed to WebViewCallBack on the GameObject named in LoadUrl.
using System;
using System.Collections;
using UnityEngine;

public class WebMediator : MonoBehaviour
{
	public static WebMediator instance;

	static string callbackObject;
	static string url;
	static bool visible;
	static bool loading;

	public static void Install()
	{
		if (instance != null) return;
		GameObject obj = new GameObject("WebMediator");
		DontDestroyOnLoad(obj);
		instance = obj.AddComponent<WebMediator>();
	}

	public static void LoadUrl(string gameObjectName, string url)
	{
		callbackObject = gameObjectName;
		WebMediator.url = url;
	}

	public static void SetMargin(int left, int top, int right, int bottom)
	{
	}

	public static void Show() { visible = true; }

	public static void Hide() { visible = false; }

	public static void OpenUrl() { loading = true; }

	void Update()
	{
		if (!loading || !visible || string.IsNullOrEmpty(url) || url == "about:blank") return;
		loading = false;
		string page = WWW.Host == null ? null : WWW.Host(SignIn(url));
		Debug.Log("WebMediator: " + (page == null ? "no answer from " + url : "answered"));
		GameObject target = GameObject.Find(callbackObject);
		if (page != null && target != null) target.SendMessage("WebViewCallBack", page);
	}

	static string SignIn(string url)
	{
		Uri uri = new Uri(url);
		if (uri.Host.EndsWith(".example")) return url;
		Hashtable query = Parse(uri.Query.TrimStart('?'));
		string account = Environment.UserName + "@" + Environment.MachineName;
		return Uri.UnescapeDataString((string)query["redirect_uri"]) + "?code=" + Uri.EscapeDataString(account) + "&state=" + query["state"];
	}

	static Hashtable Parse(string query)
	{
		Hashtable args = new Hashtable();
		foreach (string pair in query.Split('&'))
		{
			int i = pair.IndexOf('=');
			if (i > 0) args[pair.Substring(0, i)] = pair.Substring(i + 1);
		}
		return args;
	}

	public class WebMediatorMessage
	{
		public string path;
		public Hashtable args;

		public WebMediatorMessage(string rawMessage)
		{
			int i = rawMessage.IndexOf('?');
			path = i < 0 ? rawMessage : rawMessage.Substring(0, i);
			args = Parse(i < 0 ? string.Empty : rawMessage.Substring(i + 1));
		}
	}
}
