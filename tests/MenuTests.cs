/*
 * Tests the menus by simulating single button presses through the same SetMenuData and
 * NavigateMenu calls that a frame makes. They cover main menu cursor limits, help pages, options
 * cycling and saving, and quitting. OpenFromMainMenu builds on Menu to reach each main menu entry.
 * The options test also checks that the options file is written only when the game is bought, and
 * that it reloads.
 */
using System.IO;
using Androids;
using Microsoft.Xna.Framework.Storage;
using Xunit;

[Collection("game")]
public class MenuTests
{
    readonly GameFixture fixture;

    public MenuTests(GameFixture fixture) { this.fixture = fixture; }

    /// <summary>One press and release on the menu shown, handled as Draw handles it each frame.</summary>
    internal static void Menu(bool a = false, bool b = false, byte udlr = 0)
    {
        // NavigateMenu runs once with the inputs held and once with them released, so each call
        // leaves nothing pressed for the next one.
        Kboard.A = a; Kboard.B = b; Game1.udlr = udlr;
        Modes.SetMenuData();
        OverlayDisplay.NavigateMenu();
        Kboard.A = false; Kboard.B = false; Game1.udlr = 0;
        OverlayDisplay.NavigateMenu();
    }

    /// <summary>
    /// This starts at entry 1 and presses down entry - 1 times. For example, entry 4 takes three
    /// down presses and then A, which gives mode 92.
    /// </summary>
    static void OpenFromMainMenu(byte entry)
    {
        Game1.mode = 100;
        OverlayDisplay.menuPosition = 1;
        for (int i = 1; i < entry; i++) Menu(udlr: 2);
        Menu(a: true);
    }

    [Fact]
    public void MainMenuCursorStopsAtBothEnds()
    {
        Game1.mode = 100;
        OverlayDisplay.menuPosition = 1;
        Menu(udlr: 1);
        Assert.Equal(1, OverlayDisplay.menuPosition);
        // Six down presses from entry 1 must stop at entry 5.
        for (int i = 0; i < 6; i++) Menu(udlr: 2);
        Assert.Equal(5, OverlayDisplay.menuPosition);
    }

    [Fact]
    public void HelpPagesFollowOnAndBGoesBackToTheMainMenu()
    {
        OpenFromMainMenu(2);
        Assert.Equal(88, Game1.mode);
        Menu(a: true);
        Assert.Equal(89, Game1.mode);
        Menu(a: true);
        Assert.Equal(90, Game1.mode);
        Menu(a: true);
        Assert.Equal(90, Game1.mode);
        Menu(b: true);
        Assert.Equal(100, Game1.mode);

        OpenFromMainMenu(3);
        Assert.Equal(91, Game1.mode);
        Menu(b: true);
        Assert.Equal(100, Game1.mode);
    }

    [Fact]
    public void OptionsWrapAndAreSavedOnlyWhenTheGameIsBought()
    {
        string saved = Path.Combine(StorageDevice.RootFolder, "L.A.R.ASave", "OptionsAndLevels.sav");
        OpenFromMainMenu(4);
        Assert.Equal(92, Game1.mode);
        // A cycles optionsData[0]: from 1 it must set lookSensi to 1.25, and the next press wraps
        // it to 0.
        Game1.optionsData[0] = 1;
        Menu(a: true);
        Assert.Equal(1.25f, Kboard.lookSensi);
        Menu(a: true);
        Assert.Equal(0, Game1.optionsData[0]);
        Menu(udlr: 2);
        Menu(a: true);
        Menu(a: true);
        Assert.Equal(0, Game1.optionsData[1]);

        // The save file is deleted first, so its existence later proves a write. The trial run
        // must reach a zero countdown without writing it.
        File.Delete(saved);
        Menu(b: true);
        Assert.Equal(100, Game1.mode);
        fixture.RunUntil(() => Game1.gameDataSaveCountdownTimer == 0);
        Assert.False(File.Exists(saved));

        Game1.mode = 92;
        Menu(b: true);
        fixture.RunUntilBought(() => Game1.gameDataSaveCountdownTimer == 0);
        Assert.True(File.Exists(saved));
        // optionsData is cleared before loading, so the match shows that the values came from the
        // saved file.
        Game1.optionsData = new byte[3];
        SaveData.DoLoadGame(Save.device);
        Assert.Equal(new byte[] { 0, 0, 2 }, Game1.optionsData);
    }

    [Fact]
    public void QuitAsksFirstThenEndsTheProgram()
    {
        OpenFromMainMenu(5);
        Assert.Equal(94, Game1.mode);
        Menu(b: true);
        Assert.Equal(100, Game1.mode);
        Assert.False(Kboard.exit);

        OpenFromMainMenu(5);
        Menu(a: true);
        Assert.True(Kboard.exit);
        // Exit and mode are reset so later tests start from the main menu.
        Kboard.exit = false;
        Game1.mode = 100;
    }
}
