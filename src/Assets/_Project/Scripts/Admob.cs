/*
 * Static bridge from Unity to an Android ad plugin, used to read the ad size, place ads, and show,
 * hide or close banner and full-screen ads. Every call follows the same steps: get the current
 * activity from UnityPlayer, build a new plugin object bound to that activity, make one Java call,
 * then dispose both. Width and height are cached in static fields. On platforms other than
 * Android, the two getters return the cached values and setAdPos does nothing. The show, close and
 * hide methods make their Java calls with no platform check.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobObserver : MonoBehaviour
{
    /// <summary>
    /// Last width read from the plugin. Off Android it stays 0 unless something else assigns it,
    /// because only the Android branches write it.
    /// </summary>
    public static float ad_w;
    public static float ad_h;

    private static BannerView bannerView;
    private static InterstitialAd interstitialAd;

    /// <summary>
    /// On Android this reads both width and height from the plugin, so calling it refreshes ad_w as
    /// well as ad_h.
    /// </summary>
    public static float getAdHeight()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return ad_h;
        }
        // currentActivity is the Android activity the plugin constructor takes. It is not in a
        // using block, so it is disposed explicitly after the plugin calls.
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject act = ajc.GetStatic<AndroidJavaObject>("currentActivity");

            // ADW
            using (AndroidJavaObject ob = new AndroidJavaObject("com.brisavan.plugin.AdMobPlugin", act))
            {
                ad_w = ob.Call<float>("getAdWidth");
            }

            // Height
            using (AndroidJavaObject ob = new AndroidJavaObject("com.brisavan.plugin.AdMobPlugin", act))
            {
                ad_h = ob.Call<float>("getAdHeight");
            }
            act.Dispose();
        }
        return ad_h;
    }
    /// <summary>
    /// Same steps as getAdHeight, but only the width is queried, so ad_h keeps its previous value.
    /// </summary>
    public static float getAdWidth()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return ad_w;
        }
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject act = ajc.GetStatic<AndroidJavaObject>("currentActivity");

            // ADW
            using (AndroidJavaObject ob = new AndroidJavaObject("com.brisavan.plugin.AdMobPlugin", act))
            {
                ad_w = ob.Call<float>("getAdWidth");
            }
            act.Dispose();

        }
        return ad_w;
    }

    /// <summary>
    /// Passes the two integers unchanged to the plugin's setAdPos. Off Android the call is dropped
    /// without any error.
    /// </summary>
    public static void setAdPos(int x, int y)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
         using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject act = ajc.GetStatic<AndroidJavaObject>("currentActivity");

            using (AndroidJavaObject ob = new AndroidJavaObject("com.brisavan.plugin.AdMobPlugin", act))
            {
                ob.Call("setAdPos", x, y);
            }
            act.Dispose();
        }

    }

    /// <summary>
    /// All six arguments go through unchanged. The plugin interprets size and position as strings.
    /// </summary>
    public static void showBanner(string publishID, string testDevices, string classname, string size, string position, bool showCloseButton)
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject act = ajc.GetStatic<AndroidJavaObject>("currentActivity");

            using (AndroidJavaObject ob = new AndroidJavaObject("com.brisavan.plugin.AdMobPlugin", act))
            {
                ob.Call("showBanner", publishID, testDevices, classname, size, position, showCloseButton);
            }
            act.Dispose();
        }
    }

    public static void showFullAd(string publishID, string testDevices, string classname)
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject act = ajc.GetStatic<AndroidJavaObject>("currentActivity");

            using (AndroidJavaObject ob = new AndroidJavaObject("com.brisavan.plugin.AdMobPlugin", act))
            {
                ob.Call("showFullAd", publishID, testDevices, classname);
            }
            act.Dispose();
        }
    }

    /// <summary>
    /// Asks the plugin to close the current ad. A new plugin object is created for this call, like
    /// every other call here.
    /// </summary>
    public static void closeAd()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject act = ajc.GetStatic<AndroidJavaObject>("currentActivity");

            using (AndroidJavaObject ob = new AndroidJavaObject("com.brisavan.plugin.AdMobPlugin", act))
            {
                ob.Call("closeAd");
            }
            act.Dispose();
        }
    }
    /// <summary>
    /// The Java method called is named hideandstoptimer, so its name differs from this C# wrapper.
    /// </summary>
    public static void hideAd()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject act = ajc.GetStatic<AndroidJavaObject>("currentActivity");

            using (AndroidJavaObject ob = new AndroidJavaObject("com.brisavan.plugin.AdMobPlugin", act))
            {
                ob.Call("hideandstoptimer");
            }
            act.Dispose();
        }      
    }

    #region private methods
    /// <summary>
    /// Builds an AdRequest with default settings through the Google Mobile Ads builder, after
    /// writing a log line.
    /// </summary>
    private static AdRequest createAdRequest()
    {
        Debug.Log("ios admob createAdRequest");
        return new AdRequest.Builder().Build();
    }


    #endregion
}
