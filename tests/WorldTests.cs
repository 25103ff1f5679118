/*
 * Checks the world in Main: the checkpoint pickup and its ten-second return, the tiles that jump
 * ahead of the car to keep the map endless, the timed removal of spawned objects, wheel-mesh spin
 * and HUD button scaling. Each test enters Main with ToMain and then moves the car or waits.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Checkpoints, the endless map, timed clean-up and small visuals.
/// </summary>
public class WorldTests : GameTest
{
    static Vector3 Tile(int i) => Host.Find("Tile" + i).transform.position;

    [Fact]
    public void ACarCollectsTheCheckpointWhichReturnsAfterTenSeconds()
    {
        ToMain();
        GameObject point = Host.Find("CheckPoint");
        // Only the car collects the checkpoint, and a tile entering it changes nothing.
        Do("enter Tile0 CheckPoint");
        Assert.True(point.activeSelf);
        Do("enter Car0 CheckPoint");
        Assert.False(point.activeSelf);
        Assert.True(Get<BGSound>("forSound").pointcollect.isPlaying);
        // The checkpoint reappears after between 9.9 and 10.1 seconds.
        Do("wait 9.9");
        Assert.False(point.activeSelf);
        Do("wait 0.2");
        Assert.True(point.activeSelf);
    }

    [Fact]
    public void AFarTileJumpsTowardTheCar()
    {
        ToMain();
        Do("set Car0.Transform.position -8,0,0");
        // Moving 8 units left moves the far tile to x = -312, while the near tile stays put.
        Assert.Equal(-312, Tile(1).x);
        Assert.Equal(0, Tile(0).x);
    }

    [Fact]
    public void TilesJumpFromExactlyTheirThresholdsOnBothAxes()
    {
        ToMain();
        Do("set Car0.Transform.position 319.9,0,349.9");
        Assert.Equal((0f, 0f), (Tile(0).x, Tile(0).z));
        // The thresholds are inclusive: 319.9 and 349.9 leave the tile in place, while 320 and 350
        // jump it by 624 and 666.
        Do("set Car0.Transform.position 320,0,350");
        Assert.Equal((624f, 666f), (Tile(0).x, Tile(0).z));
    }

    [Fact]
    public void BombAndSkidGoOnTimeButtonsScaleAndWheelMeshesTurn()
    {
        ToMain();
        // The bomb exists at 1.8 s and is gone by 2.1 s. The skid mark goes between 7.8 s and 8.1
        // s.
        Do("wait 1.8");
        Assert.Equal(1, Count("Bomb"));
        Do("wait 0.3");
        Assert.Equal(0, Count("Bomb"));
        Do("wait 5.7");
        Assert.Equal(1, Count("SkidMark"));
        Do("wait 0.3");
        Assert.Equal(0, Count("SkidMark"));

        Assert.Equal("(120, 120)", Get<RectTransform>("pause123").sizeDelta.ToString());
        // 10 rpm is 60 degrees a second, so one second turns the mesh about 60 degrees.
        Do("set FrontLeftWheel.WheelCollider.rpm 10", "wait 1");
        Assert.InRange(Host.Find("FrontLeftWheelMesh").transform.eulerAngles.x, 57, 61);

        // Wing debris lasts between 4.9 and 5.1 s after the hit.
        Do("playarea.PlaneClick", "wait 3.1", "hit SideWing Tile0 5", "wait 4.9");
        Assert.Equal(1, Count("WingDebris(Clone)"));
        Do("wait 0.2");
        Assert.Equal(0, Count("WingDebris(Clone)"));
    }

    [Fact]
    public void ButtonsTakeTheSmallerRatio()
    {
        ToMain();
        ((RectTransform)Host.Find("HUD").transform).sizeDelta = new Vector2(1032, 1200);
        Do("wait 0.1");
        // With this HUD size the smaller ratio scales the 120 button by 5/6, down to 100.
        Assert.Equal("(100, 100)", Get<RectTransform>("pause123").sizeDelta.ToString());
    }
}
