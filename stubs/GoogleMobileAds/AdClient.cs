// Stand-in for the ad network's client (compiled into the scripts' assembly): no network, no ads.
// It prints each call, keeps each ad's loaded state, loads a blank placeholder ad at once,
// and, as nothing is on that ad to watch, closes a shown interstitial at once, raising the events
// through IAdListener.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal class AdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        private readonly IAdListener listener;
        private string ad;
        private bool loaded;

        public AdClient(IAdListener listener)
        {
            this.listener = listener;
        }

        private void Print(string what)
        {
            Console.WriteLine("ad: " + ad + " " + what);
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            ad = "banner " + position;
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            ad = "interstitial";
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Print("loaded");
            listener.FireAdLoaded();
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void ShowBannerView()
        {
            Print("shown");
        }

        public void HideBannerView()
        {
            Print("hidden");
        }

        public void DestroyBannerView()
        {
            DestroyInterstitial();
        }

        public void ShowInterstitial()
        {
            Print("shown");
            listener.FireAdOpened();
            Print("closed");
            listener.FireAdClosing();
            listener.FireAdClosed();
        }

        public void DestroyInterstitial()
        {
            loaded = false;
            Print("destroyed");
        }
    }
}
