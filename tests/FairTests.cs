/*
 * Builds the fair scene before each test with Play.Load("fair") and checks camera control, the
 * joysticks and water rendering through Play.Command output. Mouse input turns the camera unless
 * the loading panel or the static Feria_UI_Manager.CantMoveCamera flag holds it still. Render
 * hands each water tile to the PlanarReflection and WaterBase it references, which keep the last
 * tile and camera they got.
 */
using UnityEngine;
using UnityStandardAssets.Water;
using Xunit;

/// <summary>The fair scene as `play fair` builds it.</summary>
public class FairTests
{
    public FairTests() => Play.Load("fair");

    static string ShowCamera() => Play.Command("show Camera");

    [Fact]
    public void MouseTurnsTheCameraBehindTheTarget()
    {
        // The cursor is unlocked first, so the assertion shows that mouse input locks and hides
        // it.
        Cursor.lockState = CursorLockMode.None;
        Play.Command("mouse 2 -1");
        Play.Command("frame 100");
        // mouse 2 -1 became pitch 10 and yaw 20, ten degrees per unit with y inverted.
        Assert.Contains("position (-0.67, 1.85, -1.85), angles (10.00, 20.00, 0.00), cursor Locked visible False", ShowCamera());

        Play.Command("mouse 0 100");
        Play.Command("frame 100");
        // Pitch is clamped: 100 units would give -1000, but it stops at -40 while yaw stays 20.
        Assert.Contains("angles (-40.00, 20.00, 0.00)", ShowCamera());
    }

    [Fact]
    public void CameraStaysStillWhileLoadingOrInAMenu()
    {
        LoadingPanel.Show(true);
        Play.Command("mouse 2 -1");
        Assert.Contains("angles (0.00, 0.00, 0.00)", ShowCamera());

        LoadingPanel.Show(false);
        Feria_UI_Manager.CantMoveCamera = true;
        try
        {
            Play.Command("mouse 2 -1");
            Assert.Contains("angles (0.00, 0.00, 0.00)", ShowCamera());
        }
        finally
        {
            // The static flag is reset in finally, so a failed assert cannot leave the camera
            // frozen for later tests.
            Feria_UI_Manager.CantMoveCamera = false;
        }
    }

    [Fact]
    public void JoysticksAreHidden()
    {
        Assert.False(Play.Find("LeftJoystick").activeSelf);
        Assert.False(Play.Find("RightJoystick").activeSelf);
    }

    [Fact]
    public void RenderHandsEachTileToItsWater()
    {
        var water = Play.Find("Water");
        Assert.Same(water.GetComponent<PlanarReflection>(), Play.Find("Tile0").GetComponent<WaterTile>().reflection);
        Assert.Same(water.GetComponent<WaterBase>(), Play.Find("Tile0").GetComponent<WaterTile>().waterBase);

        Play.Command("render");
        // The Water object's renderers report Tile1, the last tile handed to them.
        Assert.Contains("PlanarReflection rendered Tile1 for Camera, WaterBase rendered Tile1 for Camera", Play.Command("show Water"));
        Assert.Contains("PlanarReflection rendered Tile2 for Camera", Play.Command("show Tile2"));
    }
}
