namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enum representing the gender of the user, used in ad targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender value for ad targeting.
        /// </summary>
        Unknown, Male, Female
    }
}
