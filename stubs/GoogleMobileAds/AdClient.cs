// Stand-in for the Google Mobile Ads SDK and its ad service: no ad is fetched or shown; each call is printed.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal class AdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
	{
		string adUnitId;
		bool loaded;

		void Print(string call) { Console.WriteLine("ad " + call + " " + adUnitId); }

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			Print("create banner " + adSize + " " + position);
		}

		public void CreateInterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
			Print("create interstitial");
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Print("load");
		}

		public bool IsLoaded() { return loaded; }
		public void ShowBannerView() { Print("show banner"); }
		public void HideBannerView() { Print("hide banner"); }
		public void DestroyBannerView() { Print("destroy banner"); }
		public void ShowInterstitial() { Print("show interstitial"); }
		public void DestroyInterstitial() { Print("destroy interstitial"); }
	}
}
