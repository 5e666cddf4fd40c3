/*
 * Checks the state that startup leaves: signed in as a non-guest, a storage device chosen, and the
 * saved options and level unlocks loaded. A second test replays the intro modes from mode 4 to
 * show that holding B while storage is chosen skips the saved game, and that replaying without B
 * loads it again.
 */
using Androids;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("game")]
public class StartUpTests
{
    public StartUpTests(GameFixture fixture) { }

    [Fact]
    public void StartSignsInSelectsStorageAndLoadsSavedOptionsAndUnlocks()
    {
        Assert.Equal(100, Game1.mode);
        Assert.True(Save.signedIn);
        Assert.False(Gamer.SignedInGamers[0].IsGuest);
        Assert.False(Save.noDevice);
        Assert.True(Game1.levelUnlocked[3]);
        Assert.False(Game1.levelUnlocked[2]);
        Assert.Equal(2, Game1.difficulty);
        Assert.False(Kboard.invertY);
        Assert.Equal(0.8f, Kboard.lookSensi);
    }

    [Fact]
    public void HoldingBWhenTheStorageDeviceIsChosenSkipsTheSavedGame()
    {
        Game1.levelUnlocked[3] = false;
        // B is held only for the first DoIntroModes call at mode 4. It is then released while the
        // loop steps through mode 5.
        Kboard.gpstate = new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(), new GamePadButtons(Buttons.B), new GamePadDPad());
        Game1.mode = 4;
        Save.DoIntroModes();
        Kboard.gpstate = new GamePadState();
        while (Game1.mode == 5) Save.DoIntroModes();
        Assert.True(Save.noDevice);
        Assert.False(Game1.levelUnlocked[3]);

        // Replaying from mode 4 without B must reach mode 100 with the device present and the
        // saved unlock restored.
        Game1.mode = 4;
        while (Game1.mode != 100) Save.DoIntroModes();
        Assert.False(Save.noDevice);
        Assert.True(Game1.levelUnlocked[3]);
    }
}
