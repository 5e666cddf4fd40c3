/*
 * Drives a group of small bots that live on the shared game grid. InitializeLARA places each bot
 * in a free cell. On calls where movement is enabled, AnimateLARA moves one batch of twenty bots a
 * cell at a time and keeps the grid markings in step with their world positions. Colour runs as a
 * chain: bot 0 gets a fading random colour that moves one bot further along on each call. The
 * chain's average drives light slot 6 in Lighting. VocaliseLARA now and then plays a clip and,
 * while it lasts, flashes every enabled bot white or black.
 */
using Microsoft.Xna.Framework;
using System;
using Androids;

class LARA
{
    #region Variables

    static Random rand = new Random();

    /// <summary>
    /// Parallel arrays indexed by bot number; a bot's position is kept at the centre of the grid
    /// cell it has marked.
    /// </summary>
    public static Vector3[] LARAbotPos = new Vector3[Androids.Game1.numLaraBots];
    public static Vector3[] LARAbotColour = new Vector3[Androids.Game1.numLaraBots];
    public static bool[] LARAbotEnabled = new bool[Androids.Game1.numLaraBots];

    /// <summary>
    /// First bot of the batch moved by the current animation call; it advances by 20 per call.
    /// </summary>
    static byte batchStart = 0;
    /// <summary>
    /// Factor applied to bot 0's colour on each lit call, so the colour fades geometrically, for
    /// example 1.0, 0.9, 0.81.
    /// </summary>
    static float colourDecay = 0.9f;
    /// <summary>
    /// Bot 0 gets a new random colour with odds of one in this value per lit call, so a lower value
    /// means more frequent changes.
    /// </summary>
    static byte randomness = 30;
    static bool moveOn = true;
    static bool unionMove = false;
    static bool colourOn = true;
    /// <summary>
    /// Shared direction in union mode: 0 and 1 step +X and -X, 2 and 3 step +Y and -Y, 4 and 5 step
    /// +Z and -Z, one cell each.
    /// </summary>
    static byte moveDirection = 0;

    #endregion

    /// <summary>
    /// Calls left in the current speech burst; a new burst can only start once it reaches 0.
    /// </summary>
    public static byte LARAspeechTimer = 0;

    #region Methods

    /// <summary>
    /// Must run before AnimateLARA, because movement reads each bot's cell back from its position
    /// and expects that cell to hold -66.
    /// </summary>
    public static void InitializeLARA()
    {
        for (byte i = 0; i < Androids.Game1.numLaraBots; i++)
        {
            LARAbotEnabled[i] = true;
            short xPos, yPos, zPos;

            // Retries random cells in the box x 185..194, y 8..17, z 245..254 until one holds 0,
            // so no two bots start in the same cell.
            do
            {
                xPos = (short)(rand.Next(10) + 185);
                yPos = (short)(rand.Next(10) + 8);
                zPos = (short)(rand.Next(10) + 245);
            } while (Androids.Game1.gameGrid[xPos, yPos, zPos] != 0);

            Androids.Game1.gameGrid[xPos, yPos, zPos] = -66;

            // Grid cell to world position at 10 units per cell, offset by 5. For example, cell
            // (190,10,250) gives (1905,105,2505).
            LARAbotPos[i] = new Vector3(xPos * 10 + 5, yPos * 10 + 5, zPos * 10 + 5);
        }
    }

    public static void AnimateLARA()
    {
        batchStart += 20;
        // Wraps to the first batch once a full batch no longer fits; for example, with 60 bots
        // batchStart runs 0, 20, 40, and then 60 > 40 resets it to 0.
        if (batchStart > Androids.Game1.numLaraBots - 20) batchStart = 0;

        if (rand.Next(30) == 0)
        {
            // In union mode every bot in the batch moves in the same moveDirection. Otherwise each
            // bot rolls its own direction.
            unionMove = true;
            moveDirection = (byte)rand.Next(6);
        }

        // This roll is checked after the start roll, so both can hit in one call, and union mode
        // then ends up off.
        if (rand.Next(15) == 0) unionMove = false;

        // moveOn turns on with one in five odds and off with one in thirty; the off roll comes
        // second and wins if both hit.
        if (rand.Next(5) == 0) moveOn = true;
        if (rand.Next(30) == 0) moveOn = false;

        if (unionMove || moveOn)
        {
            for (byte i = batchStart; i < batchStart + 20; i++)
            {
                if (LARAbotEnabled[i])
                {
                    // Recovers the grid cell by truncation, which undoes the +5 offset.
                    short xPos = (short)(LARAbotPos[i].X / 10f);
                    short yPos = (short)(LARAbotPos[i].Y / 10f);
                    short zPos = (short)(LARAbotPos[i].Z / 10f);

                    // Outside union mode each bot rolls its own direction, so bots in the same
                    // batch scatter independently.
                    if (!unionMove) moveDirection = (byte)rand.Next(6);
                    // The six bounds keep bots within x 180..199, y 6..22 and z 240..259, a box
                    // wider than the spawn box.
                    if (moveDirection == 0)
                    {
                        // A move is blocked by cells marked -2, by another bot's cell (-66) or by
                        // the box limits.
                        if (Androids.Game1.gameGrid[xPos + 1, yPos, zPos] != -2 && Androids.Game1.gameGrid[xPos + 1, yPos, zPos] != -66 && (xPos + 1) <= 199)
                        {
                            // Clears the old cell before marking the new one, so each bot holds
                            // one cell; the position moves 10 units, one whole cell, to stay at
                            // the cell centre.
                            Androids.Game1.gameGrid[xPos, yPos, zPos] = 0;
                            xPos += 1;
                            Androids.Game1.gameGrid[xPos, yPos, zPos] = -66;
                            LARAbotPos[i].X += 10;
                        }
                    }
                    if (moveDirection == 1)
                    {
                        if (Androids.Game1.gameGrid[xPos - 1, yPos, zPos] != -2 && Androids.Game1.gameGrid[xPos - 1, yPos, zPos] != -66 && (xPos - 1) >= 180)
                        {
                            Androids.Game1.gameGrid[xPos, yPos, zPos] = 0;
                            xPos -= 1;
                            Androids.Game1.gameGrid[xPos, yPos, zPos] = -66;
                            LARAbotPos[i].X -= 10;
                        }
                    }
                    if (moveDirection == 2)
                    {
                        if (Androids.Game1.gameGrid[xPos, yPos + 1, zPos] != -2 && Androids.Game1.gameGrid[xPos, yPos + 1, zPos] != -66 && (yPos + 1) <= 22)
                        {
                            Androids.Game1.gameGrid[xPos, yPos, zPos] = 0;
                            yPos += 1;
                            Androids.Game1.gameGrid[xPos, yPos, zPos] = -66;
                            LARAbotPos[i].Y += 10;
                        }
                    }
                    if (moveDirection == 3)
                    {
                        if (Androids.Game1.gameGrid[xPos, yPos - 1, zPos] != -2 && Androids.Game1.gameGrid[xPos, yPos - 1, zPos] != -66 && (yPos - 1) >= 6)
                        {
                            Androids.Game1.gameGrid[xPos, yPos, zPos] = 0;
                            yPos -= 1;
                            Androids.Game1.gameGrid[xPos, yPos, zPos] = -66;
                            LARAbotPos[i].Y -= 10;
                        }
                    }
                    if (moveDirection == 4)
                    {
                        if (Androids.Game1.gameGrid[xPos, yPos, zPos + 1] != -2 && Androids.Game1.gameGrid[xPos, yPos, zPos + 1] != -66 && (zPos + 1) <= 259)
                        {
                            Androids.Game1.gameGrid[xPos, yPos, zPos] = 0;
                            zPos += 1;
                            Androids.Game1.gameGrid[xPos, yPos, zPos] = -66;
                            LARAbotPos[i].Z += 10;
                        }
                    }
                    if (moveDirection == 5)
                    {
                        if (Androids.Game1.gameGrid[xPos, yPos, zPos - 1] != -2 && Androids.Game1.gameGrid[xPos, yPos, zPos - 1] != -66 && (zPos - 1) >= 240)
                        {
                            Androids.Game1.gameGrid[xPos, yPos, zPos] = 0;
                            zPos -= 1;
                            Androids.Game1.gameGrid[xPos, yPos, zPos] = -66;
                            LARAbotPos[i].Z -= 10;
                        }
                    }
                    Androids.Game1.loopExitBool = false;
                }
            }
        }

        // Lighting
        if (rand.Next(5) == 0) colourOn = true;
        // Colour updates switch on with one in five odds and off with one in thirty per call; off
        // wins if both hit.
        if (rand.Next(30) == 0) colourOn = false;
        if (colourOn)
        {
            byte choice;
            // With one in sixty odds each, a call picks a new fade factor from three values and,
            // separately, a new randomness of 10, 20 or 30.
            if (rand.Next(60) == 0)
            {
                choice = (byte)rand.Next(3);
                if (choice == 0) colourDecay = 0.85f;
                if (choice == 1) colourDecay = 0.89f;
                if (choice == 2) colourDecay = 0.93f;
            }
            if (rand.Next(60) == 0)
            {
                choice = (byte)rand.Next(3);
                if (choice == 0) randomness = 10;
                if (choice == 1) randomness = 20;
                if (choice == 2) randomness = 30;
            }

            LARAbotColour[0] *= colourDecay;
            // Each channel of the new colour is 0, 0.5 or 1, giving 27 possible colours including
            // black.
            if (rand.Next(randomness) == 0) LARAbotColour[0] = new Vector3(rand.Next(3) * 0.5f, rand.Next(3) * 0.5f, rand.Next(3) * 0.5f);

            Vector3 averageColour = new Vector3(0, 0, 0);
            // Walks from the last bot down to 1, so each bot copies its neighbour's colour before
            // that neighbour is overwritten; this shifts the chain one place per call.
            for (byte i = (byte)(Androids.Game1.numLaraBots - 1); i > 0; i--)
            {
                LARAbotColour[i] = LARAbotColour[i - 1];
                averageColour += LARAbotColour[i];
            }

            // Light 6 gets the summed colour divided by the bot count; half the time it is then
            // forced black, which makes it flicker.
            Lighting.lightColour[6] = averageColour / Androids.Game1.numLaraBots;
            if (rand.Next(2) == 0) Lighting.lightColour[6] = new Vector3(0, 0, 0);
            Lighting.lightUsed[6] = true;
            Lighting.lightInScene[6] = true;
        }
    }

    /// <summary>
    /// Counts the speech timer down, sometimes starts a new clip, and overrides bot colours while a
    /// burst lasts.
    /// </summary>
    public static void VocaliseLARA()
    {
        if (LARAspeechTimer > 0) LARAspeechTimer--;
        // With the timer at 0, a burst starts with one in a hundred odds per call and lasts 70
        // calls.
        if (LARAspeechTimer == 0 && rand.Next(100) == 0)
        {
            LARAspeechTimer = 70;
            // When byteVar1 is above 20 a random clip from 0..8 plays; otherwise clip 9 plays.
            if (LevelModifier.byteVar1 > 20)
                Androids.Game1.LARAspeak[rand.Next(9)].Play(1.0f, 0, 0);
            else
                Androids.Game1.LARAspeak[9].Play(1.0f, 0, 0);
        }

        // During a burst, each call sets every enabled bot to white or to black with even odds,
        // overwriting the chain colours that AnimateLARA shifts.
        if (LARAspeechTimer > 0)
        {
            if (rand.Next(2) == 0)
            {
                for (byte i = 0; i < Androids.Game1.numLaraBots; i++)
                {
                    if (LARAbotEnabled[i])
                    {
                        LARAbotColour[i] = new Vector3(1, 1, 1);
                    }
                }
            }
            else
            {
                for (byte i = 0; i < Androids.Game1.numLaraBots; i++)
                {
                    if (LARAbotEnabled[i])
                    {
                        LARAbotColour[i] = new Vector3(0, 0, 0);
                    }
                }
            }
        }
    }

    #endregion
}
