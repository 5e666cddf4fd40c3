/*
 * Computes lighting for scenery object 9, scenery objects, robots and bullet holes from a shared
 * table of 100 light slots. Each slot has a position, range and colour, plus two flags: lightUsed
 * marks it switched on and lightInScene marks it near enough to the camera. The Calculate methods
 * read lightInScene, so they rely on whatever GetNumberOfLightsInScene last set. Each one scans
 * slots 99 down to 1 and keeps, per target, the first three lights in range as direction and
 * colour pairs. LightingVariation switches and moves particular slots on certain levels. Slots
 * 76..90 form a pool handed out by GetNextAvailableLightNum and cleared by
 * TurnOffRobotFlareLights.
 */
using Microsoft.Xna.Framework;
using System;
using Androids;

class Lighting
{
    #region Variables

    /// <summary>
    /// Per scenery object, the direction from each of up to three lights to the object, in the
    /// order the lights were found. Index 9 is filled by CalculateGunLighting and 10 onward by
    /// CalculateSceneryLighting.
    /// </summary>
    public static Vector3[] lightingVector0 = new Vector3[Androids.Game1.numSceneryObjects + 1];
    public static Vector3[] lightingVector1 = new Vector3[Androids.Game1.numSceneryObjects + 1];
    public static Vector3[] lightingVector2 = new Vector3[Androids.Game1.numSceneryObjects + 1];

    /// <summary>
    /// Colours paired with lightingVector0..2, already scaled by distance falloff; a colour stays
    /// zero when fewer lights reach the object.
    /// </summary>
    public static Vector3[] lightingColour0 = new Vector3[Androids.Game1.numSceneryObjects + 1];
    public static Vector3[] lightingColour1 = new Vector3[Androids.Game1.numSceneryObjects + 1];
    public static Vector3[] lightingColour2 = new Vector3[Androids.Game1.numSceneryObjects + 1];

    public static Vector3[] objectEmissiveColour = new Vector3[Androids.Game1.numSceneryObjects + 1];

    /// <summary>
    /// The same three direction and colour pairs for robots, indexed 1..robots.
    /// </summary>
    public static Vector3[] robotLightingVector0 = new Vector3[Androids.Game1.robots + 1];
    public static Vector3[] robotLightingVector1 = new Vector3[Androids.Game1.robots + 1];
    public static Vector3[] robotLightingVector2 = new Vector3[Androids.Game1.robots + 1];

    public static Vector3[] robotLightingColour0 = new Vector3[Androids.Game1.robots + 1];
    public static Vector3[] robotLightingColour1 = new Vector3[Androids.Game1.robots + 1];
    public static Vector3[] robotLightingColour2 = new Vector3[Androids.Game1.robots + 1];

    /// <summary>
    /// The same pairs for bullet holes, indexed 0..bulletHoleNum inclusive.
    /// </summary>
    public static Vector3[] BHlightingVector0 = new Vector3[Androids.Game1.bulletHoleNum + 1];
    public static Vector3[] BHlightingVector1 = new Vector3[Androids.Game1.bulletHoleNum + 1];
    public static Vector3[] BHlightingVector2 = new Vector3[Androids.Game1.bulletHoleNum + 1];

    public static Vector3[] BHlightingColour0 = new Vector3[Androids.Game1.bulletHoleNum + 1];
    public static Vector3[] BHlightingColour1 = new Vector3[Androids.Game1.bulletHoleNum + 1];
    public static Vector3[] BHlightingColour2 = new Vector3[Androids.Game1.bulletHoleNum + 1];

    /// <summary>
    /// The light slot table. None of the scans below reads slot 0, so usable slot numbers start at
    /// 1.
    /// </summary>
    public static int[] lightingRange = new int[100];
    public static Vector3[] lightingPosition = new Vector3[100];
    public static Vector3[] lightColour = new Vector3[100];
    /// <summary>
    /// Number of used slots found within draw distance by the last GetNumberOfLightsInScene call.
    /// </summary>
    public static byte lightsInScene = 0;
    public static bool[] lightInScene = new bool[100];

    public static bool[] lightUsed = new bool[100];
    /// <summary>
    /// Copy of lightUsed taken by the previous DetectLightChange call, used to notice lights
    /// switched on or off.
    /// </summary>
    public static bool[] oldLightUsed = new bool[100];

    public static Vector3 ambientLight = new Vector3(0, 0, 0);

    /// <summary>
    /// Slot chosen by the last GetNextAvailableLightNum call from the pool 76..90.
    /// </summary>
    public static byte AvailableLightNum;

    #endregion

    static Random rand = new Random();

    /// <summary>
    /// Falloff multiplier: with 3, intensity (range - dist) / range * 3 reaches the clamp of 1
    /// whenever dist is within a third of the range. Example with range 300: at dist 50, 250/300*3
    /// = 2.5, clamped to 1; at dist 250, 50/300*3 = 0.5.
    /// </summary>
    static byte overallLightingIntensity = 3;
    /// <summary>
    /// Upper clamp for every intensity, so one light adds at most its own colour to a place.
    /// </summary>
    static byte maxLightingIntensity = 1;

    /// <summary>
    /// X position given to light 5 on level 2, swept between 400 and 2000.
    /// </summary>
    static short light5X = 400;

    #region Methods

    /// <summary>
    /// Marks which used lights can reach within drawDistance of the camera. Only indices 90 down to
    /// 1 are scanned, so lights 91..99 keep whatever lightInScene value they last had.
    /// </summary>
    public static void GetNumberOfLightsInScene()
    {
        lightsInScene = 0;
        for (byte i = 90; i > 0; i--)
            if (lightUsed[i])
            {
                // Measures distance to the light's edge rather than its centre. A light 3000 units
                // from the camera with range 500 counts as 2500, so large lights stay in scene
                // from further away.
                Vector3 temp = Androids.Game1.cameraPosition - lightingPosition[i];
                float distance = temp.Length() - lightingRange[i];
                if (distance > Androids.Game1.drawDistance)
                {
                    lightInScene[i] = false;
                    continue;
                }

                lightInScene[i] = true;
                lightsInScene++;
            }
    }

    /// <summary>
    /// Sets Game1.lightChange when any slot from 1 to 99 was switched on or off since the last
    /// call. It then copies all 100 flags, so the next call compares against this one.
    /// </summary>
    public static void DetectLightChange()
    {
        Androids.Game1.lightChange = false;
        for (byte i = 99; i > 0; i--)
        {
            if (lightUsed[i] != oldLightUsed[i])
            {
                Androids.Game1.lightChange = true;
                break;
            }
        }

        for (byte i = 0; i < 100; i++)
        {
            oldLightUsed[i] = lightUsed[i];
        }
    }

    /// <summary>
    /// Lights scenery object 9 only while it is in use. Its three colours are reset first, so
    /// lights now out of range stop contributing.
    /// </summary>
    public static void CalculateGunLighting()
    {
        if (Androids.Game1.sceneryObjectUsed[9])
        {

            byte lightsHit = 0;
            Vector3 TEMP;

            lightingColour0[9] = new Vector3(0, 0, 0);
            lightingColour1[9] = new Vector3(0, 0, 0);
            lightingColour2[9] = new Vector3(0, 0, 0);

            // Scanning from 99 downward means higher slots claim the three places first when more
            // than three lights reach the object.
            for (byte loopCounter1 = 99; loopCounter1 > 0; loopCounter1--)
            {
                //Light must be enabled and in scene to be considered
                if (lightUsed[loopCounter1] && lightInScene[loopCounter1])
                {
                    // The vector points from the light to the object. It is normalised only after
                    // the range test, so until then its length is the distance.
                    TEMP = Androids.Game1.sceneryObjectPosition[9] - lightingPosition[loopCounter1];
                    float lightdist = TEMP.Length();

                    if (lightdist < lightingRange[loopCounter1])
                    {
                        lightsHit++;
                        // A fourth light in range ends the scan, so any further lights are
                        // ignored.
                        if (lightsHit > 3) break;

                        TEMP.Normalize();
                        // Linear falloff, 1 at the light's position and 0 at its range, then
                        // scaled and clamped.
                        float lightIntensity = lightingRange[loopCounter1] - lightdist;
                        lightIntensity /= lightingRange[loopCounter1];
                        lightIntensity *= overallLightingIntensity;
                        lightIntensity = MathHelper.Clamp(lightIntensity, 0, maxLightingIntensity);

                        // Only the matching place's colour is written. A place left unfilled this
                        // call keeps a zero colour but keeps its direction from an earlier call.
                        if (lightsHit == 1)
                        {
                            lightingVector0[9] = TEMP;
                            lightingColour0[9] += lightColour[loopCounter1] * lightIntensity;
                        }

                        if (lightsHit == 2)
                        {
                            lightingVector1[9] = TEMP;
                            lightingColour1[9] += lightColour[loopCounter1] * lightIntensity;
                        }

                        if (lightsHit == 3)
                        {
                            lightingVector2[9] = TEMP;
                            lightingColour2[9] += lightColour[loopCounter1] * lightIntensity;
                        }
                    }
                }
            }
        }

        Androids.Game1.loopExitBool = false;
    }

    /// <summary>
    /// Runs the same per-object scan as CalculateGunLighting for scenery objects 10 up to
    /// LevelEditor.maxObjectNum inclusive.
    /// </summary>
    public static void CalculateSceneryLighting()
    {
        Vector3 TEMP;

        for (short i = 10; i <= LevelEditor.maxObjectNum; i++)
        {
            // Objects that are clipped by the camera or not in use are skipped and keep their
            // previous lighting values.
            if (!Camera.camClipping[i] && Androids.Game1.sceneryObjectUsed[i])
            {
                byte lightsHit = 0;

                lightingColour0[i] = new Vector3(0, 0, 0);
                lightingColour1[i] = new Vector3(0, 0, 0);
                lightingColour2[i] = new Vector3(0, 0, 0);

                for (byte k = 99; k > 0; k--)
                {
                    //Light must be enabled and in scene to be considered
                    if (lightUsed[k] && lightInScene[k])
                    {
                        TEMP = Androids.Game1.sceneryObjectPosition[i] - lightingPosition[k];
                        float lightdist = TEMP.Length();

                        if (lightdist < lightingRange[k])
                        {
                            lightsHit++;
                            if (lightsHit > 3) break;

                            TEMP.Normalize();
                            float lightIntensity = lightingRange[k] - lightdist;
                            lightIntensity /= lightingRange[k];
                            lightIntensity *= overallLightingIntensity;
                            lightIntensity = MathHelper.Clamp(lightIntensity, 0, maxLightingIntensity);

                            if (lightsHit == 1)
                            {
                                lightingVector0[i] = TEMP;
                                lightingColour0[i] += lightColour[k] * lightIntensity;
                            }

                            if (lightsHit == 2)
                            {
                                lightingVector1[i] = TEMP;
                                lightingColour1[i] += lightColour[k] * lightIntensity;
                            }

                            if (lightsHit == 3)
                            {
                                lightingVector2[i] = TEMP;
                                lightingColour2[i] += lightColour[k] * lightIntensity;
                            }
                        }
                    }
                }
            }

            Androids.Game1.loopExitBool = false;
        }
    }

    /// <summary>
    /// Robot version of the scan; robots outside camera range keep their previous values.
    /// </summary>
    public static void CalculateRobotlighting()
    {
        for (byte i = 1; i <= Androids.Game1.robots; i++)
        {
            // Only robots in camera range are lit.
            if (RobotAI.robotInCameraRange[i])
            {
                byte lightsHit = 0;

                robotLightingColour0[i] = new Vector3(0, 0, 0);
                robotLightingColour1[i] = new Vector3(0, 0, 0);
                robotLightingColour2[i] = new Vector3(0, 0, 0);

                for (byte k = 99; k > 0; k--)
                {
                    //Light must be enabled and in scene to be considered
                    if (lightUsed[k] && lightInScene[k])
                    {
                        Vector3 TEMP = Androids.Game1.robotPosition[i] - lightingPosition[k];
                        float lightdist = TEMP.Length();

                        if (lightdist < lightingRange[k])
                        {
                            lightsHit++;
                            if (lightsHit > 3) break;

                            TEMP.Normalize();
                            float lightIntensity = lightingRange[k] - lightdist;
                            lightIntensity /= lightingRange[k];
                            // Robots use a fixed 1.5 instead of overallLightingIntensity, so full
                            // brightness needs dist within a third of the range. For example,
                            // range 300 at dist 150 gives 150/300*1.5 = 0.75.
                            lightIntensity *= 1.5f;
                            lightIntensity = MathHelper.Clamp(lightIntensity, 0, maxLightingIntensity);

                            if (lightsHit == 1)
                            {
                                robotLightingVector0[i] = TEMP;
                                robotLightingColour0[i] += lightColour[k] * lightIntensity;
                            }

                            if (lightsHit == 2)
                            {
                                robotLightingVector1[i] = TEMP;
                                robotLightingColour1[i] += lightColour[k] * lightIntensity;
                            }

                            if (lightsHit == 3)
                            {
                                robotLightingVector2[i] = TEMP;
                                robotLightingColour2[i] += lightColour[k] * lightIntensity;
                            }
                        }
                    }
                }
            }
            Androids.Game1.loopExitBool = false;
        }
    }

    /// <summary>
    /// Relights every bullet hole that is both visible and enabled, across indices
    /// 0..bulletHoleNum.
    /// </summary>
    public static void CalculateBulletHoleLighting()
    {
        Vector3 TEMP;

        for (byte i = 0; i <= Androids.Game1.bulletHoleNum; i++)
        {
            if (Gun.bulletHoleVisible[i] && Gun.bulletHoleEnabled[i])
            {
                byte lightsHit = 0;

                BHlightingColour0[i] = new Vector3(0, 0, 0);
                BHlightingColour1[i] = new Vector3(0, 0, 0);
                BHlightingColour2[i] = new Vector3(0, 0, 0);

                for (byte k = 99; k > 0; k--)
                {
                    //Light must be enabled and in scene to be considered
                    if (lightUsed[k] && lightInScene[k])
                    {
                        TEMP = Gun.bulletHolePos[i] - lightingPosition[k];
                        float lightdist = TEMP.Length();

                        if (lightdist < lightingRange[k])
                        // Turn Light ON
                        {
                            lightsHit++;
                            if (lightsHit > 3) break;
                            TEMP.Normalize();
                            float lightIntensity = lightingRange[k] - lightdist;
                            lightIntensity /= lightingRange[k];
                            lightIntensity *= overallLightingIntensity;
                            lightIntensity = MathHelper.Clamp(lightIntensity, 0, maxLightingIntensity);

                            if (lightsHit == 1)
                            {
                                BHlightingVector0[i] = TEMP;
                                BHlightingColour0[i] += lightColour[k] * lightIntensity;
                            }

                            if (lightsHit == 2)
                            {
                                BHlightingVector1[i] = TEMP;
                                BHlightingColour1[i] += lightColour[k] * lightIntensity;
                            }

                            if (lightsHit == 3)
                            {
                                BHlightingVector2[i] = TEMP;
                                BHlightingColour2[i] += lightColour[k] * lightIntensity;
                            }
                        }
                    }
                }
            }
            Androids.Game1.loopExitBool = false;
        }
    }

    /// <summary>
    /// Relights only the bullet hole at Gun.bulletHoleCounter, without the visible and enabled
    /// checks; the falloff and three-light limit are the same.
    /// </summary>
    public static void CalculateSingleBulletHoleLighting()
    {
        Vector3 TEMP;

        byte i = Gun.bulletHoleCounter;

        byte lightsHit = 0;

        BHlightingColour0[i] = new Vector3(0, 0, 0);
        BHlightingColour1[i] = new Vector3(0, 0, 0);
        BHlightingColour2[i] = new Vector3(0, 0, 0);

        for (byte k = 99; k > 0; k--)
        {
            //Light must be enabled and in scene to be considered
            if (lightUsed[k] && lightInScene[k])
            {
                TEMP = Gun.bulletHolePos[i] - lightingPosition[k];
                float lightdist = TEMP.Length();

                if (lightdist < lightingRange[k])
                // Turn Light ON
                {
                    lightsHit++;
                    if (lightsHit > 3) break;
                    TEMP.Normalize();
                    float lightIntensity = lightingRange[k] - lightdist;
                    lightIntensity /= lightingRange[k];
                    lightIntensity *= overallLightingIntensity;
                    lightIntensity = MathHelper.Clamp(lightIntensity, 0, maxLightingIntensity);

                    if (lightsHit == 1)
                    {
                        BHlightingVector0[i] = TEMP;
                        BHlightingColour0[i] += lightColour[k] * lightIntensity;
                    }

                    if (lightsHit == 2)
                    {
                        BHlightingVector1[i] = TEMP;
                        BHlightingColour1[i] += lightColour[k] * lightIntensity;
                    }

                    if (lightsHit == 3)
                    {
                        BHlightingVector2[i] = TEMP;
                        BHlightingColour2[i] += lightColour[k] * lightIntensity;
                    }
                }
            }
        }
        Androids.Game1.loopExitBool = false;
    }

    /// <summary>
    /// Applies per-level light effects; only levels 2, 9 and 10, chosen by
    /// LevelEditor.loadLevelNum, have a block here.
    /// </summary>
    public static void LightingVariation()
    {
        if (LevelEditor.loadLevelNum == 2)
        {
            // Light 4 flickers: each call it goes off with one in five odds and on with one in
            // five; the on roll is checked second and wins when both hit.
            if (rand.Next(5) == 0) lightUsed[4] = false;
            if (rand.Next(5) == 0) lightUsed[4] = true;

            // Light 5 slides along X by 20 per call through 420, 440, up to 2000; the next step,
            // 2020, exceeds the limit and resets it to 400.
            light5X += 20;
            if (light5X > 2000) light5X = 400;
            lightingPosition[5].X = light5X;
        }

        if (LevelEditor.loadLevelNum == 9)
        {
            // While switch 1 is on, lights 8..17 each flicker on their own with one in ten odds
            // per roll; with it off, all ten are held off.
            if (Switches.switchON[1])
            {
                for (byte i = 8; i <= 17; i++)
                {
                    if (rand.Next(10) == 0) lightUsed[i] = false;
                    if (rand.Next(10) == 0)
                    {
                        lightUsed[i] = true;
                        // Each time the on roll hits, a start sound plays from the light's
                        // position, using volume and pan from Audio.GetVolumeAndPan. It plays only
                        // when louder than 0.05 and the camera is below Y 150, even if the light
                        // was already on.
                        Audio.AudioEmitterPosition = lightingPosition[i];
                        Audio.AudiovolumeRange = 250;
                        Audio.GetVolumeAndPan();
                        if (Audio.AudioEmitterVolume > 0.05f && Androids.Game1.cameraPosition.Y < 150)
                            Androids.Game1.tubeStart.Play(Audio.AudioEmitterVolume * 0.28f, 0, Audio.AudioEmitterPan);
                    }
                }
            }
            else
                for (byte i = 8; i <= 17; i++) lightUsed[i] = false;
        }

        if (LevelEditor.loadLevelNum == 10)
        {
            // While gameLogic[3] is false, switches 1..8 drive lights 8, 3, 6, 7, 12, 11, 10 and 9
            // in that order. Switches 4 and 7 make their lights flicker with sound rather than
            // stay on. Once gameLogic[3] is true, these lights keep their last state. Light 6 is
            // the same slot that LARA.AnimateLARA colours and marks used.
            if (!LevelModifier.gameLogic[3])
            {
                if (Switches.switchON[1]) lightUsed[8] = true; else lightUsed[8] = false;
                if (Switches.switchON[2]) lightUsed[3] = true; else lightUsed[3] = false;
                if (Switches.switchON[3]) lightUsed[6] = true; else lightUsed[6] = false;
                if (Switches.switchON[4])
                {
                    if (rand.Next(10) == 0)
                    {
                        lightUsed[7] = true;
                        Audio.AudioEmitterPosition = lightingPosition[7];
                        Audio.AudiovolumeRange = 250;
                        Audio.GetVolumeAndPan();
                        if (Audio.AudioEmitterVolume > 0.05f)
                            Androids.Game1.tubeStart.Play(Audio.AudioEmitterVolume * 0.28f, 0, Audio.AudioEmitterPan);
                    }
                    if (rand.Next(10) == 0) lightUsed[7] = false;
                }
                else lightUsed[7] = false;
                if (Switches.switchON[5]) lightUsed[12] = true; else lightUsed[12] = false;
                if (Switches.switchON[6]) lightUsed[11] = true; else lightUsed[11] = false;
                if (Switches.switchON[7])
                {
                    if (rand.Next(10) == 0)
                    {
                        lightUsed[10] = true;
                        Audio.AudioEmitterPosition = lightingPosition[10];
                        Audio.AudiovolumeRange = 250;
                        Audio.GetVolumeAndPan();
                        if (Audio.AudioEmitterVolume > 0.05f)
                            Androids.Game1.tubeStart.Play(Audio.AudioEmitterVolume * 0.28f, 0, Audio.AudioEmitterPan);
                    }
                    if (rand.Next(10) == 0) lightUsed[10] = false;
                }
                else lightUsed[10] = false;
                if (Switches.switchON[8]) lightUsed[9] = true; else lightUsed[9] = false;
            }

            // Pull Light Up Tube Down When Tybrus Approaches Lift.
            if (RobotAI.currentBot == 3 || RobotAI.currentBot == 6) // If Robot Tybrus is nearby.
            {
                // While RobotAI.currentBot is 3 or 6, light 2 moves along Z by 100 per call,
                // wrapping from above 2000 back to 600.
                lightingPosition[2].Z += 100;
                if (lightingPosition[2].Z > 2000) lightingPosition[2].Z = 600;
            }
        }
    }

    /// <summary>
    /// Picks the highest free slot from 90 down to 76. When all fifteen are in use,
    /// AvailableLightNum keeps its previous value.
    /// </summary>
    public static void GetNextAvailableLightNum()
    {
        for (byte i = 90; i >= 76; i--)
        {
            if (!lightUsed[i])
            {
                AvailableLightNum = i;
                break;
            }
        }
    }

    /// <summary>
    /// Frees the whole pool 76..90 that GetNextAvailableLightNum hands out.
    /// </summary>
    public static void TurnOffRobotFlareLights()
    {
        for (byte i = 76; i <= 90; i++)
        {
            lightUsed[i] = false;
        }
    }

    #endregion
}
