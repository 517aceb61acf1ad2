namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Specifies methods relating to an interstitial ad.
    /// </summary>
    /// <remarks>
    /// Interface indented for internal use only.
    /// </remarks>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Create must be called with an ad unit id before LoadAd; IsLoaded tells whether
        /// ShowInterstitial has an ad to show.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
        bool IsLoaded();
        void ShowInterstitial();
        void DestroyInterstitial();
    }
}
