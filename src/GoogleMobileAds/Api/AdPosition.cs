namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The class used to specify positions of banner ads.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Banner sits at the top or bottom of the screen.
        /// </summary>
        Top,
        Bottom
    }
}
