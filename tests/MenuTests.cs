/*
 * Checks the scenes before driving: Splash with its music toggle, rating and link buttons, the
 * input-mode screen, the ChooseLevel truck chooser, the timed Loading scene, the persistent sound
 * object and the ads object. Most tests run from Splash without calling ToMain. They click through
 * scene controllers by name and read back PlayerPrefs, component state, the loaded scene name and
 * the text the game prints. Sound asserts often stop a source first, so that isPlaying proves the
 * click itself played it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menu, input mode, truck chooser, Loading, sounds and ads.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Looked up on each access, so it also shows whether the same object survived a scene change.
    /// </summary>
    static BGSound Sound => Get<BGSound>("forSound");

    [Fact]
    public void FirstLaunchPlaysMusicTheToggleStopsItAndALaterSplashKeepsThat()
    {
        Assert.True(Sound.BackGroundSound.isPlaying);
        Assert.Equal("MusicT0", Get<RawImage>("MusicOnOff").texture.name);
        // These are the values a first launch writes to the prefs.
        Assert.Equal(new[] { 50, 0, 0, 1 }, new[] { "FCheck", "sound1", "soundImage", "allSound" }.Select(Pref));
        Do("wait 0.1");
        // The short wait lets the first frame run, and the bottom banner is shown then.
        Assert.Contains("ad: banner Bottom shown", Printed());

        Do("Splash.musicOnOff");
        Assert.False(Sound.BackGroundSound.isPlaying);
        Assert.Equal("MusicT1", Get<RawImage>("MusicOnOff").texture.name);
        Assert.Equal(new[] { 1, 1 }, new[] { "sound1", "soundImage" }.Select(Pref));

        // Going out to ChooseLevel and back builds Splash again, which must keep the stored
        // music-off choice.
        Do("S_Controller.back", "choosecar.backClick", "wait 0.1");
        Assert.Equal("Splash", Application.loadedLevelName);
        Assert.False(Sound.BackGroundSound.isPlaying);
        Assert.Equal("MusicT1", Get<RawImage>("MusicOnOff").texture.name);
        Do("Splash.musicOnOff");
        Assert.True(Sound.BackGroundSound.isPlaying);
        Assert.Equal("MusicT0", Get<RawImage>("MusicOnOff").texture.name);
    }

    [Fact]
    public void MenuButtonsRateOpenPagesShowTheControlsAndQuit()
    {
        Assert.True(Get<Canvas>("RateAlert").enabled);
        // The source is stopped so that isPlaying below can only come from the click.
        Sound.BTSound.Stop();
        Do("Splash.RateLaterClick");
        Assert.False(Get<Canvas>("RateAlert").enabled);
        // "Later" closes the alert without marking the app as rated, and "Rate" sets the pref to
        // 1.
        Assert.Equal(0, Pref("Rate"));
        Assert.True(Sound.BTSound.isPlaying);
        Do("Splash.RateClick", "Splash.MoreGame", "Splash.PrivacyPolicyClick");
        Assert.Equal(1, Pref("Rate"));
        string printed = Printed();
        // Each link button prints an OpenURL line, and only the start of each line is matched.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", printed);
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", printed);
        Assert.Contains("OpenURL http://studio.example/privacy_policy.php", printed);

        Do("Splash.ContolClick");
        Assert.True(Get<Canvas>("control").enabled);
        Do("Splash.ContolClickClose");
        Assert.False(Get<Canvas>("control").enabled);
        // Closing the controls page also shows an interstitial.
        Assert.Contains("ad: interstitial shown", Printed());
        Do("Splash.Exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ClicksAreSilentWhileSound2IsOne()
    {
        // With this pref set, no click sound plays, in Splash or in ChooseLevel.
        PlayerPrefs.SetInt("sound2", 1);
        Sound.BTSound.Stop();
        Do("Splash.RateLaterClick", "S_Controller.back", "choosecar.getRightHit");
        Assert.False(Sound.BTSound.isPlaying);
    }

    [Fact]
    public void InputModeDefaultsToTheWheelAndAButtonStoresItsMode()
    {
        // On a first launch the wheel mode, 4, is the default. Each input button saves its own
        // code and opens Loading.
        Assert.Equal(4, Pref("Input_Controllers"));
        Do("S_Controller.joystick");
        Assert.Equal(3, Pref("Input_Controllers"));
        Assert.Equal("Loading", Application.loadedLevelName);
    }

    [Fact]
    public void ChooserShowsOneTruckWrapsLocksSharesAndGoesBack()
    {
        Do("S_Controller.back", "wait 1");
        Assert.Equal("ChooseLevel", Application.loadedLevelName);
        Assert.Equal(new[] { true, false, false, false }, Enumerable.Range(0, 4).Select(i => Host.Find("Truck" + i).activeSelf));
        Assert.Equal(0, Pref("selectedCar"));
        // After one second the single visible truck's yaw is about 20 degrees.
        Assert.InRange(Host.Find("Truck0").transform.eulerAngles.y, 19.5f, 20.5f);

        Sound.BTSound.Stop();
        // Going left from the first truck wraps round to the last one, which is locked.
        Do("choosecar.getLeftHit");
        Assert.True(Sound.BTSound.isPlaying);
        Assert.True(Host.Find("Truck3").activeSelf);
        Assert.False(Host.Find("Truck0").activeSelf);
        Assert.True(Get<Canvas>("lockCanvas").enabled);
        // Play on a locked truck stays in ChooseLevel.
        Do("choosecar.getPlayHit");
        Assert.Equal("ChooseLevel", Application.loadedLevelName);
        // Going right wraps back to the first truck, which is unlocked, so the lock canvas closes.
        Do("choosecar.getRightHit");
        Assert.False(Get<Canvas>("lockCanvas").enabled);

        Do("choosecar.shareClick");
        Assert.True(Get<Canvas>("Share").enabled);
        Do("choosecar.shareCloseClick");
        Assert.False(Get<Canvas>("Share").enabled);
        // Clears the buffer so that only the back click's output is checked.
        Printed();
        Do("choosecar.backClick");
        Assert.Contains("ad: interstitial shown", Printed());
        Assert.Equal("Splash", Application.loadedLevelName);
    }

    [Fact]
    public void AnUnlockedTruckIsChosenAndDrivenInMain()
    {
        // The pref named TRUCK_2_STATUS unlocks the truck at index 1, reached by one step right.
        PlayerPrefs.SetInt("TRUCK_2_STATUS", 1);
        Do("S_Controller.back", "choosecar.getRightHit");
        Assert.False(Get<Canvas>("lockCanvas").enabled);
        Do("choosecar.getPlayHit", "wait 10.1");
        Assert.Equal(1, Pref("selectedCar"));
        // Main shows only the car whose index matches selectedCar.
        Assert.Equal(new[] { false, true, false, false }, Enumerable.Range(0, 4).Select(i => Host.Find("Car" + i).activeSelf));
    }

    [Fact]
    public void LoadingSwapsBannersFillsTheBarAndOpensMainAtOneHundred()
    {
        Do("Splash.Play", "wait 5");
        string printed = Printed();
        Assert.Contains("ad: banner Bottom hidden", printed);
        Assert.Contains("ad: banner Top shown", printed);
        // The counter climbs about ten percent per second and reads 49% at five seconds.
        Assert.Equal("49%", Get<Text>("countertxt").text);
        Assert.Equal(0.49f, Get<Image>("LevelSCR").fillAmount, 3);
        Do("wait 4.9");
        Assert.Equal("Loading", Application.loadedLevelName);
        // At 98% Loading is still open, and it switches to Main only once the count reaches 100,
        // which is why ToMain waits 10.1 s.
        Assert.Equal("98%", Get<Text>("countertxt").text);
        Do("wait 0.2");
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Fact]
    public void OneSoundObjectSurvivesAndTheEngineFollowsTheSpeed()
    {
        // The sound object is kept across scenes, and a new Splash does not create a second copy.
        BGSound first = Sound;
        ToMain();
        Assert.Same(first, Sound);
        Assert.Equal(1, Count("forSound"));
        Assert.True(Sound.PlayAreaSound.isPlaying);
        Assert.False(Sound.BackGroundSound.isPlaying);
        Assert.True(Sound.HighAcc.isPlaying);

        Do("DriveMe.LiverDown", "set Car0.Rigidbody.velocity 0,0,2", "wait 0.1");
        // 2 m/s times 3.6 gives 7.2 km/h.
        Assert.Equal(7.2f, Sound.CurentSpeed, 3);
        // The high-acceleration pitch is speed/50, here 0.144. The low one is five times that,
        // 0.72, which is also the LowAcc volume. HighDicc volume is 1 - 0.144 and LowDicc volume
        // is 1 - 0.72.
        Assert.Equal(7.2f / 50, Sound.HighAcc.pitch, 3);
        Assert.Equal(7.2f / 50 * 5, Sound.LowAcc.pitch, 3);
        Assert.Equal(1 - 7.2f / 50, Sound.HighDicc.volume, 3);
        Assert.Equal(0.72f, Sound.LowAcc.volume, 3);
        Assert.Equal(0.28f, Sound.LowDicc.volume, 3);
        Do("DriveMe.LiverUp");
        // Releasing the lever silences the low acceleration loop.
        Assert.Equal(0, Sound.LowAcc.volume);
    }

    [Fact]
    public void AdsSurviveShowAndHideBannersAndReRequestAClosedInterstitial()
    {
        GoogleMobileAdsDemoScript ads = Get<GoogleMobileAdsDemoScript>("Add");
        // A first launch seeds these unlock and repair prefs.
        Assert.Equal(new[] { 1, 0, 3 }, new[] { "UnlockCar0", "UnlockCar1", "Repair" }.Select(Pref));
        Do("S_Controller.back", "choosecar.backClick", "wait 0.1");
        Assert.Same(ads, Get<GoogleMobileAdsDemoScript>("Add"));
        Assert.Equal(1, Count("Add"));
        Printed();

        // The first showBT loads and then shows the top banner. Later calls show or hide without
        // another load, so "loaded" appears once in the expected list.
        Do("GoogleMobileAdsDemoScript.showBT", "GoogleMobileAdsDemoScript.HideBT", "GoogleMobileAdsDemoScript.HideBannerAds", "GoogleMobileAdsDemoScript.showB", "GoogleMobileAdsDemoScript.showBT");
        Assert.Equal(new[] { "ad: banner Top loaded", "ad: banner Top shown", "ad: banner Top hidden", "ad: banner Bottom hidden", "ad: banner Bottom shown", "ad: banner Top shown" },
            Printed().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("ad:")));
        Do("GoogleMobileAdsDemoScript.showIV");
        string printed = Printed();
        Assert.Contains("ad: interstitial shown", printed);
        Assert.Contains("HandleInterstitialClosed event received", printed);
        // Splitting on the marker gives one more piece than the number of matches, so four
        // destroyed messages were printed.
        Assert.Equal(4, printed.Split("ad: interstitial destroyed").Length - 1);
        // After closing, a new interstitial is requested, and its load event is the last thing
        // printed.
        Assert.EndsWith("HandleInterstitialLoaded event received.", printed.TrimEnd());

        // A relaunch (the kept objects gone, Splash built afresh) keeps what the player saved.
        PlayerPrefs.SetInt("UnlockCar1", 1);
        PlayerPrefs.SetInt("Repair", 1);
        // Destroy takes effect at the end of the frame, so the wait lets the object go before
        // Splash is loaded again.
        Object.Destroy(ads.gameObject);
        Do("wait 0.1");
        Engine.Load("Splash");
        Do("wait 0.1");
        Assert.NotSame(ads, Get<GoogleMobileAdsDemoScript>("Add"));
        // The stored values survive the rebuild, so the new ads object does not reset them.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "UnlockCar0", "UnlockCar1", "Repair" }.Select(Pref));
    }
}
