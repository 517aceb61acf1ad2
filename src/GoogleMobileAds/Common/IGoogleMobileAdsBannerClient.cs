namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Specifies methods relating to a banner ad view.
    /// </summary>
    /// <remarks>
    /// Interface indented for internal use only.
    /// </remarks>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates a banner view.
        /// </summary>
        /// <param name="adUnitId">The ad unit Id.</param>
        /// <param name="adSize">Size of the banner ad.</param>
        /// <param name="position">Position of the banner ad.</param>
        void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize,
                              GoogleMobileAds.Api.AdPosition position);

        /// <summary>
        /// Load an ad into banner view with the given ad request.
        /// </summary>
        /// <param name="request">The ad request.</param>
        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        /// <summary>
        /// Shows the ad.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the ad.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroy the banner ad.
        /// </summary>
        void DestroyBannerView();
    }
}
