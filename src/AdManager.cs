using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Ad manager: a banner at the bottom of the screen and an interstitial, requested once on the splash screen.
/// </summary>
public class AdManager
{
	public static readonly AdManager Instance = new AdManager();

	private const string bannerAdUnitId = "banner-ad-unit";
	private const string interstitialAdUnitId = "interstitial-ad-unit";

	private IGoogleMobileAdsBannerClient bannerClient;
	private IGoogleMobileAdsInterstitialClient interstitialClient;

	public void LoadAds()
	{
		bannerClient = new AdClient();
		bannerClient.CreateBannerView(bannerAdUnitId, new AdSize(320, 50), AdPosition.Bottom);
		bannerClient.LoadAd(new AdRequest());
		bannerClient.ShowBannerView();

		interstitialClient = new AdClient();
		interstitialClient.CreateInterstitialAd(interstitialAdUnitId);
		interstitialClient.LoadAd(new AdRequest());
	}
}
