/*
 * Forwards an interstitial's load, show and destroy calls to a client it makes for itself. The ad
 * serves as the client's listener, so the client's events fire on this ad.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A full-screen ad. Every call goes on to its client.
    /// </summary>
    public class InterstitialAd : AdListener
    {
        private IGoogleMobileAdsInterstitialClient client;

        public InterstitialAd(string adUnitId)
        {
            // Passing this lets the client raise this ad's events.
            client = new AdClient(this);
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public bool IsLoaded()
        {
            return client.IsLoaded();
        }

        public void Show()
        {
            client.ShowInterstitial();
        }

        public void Destroy()
        {
            client.DestroyInterstitial();
        }
    }
}
