namespace GoogleMobileAds.Api
{
    // Represents a preferred position of the banner ad.
    public enum AdPosition
    {
        /// <summary>
        /// Values run 0 to 6 in this order, so reordering changes what any stored integer means.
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
