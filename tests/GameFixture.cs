using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Androids;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game once, as Program does, with its saves in a folder of the test's own holding
/// saved options and unlocks, and runs it from the bulk load (mode 3) to the main menu.
/// </summary>
public class GameFixture : IDisposable
{
    public readonly Game1 Game;
    readonly Action handleWindowEvents;

    public GameFixture()
    {
        StorageDevice.RootFolder = Path.Combine(Path.GetTempPath(), "androids-tests-" + Guid.NewGuid().ToString("N"));
        string container = Path.Combine(StorageDevice.RootFolder, "L.A.R.ASave");
        Directory.CreateDirectory(container);
        SaveData saved = new SaveData();
        saved.optionsData = new byte[] { 0, 0, 2 };
        saved.levelUnlocked[1] = true;
        saved.levelUnlocked[3] = true;
        using (Stream stream = File.Create(Path.Combine(container, "OptionsAndLevels.sav")))
            new XmlSerializer(typeof(SaveData)).Serialize(stream, saved);

        Game = new Game1();
        Game.Components.Add(new KeyboardGamePad(Game));
        // Run() would handle SDL's events (the controller plugged in) before each frame; a test
        // runs frames one at a time, so it calls the same handler of MonoGame's itself.
        object platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
        handleWindowEvents = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance).CreateDelegate<Action>(platform);
        Game1.mode = 3;
        RunUntil(() => Game1.mode == 100);
    }

    /// <summary>Runs frames until the condition holds; fails after about 20 seconds of frames.</summary>
    public void RunUntil(Func<bool> condition)
    {
        for (int i = 0; i < 600 && !condition(); i++)
        {
            handleWindowEvents();
            Game.RunOneFrame();
        }
        Assert.True(condition(), "condition not reached, mode " + Game1.mode);
    }

    /// <summary>Runs frames until the condition holds with the game counted as bought, then as not bought again.</summary>
    public void RunUntilBought(Func<bool> condition)
    {
        Guide.IsTrialMode = false;
        try { RunUntil(condition); }
        finally { Guide.IsTrialMode = true; }
    }

    /// <summary>Loads a level as the level-select menu does and waits for "A TO CONTINUE".</summary>
    public void Load(byte level)
    {
        LevelEditor.loadLevelNum = level;
        LevelEditor.levelRestart = false;
        Game1.mode = 101;
        RunUntil(() => Game1.mode == 104);
    }

    /// <summary>Presses A on "A TO CONTINUE" and waits until the scenery has grown in and play runs.</summary>
    public void StartPlay()
    {
        Kboard.A = true;
        Modes.CheckForLevelStart();
        Kboard.A = false;
        RunUntil(() => Game1.mode == 150);
    }

    public static int[] ObjectsOfType(byte type)
    {
        return Enumerable.Range(10, LevelEditor.maxObjectNum - 9).Where(i => Game1.sceneryObjectType[i] == type).ToArray();
    }

    /// <summary>Puts the player's eye at the position.</summary>
    public static void StandAt(Vector3 position)
    {
        Game1.camx = position.X; Game1.camy = position.Y; Game1.camz = position.Z; Camera.camy2 = position.Y;
        Camera.Position();
    }

    public void Dispose()
    {
        Game.Dispose();
        Directory.Delete(StorageDevice.RootFolder, true);
    }
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameFixture> { }
