/*
 * Runs two smoke particle systems that share parallel arrays of 60 slots. Slots 0–19 hold grenade
 * plumes: StartSmoke arms one of three origins, GenerateSmoke emits puffs from active origins into
 * free slots, and AnimateTheSmoke moves each puff in a local frame turned by the yaw from
 * CalculateTheOriginRotationAngles. Slots 20–59 are a ring of impact and muzzle puffs, filled by
 * the three Initialize methods and faded by AnimateBHsmoke. MainSmokeLoop runs every step once per
 * call, and computes the angles before the plume animation so positions use the current camera.
 */
using System;
using Androids;
using Microsoft.Xna.Framework;

class Smoke
{
    /// <summary>
    /// Each array is indexed by slot; the 20-entry arrays smokePos and smokeOriginNum serve only
    /// the plume slots 0–19.
    /// </summary>
    public static bool[] smokeActive = new bool[60];
    public static Vector3[] smokePos = new Vector3[20];
    public static Vector3[] smokeFinalPos = new Vector3[60];
    public static Vector3[] smokeMoveVector = new Vector3[60];
    public static float[] smokeZrotation = new float[60];
    static float[] smokeZrotationSpeed = new float[60];
    public static float[] smokeScaleX = new float[60], smokeScaleY = new float[60];
    public static float[] smokeAlpha = new float[60];
    public static short[] smokeTimer = new short[60];
    public static byte[] smokeOriginNum = new byte[20];
    public static bool[] smokeOriginActive = new bool[3];
    public static Vector3[] smokeOrigin = new Vector3[3];
   
    static byte smokeOriginCounter = 0;
    static float[] smokeOriginYrotation = new float[3];
    static byte[] smokeIntervalTimer = new byte[3];
    static short[] smokeOriginTimer = new short[3];
    static Random rand = new Random();
    /// <summary>
    /// Holds the last ring slot written. Each Initialize call advances it first, so the first puff
    /// lands in slot 21, and slot 20 is used only after wrapping from 59. Once 40 puffs are in
    /// flight, the oldest is overwritten even if it is still visible.
    /// </summary>
    static byte BHSMKcounter = 20;
    public static Vector3 BHSMKpos;

    public static void MainSmokeLoop()
    {
        GenerateSmoke();
        CalculateTheOriginRotationAngles();
        AnimateTheSmoke();
        AnimateBHsmoke();
    }
    static void CalculateTheOriginRotationAngles()
    {
        for (byte smokeNum = 0; smokeNum < 3; smokeNum++)
        {
            // Yaw of the direction from the camera to each origin, taken around the Y axis.
            Vector3 delta = smokeOrigin[smokeNum] - Game1.cameraPosition;
            smokeOriginYrotation[smokeNum] = (float)Math.Atan2(delta.X, delta.Z);
        }
    }
    /// <summary>
    /// The caller sets BHSMKpos and Gun.debrisReflectionNormal first, and the puff starts drifting
    /// along that normal.
    /// </summary>
    public static void InitializeBHsmoke()
    {
        BHSMKcounter++;
        if (BHSMKcounter > 59)
        {
            BHSMKcounter = 20;
        }
        smokeActive[BHSMKcounter] = true;
        smokeFinalPos[BHSMKcounter] = BHSMKpos;
        smokeMoveVector[BHSMKcounter] = Gun.debrisReflectionNormal;
        // A straight-down normal sends the puff downward, about ten times faster when gravity is
        // on: Y is 0 to -2.5 rather than 0 to -0.25.
        if (Gun.debrisReflectionNormal == new Vector3(0, -1, 0))
        {
            if (Game1.gravityEnabled)
            {
                smokeMoveVector[BHSMKcounter].Y = rand.Next(0, 26) * -0.1f;
            }
            else
            {
                smokeMoveVector[BHSMKcounter].Y = rand.Next(0, 26) * -0.01f;
            }
        }
        else
        {
            // For any other normal, Y is replaced with a small upward speed of 0 to 0.25 rather
            // than added to.
            smokeMoveVector[BHSMKcounter].Y = rand.Next(0, 26) * 0.01f;
        }
        // 0..50 × 0.02 − 0.5 gives a sideways jitter in the range ±0.5.
        smokeMoveVector[BHSMKcounter].X += rand.Next(0, 51) * 0.02f - 0.5f;
        smokeMoveVector[BHSMKcounter].Z += rand.Next(0, 51) * 0.02f - 0.5f;
        smokeScaleX[BHSMKcounter] = rand.Next(0, 31) * 0.1f + 1;
        smokeScaleY[BHSMKcounter] = rand.Next(0, 31) * 0.1f + 1;
        smokeZrotation[BHSMKcounter] = rand.Next(0, 63) * 0.1f;
        smokeZrotationSpeed[BHSMKcounter] = rand.Next(0, 51) * 0.001f - 0.025f;
        // Alpha of 1.0–1.3, minus 0.01 per frame in AnimateBHsmoke, keeps the puff alive for
        // 100–130 frames.
        smokeAlpha[BHSMKcounter] = rand.Next(0, 31) * 0.01f + 1;
    }
    public static void InitializeRobotGunSmoke()
    {
        BHSMKcounter++;
        if (BHSMKcounter > 59)
        {
            BHSMKcounter = 20;
        }
        smokeActive[BHSMKcounter] = true;
        smokeFinalPos[BHSMKcounter] = BHSMKpos;
        smokeScaleX[BHSMKcounter] = rand.Next(0, 26) * 0.005f + 0.125f;
        smokeScaleY[BHSMKcounter] = rand.Next(0, 26) * 0.005f + 0.125f;
        smokeMoveVector[BHSMKcounter] = Gun.debrisReflectionNormal;
        // Rank 1 robots get puffs five times larger, 0.625–1.25 instead of 0.125–0.25.
        if (RobotAI.robotRank[Gun.robotNumFiring] == 1)
        {
            smokeScaleX[BHSMKcounter] *= 5.0f;
            smokeScaleY[BHSMKcounter] *= 5.0f;
            smokeMoveVector[BHSMKcounter] *= 1.0f;
        }
        smokeMoveVector[BHSMKcounter].X += rand.Next(0, 51) * 0.01f - 0.25f;
        smokeMoveVector[BHSMKcounter].X += rand.Next(0, 51) * 0.01f - 0.25f;
        smokeMoveVector[BHSMKcounter].Z += rand.Next(0, 51) * 0.01f - 0.25f;
        smokeZrotation[BHSMKcounter] = rand.Next(0, 63) * 0.1f;
        smokeZrotationSpeed[BHSMKcounter] = rand.Next(0, 51) * 0.001f - 0.025f;
        // Alpha of 0.8–1.1 lasts 80–110 frames.
        smokeAlpha[BHSMKcounter] = rand.Next(0, 31) * 0.01f + 0.8f;
    }
    public static void InitializePlayerGunSmoke()
    {
        BHSMKcounter++;
        if (BHSMKcounter > 59)
        {
            BHSMKcounter = 20;
        }
        smokeActive[BHSMKcounter] = true;
        smokeFinalPos[BHSMKcounter] = BHSMKpos;
        smokeMoveVector[BHSMKcounter] = Gun.debrisReflectionNormal;
        smokeMoveVector[BHSMKcounter].X += rand.Next(0, 51) * 0.01f - 0.25f;
        smokeMoveVector[BHSMKcounter].X += rand.Next(0, 51) * 0.01f - 0.25f;
        smokeMoveVector[BHSMKcounter].Z += rand.Next(0, 51) * 0.01f - 0.25f;
        // This is the smallest variant, with scale 0.025–0.05 and alpha 0.4–0.6, so it lasts 40–60
        // frames.
        smokeScaleX[BHSMKcounter] = rand.Next(0, 26) * 0.001f + 0.025f;
        smokeScaleY[BHSMKcounter] = rand.Next(0, 26) * 0.001f + 0.025f;
        smokeZrotation[BHSMKcounter] = rand.Next(0, 63) * 0.1f;
        smokeZrotationSpeed[BHSMKcounter] = rand.Next(0, 51) * 0.001f - 0.025f;
        smokeAlpha[BHSMKcounter] = rand.Next(0, 21) * 0.01f + 0.4f;
    }
    static void AnimateBHsmoke()
    {
        for (byte smokeNum = 20; smokeNum < 60; smokeNum++)
        {
            if (smokeActive[smokeNum])
            {
                // The puff widens faster than it grows tall. Y speed gains 0.0075 each frame so it
                // rises, while horizontal drift loses 2% per frame.
                smokeScaleX[smokeNum] += 0.12f;
                smokeScaleY[smokeNum] += 0.04f;
                smokeFinalPos[smokeNum] += smokeMoveVector[smokeNum];
                smokeMoveVector[smokeNum].X *= 0.98f;
                smokeMoveVector[smokeNum].Y += 0.0075f;
                smokeMoveVector[smokeNum].Z *= 0.98f;
                smokeZrotation[smokeNum] += smokeZrotationSpeed[smokeNum];
                smokeAlpha[smokeNum] -= 0.01f;
                // The slot is freed once alpha reaches zero, so alpha alone sets each puff's
                // lifetime.
                if (smokeAlpha[smokeNum] <= 0.0f)
                {
                    smokeActive[smokeNum] = false;
                }
            }
        }
    }
    public static void GenerateSmoke()
    {
        for (byte originNum = 0; originNum < 3; originNum++)
        {
            if (smokeOriginActive[originNum])
            {
                // An origin emits for about 150 ticks. The tick that turns it off is still
                // processed, so it can still emit on that tick.
                smokeOriginTimer[originNum]++;
                if (smokeOriginTimer[originNum] > 150) { smokeOriginActive[originNum] = false; }
                smokeIntervalTimer[originNum]++;
                // A puff is emitted every 11 ticks. StartSmoke primes this timer at 100, so the
                // first puff comes on the first tick. Puffs then fall on ticks 1, 12, …, 144,
                // which gives 14 per origin.
                if (smokeIntervalTimer[originNum] > 10)
                {
                    smokeIntervalTimer[originNum] = 0;
                    byte smokeNum;
                    // Finds the first free plume slot. If all 20 are busy, smokeNum ends at 20 and
                    // no puff is made.
                    for (smokeNum = 0; smokeNum < 20; smokeNum++)
                    {
                        if (!smokeActive[smokeNum]) { break; }
                    }
                    if (smokeNum <= 19)
                    {
                        smokeActive[smokeNum] = true;
                        smokeOriginNum[smokeNum] = originNum;
                        smokePos[smokeNum] = new Vector3(0.0f);
                        // The local velocity has a lateral X of ±0.225 and an upward Y of
                        // 0.3–1.09. Its Z, taken from the slot index, runs from −0.9 to 1.0, so
                        // puffs fan out along the camera axis.
                        smokeMoveVector[smokeNum] = new Vector3((rand.Next(0, 31) - 15) * 0.015f, rand.Next(0, 80) * 0.01f + 0.3f, (smokeNum - 9) * 0.1f);
                        smokeZrotation[smokeNum] = rand.Next(0, 63) * 0.1f;
                        // The spin direction follows the sideways drift, and a zero X drift gives
                        // no spin.
                        smokeZrotationSpeed[smokeNum] = rand.Next(0, 26) * 0.0007f * Math.Sign(smokeMoveVector[smokeNum].X);
                        smokeScaleX[smokeNum] = rand.Next(0, 11) + 5;
                        smokeScaleY[smokeNum] = rand.Next(0, 11) + 20;
                        // The puff starts invisible and fades in during AnimateTheSmoke.
                        smokeAlpha[smokeNum] = 0.0f;
                        smokeTimer[smokeNum] = 0;
                    }
                    // This is cleared each time an interval elapses, even when no slot was free.
                    Game1.loopExitBool = false;
                }
            }
        }
    }
    public static void AnimateTheSmoke()
    {
        for (byte smokeNum = 0; smokeNum < 20; smokeNum++)
        {
            if (smokeActive[smokeNum])
            {
                smokeTimer[smokeNum]++;
                if (smokeTimer[smokeNum] > 451) { smokeActive[smokeNum] = false; }
                // Over 20 ticks, 20 × 0.04 fades the puff in to an alpha of 0.8.
                if (smokeTimer[smokeNum] < 21) { smokeAlpha[smokeNum] += 0.04f; }
                if (smokeTimer[smokeNum] > 20) { smokeScaleY[smokeNum] *= 0.996f; }
                // Ticks 301–452 subtract about 0.005333 each, which is about 0.8 in total,
                // bringing alpha to near zero as the slot is freed.
                if (smokeTimer[smokeNum] > 300) { smokeAlpha[smokeNum] -= 0.005333f; }
                smokeScaleX[smokeNum] += 0.05f;
                smokeMoveVector[smokeNum].Y *= 0.995f;
                smokeZrotationSpeed[smokeNum] *= 0.996f;
                // Adding π makes CreateRotationY map local +Z to point from the origin toward the
                // camera. Because it is rebuilt each frame, the whole plume turns as the camera
                // moves.
                Matrix rotationMatrix = Matrix.CreateRotationY(smokeOriginYrotation[smokeOriginNum[smokeNum]] + (float)Math.PI);
                smokePos[smokeNum] += smokeMoveVector[smokeNum];
                // Only the local offset accumulates, and the world position is rebuilt from the
                // origin every frame.
                smokeFinalPos[smokeNum] = smokeOrigin[smokeOriginNum[smokeNum]] + Vector3.Transform(smokePos[smokeNum], rotationMatrix);
                smokeZrotation[smokeNum] += smokeZrotationSpeed[smokeNum];
            }
        }
    }
    public static void StartSmoke()
    {
        // The three origins are reused in turn. A fourth StartSmoke takes over the oldest, and
        // puffs still tied to that origin jump to the new position.
        smokeOriginCounter++;
        if (smokeOriginCounter > 2) { smokeOriginCounter = 0; }
        smokeOriginActive[smokeOriginCounter] = true;
        smokeOrigin[smokeOriginCounter] = Gun.inputGrenadePosition;
        smokeOriginTimer[smokeOriginCounter] = 0;
        smokeIntervalTimer[smokeOriginCounter] = 100;
    }
}
