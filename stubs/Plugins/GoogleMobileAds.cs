// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): the ads go through AdMobObserver's device bridge; these types only let the project compile.
namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Empty in this stub, unlike the SDK's BannerView, which loads, shows, hides and destroys a
	/// banner.
	/// </summary>
	public class BannerView
	{
	}

	public class InterstitialAd
	{
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}
}
