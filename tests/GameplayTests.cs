/*
 * Each test gets level 4 freshly loaded and running in mode 150 from the constructor. It then
 * calls single per-frame routines directly, with Kboard fields and positions set by hand. The
 * tests cover walking, pickups, grenade damage, light culling, switches and doors, glass, robot
 * movement and the pause menu.
 */
using System.Linq;
using System.Reflection;
using Androids;
using Microsoft.Xna.Framework;
using Xunit;

/// <summary>Play on level 4 of the shipped layout, through the game's own per-frame code.</summary>
[Collection("game")]
public class GameplayTests
{
    readonly GameFixture fixture;

    /// <summary>
    /// xUnit builds a new instance for each test, so this load and start run before every test.
    /// </summary>
    public GameplayTests(GameFixture fixture)
    {
        this.fixture = fixture;
        fixture.Load(4);
        fixture.StartPlay();
    }

    [Fact]
    public void TheLeftStickWalksThePlayerForward()
    {
        float start = Game1.camz;
        // Twenty frames of full forward stick must raise camz by more than 50, which is over 2.5
        // units a frame.
        for (int i = 0; i < 20; i++)
        {
            Kboard.LjoyY = 1;
            Kboard.Response();
            Camera.Position();
        }
        Kboard.LjoyY = 0;
        Assert.True(Game1.camz > start + 50);
    }

    [Fact]
    public void WalkingOverAGrenadeCollectsIt()
    {
        // This takes the first in-use type 2 slot of the 40 checked. The player stands 30 above it
        // and frames run until the slot is freed, which must add exactly one grenade.
        int grenade = Enumerable.Range(0, 40).First(i => CollectableItems.itemType[i] == 2 && CollectableItems.itemUsed[i]);
        byte before = Grenade.grenades;
        GameFixture.StandAt(CollectableItems.itemPosition[grenade] + new Vector3(0, 30, 0));
        fixture.RunUntil(() => !CollectableItems.itemUsed[grenade]);
        Assert.Equal(before + 1, Grenade.grenades);
    }

    [Fact]
    public void CycloneAmmoIsNotTakenAsHealth()
    {
        // With gun 4 not held, an item retyped to 10 must stay in place through twenty item loops,
        // and health must stay at 50.
        Assert.DoesNotContain((byte)4, Gun.gunNumUsed);
        int item = Enumerable.Range(0, 40).First(i => CollectableItems.itemUsed[i]);
        CollectableItems.itemType[item] = 10;
        Gun.playerHealth = 50;
        GameFixture.StandAt(CollectableItems.itemPosition[item] + new Vector3(0, 30, 0));
        for (int i = 0; i < 20; i++) CollectableItems.MainItemsLoop();
        Assert.True(CollectableItems.itemUsed[item]);
        Assert.Equal(50, Gun.playerHealth);
    }

    [Fact]
    public void AGrenadeBlastCloseByTakesHealthFromRobotsAndThePlayer()
    {
        // The blast of grenade slot 0, as MainGrenadeLoop sets the slot before MoveGrenade sets it off.
        typeof(Grenade).GetField("gNum", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (byte)0);
        // The blast sits 20 below the eye, with botModelPosition[1, 1] placed 20 to its side.
        // Robot 1's health of 20 and the player's 50 must both fall to 0.
        Vector3 blast = Game1.cameraPosition - new Vector3(0, 20, 0);
        Grenade.grenadePosition[0] = blast;
        Game1.botModelPosition[1, 1] = blast + new Vector3(20, 0, 0);
        RobotAI.robotHealth[1] = 20;
        Gun.playerHealth = 50;
        Grenade.GrenadeBlast();
        Assert.Equal(0, RobotAI.robotHealth[1]);
        Assert.Equal(0, Gun.playerHealth);
    }

    [Fact]
    public void FarFlareLightsLeaveTheSceneAndOnlyRobotsInViewAreLit()
    {
        // Light 90 is placed three draw distances away on X, so the scene count must drop it. The
        // slot is then freed.
        Lighting.lightUsed[90] = true;
        Lighting.lightInScene[90] = true;
        Lighting.lightingPosition[90] = Game1.cameraPosition + new Vector3(3 * Game1.drawDistance, 0, 0);
        Lighting.GetNumberOfLightsInScene();
        Assert.False(Lighting.lightInScene[90]);
        Lighting.lightUsed[90] = false;

        // With only robot 1 in camera range and currentBot 2, CalculateRobotlighting must
        // overwrite robot 1's marker colour of 9, 9, 9.
        RobotAI.robotInCameraRange[1] = true;
        RobotAI.robotInCameraRange[2] = false;
        RobotAI.currentBot = 2;
        Lighting.robotLightingColour0[1] = new Vector3(9);
        Lighting.CalculateRobotlighting();
        Assert.NotEqual(new Vector3(9), Lighting.robotLightingColour0[1]);
    }

    [Fact]
    public void OnLevel4SwitchesOneAndTwoTogetherUnlockDoorOne()
    {
        // Type 6 objects are used as switches 1 and 2 in layout order. The player stands 55 along
        // Z and 5 up from each one, pressing X for one loop and releasing for another. Door 1 must
        // stay locked after the first switch and open after the second.
        int[] switches = GameFixture.ObjectsOfType(6);
        Assert.True(Doors.doorLocked[1]);
        for (int s = 0; s < 2; s++)
        {
            GameFixture.StandAt(Game1.sceneryObjectPosition[switches[s]] + new Vector3(0, 5, 55));
            Kboard.X = true;
            Switches.MainSwitchLoop();
            Kboard.X = false;
            Switches.MainSwitchLoop();
            Assert.True(Switches.switchON[s + 1]);
            Assert.Equal(s == 0, Doors.doorLocked[1]);
        }
    }

    [Fact]
    public void ShootingTheGlassPaneShattersIt()
    {
        int pane = GameFixture.ObjectsOfType(8).First();
        Vector3 glass = Game1.sceneryObjectPosition[pane];
        // The eye is placed 150 before the first type 8 pane along Z with every camera angle
        // zeroed. The rotation matrix is recalculated after that, and up to 300 gun loops with the
        // trigger held must remove the pane.
        GameFixture.StandAt(glass - new Vector3(0, 0, 150));
        Camera.camAngle = 0; Camera.camAngle2 = 0; Camera.camAngle3 = 0; Camera.camAngle4 = 0;
        Camera.Position();
        Camera.CalculateCameraRotationMatrix();
        for (int i = 0; i < 300 && Game1.sceneryObjectUsed[pane]; i++)
        {
            Kboard.Rtrigger = true;
            Gun.MainGunLoop();
        }
        Kboard.Rtrigger = false;
        Assert.False(Game1.sceneryObjectUsed[pane]);
        Assert.True(Glass.glassSmashed);
    }

    [Fact]
    public void StartingRobotsMoveAboutDuringPlay()
    {
        // The positions are copied first, as a clone of a Vector3 array holds values. At least one
        // robot from 1 to Game1.robots must move more than 20 within the fixture's 600-frame
        // limit.
        Vector3[] start = (Vector3[])Game1.robotPosition.Clone();
        fixture.RunUntil(() => Enumerable.Range(1, Game1.robots).Any(r => Vector3.Distance(start[r], Game1.robotPosition[r]) > 20));
    }

    [Fact]
    public void ThePauseMenuResumesRestartsAndQuitsToTheMainMenu()
    {
        // Each step opens the pause menu by hand in mode 85 and picks an entry with A. Entry 1
        // resumes to 150 with input on, entry 5 restarts through mode 106 back to play, and entry
        // 6 quits to mode 100 with play stopped.
        Kboard.pause = true; Kboard.pauseCounter = 1; Kboard.controllerEnabled = false; Game1.mode = 85;
        OverlayDisplay.menuPosition = 1;
        MenuTests.Menu(a: true);
        Assert.Equal(150, Game1.mode);
        Assert.False(Kboard.pause);
        Assert.True(Kboard.controllerEnabled);

        Kboard.pause = true; Kboard.pauseCounter = 1; Game1.mode = 85;
        OverlayDisplay.menuPosition = 5;
        MenuTests.Menu(a: true);
        Assert.Equal(106, Game1.mode);
        fixture.RunUntil(() => Game1.mode == 150);

        Kboard.pause = true; Kboard.pauseCounter = 1; Game1.mode = 85;
        OverlayDisplay.menuPosition = 6;
        MenuTests.Menu(a: true);
        Assert.Equal(100, Game1.mode);
        Assert.False(Game1.playMode);
    }
}
