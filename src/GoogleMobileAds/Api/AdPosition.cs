#region

using GoogleMobileAds.Common;

#endregion

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the location on screen where a banner ad is anchored.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Corner values anchor the banner at that corner of the screen.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    };
}
