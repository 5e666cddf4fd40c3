using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Androids;

/// <summary>
/// Runs each level's own script during play and the scenery transitions into and out of play.
/// The shared fields are general purpose: their meaning depends on the level loaded, and
/// LevelEditor.ResetLevel clears them all.
/// </summary>
class LevelModifier
{
    public static bool[] gameLogic = new bool[8];
    public static byte byteVar1, byteVar2;
    public static float floatVar1, floatVar2;
    public static bool spaceCam = false;
    public static short seconds = 60;
    public static short timer = 0;

    static Random rand = new Random();

    /// <summary>
    /// Scenery scale change per frame: a full grow or shrink takes 40 frames, about 1.3 seconds.
    /// </summary>
    const float sceneryScaleStep = 0.025f;

    /// <summary>
    /// Centre of LARA's box on level 11. The end sequence throws the scenery away from it.
    /// </summary>
    static Vector3 LARAcentre = new Vector3(1900, 130, 2500);

    /// <summary>
    /// Mode 107: grows the scenery in, then hands over to play (mode 150) with input enabled.
    /// </summary>
    public static void ExpandScenery()
    {
        Game1.playMode = false;
        Game1.sceneryOverallScale += sceneryScaleStep;

        if (Game1.sceneryOverallScale >= 1)
        {
            Game1.sceneryOverallScale = 1;
            Game1.playMode = true;
            Kboard.controllerEnabled = true;
            Game1.mode = 150;
        }
    }

    /// <summary>
    /// Mode 105: shrinks the scenery away, then reloads the level file (mode 101).
    /// </summary>
    public static void ShrinkScenery()
    {
        if (Shrink()) Game1.mode = 101;
    }

    /// <summary>
    /// Mode 106: shrinks the scenery away, then resets the level held in memory (mode 103).
    /// </summary>
    public static void ShrinkSceneryThenReset()
    {
        if (Shrink()) Game1.mode = 103;
    }

    static bool Shrink()
    {
        Game1.playMode = false;
        Game1.sceneryOverallScale -= sceneryScaleStep;

        if (Game1.sceneryOverallScale > 0) return false;
        Game1.sceneryOverallScale = 0;
        return true;
    }

    /// <summary>
    /// Called every play frame, and every frame of the space view. Levels 4 to 9 end at their
    /// transmat station, a data block (grid value 101 to 127) in the player's grid cell. Level 10
    /// ends through its win station and level 11 through LARA's defeat and the destruct countdown.
    /// A trial game completes no level, so it stays on level 4 (menu entry 1).
    /// </summary>
    public static void LevelModifications()
    {
        // The sky sphere turns slowly.
        floatVar2 += 0.0005f;

        if (LevelEditor.loadLevelNum >= 4 && LevelEditor.loadLevelNum <= 9 && PlayerOnTransmat()) CompleteLevel();

        if (LevelEditor.loadLevelNum == 10 && gameLogic[2]) WinStationSequence();

        if (LevelEditor.loadLevelNum == 11) LARAsequence();
    }

    static bool PlayerOnTransmat()
    {
        if (spaceCam || Game1.playerDeadOrDying) return false;

        return Game1.gameGrid[(int)(Game1.cameraPosition.X / 10), (int)(Game1.cameraPosition.Y / 10), (int)(Game1.cameraPosition.Z / 10)] > 100;
    }

    /// <summary>
    /// Opens the next level's menu entry (entry n holds level n + 3), saves progress through the
    /// options save countdown and loads the next level through the shrink, load and continue
    /// screens. A game that is not bought (trial) stops here instead: it shows "TRIAL GAME
    /// LIMITED TO LEVEL 1" and play goes on, until the pause menu's quit clears it.
    /// </summary>
    static void CompleteLevel()
    {
        if (Guide.IsTrialMode)
        {
            Game1.displayTrialMode = true;
            return;
        }

        Game1.transmatAc.Play(1f, 0f, 0f);

        Game1.levelUnlocked[LevelEditor.loadLevelNum - 2] = true;
        Game1.gameDataSaveCountdownTimer = 60;

        LevelEditor.loadLevelNum++;
        LevelEditor.levelRestart = false;
        Game1.displayLevelImage = true;
        Game1.displayLoading = true;
        Game1.playMode = false;
        Game1.mode = 105;
    }

    /// <summary>
    /// Level 10 speech sequencer, started by the win station (switch 10). floatVar1 counts frames
    /// and byteVar1 is the step: LARA speaks three lines, then the transmat starts and runs, and
    /// the level is complete.
    /// </summary>
    static void WinStationSequence()
    {
        floatVar1++;
        if (floatVar1 < 75) return;
        floatVar1 = 0;

        if (byteVar1 == 0) Game1.LARAspeak[3].Play(1f, 0f, 0f);
        if (byteVar1 == 1) Game1.LARAspeak[7].Play(1f, 0f, 0f);
        if (byteVar1 == 2) Game1.LARAspeak[8].Play(1f, 0f, 0f);
        if (byteVar1 == 3)
        {
            // The engine room lights stop following the switches once the transmat runs.
            gameLogic[3] = true;
            Game1.tmStart.Play(1f, 0f, 0f);
        }
        if (byteVar1 == 4) Game1.tmLoop.Play(1f, 0f, 0f);
        if (byteVar1 == 5) CompleteLevel();

        byteVar1++;
    }

    /// <summary>
    /// Level 11: LARA is active until enough of its bots are shot down (Gun lowers byteVar1 to its
    /// floor of 10). Then the doors unlock and the destruct countdown runs; reaching the transmat
    /// escapes to the space view, and at zero the end sequence starts, killing a player still
    /// aboard.
    /// </summary>
    static void LARAsequence()
    {
        if (byteVar1 > 10)
        {
            gameLogic[3] = true;
            LARA.AnimateLARA();
            LARA.VocaliseLARA();
            return;
        }

        if (gameLogic[3])
        {
            gameLogic[3] = false;
            Game1.LARAspeak[10].Play(1f, 0f, 0f);
            Game1.destruct.Play(1f, 0f, 0f);
            Game1.alarm.Play(1f, 0f, 0f);
            Doors.UnlockAllDoors();
            gameLogic[4] = true;
        }

        if (!gameLogic[4] || seconds == 0) return;

        if (PlayerOnTransmat())
        {
            Game1.transmatAc.Play(1f, 0f, 0f);
            spaceCam = true;
            Game1.playMode = false;
        }

        timer++;
        if (timer < 30) return;
        timer = 0;
        seconds--;

        if (seconds == 0)
        {
            Game1.endSequence = true;
            if (!spaceCam) Gun.PlayerDeathInitialization();
        }
    }

    /// <summary>
    /// Level 11's end: robot 1, bullets and debris fly on, explosions go off among the scenery
    /// and the scenery turns and drifts apart. After three seconds a player who escaped has won.
    /// </summary>
    public static void AnimateEndSequence()
    {
        Robot.RobotEndSequencePhysics();
        Gun.MoveEndSequenceBullets();
        Gun.MoveEndSequenceDebris();

        if (rand.Next(8) == 0)
        {
            Gun.inputGrenadePosition = Game1.sceneryObjectPosition[rand.Next(10, LevelEditor.maxObjectNum + 1)];
            Gun.BCnum = 10;
            Gun.GDnum = 10;
            Gun.InitializeEndSequenceGrenadeBullets();
            Gun.InitializeGrenadeDebris();
            Game1.explosion.Play(0.6f, 0f, 0f);
        }

        for (short i = 10; i <= LevelEditor.maxObjectNum; i++)
        {
            Game1.sceneryObjectRotationY[i] += (i % 7 - 3) * 0.002f;
            Game1.sceneryObjectPosition[i] += (Game1.sceneryObjectPosition[i] - LARAcentre) * 0.002f;
        }

        timer++;
        if (timer == 90 && spaceCam)
        {
            Game1.youhavewon.Play(1f, 0f, 0f);
            Game1.displayTheEnd = true;
        }
    }
}
