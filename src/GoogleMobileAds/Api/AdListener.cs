/*
 * Raises the ad's six events for the client, which holds the ad only as an IAdListener. Each Fire
 * method is an explicit interface member: the client can raise an event, but callers of the ad
 * cannot. The ad itself is the sender.
 */
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The ad events that BannerView and InterstitialAd share. Their client raises them through
    /// IAdListener.
    /// </summary>
    public abstract class AdListener : IAdListener
    {
        /// <summary>
        /// Handlers may be null; each raise then does nothing.
        /// </summary>
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;

        void IAdListener.FireAdLoaded() => AdLoaded?.Invoke(this, EventArgs.Empty);
        /// <summary>
        /// The failure message is wrapped in event args.
        /// </summary>
        void IAdListener.FireAdFailedToLoad(string message) => AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = message });
        void IAdListener.FireAdOpened() => AdOpened?.Invoke(this, EventArgs.Empty);
        void IAdListener.FireAdClosing() => AdClosing?.Invoke(this, EventArgs.Empty);
        void IAdListener.FireAdClosed() => AdClosed?.Invoke(this, EventArgs.Empty);
        void IAdListener.FireAdLeftApplication() => AdLeftApplication?.Invoke(this, EventArgs.Empty);
    }
}
