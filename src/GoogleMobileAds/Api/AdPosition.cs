namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enum representing the position of an ad banner on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Screen anchors for banner ads.
        /// </summary>
        Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight
    }
}
