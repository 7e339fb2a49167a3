namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents positions for positioning the banner ad on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Where a banner ad is anchored on the screen.
        /// </summary>
        Top,

        Bottom,

        TopLeft,

        TopRight,

        BottomLeft,

        BottomRight,
        
        Center
    }
}
