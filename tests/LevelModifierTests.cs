/*
 * Calls LevelModifier's public methods directly, one frame per call, to check the scenery
 * transitions and level 11's destruct countdown. Scales are set near the ends so a single 0.025
 * step decides each outcome.
 */
using Androids;
using Xunit;

[Collection("game")]
public class LevelModifierTests
{
    public LevelModifierTests(GameFixture fixture) { }

    [Fact]
    public void ExpandingKeepsPlayOffUntilTheSceneryIsFullSizeThenStartsPlay()
    {
        Game1.mode = 107;
        Game1.playMode = true;
        Kboard.controllerEnabled = false;
        // From 0.5 one step gives 0.525, so play stays off and the mode stays 107.
        Game1.sceneryOverallScale = 0.5f;
        LevelModifier.ExpandScenery();
        Assert.False(Game1.playMode);
        Assert.Equal(107, Game1.mode);

        // 0.99 plus 0.025 passes 1, so the scale is clamped to 1 and play starts in mode 150.
        Game1.sceneryOverallScale = 0.99f;
        LevelModifier.ExpandScenery();
        Assert.Equal(1f, Game1.sceneryOverallScale);
        Assert.True(Game1.playMode);
        Assert.True(Kboard.controllerEnabled);
        Assert.Equal(150, Game1.mode);
        Game1.playMode = false;
    }

    [Theory]
    [InlineData(105, 101)]
    [InlineData(106, 103)]
    public void ShrinkingStopsPlayAndAtZeroReloadsOrResets(byte shrinkMode, byte nextMode)
    {
        Game1.mode = shrinkMode;
        Game1.playMode = true;
        Game1.sceneryOverallScale = 0.5f;
        Shrink(shrinkMode);
        Assert.False(Game1.playMode);
        Assert.Equal(shrinkMode, Game1.mode);

        // 0.01 minus 0.025 falls below zero, so the scale is clamped to 0 and the mode moves to
        // 101 or 103.
        Game1.sceneryOverallScale = 0.01f;
        Shrink(shrinkMode);
        Assert.Equal(0f, Game1.sceneryOverallScale);
        Assert.Equal(nextMode, Game1.mode);
    }

    static void Shrink(byte mode)
    {
        if (mode == 105) LevelModifier.ShrinkScenery(); else LevelModifier.ShrinkSceneryThenReset();
    }

    [Fact]
    public void DestructCountdownStopsAtZeroAndKillsAPlayerStillAboard()
    {
        LevelEditor.loadLevelNum = 11;
        // byteVar1 at 10 skips LARA's active branch, and gameLogic[3] false skips the unlock step.
        // Timer 28 leaves two frames to the 30 that end a second. The camera reads grid cell 1, 1,
        // 1, which must hold no transmat value, or the player would escape instead of dying.
        LevelModifier.byteVar1 = 10;
        LevelModifier.gameLogic[3] = false;
        LevelModifier.gameLogic[4] = true;
        LevelModifier.spaceCam = false;
        LevelModifier.seconds = 1;
        LevelModifier.timer = 28;
        Game1.endSequence = false;
        Game1.playerDeadOrDying = false;
        Game1.cameraPosition = new Microsoft.Xna.Framework.Vector3(15, 15, 15);

        // The first call only raises the timer to 29. The second reaches 30, so seconds drops to
        // 0, the end sequence starts and, with spaceCam false, the player dies.
        LevelModifier.LevelModifications();
        Assert.Equal(1, LevelModifier.seconds);
        LevelModifier.LevelModifications();
        Assert.Equal(0, LevelModifier.seconds);
        Assert.True(Game1.endSequence);
        Assert.True(Game1.playerDying);

        // Once seconds is 0 the early return stops the countdown, so 60 more frames leave it at 0.
        for (int i = 0; i < 60; i++) LevelModifier.LevelModifications();
        Assert.Equal(0, LevelModifier.seconds);

        // The flags and the 60-second start are restored so other tests in the collection see a
        // normal level state.
        Game1.endSequence = false;
        Game1.playerDying = false;
        Game1.playerDeadOrDying = false;
        LevelModifier.gameLogic[4] = false;
        LevelModifier.seconds = 60;
    }
}
