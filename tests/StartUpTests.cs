using Androids;
using Microsoft.Xna.Framework.GamerServices;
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
}
