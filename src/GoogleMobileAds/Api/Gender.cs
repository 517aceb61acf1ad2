namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum containing the possible gender values for ad requests.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is the first value and so the default.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
