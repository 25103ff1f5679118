/*
 * Keeps one ad manager alive across scenes: Awake keeps the first instance and destroys any later
 * copy. Start requests the bottom banner and two interstitials, then writes first-launch defaults
 * to PlayerPrefs. UI-facing show and hide methods wrap the ad objects, and the top banner is made
 * only when first shown. Both interstitials share one set of handlers, and any closing, closed or
 * left-application event destroys and re-requests both, so a fresh pair starts loading after each
 * showing; the other handlers only log.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	//Using the Singleton Desin Pattern
	public static GoogleMobileAdsDemoScript Instance
	{
		// Null until the first instance has run Awake.
		get
		{
			return instance;
		}
	}
	
	static GoogleMobileAdsDemoScript instance = null;


	//Google Ads
	BannerView bannerView;
	/// <summary>
	/// Null until showBT first runs.
	/// </summary>
	BannerView bannerViewT;
	/// <summary>
	/// Both interstitials use the same unit string and the same handlers, so an event from either
	/// one reloads both.
	/// </summary>
	private InterstitialAd interstitial;
	private InterstitialAd interstitialVideo;


	// Use this for initialization
	void Start () 
	
	{
		// Runs after Awake, so the singleton is already in place when the ads are requested.
		RequestBanner();
		RequestInterstitial ();
		RequestInterstitialVideo();


		// These defaults are written on the first launch only (UnlockCar0 is 0 until then), so
		// saved unlocks and repairs are kept.
		if (PlayerPrefs.GetInt("UnlockCar0") == 0) {
			PlayerPrefs.SetInt("UnlockCar0", 1);
			PlayerPrefs.SetInt("UnlockCar1", 0);
			PlayerPrefs.SetInt("UnlockCar2", 0);
			PlayerPrefs.SetInt("UnlockCar3", 0);
			PlayerPrefs.SetInt("UnlockCar4", 0);
			PlayerPrefs.SetInt("UnlockCar5", 0);
		
			PlayerPrefs.SetInt("Repair", 3);
		}

	}
	void Awake()
	{
		//Check if instance already exists
		if (instance != null && instance != this)
		{
			//if instance is not this,then destroy
			
			Destroy(gameObject);
			
			return;
		}
		//else if it is not null then instance equals this
		//Google ads
		instance = this;
		// Kept across scene loads, so the ad objects are built only once.
		DontDestroyOnLoad (this.gameObject);
	}

	public void RateUsLink()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE_ID");
	}	
	
	public void MoreGamesLink()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Zenrofen+Studios");
	}	

	//Google Ads functions
	public void showB()
	{
		// bannerView is created in Start, so this works only after Start has run.
		bannerView.Show();
	}
	public void showBT()
	{
		// The top banner is created and loaded on the first call; later calls show it again.
		if (bannerViewT == null) {
			RequestBannerT();
		}
		bannerViewT.Show();
	}
	public void HideBT()
	{
		// bannerViewT exists only after showBT, so that must have been called first.
		bannerViewT.Hide();
	}
	public void HideBannerAds()
	{
		bannerView.Hide();
	}
	public void showI()
	{
		ShowInterstitial();
	}
	public void showIV()
	{
		ShowInterstitialVideo();
	}



	IEnumerator DisplatIntersial()
	{
		yield return new WaitForSeconds(2f);  

	}
	IEnumerator DisplatIntersialVideo()
	{
		yield return new WaitForSeconds(2f);  
		
	}
	private void RequestInterstitialVideo() {
		
		// The same unit string as the plain interstitial, so both load the same kind of ad.
		string unitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		interstitialVideo = new InterstitialAd (unitId);
		
		interstitialVideo.AdLoaded += HandleInterstitialLoaded;
		interstitialVideo.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitialVideo.AdOpened += HandleInterstitialOpened;
		interstitialVideo.AdClosing += HandleInterstitialClosing;
		interstitialVideo.AdClosed += HandleInterstitialClosed;
		interstitialVideo.AdLeftApplication += HandleInterstitialLeftApplication;
		
		// Load the banner with the request.
		interstitialVideo.LoadAd(createAdRequest());
	}


	private void RequestBanner()
	{
		
		string unitId = "YOUR_BANNER_AD_UNIT_ID";
		// SmartBanner sizes the banner to the screen width; this one sits at the bottom.
		bannerView = new BannerView (unitId, AdSize.SmartBanner, AdPosition.Bottom);
		
		// Register for ad events.
		bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		bannerView.AdOpened += HandleAdOpened;
		bannerView.AdClosing += HandleAdClosing;
		bannerView.AdClosed += HandleAdClosed;
		bannerView.AdLeftApplication += HandleAdLeftApplication;
		
		// Load the banner with the request.
		bannerView.LoadAd(createAdRequest());
	}


	private void RequestBannerT()
	{
		
		string unitId = "YOUR_BANNER_AD_UNIT_ID";
		// Same setup as RequestBanner but placed at the top.
		bannerViewT = new BannerView (unitId, AdSize.SmartBanner, AdPosition.Top);
		
		// Register for ad events.
		bannerViewT.AdLoaded += HandleAdLoaded;
		bannerViewT.AdFailedToLoad += HandleAdFailedToLoad;
		bannerViewT.AdOpened += HandleAdOpened;
		bannerViewT.AdClosing += HandleAdClosing;
		bannerViewT.AdClosed += HandleAdClosed;
		bannerViewT.AdLeftApplication += HandleAdLeftApplication;
		
		// Load the banner with the request.
		bannerViewT.LoadAd(createAdRequest());
	}


	private void RequestInterstitial() {
		
		string unitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		
		interstitial = new InterstitialAd (unitId);
		
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		
		// Load the banner with the request.
		interstitial.LoadAd(createAdRequest());
	}
	
	private AdRequest createAdRequest() {
		// Each load builds a new request carrying the same test devices, keyword, targeting and
		// extra.
		return new AdRequest.Builder ()
				.AddTestDevice ("SIMULATOR")
				.AddTestDevice ("0123456789ABCDEF0123456789ABCDEF")
				.AddKeyword ("game")
				.SetGender (Gender.Male)
				.SetBirthday (new System.DateTime(1985, 1, 1))
				.TagForChildDirectedTreatment (false)
				.AddExtra ("color_bg", "9B30FF")
				.Build ();
	}

	private void ShowInterstitial() {
		// Shows only a loaded ad; otherwise it logs and does nothing, with no retry.
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		} else {
			MonoBehaviour.print ("Interstitial is not ready yet.");
		}
	}

	private void ShowInterstitialVideo() {
		if (interstitialVideo.IsLoaded ()) {
			interstitialVideo.Show ();
		} else {
			MonoBehaviour.print ("Interstitial is not ready yet.");
		}
	}

	#region Banner callback handlers

	public void HandleAdLoaded (object sender, System.EventArgs args)
	{
		MonoBehaviour.print ("HandleAdLoaded event received.");
	}
	
	public void HandleAdFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print ("HandleFailedToReceiveAd event received with message: " + args.Message );
	}

	public void HandleAdOpened (object sender, System.EventArgs args)
	{
		MonoBehaviour.print ("HandleAdOpened event received");
	}
	
	void HandleAdClosing (object sender, System.EventArgs args)
	{
		MonoBehaviour.print ("HandleAdClosing event received");
	}

	public void HandleAdClosed (object sender, System.EventArgs args)
	{
		MonoBehaviour.print ("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication (object sender, System.EventArgs args)
	{
		MonoBehaviour.print ("HandleAdLeftApplication event received");
	}

	#endregion

	#region Interstitial callback handlers
	
	public void HandleInterstitialLoaded (object sender, System.EventArgs args)
	{
		MonoBehaviour.print ("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print ("HandleInterstitialFailedToLoad event received with message: " + args.Message );
	}
	
	public void HandleInterstitialOpened (object sender, System.EventArgs args)
	{
		MonoBehaviour.print ("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing (object sender, System.EventArgs args)
	{
		MonoBehaviour.print ("HandleInterstitialClosing event received");
		// Both interstitials are destroyed and rebuilt, since either one may be the ad that just
		// closed.
		interstitial.Destroy();
		interstitialVideo.Destroy();

		RequestInterstitial();
		RequestInterstitialVideo();
	}
	
	public void HandleInterstitialClosed (object sender, System.EventArgs args)
	{
		MonoBehaviour.print ("HandleInterstitialClosed event received");
		// Same reload as on closing; both events can run it.
		interstitial.Destroy();
		interstitialVideo.Destroy();
		
		RequestInterstitial();
		RequestInterstitialVideo();
	}
	
	public void HandleInterstitialLeftApplication (object sender, System.EventArgs args)
	{
		MonoBehaviour.print ("HandleInterstitialLeftApplication event received");
		// Leaving the app through an ad also reloads both.
		interstitial.Destroy();
		interstitialVideo.Destroy();
		
		RequestInterstitial();
		RequestInterstitialVideo();
	}
	#endregion

}
