/*
 * Tests that load the Main scene with ToMain, drive it through Do commands (waits, field sets,
 * held keys and pointer presses, and calls on game methods) and then read the cameras, the HUD,
 * the car and PlayerPrefs back through Get, Host.Find and Pref. Printed returns the console
 * output, which carries scene loads and ad messages. Time.timeScale and PlayerPrefs are static, so
 * a test that sets prefs does so before ToMain. Network points HttpClient's process-wide default
 * proxy at a loopback port, so the WWW request made by the refuel checks either gets a 200 or
 * fails to connect, with no real network.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The cameras, the HUD, fuel, pause, settings, driving, steering and boost.
/// </summary>
public class DrivingTests : GameTest
{
    /// <summary>
    /// Fetched on each use, not cached, because restart and cancel reload Main and a kept reference
    /// would point at the old scene's objects.
    /// </summary>
    static DriveMe Car => Get<DriveMe>("Car0");
    static playarea Hud => Get<playarea>("MainCamera");

    [Fact]
    public void TheChaseCameraFollowsFromBehindWidensWithSpeedSwingsWhenReversingAndCyclesPresets()
    {
        ToMain();
        Transform camera = Host.Find("MainCamera").transform;
        Do("wait 3");
        // After three seconds the chase camera has settled 6.4 behind along z and about 1.4 up.
        Assert.Equal(-6.4f, camera.position.z, 2);
        Assert.InRange(camera.position.y, 1.35f, 1.4f);
        // 20 m/s is 72 km/h; the field of view is expected to widen to 70 at that speed.
        Do("set Car0.Rigidbody.velocity 0,0,20");
        Assert.Equal(70, Get<Camera>("MainCamera").fieldOfView, 3);
        Do("set Car0.Rigidbody.velocity 0,0,-1", "wait 5");
        // Backing at 1 m/s for five seconds swings the camera to a yaw between 135 and 140
        // degrees.
        Assert.InRange(camera.eulerAngles.y, 135, 140);

        CamHandle chase = Get<CamHandle>("MainCamera");
        Do("CamHandle.CamClick");
        Assert.Equal((3.0f, 4.5f), (chase.height, chase.distance));
        // Four clicks in all: the first gives height 3 and distance 4.5, the fourth 1.7 and 4.4.
        Do("CamHandle.CamClick", "CamHandle.CamClick", "CamHandle.CamClick");
        Assert.Equal((1.7f, 4.4f), (chase.height, chase.distance));
    }

    [Fact]
    public void TheFollowCameraEasesBehindTheCarAndLooksAtItAndWithoutACarStays()
    {
        ToMain();
        Transform follow = Host.Find("FollowCamera").transform;
        Do("wait 5");
        Assert.Equal(3, follow.position.y, 2);
        Assert.Equal(-8, follow.position.z, 2);
        Vector3 look = follow.rotation * Vector3.forward;
        // The forward axis points at a place 3 lower and 8 further along z, so it is (0, -3, 8)
        // divided by its length √(9 + 64) = √73.
        Assert.Equal(-3 / MathF.Sqrt(73), look.y, 2);
        Assert.Equal(8 / MathF.Sqrt(73), look.z, 2);

        // With no car the camera must not move: the position set next still reads (1, 1, 1) a
        // second later, printed without decimals by Vector3's 0.## format.
        Get<FolowCam>("FollowCamera").car = null;
        Do("set FollowCamera.Transform.position 1,1,1", "wait 1");
        Assert.Equal("(1, 1, 1)", follow.position.ToString());
    }

    [Fact]
    public void TheHudStartsResetWithTheWheelForMode4AndChooseControlFollowsTheMode()
    {
        // Set before ToMain so the test can see the HUD clear them: both read back 0 below, along
        // with the other three.
        PlayerPrefs.SetInt("plane", 1);
        PlayerPrefs.SetInt("abs1", 1);
        ToMain();
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { "auto0", "tc0", "abs1", "rear0", "plane" }.Select(Pref));
        Assert.All(new[] { Hud.pause, Hud.LowFuelAlert, Hud.NoInternetAlert, Hud.GameOverAlert }, canvas => Assert.False(canvas.enabled));
        Assert.EndsWith("ad: banner Bottom shown\nad: banner Top hidden", Printed().Trim());
        Assert.True(Hud.steer.enabled);
        Assert.False(Hud.left.enabled || Hud.right.enabled || Hud.Joystick.activeSelf);
        Assert.True(Get<SteeringWheel>("MainCamera").enabled);

        // Mode 1 shows the left and right buttons and turns the wheel off; mode 3 shows the
        // joystick.
        PlayerPrefs.SetInt("Input_Controllers", 1);
        Do("playarea.ChooseControl");
        Assert.True(Hud.left.enabled && Hud.right.enabled);
        Assert.False(Hud.steer.enabled || Get<SteeringWheel>("MainCamera").enabled);
        PlayerPrefs.SetInt("Input_Controllers", 3);
        Do("playarea.ChooseControl", "wait 0.1");
        Assert.True(Hud.Joystick.activeSelf);
        Assert.False(Hud.left.enabled);
    }

    [Fact]
    public void WithSoundImagesSetTheHudStartsSilent()
    {
        PlayerPrefs.SetInt("soundImage", 1);
        PlayerPrefs.SetInt("soundImage1", 1);
        ToMain();
        BGSound sound = Get<BGSound>("forSound");
        Assert.False(sound.PlayAreaSound.isPlaying || sound.HighAcc.isPlaying);
    }

    [Fact]
    public void TheFuelTimerCountsDownAndFreezesPlayAtZero()
    {
        ToMain();
        // 120 seconds of fuel shows as 02:00 and one second later as 01:59.
        Assert.Equal("02:00", Get<Text>("Timer").text);
        Do("wait 1");
        Assert.Equal("01:59", Get<Text>("Timer").text);
        // Two seconds of fuel run out within 2.1, the extra 0.1 letting the last second finish.
        Do("set MainCamera.playarea.TimeS 2", "wait 2.1");
        Assert.Equal("00:00", Get<Text>("Timer").text);
        Assert.True(Hud.LowFuelAlert.enabled);
        Assert.Equal(0, Time.timeScale);
        // deltaTime is the step times timeScale, which is now 0, so the count must hold at 0 and
        // not go below it.
        Do("wait 2");
        Assert.Equal(0, Hud.TimeS);
    }

    /// <summary>
    /// The refuel check's request goes through HttpClient's default proxy: a loopback server that
    /// answers 200, or a closed loopback port.
    /// </summary>
    sealed class Network : IDisposable
    {
        /// <summary>
        /// Saved because DefaultProxy is process-wide; Dispose puts it back so later tests reach
        /// the network directly again.
        /// </summary>
        readonly IWebProxy original = HttpClient.DefaultProxy;
        /// <summary>
        /// Port 0 lets the system choose a free port, which the proxy address then reads from
        /// LocalEndpoint.
        /// </summary>
        readonly TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);

        public Network(bool up)
        {
            proxy.Start();
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
            if (up)
            {
                // Answers on a background task so the blocking request inside Do can connect to
                // it.
                Task.Run(Answer);
            }
            else
            {
                // Stopping the listener leaves its port closed, so the request fails to connect
                // and WWW stores the exception's message as error.
                proxy.Stop();
            }
        }

        void Answer()
        {
            using TcpClient client = proxy.AcceptTcpClient();
            NetworkStream stream = client.GetStream();
            StreamReader request = new StreamReader(stream);
            // Reads the request headers up to the blank line that ends them; a null line at end of
            // stream also ends the loop.
            while (request.ReadLine() is { Length: > 0 })
            {
            }
            // Content-Length 0 and Connection: close let the client finish without waiting for a
            // body; a single connection is accepted.
            stream.Write("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"u8);
        }

        public void Dispose()
        {
            proxy.Stop();
            HttpClient.DefaultProxy = original;
        }
    }

    /// <summary>
    /// Takes the fuel to zero from one second, then calls Printed so that later checks look at the
    /// output that follows.
    /// </summary>
    void RunOutOfFuel()
    {
        ToMain();
        Do("set MainCamera.playarea.TimeS 1", "wait 1.1");
        Assert.Equal(0, Time.timeScale);
        Printed();
    }

    [Fact]
    public void DoubleFuelAfterASuccessfulCheckRunsTimeAgainWithTwiceTheFuel()
    {
        RunOutOfFuel();
        using (new Network(true))
        {
            Do("playarea.DoubleFuel", "wait 0.1");
        }
        Assert.False(Hud.LowFuelAlert.enabled);
        Assert.Equal(1, Time.timeScale);
        // 240 is twice the 120 seconds that ReFuel restores, and the count runs again: 239 one
        // second later.
        Assert.Equal(240, Hud.TimeS);
        Assert.Contains("ad: interstitial shown", Printed());
        Do("wait 1");
        Assert.Equal(239, Hud.TimeS);
    }

    [Fact]
    public void ReFuelWithoutNetworkShowsTheAlertAndWithItRestoresTheStartingFuel()
    {
        RunOutOfFuel();
        using (new Network(false))
        {
            // With the proxy port closed the check fails, the no-internet alert shows and play
            // stays frozen.
            Do("playarea.ReFuel", "wait 1");
        }
        Assert.True(Hud.NoInternetAlert.enabled);
        Assert.Equal(0, Time.timeScale);
        using (new Network(true))
        {
            Do("playarea.ReFuel", "wait 0.1");
        }
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(120, Hud.TimeS);
    }

    [Fact]
    public void PauseFreezesResumeUndoesAndHomeReturnsToTheMenuWithAds()
    {
        ToMain();
        Do("playarea.PauseClick", "wait 2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Hud.pause.enabled);
        // Still 02:00 after two seconds, since pause sets timeScale to 0.
        Assert.Equal("02:00", Get<Text>("Timer").text);
        Do("playarea.ResumeClick");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Hud.pause.enabled);

        Printed();
        Do("playarea.PauseClick", "playarea.HomeClick");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Splash", Application.loadedLevelName);
        string printed = Printed();
        Assert.Contains("ad: banner Bottom shown", printed);
        Assert.Contains("ad: interstitial shown", printed);
    }

    [Fact]
    public void RestartAndCancelReloadMainAndOkGoesHome()
    {
        ToMain();
        Printed();
        Do("playarea.PauseClick", "playarea.RestartClick");
        Assert.Equal(1, Time.timeScale);
        // Cancel reloads Main, so the timer starts again at 02:00 and reads 01:59 after 1.1
        // seconds.
        Do("playarea.PauseClick", "playarea.CancleClick", "wait 1.1");
        Assert.Equal("01:59", Get<Text>("Timer").text);
        Do("DriveMe.RestartClick");
        // Splitting on "scene Main" gives one more piece than there are loads: three, from the
        // pause restart, cancel and the car's restart.
        Assert.Equal(3, Printed().Split("scene Main").Length - 1);
        Do("playarea.OkClick");
        Assert.Equal(1, Pref("Home"));
        Assert.Equal("Splash", Application.loadedLevelName);
    }

    [Fact]
    public void SettingsOpenOnePanelAtATimeAndAbsAndTcChangeTheCar()
    {
        ToMain();
        Do("playarea.SettingClick");
        Assert.True(Hud.Setting.enabled);
        Assert.False(Hud.pause123.interactable || Hud.gearing123.interactable || Hud.gas123.interactable || Hud.brack123.interactable);
        Do("playarea.GearingClick");
        Assert.False(Hud.Setting.enabled);
        Assert.True(Hud.Gearing.enabled);
        Assert.False(Hud.setting123.interactable);
        Do("playarea.GearingClick");
        Assert.False(Hud.Gearing.enabled);
        Assert.True(Hud.setting123.interactable && Hud.pause123.interactable);

        Do("playarea.ABSClick");
        // ABS toggles between the abs2 icon with brake torque 1500 and abs1 with 1000; TC toggles
        // the top speed between 70 and 100.
        Assert.Equal(("abs2", 1500f), (Hud.AbsON.texture.name, Car.brakeTorque));
        Do("playarea.ABSClick");
        Assert.Equal(("abs1", 1000f), (Hud.AbsON.texture.name, Car.brakeTorque));
        Do("playarea.TCClick");
        Assert.Equal(("tc2", 70f), (Hud.TcON.texture.name, Car.topSpeed));
        Do("playarea.TCClick");
        Assert.Equal(("tc1", 100f), (Hud.TcON.texture.name, Car.topSpeed));
    }

    [Fact]
    public void RearAndAutoCycleThreeIconsAndAutoSetsRear()
    {
        ToMain();
        // Each entry joins the icon name with the rear0 pref value read after that click.
        Assert.Equal(new[] { "FXF", "Front", "rear1" }, Enumerable.Range(0, 3).Select(_ =>
        {
            Do("playarea.RearClick");
            return Hud.Rear.texture.name;
        }));
        Assert.Equal(new[] { "offroad1", "none0", "auto10" }, Enumerable.Range(0, 3).Select(_ =>
        {
            Do("playarea.AutoClick");
            return Hud.Auto.texture.name + Pref("rear0");
        }));
    }

    [Fact]
    public void TheLeverDrivesTheRearWheelsTheBrakeReversesWithTheLightAndNoInputCoasts()
    {
        ToMain();
        Do("DriveMe.LiverDown", "set Car0.Rigidbody.velocity 0,0,10");
        // 10 m/s times 3.6 is 36 km/h.
        Assert.Equal(36, Car.speed, 3);
        Assert.Equal((500f, 0f), (Car.RearLeftWheel.motorTorque, Car.RearRightWheel.brakeTorque));
        Assert.True(Get<BGSound>("forSound").IsACCELARATING);
        Do("DriveMe.BreakDown");
        Assert.True(Host.Find("LightB").activeSelf);
        Assert.Equal(-500, Car.RearRightWheel.motorTorque);
        Do("DriveMe.BreakUp");
        Assert.False(Host.Find("LightB").activeSelf);
        // With no input the rear wheels coast: no motor torque and a light brake of 200.
        Assert.Equal((0f, 200f), (Car.RearLeftWheel.motorTorque, Car.RearLeftWheel.brakeTorque));
    }

    [Fact]
    public void ForwardBrakesAboveTopSpeedAndWhileRollingBack()
    {
        ToMain();
        // 20 m/s (72 km/h) is taken here as above the top speed, so the lever-up key brakes
        // instead of driving.
        Do("hold up", "set Car0.Rigidbody.velocity 0,0,20");
        Assert.Equal((0f, 200f), (Car.RearLeftWheel.motorTorque, Car.RearLeftWheel.brakeTorque));
        // A negative wheel rpm while pressing forward means rolling back, which brings the full
        // 1500 brake.
        Do("set Car0.Rigidbody.velocity 0,0,5", "set RearLeftWheel.WheelCollider.rpm -5");
        Assert.Equal(1500, Car.RearRightWheel.brakeTorque);
    }

    [Fact]
    public void DraggingTheWheelSteersInProportionAndReleaseCentres()
    {
        ToMain();
        // The drag turns the wheel to the right and steers the front wheels 30 degrees; a drag to
        // the other side gives -15, and release centres both the wheels and the wheel image.
        Do("hold mouse0 200,240", "hold mouse0 290,150");
        Assert.Equal(30, Car.FrontLeftWheel.steerAngle, 3);
        Assert.True(Car.rightCheck);
        Do("hold mouse0 110,240");
        Assert.Equal(-15, Car.FrontRightWheel.steerAngle, 3);
        Assert.True(Car.leftCheck);
        Do("release mouse0");
        Assert.Equal(0, Car.FrontLeftWheel.steerAngle);
        Assert.False(Car.leftCheck || Car.rightCheck);
        Assert.Equal(0, Hud.steer.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void APressOutsideTheWheelDoesNotTurnIt()
    {
        ToMain();
        // The press starts outside the wheel, so no drag from it may steer.
        Do("hold mouse0 400,150", "hold mouse0 400,400");
        Assert.Equal(0, Car.FrontLeftWheel.steerAngle);
    }

    [Fact]
    public void ButtonSteeringNarrowsWithSpeedDownToFiveDegrees()
    {
        // Button steering at rest gives -30; at 10 m/s it narrows to -16, and at 20 m/s it reaches
        // the five-degree floor.
        Do("S_Controller.button", "wait 10.1", "hold left");
        Assert.Equal(-30, Car.FrontLeftWheel.steerAngle, 3);
        Do("set Car0.Rigidbody.velocity 0,0,10");
        Assert.Equal(-16, Car.FrontLeftWheel.steerAngle, 3);
        Do("release left", "hold right", "set Car0.Rigidbody.velocity 0,0,20");
        Assert.Equal(5, Car.FrontRightWheel.steerAngle, 3);
    }

    [Fact]
    public void JoystickSteeringIsTheKnobTimesTwenty()
    {
        // A knob offset of 1.5 times 20 gives 30 degrees.
        Do("S_Controller.joystick", "wait 10.1", "set Knob.Transform.localPosition 1.5,0,0");
        Assert.Equal(30, Car.FrontLeftWheel.steerAngle, 3);
    }

    [Fact]
    public void BoostDrivesHarderForTenSeconds()
    {
        ToMain();
        Do("DriveMe.BusterStart");
        // Boost doubles the torque to 2000 and raises the top speed to 100; after 10.1 seconds it
        // is back to 1000 and 40, and with no lever the motor torque is 0.
        Assert.Equal((2000f, 100f, 2000f), (Car.maxTroque, Car.topSpeed, Car.RearLeftWheel.motorTorque));
        Assert.True(Host.Find("Particles").activeSelf);
        Do("wait 10.1");
        Assert.Equal((1000f, 40f, 0f), (Car.maxTroque, Car.topSpeed, Car.RearLeftWheel.motorTorque));
        Assert.False(Host.Find("Particles").activeSelf);
    }
}
