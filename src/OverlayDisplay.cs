/*
 * Draws the game's 2D overlays with the shared sprite batch: scrolling status messages, countdown,
 * loading and prompt text, the level preview image, and the menu screens. It also positions and
 * recolours the 3D info-bar models that follow the gun, and turns controller input into menu moves
 * and mode changes. All state lives in static fields, and the mode number in Game1.mode decides
 * both what DrawMenuScreens shows and what a press does in NavigateMenu. Status text flows from
 * stringOutput through AddToOutputStack into Game1.outputStack slots 1 to 10, and ScrollInfo then
 * DisplayInfo move and draw it each frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Androids;

    class OverlayDisplay
    {
        /// <summary>
        /// Text staged here is copied into the output stack by the next AddToOutputStack call.
        /// </summary>
        public static string stringOutput = "";
        public static float scoreScale = 0f;

        /// <summary>
        /// One text origin shared by most draw methods; methods that do not measure their own
        /// string draw with whatever origin was set last.
        /// </summary>
        public static Vector2 FontOrigin = new Vector2();
        /// <summary>
        /// Y positions of the ten output lines in slots 1 to 10; slot 0 mirrors slot 10 so that
        /// slot 1 can look back at the line before it.
        /// </summary>
        static short[] fontYposition = new short[11];
        /// <summary>
        /// Ring index of the newest output line, kept in 1 to 10; it starts at 1, so the first
        /// added line lands in slot 2.
        /// </summary>
        static byte stringCounter = 1;
        /// <summary>
        /// Slot 0 is the menu title and slots 1 to 8 are the items, which limits menuMaxNum to 8.
        /// </summary>
        public static string[] menuContent = new string[9];
        /// <summary>
        /// Next mode to enter when the item at the same index is chosen with A.
        /// </summary>
        public static byte[] menuAction = new byte[9];
        public static String screenMessage = "";
        /// <summary>
        /// Item count and the 1-based selected item; NavigateMenu keeps menuPosition between 1 and
        /// menuMaxNum.
        /// </summary>
        public static byte menuMaxNum = 1;
        public static byte menuPosition = 1;

        /// <summary>
        /// flickerCounter cycles 1 to 6; oldFlickerCounter holds the slot brightened on the
        /// previous call, and starts at 0.
        /// </summary>
        static byte flickerCounter = 0;
        static byte oldFlickerCounter = 0;

        /// <summary>
        /// Moves every visible output line up 2 pixels per call; a line stops moving once it
        /// reaches -20, which is also the cutoff DisplayInfo uses for drawing.
        /// </summary>
        public static void ScrollInfo()
        {
            for (byte count = 1; count <= 10; count++)
            {
                if (fontYposition[count] > -20)
                {
                    fontYposition[count] -= 2;
                }
            }

            // Keeps slot 0 in step with slot 10 so AddToOutputStack sees the real previous line
            // when it wraps back to slot 1.
            fontYposition[0] = fontYposition[10];
        }

        /// <summary>
        /// Adds stringOutput as the newest line in a ten-slot ring and picks its start height from
        /// the line before it. If that line has scrolled above 70 the new one starts at 100,
        /// otherwise it goes 30 below it; for example a previous line at 100 puts the new one at
        /// 130, and one at 60 puts it at 100.
        /// </summary>
        public static void AddToOutputStack()
        {
            stringCounter++;
            if(stringCounter >10){stringCounter=1;}

            // Refreshing slot 0 first makes the wrap from slot 10 to slot 1 compare against slot
            // 10.
            fontYposition[0] = fontYposition[10];
            Game1.outputStack[stringCounter] = stringOutput;
            if (fontYposition[stringCounter - 1] < 70)
            {
                fontYposition[stringCounter] = 100;

            }
            else
            {
                fontYposition[stringCounter] = (short)(fontYposition[(stringCounter - 1)] + 30);
            }

        }

        /// <summary>
        /// Draws each output line whose height is above -20, centred at x 640, as white text over a
        /// black copy shifted 3 pixels up and left.
        /// </summary>
        public static void DisplayInfo()
        {
            Game1.spriteBatch.Begin();
            
            for (byte count = 1; count <= 10; count++)
            {
                if (fontYposition[count] > -20)
                {
                FontOrigin = Game1.fontB.MeasureString(Game1.outputStack[count]) / 2;
                // The black copy is drawn first so the white text lands on top of it.
                Game1.spriteBatch.DrawString(Game1.fontB, Game1.outputStack[count], new Vector2(637, fontYposition[count] - 3), Color.Black, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);
                Game1.spriteBatch.DrawString(Game1.fontB, Game1.outputStack[count], new Vector2(640, fontYposition[count]), Color.White, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);
                }
            }
            Game1.spriteBatch.End();
        }

        /// <summary>
        /// Shows LevelModifier.seconds as text at the top right, with the same black offset shadow
        /// under white.
        /// </summary>
        public static void DisplayDestructCountdown()
        {
            Game1.spriteBatch.Begin();

            string destructCount = Convert.ToString(LevelModifier.seconds);
            
            Game1.spriteBatch.DrawString(Game1.fontB, destructCount, new Vector2(1037, 57), Color.Black, 0f, new Vector2(0), 0.25f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, destructCount, new Vector2(1040, 60), Color.White, 0f, new Vector2(0), 0.25f, SpriteEffects.None, .5f);
            Game1.spriteBatch.End();
        }

        /// <summary>
        /// Draws the loading text centred near the bottom of a 1280 by 720 screen.
        /// </summary>
        public static void DisplayLoading()
        {
            Game1.spriteBatch.Begin();
            Vector2 FontOrigin = Game1.fontB.MeasureString(" LOADING") / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, "LOADING . . .", new Vector2(640, 640), Color.White, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);
            Game1.spriteBatch.End();
        }

        public static void DisplayAtoContinue()
        {
            Game1.spriteBatch.Begin();
            Vector2 FontOrigin = Game1.fontB.MeasureString("A    TO CONTINUE") / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, "A    TO CONTINUE", new Vector2(640, 640), Color.White, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);
            Game1.spriteBatch.End();
        }

        /// <summary>
        /// Draws the preview of the level being loaded, fading and shrinking toward the screen
        /// centre as Game1.sceneryOverallScale rises from 0 to 1.
        /// </summary>
        public static void DisplayLevelImage()
        {
            //>3 tend to be levels not tests
            if (LevelEditor.loadLevelNum > 3)
            {
                Game1.spriteBatch.Begin();

                // With scale s the rectangle is at (640s, 360s) and 1280(1-s) by 720(1-s), so its
                // centre stays at (640, 360); at s = 0.5 it is 640 by 360 at (320, 180).
                Rectangle screenOutput = new Rectangle((short)(640 * Game1.sceneryOverallScale), (short)(360 * Game1.sceneryOverallScale), (short)(1280 - 1280 * Game1.sceneryOverallScale), (short)(720 - 720 * Game1.sceneryOverallScale));
                // Level 4 uses image 0, which matches NavigateMenu storing menu item 1 as level 4.
                // The alpha 1 - s makes the image fully clear at s = 1.
                Game1.spriteBatch.Draw(Game1.levelImage[LevelEditor.loadLevelNum - 4], screenOutput, new Color(new Vector4(1, 1, 1, (1 - Game1.sceneryOverallScale))));

                Game1.spriteBatch.End();
            }
        }


        /// <summary>
        /// Runs a light along info-model colours 1 to 6: each call brightens the current slot by
        /// 1.3 and divides the slot lit on the last call by 1.3. On the very first call the
        /// previous slot is 0, so colour 0 gets divided once.
        /// </summary>
        public static void FlickerinfoDisplay()
        {
            flickerCounter++;
            if (flickerCounter > 6) { flickerCounter = 1; }

            Game1.infoModelColour[flickerCounter] = Game1.infoModelColour[flickerCounter] * 1.3f;
            Game1.infoModelColour[oldFlickerCounter] = Game1.infoModelColour[oldFlickerCounter] / 1.3f;

            // If slot 1's X plus Y would pass 1.1 after brightening, the brightening is undone;
            // the next call still divides it, so slot 1 drops by a factor of 1.3 per cycle until
            // its brightened value stays under that limit.
            if (flickerCounter == 1 && (Game1.infoModelColour[1].X + Game1.infoModelColour[1].Y) > 1.1f)
            {
                Game1.infoModelColour[flickerCounter] = Game1.infoModelColour[flickerCounter] /1.3f;
            }

            oldFlickerCounter = flickerCounter;

        }

        /// <summary>
        /// Offset of the info bar from scenery object 9, given before the gun rotation is applied.
        /// </summary>
        public static Vector3 infoBarPosition;

        /// <summary>
        /// Places info model 0 at scenery object 9 plus the rotated infoBarPosition, then places
        /// models 1 to 6 at fixed offsets from model 0. Every offset goes through the same gun
        /// rotation matrix, so the whole bar turns with the gun as one rigid group.
        /// </summary>
        public static void CalculateTheInfoBarPosition()
        {
            Vector3 tempPosition = Vector3.Transform(infoBarPosition, Gun.gunRotationMatrix);
            Game1.infoModelPosition[0] = Game1.sceneryObjectPosition[9] +tempPosition;

            tempPosition = Vector3.Transform(new Vector3(.3f, -.12f, -.005f), Gun.gunRotationMatrix);
            Game1.infoModelPosition[1] = Game1.infoModelPosition[0] + tempPosition;

            tempPosition = Vector3.Transform(new Vector3(.225f, 0.04f, -.005f), Gun.gunRotationMatrix);
            Game1.infoModelPosition[2] = Game1.infoModelPosition[0] + tempPosition;

            tempPosition = Vector3.Transform(new Vector3(0.05f, 0.04f, -.005f), Gun.gunRotationMatrix);
            Game1.infoModelPosition[3] = Game1.infoModelPosition[0] + tempPosition;

            tempPosition = Vector3.Transform(new Vector3(-0.15f, 0.04f, -.005f), Gun.gunRotationMatrix);
            Game1.infoModelPosition[4] = Game1.infoModelPosition[0] + tempPosition;

            tempPosition = Vector3.Transform(new Vector3(-0.275f, -0.01f, -.005f), Gun.gunRotationMatrix);
            Game1.infoModelPosition[5] = Game1.infoModelPosition[0] + tempPosition;

            tempPosition = Vector3.Transform(new Vector3(-0.275f, 0.09f, -.005f), Gun.gunRotationMatrix);
            Game1.infoModelPosition[6] = Game1.infoModelPosition[0] + tempPosition;

        }

        /// <summary>
        /// Picks 3D digit models for the current gun's ammo and clip count. Ammo 47 gives a tens
        /// digit of 4 and a ones digit of 7, so two digits cover 0 to 99; the clip count is used
        /// directly as a digit index.
        /// </summary>
        public static void CalculateTheAmmoDigitsToBeDisplayed()
        {
            byte digit1 = (byte)(Gun.ammo[Gun.gunNumUsed[Gun.gunYnum]] / 10);
            byte digit2 = (byte)(Gun.ammo[Gun.gunNumUsed[Gun.gunYnum]] - (digit1 * 10));

            Game1.infoModels[2] = Game1.numbers3D[digit1];
            Game1.infoModels[3] = Game1.numbers3D[digit2];
            Game1.infoModels[4] = Game1.numbers3D[Gun.clips[Gun.gunNumUsed[Gun.gunYnum]]];
        }

        public static void DisplayTrial()
        {
            Game1.spriteBatch.Begin();
            Vector2 FontOrigin = Game1.fontB.MeasureString("TRIAL GAME LIMITED TO LEVEL 1") / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, "TRIAL GAME LIMITED TO LEVEL 1", new Vector2(399, 489), Color.Black, 0f, FontOrigin, 0.125f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, "TRIAL GAME LIMITED TO LEVEL 1", new Vector2(400, 490), new Color(192, 192, 192, 255), 0f, FontOrigin, 0.125f, SpriteEffects.None, .5f);
            Game1.spriteBatch.End();
        }

        /// <summary>
        /// Draws at the shared FontOrigin without measuring this string, so its placement depends
        /// on the last measurement another method made.
        /// </summary>
        public static void DisplayGuest()
        {
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.DrawString(Game1.fontB, "GUEST ACCOUNT", new Vector2(890, 530), Color.Black, 0f, FontOrigin, 0.2f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, "GUEST ACCOUNT", new Vector2(892, 532), Color.LawnGreen, 0f, FontOrigin, 0.2f, SpriteEffects.None, .5f);

            Game1.spriteBatch.End();

        }

        /// <summary>
        /// Zeroes Kboard.leftBigMotorSpeed on every frame this screen is drawn, then draws the
        /// title at half scale with restart and main-menu prompts below it.
        /// </summary>
        public static void DisplayYouAreDead()
        {
            Kboard.leftBigMotorSpeed = 0;

            Game1.spriteBatch.Begin();
            FontOrigin = Game1.fontB.MeasureString("YOU ARE DEAD !") / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, "YOU ARE DEAD !", new Vector2(637, 357), Color.Black, 0f, FontOrigin, 0.5f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, "YOU ARE DEAD !", new Vector2(640, 360), Color.White, 0f, FontOrigin, 0.5f, SpriteEffects.None, .5f);

            FontOrigin = Game1.fontB.MeasureString("A    RESTART LEVEL") / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, "A    RESTART LEVEL", new Vector2(637, 410), Color.Black, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, "A    RESTART LEVEL", new Vector2(640, 413), Color.White, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);

            FontOrigin = Game1.fontB.MeasureString("B   MAIN MENU") / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, "B   MAIN MENU", new Vector2(637, 460), Color.Black, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, "B   MAIN MENU", new Vector2(640, 463), Color.White, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);

            Game1.spriteBatch.End();
        }

        public static void DisplayTheEnd()
        {
            Game1.spriteBatch.Begin();
            FontOrigin = Game1.fontB.MeasureString("THE END") / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, "THE END", new Vector2(637, 357), Color.Black, 0f, FontOrigin, 0.5f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, "THE END", new Vector2(640, 360), Color.White, 0f, FontOrigin, 0.5f, SpriteEffects.None, .5f);

            FontOrigin = Game1.fontB.MeasureString("A    RESTART LEVEL") / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, "A    RESTART LEVEL", new Vector2(637, 410), Color.Black, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, "A    RESTART LEVEL", new Vector2(640, 413), Color.White, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);

            FontOrigin = Game1.fontB.MeasureString("B   MAIN MENU") / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, "B   MAIN MENU", new Vector2(637, 460), Color.Black, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, "B   MAIN MENU", new Vector2(640, 463), Color.White, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);
            

            Game1.spriteBatch.End();
        }

        /// <summary>
        /// Shows the swap prompt, with CollectableItems.weaponSwapMessage under it in smaller text;
        /// both are centred on their own measured width.
        /// </summary>
        public static void DisplayWeaponSwapMessage()
        {
            Game1.spriteBatch.Begin();
            FontOrigin = Game1.fontB.MeasureString("X   Swaps") / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, "X   Swaps", new Vector2(637, 427), Color.Black, 0f, FontOrigin, 0.2f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, "X   Swaps", new Vector2(640, 430), Color.White, 0f, FontOrigin, 0.2f, SpriteEffects.None, .5f);

            FontOrigin = Game1.fontB.MeasureString(CollectableItems.weaponSwapMessage) / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, CollectableItems.weaponSwapMessage, new Vector2(637, 457), Color.Black, 0f, FontOrigin, 0.15f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, CollectableItems.weaponSwapMessage, new Vector2(640, 460), Color.White, 0f, FontOrigin, 0.15f, SpriteEffects.None, .5f);

            Game1.spriteBatch.End();
        }

        public static void DisplayRobotShutdownMessage()
        {
            Game1.spriteBatch.Begin();
            FontOrigin = Game1.fontB.MeasureString("X") / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, "X", new Vector2(637, 427), Color.Black, 0f, FontOrigin, 0.2f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, "X", new Vector2(640, 430), Color.White, 0f, FontOrigin, 0.2f, SpriteEffects.None, .5f);

            FontOrigin = Game1.fontB.MeasureString("Shutdown Robot") / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, "Shutdown Robot", new Vector2(637, 457), Color.Black, 0f, FontOrigin, 0.15f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, "Shutdown Robot", new Vector2(640, 460), Color.White, 0f, FontOrigin, 0.15f, SpriteEffects.None, .5f);

            Game1.spriteBatch.End();
        }

        public static void DisplaySwitchMessage()
        {
            Game1.spriteBatch.Begin();
            FontOrigin = Game1.fontB.MeasureString("X") / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, "X", new Vector2(637, 427), Color.Black, 0f, FontOrigin, 0.2f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, "X", new Vector2(640, 430), Color.White, 0f, FontOrigin, 0.2f, SpriteEffects.None, .5f);

            FontOrigin = Game1.fontB.MeasureString("Operate Switch") / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, "Operate Switch", new Vector2(637, 457), Color.Black, 0f, FontOrigin, 0.15f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, "Operate Switch", new Vector2(640, 460), Color.White, 0f, FontOrigin, 0.15f, SpriteEffects.None, .5f);

            Game1.spriteBatch.End();
        }

        /// <summary>
        /// Uses a zero origin, so the text's top-left corner is placed at the given point.
        /// </summary>
        public static void DisplayCoverMessage()
        {
            Game1.spriteBatch.Begin();
            Vector2 FontOrigin = new Vector2(0,0);
            
            Game1.spriteBatch.DrawString(Game1.fontB, "cover", new Vector2(237, 57), Color.Black, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, "cover", new Vector2(240, 60), Color.White, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);
            
            Game1.spriteBatch.End();
        }

        /// <summary>
        /// Lists indexes 0 to 9 beside the matching Glass.glassPaneObjectNum values in two columns,
        /// going upward from y 580 to y 400 in 20-pixel steps.
        /// </summary>
        public static void DisplayArray()
        {


            Game1.spriteBatch.Begin();


            for (byte count = 0; count < 10; count++)
            {
                Game1.spriteBatch.DrawString(Game1.fontB, Convert.ToString(count), new Vector2(1040, 580 - count * 20), Color.LawnGreen, 0f, FontOrigin, 0.15f, SpriteEffects.None, .5f);
                string number = Convert.ToString(Glass.glassPaneObjectNum[count]);
                Game1.spriteBatch.DrawString(Game1.fontB, number, new Vector2(1090, 580 - count * 20), Color.LawnGreen, 0f, FontOrigin, 0.15f, SpriteEffects.None, .5f);
            }

            Game1.spriteBatch.End();
        }

        /// <summary>
        /// Draws the current menu screen from menuContent, menuPosition and the mode number. Below
        /// mode 101 a full-screen background is drawn first, with modes 88 to 91 using their own
        /// images. After that come the title, the screen message and the items, plus option values
        /// in mode 92 and a credits block in mode 94.
        /// </summary>
        public static void DrawMenuScreens()
        {
            Game1.spriteBatch.Begin();
            Vector2 screenOrigin = new Vector2(0.0f);
            if (Game1.mode < 101)
            {
                if (Game1.mode == 88){Game1.spriteBatch.Draw(Game1.help1, screenOrigin, Color.White);}
                if (Game1.mode == 89){Game1.spriteBatch.Draw(Game1.help2, screenOrigin, Color.White);}
                if (Game1.mode == 90){Game1.spriteBatch.Draw(Game1.help3, screenOrigin, Color.White);}
                if (Game1.mode == 91){Game1.spriteBatch.Draw(Game1.controllerImage, screenOrigin, Color.White);}
                if (Game1.mode < 88 || Game1.mode > 91){Game1.spriteBatch.Draw(Game1.backgroundScreen, screenOrigin, Color.White);}
            }

            byte lineSpacing = 0;
            // Items share 380 pixels of height, so 4 items are 95 apart; a count of 0 falls back
            // to 100 and avoids dividing by zero.
            if (menuMaxNum > 0)
            {
                lineSpacing = (byte)(380 / menuMaxNum);
            }
            else
            {
                lineSpacing = 100;
            }

            FontOrigin = Game1.fontB.MeasureString(menuContent[0]) / 2;
            float scale;
            if (Game1.mode == 100)
            {
                scale = .75f;
            }
            else
            {
                scale = .6f;
            }
            Game1.spriteBatch.DrawString(Game1.fontB, menuContent[0], new Vector2(638, 154), Color.Black, 0f, FontOrigin, scale, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, menuContent[0], new Vector2(640, 150), Color.White, 0f, FontOrigin, scale, SpriteEffects.None, .5f);
            FontOrigin = Game1.fontB.MeasureString(screenMessage) / 2;
            Game1.spriteBatch.DrawString(Game1.fontB, screenMessage, new Vector2(639, 641), Color.Black, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);
            Game1.spriteBatch.DrawString(Game1.fontB, screenMessage, new Vector2(640, 640), Color.White, 0f, FontOrigin, 0.25f, SpriteEffects.None, .5f);

            // The selected item is drawn larger and white over a black copy offset by one pixel;
            // the others are grey and smaller. Row n sits at 230 + (n-1) * lineSpacing.
            for (byte count = 1; count <= menuMaxNum; count++)
            {

                string menuItem = menuContent[count];
                // On the level-select screen a locked level shows its number and LOCKED in place
                // of its menu text.
                if (Game1.mode == 93 && !Game1.levelUnlocked[count]) { menuItem = Convert.ToString(count) + "  LOCKED"; }
                FontOrigin = Game1.fontB.MeasureString(menuItem) / 2;

                Color colour;
                float scaler;
                short xPos = 640;
                
                if (Game1.mode == 93)
                {
                    // Clearing the X origin left-aligns level-select rows so they start at x 440
                    // rather than centring on 640.
                    FontOrigin.X = 0;
                    xPos = 440;
                }
                
                if (count == menuPosition)
                {
                    colour = new Color(255, 255, 255, 255);
                    scaler = .35f;
                    Game1.spriteBatch.DrawString(Game1.fontB, menuItem, new Vector2(xPos - 1, 231 + ((count - 1) * lineSpacing)), Color.Black, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);
                }
                else
                {
                    colour = new Color(192, 192, 192, 255);
                    scaler = .25f;
                }
                Game1.spriteBatch.DrawString(Game1.fontB, menuItem, new Vector2(xPos, 230 + ((count - 1) * lineSpacing)), colour, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);
            }

            // The three option values sit 50 pixels below menu rows 1 to 3, and each is
            // highlighted when its row is selected. optionsData picks which text variant of each
            // option is shown.
            if (Game1.mode == 92)
            {
                for (byte count = 0; count < 3; count++)
                {
                    FontOrigin = Game1.fontB.MeasureString(Game1.optionsText[count, Game1.optionsData[count]]) / 2;

                    Color colour;
                    float scaler;
                    if (count + 1 == menuPosition)
                    {
                        colour = new Color(255, 255, 255, 255);
                        scaler = .35f;
                        Game1.spriteBatch.DrawString(Game1.fontB, Game1.optionsText[count, Game1.optionsData[count]], new Vector2(639, 281 + ((count) * lineSpacing)), Color.Black, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);
                    }
                    else
                    {
                        colour = new Color(192, 192, 192, 255);
                        scaler = .25f;
                    }
                    Game1.spriteBatch.DrawString(Game1.fontB, Game1.optionsText[count, Game1.optionsData[count]], new Vector2(640, 280 + ((count) * lineSpacing)), colour, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);


                }
            }


            // Fixed credit lines at set heights from 290 to 607. The 0 * 30 term adds nothing, so
            // each height is the literal that follows.
            if (Game1.mode == 94)
            {
                string menuItem = "L.A.R.A";

                FontOrigin = Game1.fontB.MeasureString(menuItem) / 2;

                Color colour;
                float scaler;

                colour = new Color(192, 192, 192, 255);
                scaler = .35f;
                Game1.spriteBatch.DrawString(Game1.fontB, menuItem, new Vector2(640, 0 * 30 + 290), colour, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);

                menuItem = "BY CODER @ EXAMPLE GAMES  2011";

                FontOrigin = Game1.fontB.MeasureString(menuItem) / 2;

               
                scaler = .2f;
                Game1.spriteBatch.DrawString(Game1.fontB, menuItem, new Vector2(640, 0 * 30 + 330), colour, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);

                menuItem = "GAME CONCEPT, DESIGN AND REALISATION";

                FontOrigin = Game1.fontB.MeasureString(menuItem) / 2;

                Game1.spriteBatch.DrawString(Game1.fontB, menuItem, new Vector2(640, 0 * 30 + 360), colour, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);

                menuItem = "BY J DOE";

                FontOrigin = Game1.fontB.MeasureString(menuItem) / 2;

                Game1.spriteBatch.DrawString(Game1.fontB, menuItem, new Vector2(640, 0 * 30 + 385), colour, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);



                menuItem = "SOUND ENGINEERING AND MUSIC BY J DOE";

                FontOrigin = Game1.fontB.MeasureString(menuItem) / 2;

                Game1.spriteBatch.DrawString(Game1.fontB, menuItem, new Vector2(640, 0 * 30 + 415), colour, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);

                menuItem = "THE VOICE OF L.A.R.A BY  ANNA";

                FontOrigin = Game1.fontB.MeasureString(menuItem) / 2;

                Game1.spriteBatch.DrawString(Game1.fontB, menuItem, new Vector2(640, 0 * 30 + 445), colour, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);

                

                menuItem = "THANKS TO MY WONDERFUL WIFE MARY";

                FontOrigin = Game1.fontB.MeasureString(menuItem) / 2;

                Game1.spriteBatch.DrawString(Game1.fontB, menuItem, new Vector2(640, 0 * 30 + 475), colour, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);

                menuItem = "AND DAUGHTER ANNA FOR ALL THEIR SUPPORT";

                FontOrigin = Game1.fontB.MeasureString(menuItem) / 2;

                Game1.spriteBatch.DrawString(Game1.fontB, menuItem, new Vector2(640, 0 * 30 + 500), colour, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);

                menuItem = "DURING THE CREATION OF L.A.R.A";

                FontOrigin = Game1.fontB.MeasureString(menuItem) / 2;

                Game1.spriteBatch.DrawString(Game1.fontB, menuItem, new Vector2(640, 0 * 30 + 525), colour, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);

                menuItem = "ANY THOUGHTS OR COMMENTS, PLEASE CONTACT";

                FontOrigin = Game1.fontB.MeasureString(menuItem) / 2;

                Game1.spriteBatch.DrawString(Game1.fontB, menuItem, new Vector2(640, 0 * 30 + 555), colour, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);



                menuItem = "CODER.EXAMPLEGAMES@MAIL.EXAMPLE";

                FontOrigin = Game1.fontB.MeasureString(menuItem) / 2;

                Game1.spriteBatch.DrawString(Game1.fontB, menuItem, new Vector2(640, 0 * 30 + 580), colour, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);

                menuItem = "P.S. WHY NOT TRY OUT KUBRIK 3D ALSO BY EXAMPLE GAMES";
                
                FontOrigin = Game1.fontB.MeasureString(menuItem) / 2;

                scaler = .1f;
                Game1.spriteBatch.DrawString(Game1.fontB, menuItem, new Vector2(640, 0 * 30 + 607), colour, 0f, FontOrigin, scaler, SpriteEffects.None, .5f);
            }

            Game1.spriteBatch.End();
        }

        /// <summary>
        /// Press latches: each is set when a press is handled and cleared only once the button is
        /// released, so holding a button acts just once.
        /// </summary>
        static bool Ainterlock = false;
        static bool Binterlock = false;

        /// <summary>
        /// Handles one frame of menu input: up and down move the selection, A triggers the selected
        /// item, and B goes back or toggles the pause menu. Mode codes 152 to 154 are then handled
        /// in this same call, so a menu action that leads to them takes effect in the same frame.
        /// </summary>
        public static void NavigateMenu()
        {
            bool fail = false;

            // A udlr value of 2 moves down and 1 moves up, each bounded to the item range with a
            // click sound.
            if (Game1.udlr == 2 && menuPosition < menuMaxNum)
            {
                menuPosition++;
                Game1.scanner.Play(.32f, 0f, 0);
            }
            if (Game1.udlr == 1 && menuPosition > 1)
            {
                menuPosition--;
                Game1.scanner.Play(.32f, 0f, 0);
            }

            if (!Kboard.A) { Ainterlock = false; }

            if (Kboard.A && !Ainterlock)
            {
                Ainterlock = true;
                bool resetSelection = false;

                // Choosing from the main menu or the pause menu resets the selection to the first
                // item once the mode changes.
                if (Game1.mode == 100 || Game1.mode == 85)
                {
                    resetSelection = true;
                    Game1.tone.Play(.32f, 0f, 0);

                }

                if (Game1.mode == 93) //level Load
                {
                    if (Game1.levelUnlocked[menuPosition])
                    {
                        // Menu item n loads level n + 3. The flags set here turn on the level
                        // preview and the loading text and stop the music.
                        LevelEditor.loadLevelNum = (byte)(menuPosition + 3);
                        Game1.sceneryOverallScale = 0f;
                        Game1.displayLevelImage = true;
                        Game1.displayLoading = true;
                        Music.playMusic = false;
                        Game1.tone.Play(.32f, 0f, 0);
                    }
                    else
                    {
                        fail = true;
                        Game1.tone.Play(.32f, -.5f, 0);
                    }
                }

                if (Game1.mode == 92)//options
                {
                    // Steps the selected option to its next value and wraps it: option 2 takes 0
                    // or 1, the others take 0, 1 or 2. Modes.SetOptions is then called to apply
                    // the new values.
                    Game1.optionsData[menuPosition - 1]++;
                    byte maxValue;
                    if (menuPosition == 2) { maxValue = 1; } else { maxValue = 2; }
                    if (Game1.optionsData[menuPosition - 1] > maxValue) { Game1.optionsData[menuPosition - 1] = 0; }
                    Modes.SetOptions();   
                    Game1.tone.Play(.32f, 0f, 0);
                }

                

                // Every A press moves to the mode in the action table for the selected item; a
                // locked level overrides this and stays on level select, and mode 80 sets the exit
                // flag.
                Game1.mode = menuAction[menuPosition];
                if (fail) { Game1.mode = 93; }
                if (Game1.mode == 80) { Kboard.exit = true; }

                if (resetSelection) { menuPosition = 1; }

                // Also sets the camera's A latch so the same held press starts there as already
                // held.
                Camera.Ainterlock = true;

            }

            if (!Kboard.B) { Binterlock = false; }
            // B always resets the selection. When paused, it goes from the pause menu (85) to
            // resume (152), or from anywhere else to the pause menu; when not paused it returns to
            // the main menu. Leaving the options screen starts a 60-count save timer.
            if (Kboard.B && !Binterlock) //pause Button
            {
                Binterlock = true;
                menuPosition = 1;
                if (Game1.mode == 92) { Game1.gameDataSaveCountdownTimer = 60; }
                Game1.tone.Play(.32f, -.2f, 0);
                if (Kboard.pause)
                {
                    if (Game1.mode == 85)
                    {
                        // Sets the grenade's B latch so the same press is not also taken by that
                        // code when play resumes.
                        Grenade.Binterlock = true;
                        Game1.mode = 152;//pause menu resume
                    }
                    else
                    {
                        Game1.mode = 85;
                    }
                }
                else
                {
                    Game1.mode = 100; //main menu
                }
            }

            // Resume: clears the pause state, turns the controller back on and enters mode 150.
            if (Game1.mode == 152) //pausemenu-resume game
            {
                Kboard.pauseCounter = 0;
                Kboard.pause = false;
                Kboard.controllerEnabled = true;
                Game1.mode = 150;
            }

            // Restart: flags a level restart and leaves play mode; level 11 goes to mode 105 and
            // every other level goes to 106.
            if (Game1.mode == 153) //pause-reset level
            {
                LevelEditor.levelRestart = true;
                Kboard.pauseCounter = 0;
                Kboard.pause = false;
                Game1.playMode = false;

                if (LevelEditor.loadLevelNum == 11)
                { Game1.mode = 105; }
                else
                {
                    Game1.mode = 106;
                }
            }

            // Exit to the main menu without a restart, turning the music back on.
            if (Game1.mode == 154) //pauseMenu-exit
            {
                LevelEditor.levelRestart = false;
                Kboard.pauseCounter = 0;
                Kboard.pause = false;
                Game1.playMode = false;
                
                Music.playMusic = true;
                Game1.mode = 100;
                
            }
        }

        
    }
