namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The size of a banner ad.
    /// </summary>
    public class AdSize
    {
        /// <summary>
        /// As wide as the screen, with a height that fits the device.
        /// </summary>
        public static readonly AdSize SmartBanner = new AdSize();
    }
}
