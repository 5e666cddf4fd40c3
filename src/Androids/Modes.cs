/*
 * Moves Game1.mode between screens on A, B or Start presses taken from Kboard's flags, and fills
 * OverlayDisplay's menu arrays for the current mode. StartScreen picks which of the four pads
 * Kboard reads by storing it in padNo. CheckForLevelStart and CheckForLevelRestart share one A
 * interlock, so a held A fires once. SetMenuData writes a title, entries and an action number per
 * entry, and SetOptions copies saved option values into Kboard, Camera and Game1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Androids
{
    class Modes
    {
        /// <summary>
        /// Index 0–3 of the pad Kboard.UpdateInput reads; set by StartScreen, or by the numpad in
        /// the level editor.
        /// </summary>
        public static byte padNo = 0;
        /// <summary>
        /// States for all four pads, used only by StartScreen to find which one pressed Start.
        /// </summary>
        static GamePadState[] gpstate = new GamePadState[4] { new GamePadState(), new GamePadState(), new GamePadState(), new GamePadState() };

        /// <summary>
        /// Set on an accepted A press and cleared once A is seen released, so an A still held from
        /// the previous screen cannot fire again.
        /// </summary>
        static bool Ainterlock;
        /// <summary>
        /// A restarts the level and B quits to the main menu; both clear the dead and end displays
        /// and zero stick and camera movement so no motion carries over.
        /// </summary>
        public static void CheckForLevelRestart()
        {
            if (Kboard.A == false)
                Ainterlock = false;

            if (Kboard.A && Ainterlock == false)
            {
                Ainterlock = true;
                Game1.displayYouAreDead = false;
                Game1.displayTheEnd = false;

                LevelEditor.levelRestart = true;
                LevelModifier.spaceCam = false;
                Game1.endSequence = false;

                Kboard.LjoyX = 0;
                Kboard.LjoyY = 0;
                Kboard.RjoyX = 0;
                Kboard.RjoyY = 0;

                Camera.camDestXmove = 0;
                Camera.camDestZmove = 0;
                Camera.camXmove = 0;
                Camera.camZmove = 0;

                // Level number 11 goes to mode 105, every other level to 106.
                if (LevelEditor.loadLevelNum == 11) Game1.mode = 105; else Game1.mode = 106;
            }

            // B has no interlock and is checked after A, so if both are pressed in one frame B
            // wins: the mode ends at 100 and levelRestart is false.
            if (Kboard.B)
            {
                Game1.displayYouAreDead = false;
                Game1.displayTheEnd = false;
                Game1.playMode = false;

                LevelEditor.levelRestart = false;
                LevelModifier.spaceCam = false;
                Game1.endSequence = false;

                Kboard.LjoyX = 0;
                Kboard.LjoyY = 0;
                Kboard.RjoyX = 0;
                Kboard.RjoyY = 0;

                Camera.camDestXmove = 0;
                Camera.camDestZmove = 0;
                Camera.camXmove = 0;
                Camera.camZmove = 0;

                Music.playMusic = true;
                OverlayDisplay.menuPosition = 1;
                Game1.mode = 100;
            }
        }

        /// <summary>
        /// Enables the controller on every call until A is accepted, then disables it and moves to
        /// mode 107.
        /// </summary>
        public static void CheckForLevelStart()
        {
            Kboard.controllerEnabled = true;
            if (Kboard.A == false)
                Ainterlock = false;

            if (Kboard.A && Ainterlock == false)
            {
                Ainterlock = true;
                Kboard.controllerEnabled = false;
                // Clearing Kboard.A means any code that reads it later in this frame sees it as
                // released.
                Kboard.A = false;
                Game1.displayAtoContinue = false;
                Game1.mode = 107;
            }
        }

        /// <summary>
        /// The loop does not stop at the first match, so if several pads hold Start the highest
        /// index becomes padNo; any press enters mode 3.
        /// </summary>
        public static void StartScreen()
        {
            gpstate[0] = GamePad.GetState(PlayerIndex.One);
            gpstate[1] = GamePad.GetState(PlayerIndex.Two);
            gpstate[2] = GamePad.GetState(PlayerIndex.Three);
            gpstate[3] = GamePad.GetState(PlayerIndex.Four);

            for (byte i = 0; i <= 3; i++)
            {
                if (gpstate[i].Buttons.Start == ButtonState.Pressed)
                {
                    padNo = i;
                    Game1.mode = 3;
                }
            }
        }

        /// <summary>
        /// menuContent[0] is the title and entries 1 to menuMaxNum each get a menuAction number; a
        /// mode with no block here leaves the previous overlay data in place.
        /// </summary>
        public static void SetMenuData()
        {
            if (Game1.mode == 100)
            {
                OverlayDisplay.menuMaxNum = 5;
                OverlayDisplay.menuContent[0] = "L.A.R.A";
                OverlayDisplay.menuContent[1] = "PLAY";
                OverlayDisplay.menuContent[2] = "HELP";
                OverlayDisplay.menuContent[3] = "CONTROLS";
                OverlayDisplay.menuContent[4] = "OPTIONS";
                OverlayDisplay.menuContent[5] = "QUIT";
                // The actions for Play, Help, Controls, Options and Quit (93, 88, 91, 92, 94) are
                // the mode numbers of the level-select, help, controls, options and quit pages
                // built below.
                OverlayDisplay.menuAction[1] = 93;
                OverlayDisplay.menuAction[2] = 88;
                OverlayDisplay.menuAction[3] = 91;
                OverlayDisplay.menuAction[4] = 92;
                OverlayDisplay.menuAction[5] = 94;
                OverlayDisplay.screenMessage = "A  SELECT";
                Game1.displayTrialMode = false;
            }

            // Pause menu, the mode Kboard sets on Start; it shares the Help, Controls and Options
            // pages with the main menu, and also zeroes leftBigMotorSpeed.
            if (Game1.mode == 85)
            {
                Kboard.leftBigMotorSpeed = 0;
                OverlayDisplay.menuMaxNum = 6;
                OverlayDisplay.menuContent[0] = "PAUSE";
                OverlayDisplay.menuContent[1] = "RESUME GAME";
                OverlayDisplay.menuContent[2] = "HELP";
                OverlayDisplay.menuContent[3] = "CONTROLS";
                OverlayDisplay.menuContent[4] = "OPTIONS";
                OverlayDisplay.menuContent[5] = "RESTART LEVEL";
                OverlayDisplay.menuContent[6] = "QUIT TO MAIN MENU";
                OverlayDisplay.menuAction[1] = 152;
                OverlayDisplay.menuAction[2] = 88;
                OverlayDisplay.menuAction[3] = 91;
                OverlayDisplay.menuAction[4] = 92;
                OverlayDisplay.menuAction[5] = 153;
                OverlayDisplay.menuAction[6] = 154;
                OverlayDisplay.screenMessage = "A  SELECT    B  RESUME";
            }

            // Help pages chain 88 to 89 to 90; the B hint depends on Kboard.pause because the same
            // pages open from both the pause menu and the main menu.
            if (Game1.mode == 88)
            {
                OverlayDisplay.menuMaxNum = 0;
                OverlayDisplay.menuContent[0] = "";
                OverlayDisplay.menuContent[1] = "";
                OverlayDisplay.menuAction[1] = 89;
                if (Kboard.pause == true) OverlayDisplay.screenMessage = "A  NEXT PAGE    B  BACK"; else OverlayDisplay.screenMessage = "A  NEXT PAGE    B  MAIN MENU";
            }

            if (Game1.mode == 89)
            {
                OverlayDisplay.menuMaxNum = 0;
                OverlayDisplay.menuContent[0] = "";
                OverlayDisplay.menuContent[1] = "";
                OverlayDisplay.menuAction[1] = 90;
                if (Kboard.pause == true) OverlayDisplay.screenMessage = "A  NEXT PAGE    B  BACK"; else OverlayDisplay.screenMessage = "A  NEXT PAGE    B  MAIN MENU";
            }

            if (Game1.mode == 90)
            {
                OverlayDisplay.menuMaxNum = 0;
                OverlayDisplay.menuContent[0] = "";
                OverlayDisplay.menuContent[1] = "";
                // The last help page points at itself.
                OverlayDisplay.menuAction[1] = 90;
                if (Kboard.pause == true) OverlayDisplay.screenMessage = "B  BACK"; else OverlayDisplay.screenMessage = "B  MAIN MENU";
            }

            // Controls page has no entries and its action points back to itself.
            if (Game1.mode == 91)
            {
                OverlayDisplay.menuMaxNum = 0;
                OverlayDisplay.menuContent[0] = "CONTROLS";
                OverlayDisplay.menuContent[1] = "";
                OverlayDisplay.menuAction[1] = 91;
                if (Kboard.pause == true) OverlayDisplay.screenMessage = "B  BACK"; else OverlayDisplay.screenMessage = "B  MAIN MENU";
            }

            // All three option entries keep the mode at 92.
            if (Game1.mode == 92)
            {
                OverlayDisplay.menuMaxNum = 3;
                OverlayDisplay.menuContent[0] = "OPTIONS";
                OverlayDisplay.menuContent[1] = "LOOK SENSITIVITY";
                OverlayDisplay.menuContent[2] = "INVERT Y AXIS";
                OverlayDisplay.menuContent[3] = "GAME DIFFICULTY";
                OverlayDisplay.menuAction[1] = 92;
                OverlayDisplay.menuAction[2] = 92;
                OverlayDisplay.menuAction[3] = 92;
                OverlayDisplay.screenMessage = "A  ALTER    B  SAVE AND EXIT";
            }

            // Each of the eight level entries uses action 101, so the action alone does not say
            // which level was chosen.
            if (Game1.mode == 93)
            {
                OverlayDisplay.menuMaxNum = 8;
                OverlayDisplay.menuContent[0] = "LEVEL SELECT";
                OverlayDisplay.menuContent[1] = "1  ENTRANCE";
                OverlayDisplay.menuContent[2] = "2  LAB";
                OverlayDisplay.menuContent[3] = "3  RANGE";
                OverlayDisplay.menuContent[4] = "4  WALKWAYS";
                OverlayDisplay.menuContent[5] = "5  WALKWAYS 2";
                OverlayDisplay.menuContent[6] = "6  DEPOT";
                OverlayDisplay.menuContent[7] = "7  TRANSMAT";
                OverlayDisplay.menuContent[8] = "8  L.A.R.A";
                OverlayDisplay.menuAction[1] = 101;
                OverlayDisplay.menuAction[2] = 101;
                OverlayDisplay.menuAction[3] = 101;
                OverlayDisplay.menuAction[4] = 101;
                OverlayDisplay.menuAction[5] = 101;
                OverlayDisplay.menuAction[6] = 101;
                OverlayDisplay.menuAction[7] = 101;
                OverlayDisplay.menuAction[8] = 101;
                OverlayDisplay.screenMessage = "A  START LEVEL    B  MAIN MENU";
            }

            // Quit confirmation; its single entry leads to action 80.
            if (Game1.mode == 94)
            {
                OverlayDisplay.menuMaxNum = 1;
                OverlayDisplay.menuContent[0] = "QUIT ?";
                OverlayDisplay.menuContent[1] = "ARE YOU SURE ?";
                OverlayDisplay.menuAction[1] = 80;
                OverlayDisplay.screenMessage = "A  YES    B  NO";
            }
        }
        /// <summary>
        /// Index 0 picks look sensitivity: 0, 1 and 2 give lookSensi 0.8, 1 and 1.25 with
        /// camLookDamping 0.4, 0.5 and 0.625; any other value leaves both unchanged.
        /// </summary>
        public static void SetOptions()
        {
            if (Game1.optionsData[0] == 0)
            {
                Kboard.lookSensi = 0.8f;
                Camera.camLookDamping = 0.4f;
            }
            if (Game1.optionsData[0] == 1)
            {
                Kboard.lookSensi = 1f;
                Camera.camLookDamping = 0.5f;
            }
            if (Game1.optionsData[0] == 2)
            {
                Kboard.lookSensi = 1.25f;
                Camera.camLookDamping = (0.5f * 1.25f);
            }

            // Index 1: 0 turns invertY off and 1 turns it on; other values keep the current
            // setting.
            if (Game1.optionsData[1] == 0) Kboard.invertY = false;
            if (Game1.optionsData[1] == 1) Kboard.invertY = true;

            // difficultyChange is true only on a call whose difficulty differs from the previous
            // call's, because oldDifficulty is updated afterwards: 1 then 2 gives true, then 2
            // again gives false.
            Game1.difficulty = Game1.optionsData[2];
            if (Game1.difficulty != Game1.oldDifficulty) Game1.difficultyChange = true; else Game1.difficultyChange = false;
            Game1.oldDifficulty = Game1.difficulty;
        }
    }
}
