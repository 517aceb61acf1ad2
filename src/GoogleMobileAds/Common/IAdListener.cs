namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines the listener interface to listen for events during the lifecycle of an ad.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an Ad is loaded successfully.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed.
        /// </summary>
        /// <param name="message">Message describing the reason why the request failed.</param>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when an ad is clicked and going to start a new Activity that will leave the
        /// application. 
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called when the ad is about to close.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when the user is about to return to the application after clicking on an ad.
        /// This is only called after onAdOpened has been called.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when an ad click that leaves the application is about to occur.
        /// </summary>
        void FireAdLeftApplication();
    }
}
