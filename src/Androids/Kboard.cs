/*
 * Turns the selected game pad, plus the keyboard on Windows, into per-frame flags and stick values
 * that the rest of the game reads from static fields. UpdateInput clears every button flag and
 * samples the pad chosen by Modes.padNo. It also handles pause, disconnect and system-guide
 * changes, and fills the stick fields only while controllerEnabled is true. Response reads the
 * stick values UpdateInput leaves behind and turns them into camera turning and movement targets
 * on Camera; DeadResponse only halts movement. Several bool interlock fields turn a held button
 * into a single press event across frames.
 */
using System;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework;

namespace Androids
{
    class Kboard
    {
        /// <summary>
        /// Set when Back is pressed on Windows; nothing in this class sets it back to false.
        /// </summary>
        public static bool exit = false;

        /// <summary>
        /// Last sampled input states, public so other code can read raw input; kbstate is only
        /// refreshed on Windows.
        /// </summary>
        public static GamePadState gpstate = new GamePadState();
        public static KeyboardState kbstate = new KeyboardState();

        /// <summary>
        /// Each interlock stays true while its button combination is held, so a toggle fires once
        /// per press instead of on every frame.
        /// </summary>
        static bool editModeInterlock = false;
        static bool padModeInterlock = false;

        /// <summary>
        /// Press flags valid for one frame only: UpdateInput clears all of them at the start of
        /// every call and sets them again from the pad.
        /// </summary>
        public static bool A, B, X, Y, RB, LB, START, Lstick, Rstick, Ltrigger, Rtrigger;
        /// <summary>
        /// Starts true, so a Start button already held when the game begins cannot toggle pause
        /// until it has been released once.
        /// </summary>
        static bool startInterlock = true;

        /// <summary>
        /// Starts true, so a pad missing on the very first frame is treated as a disconnect and
        /// pauses input.
        /// </summary>
        static bool gamePadConnected = true;
        /// <summary>
        /// Latch that lets one D-pad press produce a single Game1.udlr value; it clears only when
        /// all four directions are released.
        /// </summary>
        public static bool UDLRmove = false;
        public static float
            LjoyX = 0,
            LjoyY = 0,
            RjoyX = 0,
            RjoyY = 0;

        /// <summary>
        /// playerLeaning is this frame's result; leanLatch keeps leaning going while the left
        /// trigger stays held, even after Camera.wallDetected drops.
        /// </summary>
        public static bool playerLeaning, leanLatch;

        /// <summary>
        /// Holds "robot" or "player"; outside play mode both triggers flip it, and Response steers
        /// the camera there only in "player".
        /// </summary>
        public static string padMode = "robot";

        public static float leftBigMotorSpeed = 0;
        public static float rightSmallMotorSpeed = 0;

        public static bool pause = false;
        /// <summary>
        /// Alternates between 0 and 1 on each accepted Start press; 1 means the pause menu is open,
        /// and reconnecting or closing the guide rebuilds pause from it.
        /// </summary>
        public static byte pauseCounter = 0;

        /// <summary>
        /// When false, UpdateInput negates the right-stick Y value.
        /// </summary>
        public static bool
            invertY = true;

        /// <summary>
        /// Multiplier on both right-stick axes; Modes.SetOptions sets it to 0.8, 1 or 1.25.
        /// </summary>
        public static float lookSensi = 1;

        /// <summary>
        /// Gates the sticks, triggers and every button except A, B and Start; pause, disconnect and
        /// the guide clear it.
        /// </summary>
        public static bool controllerEnabled = true;

        /// <summary>
        /// Guide visibility seen on the previous call, so each change is acted on only once.
        /// </summary>
        static bool guideIsVisible = false;

        /// <summary>
        /// responseSpeed eases toward destResponseSpeed in Response, damping right-stick look while
        /// the left trigger is held.
        /// </summary>
        static float responseSpeed = 1, destResponseSpeed =1;
        /// <summary>
        /// Clearing the flags and Game1.udlr first means a button counts only on frames where it is
        /// read as pressed.
        /// </summary>
        public static void UpdateInput()
        {
            Game1.udlr = 0;
            A = false;
            B = false;
            X = false;
            Y = false;
            RB = false;
            LB = false;
            START = false;
            Lstick = false;
            Rstick = false;
            Ltrigger = false;
            Rtrigger = false;

            if (Game1.isWindows) kbstate = Keyboard.GetState(PlayerIndex.One);

            // In the level editor, numpad keys 0–3 choose which of the four pads is read below; a
            // padNo outside 0–3 leaves gpstate at its previous value.
            if (LevelEditor.editMode)
            {
                if (kbstate.IsKeyDown(Keys.NumPad0)) Modes.padNo = 0;
                if (kbstate.IsKeyDown(Keys.NumPad1)) Modes.padNo = 1;
                if (kbstate.IsKeyDown(Keys.NumPad2)) Modes.padNo = 2;
                if (kbstate.IsKeyDown(Keys.NumPad3)) Modes.padNo = 3;
            }

            if (Modes.padNo == 0) gpstate = GamePad.GetState(PlayerIndex.One);
            if (Modes.padNo == 1) gpstate = GamePad.GetState(PlayerIndex.Two);
            if (Modes.padNo == 2) gpstate = GamePad.GetState(PlayerIndex.Three);
            if (Modes.padNo == 3) gpstate = GamePad.GetState(PlayerIndex.Four);

            // START stays false unless the pad reports Start, so releasing it clears
            // startInterlock and arms the next toggle.
            if (gpstate.Buttons.Start == ButtonState.Pressed)START = true;
            if (START == false) startInterlock = false;

            // Pause toggles only during play, not while the player is dead or dying, and not while
            // the guide is up.
            if (Game1.playMode && START && startInterlock == false && Game1.playerDeadOrDying == false && !Guide.IsVisible)
            {
                startInterlock = true;
                pauseCounter++;
                // The first press gives 1 and opens the pause menu (mode 85); the next gives 0 and
                // resumes with mode 150.
                if (pauseCounter > 1) pauseCounter = 0;
                
                if (pauseCounter == 1)
                {
                    pause = true;
                    OverlayDisplay.menuPosition = 1;
                    Game1.overlaySine = 90;
                    controllerEnabled = false;
                    Game1.mode = 85;
                }
                else
                {
                    pause = false;
                    controllerEnabled = true;
                    Game1.mode = 150;
                
                }
            }

            // Acts only on the frame the pad drops out; the left stick and camera targets are
            // zeroed here because the stick fields stop being refreshed while controllerEnabled is
            // false.
            if (gpstate.IsConnected == false && gamePadConnected == true)
            {
                gamePadConnected = false;
                pause = true;
                controllerEnabled = false;
                LjoyX = 0;
                LjoyY = 0;
                Camera.camDestXmove = 0;
                Camera.camDestZmove = 0;
            }

            // A pause menu opened with Start (pauseCounter 1) stays open when the pad returns.
            if (gpstate.IsConnected && gamePadConnected == false)
            {
                gamePadConnected = true;
                pause = pauseCounter == 1;
                controllerEnabled = !pause;
            }

            // Opening the system guide pauses the game the same way a disconnect does; closing it
            // undoes that, unless the pause menu is open.
            if (Guide.IsVisible && guideIsVisible == false) {
            
                guideIsVisible = true;
                pause = true;
                controllerEnabled = false;
                LjoyX = 0;
                LjoyY = 0;
                Camera.camDestXmove = 0;
                Camera.camDestZmove = 0;
            }
            if (!Guide.IsVisible && guideIsVisible == true) {
            
                guideIsVisible = false;
                pause = pauseCounter == 1;
                controllerEnabled = !pause;
            }

            if (!guideIsVisible)
            {
                // A and B are read even while controllerEnabled is false, so code that checks
                // Kboard.A and Kboard.B still responds while paused.
                if (gpstate.Buttons.A == ButtonState.Pressed) A = true;
                if (gpstate.Buttons.B == ButtonState.Pressed) B = true;
            }

            if (gpstate.DPad.Up == ButtonState.Released && gpstate.DPad.Down == ButtonState.Released && gpstate.DPad.Left == ButtonState.Released && gpstate.DPad.Right == ButtonState.Released) UDLRmove = false;

            // One value per press: Up 1, Down 2, Right 3, Left 4; with several pressed the later
            // check wins, so Left overrides the rest.
            if (UDLRmove == false)
            {
                if (gpstate.DPad.Up == ButtonState.Pressed) { Game1.udlr = 1; UDLRmove = true; }
                if (gpstate.DPad.Down == ButtonState.Pressed) { Game1.udlr = 2; UDLRmove = true; }
                if (gpstate.DPad.Right == ButtonState.Pressed) { Game1.udlr = 3; UDLRmove = true; }
                if (gpstate.DPad.Left == ButtonState.Pressed) { Game1.udlr = 4; UDLRmove = true; }
            }

            // While disabled, the stick fields keep their last values and the other flags stay
            // false from the reset above.
            if (controllerEnabled == true)
            {
                LjoyX = gpstate.ThumbSticks.Left.X;
                LjoyY = gpstate.ThumbSticks.Left.Y;
                // A full deflection of 1 with lookSensi 1.25 gives 1.25.
                RjoyX = gpstate.ThumbSticks.Right.X * lookSensi;
                RjoyY = gpstate.ThumbSticks.Right.Y * lookSensi;
                if (!invertY) RjoyY = -RjoyY;
                // Triggers are analog from 0 to 1; anything above 0.2 counts as held.
                if (gpstate.Triggers.Right > 0.2f) Rtrigger = true;
                if (gpstate.Triggers.Left > 0.2f) Ltrigger = true;
                if (gpstate.Buttons.Y == ButtonState.Pressed) Y = true;
                if (gpstate.Buttons.X == ButtonState.Pressed) X = true;
                if (gpstate.Buttons.RightShoulder == ButtonState.Pressed) RB = true;
                if (gpstate.Buttons.LeftShoulder == ButtonState.Pressed) LB = true;
                if (gpstate.Buttons.LeftStick == ButtonState.Pressed) Lstick = true;
                if (gpstate.Buttons.RightStick == ButtonState.Pressed) Rstick = true;



                if (Ltrigger == false) leanLatch = false;
                // && binds tighter than ||, so this reads as (trigger held and wall detected) or
                // already latched: leaning begins only at a wall but lasts until the trigger is
                // released.
                if (Ltrigger && Camera.wallDetected || leanLatch == true)
                {
                    playerLeaning = true;
                    leanLatch = true;
                }
                else playerLeaning = false;

                


                // Windows only: Back requests exit, both shoulders toggle the level editor, and
                // both triggers flip padMode.
                if (Game1.isWindows)
                {
                    if (gpstate.Buttons.Back == ButtonState.Pressed) exit = true;


                    if (RB == false || LB == false) editModeInterlock = false;



                    // Entering sets editModeInterlock, which keeps the leave block below from
                    // undoing it in the same frame, so these two blocks must stay in this order.
                    if (RB == true && LB == true && LevelEditor.editMode == false && editModeInterlock == false)
                    {
                        LevelEditor.editMode = true;
                        Game1.playMode = false;
                        LevelEditor.editModeNum = 1;
                        editModeInterlock = true;
                        LevelEditor.modelNum = 11;
                        Game1.drawDistance = 4000;
                        // With drawDistance 4000 this gives clipDistance 2600 and fog from 3600 to
                        // 3800.
                        Game1.clipDistance = (short)(Game1.drawDistance * 0.65f);

                        Game1.fogStart = (short)(Game1.drawDistance - 400);
                        Game1.fogEnd = (short)(Game1.drawDistance - 200);
                        Game1.fogColour = new Vector3(0);

                        LevelEditor.EraseObjectRepeatDrawArray();
                        LevelEditor.ShowEditorObjects();
                        LevelEditor.CreateTransRenderOrderList2();
                    }

                    // Leaving sets drawDistance 1200, fog start origin 800 and fog end 1000, and
                    // fills scenery slot 9 with a fixed model, position, scale and alpha before
                    // the editor objects are hidden.
                    if (RB == true && LB == true && LevelEditor.editMode == true && editModeInterlock == false)
                    {
                        LevelEditor.editMode = false;

                        editModeInterlock = true;
                        Game1.sceneryObjectUsed[LevelEditor.objectNum] = true;
                        Game1.drawDistance = 1200;
                        Game1.clipDistance = 720;
                        Game1.fogStartOrigin = (short)(Game1.drawDistance - 400);
                        Game1.fogEnd = (short)(Game1.drawDistance - 200);
                        Game1.fogColour = new Vector3(0);

                        Game1.loadModelnum[9] = 314;
                        Game1.sceneryObjectPosition[9] = new Vector3(1900, 50, 2000);
                        Game1.sceneryObjectScale[9] = new Vector3(0.2f);
                        Game1.sceneryAlpha[9] = 1;
                        Camera.camClipping[9] = false;

                        Game1.sceneryModelNum[9] = 9;

                        LevelEditor.HideEditorObjects();
                        LevelEditor.CreateTransRenderOrderList2();
                    }

                    if (Game1.playMode == false)
                    {

                        if (Ltrigger == false && Rtrigger == false) padModeInterlock = false;


                        // The first block sets padModeInterlock, so the second cannot flip padMode
                        // back in the same frame.
                        if (Ltrigger == true && Rtrigger == true && padModeInterlock == false && padMode == "player")
                        {
                            padModeInterlock = true;
                            padMode = "robot";
                        }

                        if (Ltrigger == true && Rtrigger == true && padModeInterlock == false && padMode == "robot")
                        {
                            padModeInterlock = true;
                            padMode = "player";
                        }
                    }
                }
            }
                
        }


        /// <summary>
        /// Right stick turns the camera, left stick sets its movement targets.
        /// </summary>
        public static void Response()
        {
            if (Game1.playMode)
            {
                if (Ltrigger) destResponseSpeed = 0.6f; else destResponseSpeed = 1;
                // SmoothStep with amount 0.4 moves 0.352 of the gap per call: from 1 toward 0.6 it
                // gives 1 - 0.4 × 0.352 ≈ 0.859.
                responseSpeed = MathHelper.SmoothStep(responseSpeed, destResponseSpeed, 0.4f);
                
                // Scales the stored right-stick values in place; UpdateInput overwrites them on
                // the next frame while the controller is enabled.
                RjoyX *= responseSpeed;
                RjoyY *= responseSpeed;
                // Squaring while keeping the sign gives finer control near the centre: 0.5 turns
                // by 1.5, full deflection by 6; pitch uses a factor of 3 and is clamped to ±85.
                Camera.camAngle -= (RjoyX * RjoyX * 6f) * Math.Sign(RjoyX);
                Camera.camAngle3 -= (RjoyY * RjoyY * 3f) * Math.Sign(RjoyY);
                if (Camera.camAngle3 > 85) Camera.camAngle3 = 85;
                if (Camera.camAngle3 < -85) Camera.camAngle3 = -85;

                if (!playerLeaning)
                {
                    // Full right (1) gives camDestXmove -5; leaning zeroes both targets so the
                    // player stays put.
                    Camera.camDestXmove = LjoyX * -5;
                    Camera.camDestZmove = LjoyY * 6;
                }
                else
                {
                    Camera.camDestXmove = 0;
                    Camera.camDestZmove = 0;
                }
            }

            // Here the camera is driven the same way but without the response easing, and not
            // while either trigger is held, because both triggers are the padMode toggle.
            if (!Game1.playMode && padMode == "player" && Ltrigger == false && Rtrigger == false)
            {
                Camera.camAngle -= (RjoyX * RjoyX * 6f) * Math.Sign(RjoyX);
                Camera.camAngle3 -= (RjoyY * RjoyY * 3f) * Math.Sign(RjoyY);
                if (Camera.camAngle3 > 85) Camera.camAngle3 = 85;
                if (Camera.camAngle3 < -85) Camera.camAngle3 = -85;

                if (!playerLeaning)
                {
                    Camera.camDestXmove = LjoyX * -5;
                    Camera.camDestZmove = LjoyY * 6;
                }
                else
                {
                    Camera.camDestXmove = 0;
                    Camera.camDestZmove = 0;
                }
            }
        }

        /// <summary>
        /// Zeroes only the movement targets; look angles are left as they are.
        /// </summary>
        internal static void DeadResponse()
        {
            Camera.camDestXmove = 0;
            Camera.camDestZmove = 0;
        }

    }
}
