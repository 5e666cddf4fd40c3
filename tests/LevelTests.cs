/*
 * Drives whole level flows through the game's static state: picking a level from the menu, loading
 * and resetting it, starting play, dying and restarting, and completing levels up to the game's
 * ending. Each test sets fields on Game1, Kboard, LevelEditor or LevelModifier, has the fixture
 * run frames until a condition holds, then checks the result. Static fields outlive each test, so
 * values a test changes for itself are put back afterwards.
 */
using System;
using System.Linq;
using Androids;
using Microsoft.Xna.Framework;
using Xunit;

[Collection("game")]
public class LevelTests
{
    readonly GameFixture fixture;

    public LevelTests(GameFixture fixture) { this.fixture = fixture; }

    [Fact]
    public void LevelSelectLoadsAnOpenLevelWithRobotsAndThePlayerOnTheFloor()
    {
        // Entry 7 is locked first, so pressing A on it must leave the mode at 93.
        Game1.levelUnlocked[7] = false;
        Game1.mode = 93;
        OverlayDisplay.menuPosition = 7;
        MenuTests.Menu(a: true);
        Assert.Equal(93, Game1.mode);

        OverlayDisplay.menuPosition = 1;
        MenuTests.Menu(a: true);
        Assert.Equal(101, Game1.mode);
        Assert.Equal(4, LevelEditor.loadLevelNum);
        fixture.RunUntil(() => Game1.mode == 104);

        Assert.True(Game1.displayAtoContinue);
        Assert.Equal(Game1.robots, RobotAI.robotOperational.Count(operational => operational));
        Vector3 player = Game1.cameraPosition;
        Assert.Equal(LevelEditor.playerStartPosition.X, player.X);
        Assert.Equal(LevelEditor.playerStartPosition.Z, player.Z);
        // The grid uses ten-unit cells, and integer division picks the cell seven layers below the
        // camera's: a camera at Y 95 gives 95 / 10 - 7 = 2. That cell must hold -1.
        Assert.Equal(-1, Game1.gameGrid[(int)player.X / 10, (int)player.Y / 10 - 7, (int)player.Z / 10]);
    }

    [Fact]
    public void AResetKeepsTheMainTextureInSlotOneBesideTheLevelsOwn()
    {
        fixture.Load(4);
        // Slot 2 gets texture 63 for this reset only and is cleared right after, so later tests do
        // not inherit it.
        Game1.textureLoadNum[2] = 63;
        Game1.mode = 103;
        fixture.RunUntil(() => Game1.mode == 104);
        Game1.textureLoadNum[2] = 0;
        Assert.Equal("Textures\\1", Game1.textureLibrary[1].Name);
        Assert.Equal("Textures\\63", Game1.textureLibrary[2].Name);
    }

    [Fact]
    public void AMissingLevelFileLeavesTheModeUnchanged()
    {
        // DoLoadLevelTitleContainer must leave the mode at 101 for level 3 instead of moving on.
        LevelEditor.loadLevelNum = 3;
        Game1.mode = 101;
        Save.DoLoadLevelTitleContainer();
        Assert.Equal(101, Game1.mode);
    }

    [Fact]
    public void APressGrowsTheSceneryInAndStartsPlay()
    {
        fixture.Load(4);
        fixture.StartPlay();
        Assert.True(Game1.playMode);
        Assert.True(Kboard.controllerEnabled);
        Assert.Equal(1f, Game1.sceneryOverallScale);
    }

    [Fact]
    public void DyingAndRestartingShrinksResetsAndGrowsBackIntoPlay()
    {
        fixture.Load(5);
        fixture.StartPlay();
        Gun.PlayerDeathInitialization();
        fixture.RunUntil(() => Game1.displayYouAreDead);
        // A is held for one CheckForLevelRestart call only. The restart must go through mode 106
        // to 150 with health back at 100.
        Kboard.A = true;
        Modes.CheckForLevelRestart();
        Kboard.A = false;
        Assert.Equal(106, Game1.mode);
        fixture.RunUntil(() => Game1.mode == 150);
        Assert.False(Game1.playerDeadOrDying);
        Assert.Equal(100, Gun.playerHealth);
    }

    [Fact]
    public void TheTransmatStopsATrialGameAndInABoughtOneCompletesTheLevelAndLoadsTheNext()
    {
        // Index 2 is locked first so its unlocking can be seen. The unlock indices asserted here
        // and in the level 10 test sit three below the level number: level 5 uses index 2, and
        // level 11 uses index 8.
        Game1.levelUnlocked[2] = false;
        fixture.Load(4);
        fixture.StartPlay();
        GameFixture.StandAt(Game1.sceneryObjectPosition[GameFixture.ObjectsOfType(4).First()]);
        fixture.RunUntil(() => Game1.displayTrialMode);
        Assert.Equal(150, Game1.mode);
        Assert.Equal(4, LevelEditor.loadLevelNum);
        Assert.False(Game1.levelUnlocked[2]);

        fixture.RunUntilBought(() => Game1.mode == 104);
        Assert.Equal(5, LevelEditor.loadLevelNum);
        Assert.True(Game1.levelUnlocked[2]);
    }

    [Fact]
    public void TheWinStationSpeechSequenceCompletesLevel10()
    {
        fixture.Load(10);
        fixture.StartPlay();
        // The flag is set directly instead of being reached in play.
        LevelModifier.gameLogic[2] = true;
        fixture.RunUntilBought(() => Game1.mode == 104);
        Assert.Equal(11, LevelEditor.loadLevelNum);
        Assert.True(Game1.levelUnlocked[8]);
    }

    [Fact]
    public void BeatingLARAStartsTheCountdownAndEscapingEndsTheGame()
    {
        fixture.Load(11);
        fixture.StartPlay();
        fixture.RunUntil(() => LevelModifier.gameLogic[3]);
        // Each LARA bot that is still enabled after a hundred animation steps must sit in a cell
        // holding -66.
        for (int i = 0; i < 100; i++) LARA.AnimateLARA();
        foreach (int bot in Enumerable.Range(0, Game1.numLaraBots).Where(bot => LARA.LARAbotEnabled[bot]))
        {
            Vector3 position = LARA.LARAbotPos[bot];
            Assert.Equal(-66, Game1.gameGrid[(int)(position.X / 10), (int)(position.Y / 10), (int)(position.Z / 10)]);
        }

        LevelModifier.byteVar1 = 10;
        fixture.RunUntil(() => LevelModifier.gameLogic[4]);
        Assert.False(LevelModifier.gameLogic[3]);
        // Skip(1) leaves door index 0 out, so doors 1 to maxDoorNum must all be unlocked.
        Assert.DoesNotContain(true, Doors.doorLocked.Skip(1).Take(Doors.maxDoorNum));

        GameFixture.StandAt(Game1.sceneryObjectPosition[GameFixture.ObjectsOfType(4).First()]);
        fixture.RunUntil(() => LevelModifier.spaceCam);
        Assert.False(Game1.playMode);

        LevelModifier.seconds = 1;
        fixture.RunUntil(() => Game1.endSequence);
        fixture.RunUntil(() => Game1.displayTheEnd);
        Assert.False(Game1.playerDeadOrDying);

        // B on the end screen must return to mode 100 and clear endSequence and spaceCam.
        Kboard.B = true;
        Modes.CheckForLevelRestart();
        Kboard.B = false;
        Assert.Equal(100, Game1.mode);
        Assert.False(Game1.endSequence);
        Assert.False(LevelModifier.spaceCam);
    }
}
