/*
 * Drives the game through typed commands into Main and checks the flying car: opening the wings,
 * taking off, joystick pitch, the altitude ceiling, wings breaking on hits, repair, and damage
 * from hard impacts. Each test calls ToMain, then mixes clicks, velocity and position sets, timed
 * waits and simulated hits. It reads state back through the static helpers. The waits are part of
 * what is checked, since several rules depend on elapsed time.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Wings and flight, crashes and broken wings, repair and impact damage.
/// </summary>
public class FlightTests : GameTest
{
    /// <summary>
    /// Each access looks the object up again by name, so these helpers always return the object in
    /// the current scene.
    /// </summary>
    static DriveMe Car => Get<DriveMe>("Car0");
    static playarea Hud => Get<playarea>("MainCamera");
    static Transform Body => Host.Find("Car0").transform;

    [Fact]
    public void WingsUnfoldTheCarTakesOffFliesByTheJoystickLevelsAndFoldsBack()
    {
        ToMain();
        Do("playarea.PlaneClick");
        // The click both swaps the button texture and saves the wing state as the "plane" pref.
        Assert.Equal(("planegreen", 1), (Car.planeimg.texture.name, Pref("plane")));
        Assert.Equal(("Take 001", 1f), (Get<Animation>("Car0").played, Get<Animation>("Car0").playedSpeed));
        // 12 m/s is 43.2 km/h, just over the takeoff speed tested below, so setting it is enough
        // to start flight.
        Do("set Car0.Rigidbody.velocity 0,0,12");
        Assert.True(DriveMe.IsFlyCar);
        Assert.False(Get<Rigidbody>("Car0").useGravity);
        // While flying, the rear wheels brake and stop driving, so the car's motion comes from
        // flight alone.
        Assert.Equal((1500f, 0f), (Car.RearLeftWheel.brakeTorque, Car.RearRightWheel.motorTorque));
        Do("wait 1");
        // The band allows half a metre either side of ten metres travelled in that second.
        Assert.InRange(Body.position.z, 9.5f, 10.5f);
        Assert.True(Hud.Joystick.activeSelf);
        Assert.False(Hud.steer.enabled || Hud.left.enabled || Hud.right.enabled);

        Do("set Knob.Transform.localPosition 0,3,0", "wait 0.5");
        // Pushing the knob up pitches the nose up, and a negative pitch reads as 340 to 350 in
        // eulerAngles.
        Assert.InRange(Body.eulerAngles.x, 340, 350);
        Do("set Knob.Transform.localPosition 0,0,0", "wait 5");
        // With the knob centred, five seconds is enough for the pitch to return to level.
        Assert.InRange(Body.eulerAngles.x, 359, 360);
        Do("set Car0.Transform.position 0,50,0");
        // Placing the car at 50 leaves it at 40, so 40 is the altitude ceiling.
        Assert.Equal(40, Body.position.y);

        Do("playarea.PlaneClick");
        Assert.Equal(("planered", 0), (Car.planeimg.texture.name, Pref("plane")));
        // Folding plays the same clip in reverse.
        Assert.Equal(-1, Get<Animation>("Car0").playedSpeed);
        Assert.True(Get<Rigidbody>("Car0").useGravity);
        Assert.False(DriveMe.IsFlyCar || Hud.Joystick.activeSelf);
        Assert.True(Hud.steer.enabled);
    }

    [Fact]
    public void TakeoffNeedsTheWingsOpenAndFortyThreeKmH()
    {
        ToMain();
        // Speed alone does nothing: 20 m/s (72 km/h) with the wings closed does not take off.
        Do("set Car0.Rigidbody.velocity 0,0,20");
        Assert.False(DriveMe.IsFlyCar);
        // 11.9 m/s is 42.84 km/h, just under the threshold, so opening the wings at this speed
        // still leaves the car on the ground.
        Do("set Car0.Rigidbody.velocity 0,0,11.9", "playarea.PlaneClick");
        Assert.False(DriveMe.IsFlyCar);
        // 11.95 m/s is 43.02 km/h, just over, and takeoff happens as soon as the velocity is set.
        Do("set Car0.Rigidbody.velocity 0,0,11.95");
        Assert.True(DriveMe.IsFlyCar);
    }

    [Fact]
    public void SettingAndGearingButtonsHideWhileFlying()
    {
        ToMain();
        // On the ground this call leaves the settings button visible, which makes the later hidden
        // check meaningful.
        Do("playarea.SettingGearDisable");
        Assert.True(Hud.setting123.image.enabled);
        Do("playarea.PlaneClick", "set Car0.Rigidbody.velocity 0,0,12", "playarea.SettingGearDisable");
        Assert.False(Hud.setting123.image.enabled || Hud.gearing123.image.enabled);
    }

    [Fact]
    public void HittingTheCityAfterThreeSecondsOfFlightLandsAndBreaksTheWingOnce()
    {
        ToMain();
        // 3.1 s clears the three-second guard against early wing breaks.
        Do("playarea.PlaneClick", "set Car0.Rigidbody.velocity 0,0,12", "wait 3.1", "hit SideWing Tile0 5");
        Assert.False(Host.Find("SideWing").activeSelf);
        Assert.Equal(1, Count("WingDebris(Clone)"));
        Assert.False(DriveMe.IsFlyCar || Car.IsFan);
        // Speed -1 starting at time 1 folds the wings from fully open.
        Assert.Equal((-1f, 1f), (Get<Animation>("Car0").playedSpeed, Get<Animation>("Car0").playedTime));
        Assert.True(Get<Rigidbody>("Car0").useGravity);
        Assert.Equal(("planered", 0), (Car.planeimg.texture.name, Pref("plane")));
        Assert.True(Hud.steer.enabled);
        // A second hit on the same wing adds no more debris.
        Do("hit SideWing Tile0 5");
        Assert.Equal(1, Count("WingDebris(Clone)"));
    }

    [Fact]
    public void AWingBreaksOnlyAfterThreeSecondsAndTheMainWingEndsTheFlight()
    {
        ToMain();
        // The hit lands two seconds after the click, inside the guard, so the wing survives.
        Do("playarea.PlaneClick", "wait 2", "set Car0.Rigidbody.velocity 0,0,12", "hit SideWing Tile0 5");
        Assert.True(Host.Find("SideWing").activeSelf);
        // The car took off only 1.1 s earlier, so the three seconds count from the wing click, not
        // from takeoff.
        Do("wait 1.1", "hit SideWing Tile0 5");
        Assert.False(Host.Find("SideWing").activeSelf);
        Assert.True(DriveMe.IsFlyCar);
        // The side wing alone keeps the car flying, while losing the main wing ends the flight.
        Do("hit MainWing Tile0 5");
        Assert.True(Car.IsMainFan);
        Assert.False(DriveMe.IsFlyCar);
    }

    [Fact]
    public void RepairPutsTheWingsBackOpen()
    {
        ToMain();
        // No velocity is set here, so the main wing breaks even though the car never took off.
        Do("playarea.PlaneClick", "wait 3.1", "hit MainWing Tile0 5");
        Assert.False(Host.Find("MainWing").activeSelf);
        Do("DriveMe.PlaneTakeClick", "playarea.RepairClick");
        Assert.True(Host.Find("MainWing").activeSelf);
        // Repair resets every Fan's Check to 0 and reopens the wings as a fresh wing click would.
        Assert.All(Host.Find("Car0").GetComponentsInChildren<Fan>(), fan => Assert.Equal(0, fan.Check));
        Assert.True(Car.IsFan && !Car.IsMainFan);
        Assert.Equal(("planegreen", 1), (Car.planeimg.texture.name, Pref("plane")));
        Assert.Equal(("Take 001", 1f), (Get<Animation>("Car0").played, Get<Animation>("Car0").playedSpeed));
        Assert.True(Host.Find("Particles").activeSelf);
    }

    [Fact]
    public void AHardHitReplacesThePartByDebrisThatFallsAfterASecondAndFreesTheDoors()
    {
        ToMain();
        // A hit of 12 exceeds the damage threshold. The short wait lets the debris spawn.
        Do("hit Hood Tile0 12", "wait 0.1");
        // The damaged part's ChildDestroy is gone, and its loss frees the door hinges.
        Assert.Empty(Host.Find("Car0").GetComponentsInChildren<ChildDestroy>());
        Assert.Equal(ConfigurableJointMotion.Free, Get<ConfigurableJoint>("DoorRight").angularYMotion);
        Rigidbody debris = Get<Rigidbody>("HoodDebris(Clone)");
        // At first the debris hangs without gravity, and it starts falling only after the
        // one-second wait below.
        Assert.False(debris.useGravity);
        Assert.Equal(1, Count("TirePop(Clone)"));
        Do("wait 1");
        Assert.True(debris.useGravity);
        Assert.False(debris.isKinematic);
        // Ten seconds after the hit, the tire-pop effect has been removed.
        Do("wait 9");
        Assert.Equal(0, Count("TirePop(Clone)"));
    }

    [Fact]
    public void AHitAtExactlyTenDoesNoDamage()
    {
        ToMain();
        Do("hit Hood Tile0 10");
        // The car starts with exactly one ChildDestroy, and a hit of exactly 10 leaves it in
        // place.
        Assert.Single(Host.Find("Car0").GetComponentsInChildren<ChildDestroy>());
        Assert.Equal(ConfigurableJointMotion.Locked, Get<ConfigurableJoint>("DoorLeft").angularYMotion);
        // 10.01 is enough, so damage needs a speed strictly greater than 10.
        Do("hit Hood Tile0 10.01");
        Assert.Equal(ConfigurableJointMotion.Free, Get<ConfigurableJoint>("DoorLeft").angularYMotion);
    }
}
