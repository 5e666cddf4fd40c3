/*
 * Runs up to two player-thrown grenades, each held in one slot of the parallel arrays below.
 * MainGrenadeLoop walks both slots once per call and stores the slot in the shared gNum and its
 * light index in gNum97. The private methods and GrenadeBlast read those two fields instead of
 * taking parameters. A grenade is thrown on B, flies with drag and gravity, bounces off gameGrid
 * walls and beeps through a shrinking fuse. It then explodes: it damages robots and the player in
 * line of sight, flings and cuts robot parts, starts debris, bullets and smoke, and leaves a
 * fading flash that shakes the camera.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Androids;

class Grenade
{
    /// <summary>
    /// Each per-grenade array has two entries, one per slot, indexed by gNum.
    /// </summary>
    public static Vector3[] grenadePosition = new Vector3[2];
    private static Vector3[] grenadeMoveVector = new Vector3[2];
    public static Vector3[] grenadeColour = new Vector3[2];
    public static bool[] grenadeEnabled = new bool[2];
    /// <summary>
    /// grenadeTimer counts down the frames of the current interval. grenadeTimerStart is that
    /// interval's length and drops by one after each interval; when it reaches zero the grenade
    /// explodes.
    /// </summary>
    static byte[] grenadeTimer = new byte[2];
    static byte[] grenadeTimerStart = new byte[2];
    /// <summary>
    /// True while the slot's explosion flash is fading; it stops the loop from switching the slot's
    /// light off.
    /// </summary>
    static bool[] grenadeLighting = new bool[2];
    static byte gNum;
    /// <summary>
    /// Set by a throw and cleared only once B is up, so holding B throws just one grenade.
    /// </summary>
    public static bool Binterlock = false;
    /// <summary>
    /// Grenade slots 0 and 1 own light indices 97 and 98 in Lighting's arrays.
    /// </summary>
    static byte gNum97;
    /// <summary>
    /// Remaining grenades; HUD info models 5 and 6 show this count.
    /// </summary>
    public static byte grenades = 2;
    /// <summary>
    /// Indexed by robot 0 to robots and by limb; GrenadeBlast sets limbs 1 to 5.
    /// </summary>
    public static bool[,] limbCut = new bool[Game1.robots + 1, 6];
    static Random rand = new Random();
    /// <summary>
    /// Flash strength: 1 at the explosion, multiplied by 0.97 each frame.
    /// </summary>
    static float[] grenadeAmbientLight = new float[2];
    /// <summary>
    /// The flare flag and scale are shared by both slots.
    /// </summary>
    public static bool grenadeFlareEnabled = false;
    public static float grenadeFlareScale;
    static int randX;
    static int randY;
    static int randZ;

    public static void MainGrenadeLoop()
    {
        if (!Kboard.B)
        {
            Binterlock = false;
        }

        for (gNum = 0; gNum < 2; gNum++)
        {
            gNum97 = (byte)(gNum + 97);

            if (!grenadeLighting[gNum])
            {
                // The light is switched off at the start of each pass unless the flash owns it. As
                // a result, the lights MoveGrenade turns on for beeps last a single frame.
                Lighting.lightUsed[gNum97] = false;
            }

            if (!Game1.playerDeadOrDying)
            {
                ThrowGrenade();
            }
            else
            {
                // A dying player disables grenades in flight without exploding them, but flashes
                // already running still fade out.
                grenadeEnabled[gNum] = false;
            }

            if (grenadeEnabled[gNum])
            {
                MoveGrenade();
            }

            if (grenadeLighting[gNum])
            {
                DoGrenadeFlash();
            }
        }
    }

    private static void DoGrenadeFlash()
    {
        // On about half the frames the light sits at a random point up to 200 units sideways and
        // 150 up from the grenade. Its colour is red 2 with a random green, scaled by the
        // strength. On the other frames it is off, which makes it flicker.
        if (rand.Next(2) == 0)
        {
            Lighting.lightUsed[gNum97] = true;
            Lighting.lightColour[gNum97] = (new Vector3(2, rand.Next(101) * 0.01f, 0)) * grenadeAmbientLight[gNum];
            Lighting.lightingPosition[gNum97] = grenadePosition[gNum] + new Vector3(rand.Next(401) - 200, rand.Next(151), rand.Next(401) - 200);
        }   
        else
        {
            Lighting.lightUsed[gNum97] = false;
        }

        Kboard.leftBigMotorSpeed = grenadeAmbientLight[gNum];

        // The camera jitters by up to 5 degrees times the strength, and the rumble motor follows
        // the strength.
        Camera.camAngle2 += (rand.Next(11) - 5) * grenadeAmbientLight[gNum];
        Camera.camAngle4 += (rand.Next(11) - 5) * grenadeAmbientLight[gNum];

        // At 0.97 per frame the strength drops below 0.1 after about 76 frames, which ends the
        // flash.
        grenadeAmbientLight[gNum] *= 0.97f;

        // At full strength the flare scale is 20 to 49. Squaring the strength makes it shrink
        // faster than the light does.
        grenadeFlareScale = grenadeAmbientLight[gNum] * grenadeAmbientLight[gNum] * (20 + rand.Next(30));

        // The flare flag is cleared here even if the other slot's flash is still running.
        if (grenadeAmbientLight[gNum] < 0.1f)
        {
            grenadeLighting[gNum] = false;
            Lighting.lightUsed[gNum97] = false;
            grenadeAmbientLight[gNum] = 0;
            Kboard.leftBigMotorSpeed = 0;
            grenadeFlareEnabled = false;
        }
    }

    private static void ThrowGrenade()
    {
        // The interlock set here also stops the second slot from throwing in the same pass.
        if ((Kboard.B) && (!Binterlock) && (!grenadeEnabled[gNum]) && (grenades > 0))
        {
            Binterlock = true;
            grenadeEnabled[gNum] = true;
            // The fuse runs intervals of 12, 11, down to 1 frames, 78 frames in all. Every
            // interval except the last one frame long has a beep.
            grenadeTimerStart[gNum] = 12;
            grenadeTimer[gNum] = grenadeTimerStart[gNum];
            Lighting.lightingRange[gNum97] = 600;
            Lighting.lightColour[gNum97] = new Vector3(1, 0.5f, 0); 

            grenades--;

            // Info models 5 and 6 are bright yellow for each grenade still held and dim once it
            // has been thrown.
            if (grenades == 2)
            {
                Game1.infoModelColour[5] = new Vector3(0.75f, 0.75f, 0);
                Game1.infoModelColour[6] = new Vector3(0.75f, 0.75f, 0);
            }

            if (grenades == 1)
            {
                Game1.infoModelColour[5] = new Vector3(0.75f, 0.75f, 0);
                Game1.infoModelColour[6] = new Vector3(0.2f, 0.2f, 0);
            }

            if (grenades == 0)
            {
                Game1.infoModelColour[5] = new Vector3(0.2f, 0.2f, 0);
                Game1.infoModelColour[6] = new Vector3(0.2f, 0.2f, 0);
            }

            // Pitch from camAngle4, then yaw from camAngle2, both in degrees; it turns view-space
            // offsets into world space.
            Matrix aimMatrix = Matrix.CreateRotationX(MathHelper.ToRadians(-Camera.camAngle4)) * Matrix.CreateRotationY(MathHelper.ToRadians(Camera.camAngle2));

            // The grenade starts at a fixed offset from the camera that rotates with the view.
            grenadePosition[gNum] = Game1.cameraPosition + Vector3.Transform(new Vector3(10, -15, 0), aimMatrix);

            byte throwLift;

            // Speed is 14 along the aim. With gravity on, 6 more goes upward in view space, so the
            // throw arcs.
            if (Game1.gravityEnabled)
            {
                throwLift = 6;
            }
            else
            {
                throwLift = 0;
            }

            grenadeMoveVector[gNum] = Vector3.Transform(new Vector3(0, throwLift, 14), aimMatrix);
        }
    }

    private static void MoveGrenade()
    {
        // Drag takes 1% off the horizontal speed each frame; vertical speed changes only through
        // gravity and bounces.
        grenadeMoveVector[gNum].X *= 0.99f;
        grenadeMoveVector[gNum].Z *= 0.99f;

        if (Game1.gravityEnabled)
        {
            grenadeMoveVector[gNum].Y -= 0.4f;
        }

        grenadePosition[gNum] += grenadeMoveVector[gNum];

        // The collision check runs after the move, so it pushes the grenade back out of any wall
        // it has entered.
        WallCollision();

        // Grey by default; the grenade is orange only on the beep and interval-end frames below.
        grenadeColour[gNum] = new Vector3(0.2f, 0.2f, 0.2f);

        grenadeTimer[gNum]--;

        // The beep's pitch is (15 - interval) / 15. It rises from 0.2 in the 12-frame interval to
        // about 0.87 in the 2-frame interval.
        if (grenadeTimer[gNum] == 1)
        {
            grenadeColour[gNum] = new Vector3(1.0f, 0.5f, 0.0f);
            Lighting.lightUsed[gNum97] = true;
            Lighting.lightingPosition[gNum97] = grenadePosition[gNum];

            Audio.AudioEmitterPosition = grenadePosition[gNum];
            Audio.AudiovolumeRange = 1200;
            Audio.GetVolumeAndPan();
            Game1.bombBleep.Play(Audio.AudioEmitterVolume * 0.48f, (15 - grenadeTimerStart[gNum]) / 15f, Audio.AudioEmitterPan);

            // Each beep alerts every operational, not-yet-alerted robot that is within fog
            // distance and can see the grenade. The robot heads to the waypoint nearest the
            // player, gets a countdown of 4 to 7, and may speak.
            for (byte i = 0; i <= Game1.robots; i++)
            {
                if ((RobotAI.robotOperational[i]) && (!RobotAI.robotAlerted[i]))
                {
                    float grenadeDist = Vector3.Distance(Game1.robotPosition[i], grenadePosition[gNum]);

                    if (grenadeDist < Game1.fogEnd)
                    {
                        RobotAI.LOSpos1 = Game1.robotPosition[i];
                        RobotAI.LOSpos2 = grenadePosition[gNum];
                        RobotAI.PerformTrueVisionLOScheck();

                        if (RobotAI.LOS)
                        {
                            RobotAI.robotAlerted[i] = true;
                            RobotAI.botTargetWaypoint[i] = RobotAI.waypointNearestToPlayer;
                            RobotAI.botActionCountdownTimer[i] = (byte)(4 + rand.Next(4));

                            Audio.AudioEmitterPosition = Game1.robotPosition[i];
                            Audio.AudiovolumeRange = 1200;
                            Audio.GetVolumeAndPan();

                            // Values run from 0 to 2, and 2 plays no line.
                            byte voiceLine = (byte)(rand.Next(3));

                            if (voiceLine == 0)
                            {
                                // Pitch varies between -0.1 and 0.1; the speech timer keeps the
                                // robot marked as speaking.
                                Game1.humanoid.Play(Audio.AudioEmitterVolume * RobotAI.robotVolumeAttenuation[i] * 0.8f, (rand.Next(21) * 0.01f) - 0.1f, Audio.AudioEmitterPan);
                                RobotAI.robotSpeaking[i] = true;
                                RobotAI.robotSpeechTimer[i] = 78;
                            }

                            if (voiceLine == 1)
                            {
                                Game1.intruder.Play(Audio.AudioEmitterVolume * RobotAI.robotVolumeAttenuation[i] * 0.8f, (rand.Next(21) * 0.01f) - 0.1f, Audio.AudioEmitterPan);
                                RobotAI.robotSpeaking[i] = true;
                                RobotAI.robotSpeechTimer[i] = 35;
                            }
                        }
                    }
                }
            }
        }

        // End of an interval: the next one is one frame shorter.
        if (grenadeTimer[gNum] == 0)
        {
            grenadeColour[gNum] = new Vector3(1.0f, 0.5f, 0.0f);
            Lighting.lightUsed[gNum97] = true;
            Lighting.lightingPosition[gNum97] = grenadePosition[gNum];
            grenadeTimerStart[gNum]--;
            grenadeTimer[gNum] = grenadeTimerStart[gNum];
        }

        // Reached when the 1-frame interval ends, on the 78th move.
        if (grenadeTimerStart[gNum] == 0)
        {
            grenadeFlareEnabled = true;
            grenadeEnabled[gNum] = false;
            Lighting.lightUsed[gNum97] = true;
            Lighting.lightColour[gNum97] = new Vector3(1.0f, 1.0f, 1.0f);

            Audio.AudioEmitterPosition = grenadePosition[gNum];
            Audio.AudiovolumeRange = 1200;
            Audio.GetVolumeAndPan();
            Game1.explosion.Play(Audio.AudioEmitterVolume * 0.8f, 0, Audio.AudioEmitterPan);

            Gun.inputGrenadePosition = grenadePosition[gNum];
            // GDnum gets 65 to 79 and BCnum gets 40 before Gun's grenade initialisers run.
            Gun.GDnum = (byte)(rand.Next(15) + 65);
            Gun.InitializeGrenadeDebris();
            Gun.BCnum = 40;
            Gun.InitializeGrenadeBullets();

            GrenadeBlast();

            // Starts the flash that DoGrenadeFlash fades on later passes.
            grenadeLighting[gNum] = true;
            grenadeAmbientLight[gNum] = 1;

            Smoke.StartSmoke();
        }
    }

    /// <summary>
    /// Uses the slot in gNum, so it must run inside MainGrenadeLoop's pass over that slot.
    /// </summary>
    public static void GrenadeBlast()
    {
        // Line of sight is tested from 20 units above the grenade to 15 units above the robot's
        // part 1.
        RobotAI.LOSpos1 = grenadePosition[gNum] + new Vector3(0, 20, 0);
        float grenadeDist;

        for (byte n = 1; n <= Game1.robots; n++)
        {
            grenadeDist = Vector3.Distance(Game1.botModelPosition[n, 1], grenadePosition[gNum]);

            if (grenadeDist < 400)
            {
                RobotAI.LOSpos2 = Game1.botModelPosition[n, 1] + new Vector3(0, 15, 0);
                RobotAI.PerformAbsoluteLOScheck();

                if (RobotAI.LOS)
                {
                    // Damage falls off linearly: at distance 300 it is (400-300)*0.5 = 50, and it
                    // is capped at 127, the most an sbyte holds. Health is sbyte, so it is clamped
                    // to 0 afterwards.
                    RobotAI.robotHealth[n] -= (sbyte)Math.Min(127f, Math.Abs((400 - grenadeDist) * 0.5f));

                    if (RobotAI.robotHealth[n] < 0)
                    {
                        RobotAI.robotHealth[n] = 0;
                    }
                }

                // Robots that are dead or not operational within 400 units are flung, even without
                // line of sight.
                if ((RobotAI.robotHealth[n] <= 0) || (!RobotAI.robotOperational[n]))
                {
                    byte j;
                    Vector3 tempVector;

                    // Pushes the 11 odd-numbered parts, 1 to 21, straight away from the grenade.
                    for (j = 1; j <= 21; j += 2)
                    {
                        tempVector = Game1.botModelPosition[n, j] - grenadePosition[gNum];

                        tempVector.Normalize();

                        // The force is (400 / distance) squared, capped at 25. At distance 200 it
                        // is 4; at distance 80 or less it is 25.
                        moveForce = 400 / grenadeDist;
                        moveForce *= moveForce;
                        
                        if (moveForce > 25)
                        {
                            moveForce = 25;
                        }

                        Game1.botModelSpeed[n, j] += tempVector * moveForce;
                    }

                    // Each part also gets a random kick: X and Z from -10 to 10, Y from 2 to 7.
                    RandomizeXYZ(); Game1.botModelSpeed[n, 1] += new Vector3(randX, randY, randZ);
                    RandomizeXYZ(); Game1.botModelSpeed[n, 3] += new Vector3(randX, randY, randZ);
                    RandomizeXYZ(); Game1.botModelSpeed[n, 5] += new Vector3(randX, randY, randZ);
                    RandomizeXYZ(); Game1.botModelSpeed[n, 7] += new Vector3(randX, randY, randZ);
                    RandomizeXYZ(); Game1.botModelSpeed[n, 9] += new Vector3(randX, randY, randZ);
                    RandomizeXYZ(); Game1.botModelSpeed[n, 11] += new Vector3(randX, randY, randZ);
                    RandomizeXYZ(); Game1.botModelSpeed[n, 13] += new Vector3(randX, randY, randZ);
                    RandomizeXYZ(); Game1.botModelSpeed[n, 15] += new Vector3(randX, randY, randZ);
                    RandomizeXYZ(); Game1.botModelSpeed[n, 17] += new Vector3(randX, randY, randZ);
                    RandomizeXYZ(); Game1.botModelSpeed[n, 19] += new Vector3(randX, randY, randZ);
                    RandomizeXYZ(); Game1.botModelSpeed[n, 21] += new Vector3(randX, randY, randZ);

                    // Closer blasts cut more limbs. Force 25 gives odds 2, a 1 in 2 chance per
                    // limb; force 4 gives 21 / 3 + 2 = 9, a 1 in 9 chance.
                    byte cutOdds = (byte)(((25 - moveForce) / 3) + 2);

                    // Each of the five limbs rolls on its own. A cut hides a model object and
                    // stops the robot from being repaired.
                    if (rand.Next(cutOdds) == 0)
                    {
                        limbCut[n, 1] = true;
                        Game1.botObjectUsed[n, 4] = false;
                        RobotAI.repairPossible[n] = false;
                    }

                    if (rand.Next(cutOdds) == 0)
                    {
                        limbCut[n, 2] = true;
                        Game1.botObjectUsed[n, 6] = false;
                        RobotAI.repairPossible[n] = false;
                    }

                    if (rand.Next(cutOdds) == 0)
                    {
                        limbCut[n, 3] = true;
                        Game1.botObjectUsed[n, 10] = false;
                        RobotAI.repairPossible[n] = false;
                    }

                    if (rand.Next(cutOdds) == 0)
                    {
                        limbCut[n, 4] = true;
                        Game1.botObjectUsed[n, 14] = false;
                        RobotAI.repairPossible[n] = false;
                    }

                    if (rand.Next(cutOdds) == 0)
                    {
                        limbCut[n, 5] = true;
                        Game1.botObjectUsed[n, 18] = false;
                        RobotAI.repairPossible[n] = false;
                    }
                }
            }         
        }

        grenadeDist = Vector3.Distance(Game1.cameraPosition, grenadePosition[gNum]);

        if (grenadeDist < 400)
        {
            RobotAI.LOSpos1 = grenadePosition[gNum];
            RobotAI.LOSpos2 = Game1.cameraPosition;
            RobotAI.PerformAbsoluteLOScheck();

            if (RobotAI.LOS)
            {
                // Player damage uses the same falloff and cap as robots, capped to remaining
                // health so it cannot go negative.
                sbyte damage = (sbyte)Math.Min(127f, (400 - grenadeDist) * 0.5f);

                if (damage > Gun.playerHealth)
                {
                    damage = Gun.playerHealth;
                }

                Gun.playerHealth -= damage;
                // Both rumble motors go to full on any hit.
                Kboard.rightSmallMotorSpeed = 1;
                Kboard.leftBigMotorSpeed = 1;

                if (Gun.playerHealth > 0)
                {
                    // The cry's pitch is about -0.5, give or take 0.1, and the fog jumps straight
                    // to red.
                    Game1.playerHurtCry.Play(0.8f, ((rand.Next(11) - 5)*0.02f) - 0.5f, 0);
                    Game1.fogDestColour = new Vector3(10, 0, 0);
                    Game1.fogColour = Game1.fogDestColour;
                    Game1.fogDestStart = 0;
                    Game1.fogStart = 0;
                }
                else
                {
                    Gun.PlayerDeathInitialization();
                }

                // At health 100 the bar scale is -0.3 and the colour is green 0.77, red 0; at
                // health 0 the red is 0.77.
                Game1.infoModelScale[1].X = Gun.playerHealth * -0.003f;
                Game1.infoModelColour[1].Y = Gun.playerHealth * 0.0077f;
                Game1.infoModelColour[1].X = (100 - Gun.playerHealth) * 0.0077f;

                Vector3 tempVector = Game1.cameraPosition - grenadePosition[gNum];
                tempVector.Normalize();
                // The kick is 10 at distance 0 and 2.5 at 300. It pushes the camera sideways away
                // from the grenade and upward.
                float kickScale = (400 - grenadeDist) * 0.025f;
                Gun.camBulletKickX += tempVector.X * kickScale;
                Gun.camBulletKickZ += tempVector.Z * kickScale;
                Camera.camYspeed += kickScale;
                Camera.camAngle3 += kickScale;
            }
        }
    }

    public static void RandomizeXYZ()
    {
        randX = rand.Next(21) - 10;
        randY = rand.Next(6) + 2;
        randZ = rand.Next(21) - 10;
    }

    /// <summary>
    /// Holds the force from the last robot pushed; GrenadeBlast reads it to set cutOdds.
    /// </summary>
    static float moveForce = 0;

    static Vector3 probeVector = new Vector3();

    /// <summary>
    /// CheckCollision sets this to true but never clears it, so callers reset it before each probe
    /// they test.
    /// </summary>
    private static bool collision = false;

    /// <summary>
    /// Probes points 5 units from the grenade and reflects speed away from any solid cell found.
    /// Vertical probes run first, then horizontal ones.
    /// </summary>
    private static void WallCollision()
    {
        probeVector = new Vector3(0, -5, 0);
        collision = false;
        CheckCollision();

        // A floor under the grenade turns vertical speed upward and cuts all speed to 60%.
        if (collision)
        {
            grenadeMoveVector[gNum].Y = Math.Abs(grenadeMoveVector[gNum].Y) * 0.6f;
            grenadeMoveVector[gNum].X *= 0.6f;
            grenadeMoveVector[gNum].Z *= 0.6f;
        }
        else
        {
            probeVector = new Vector3(0, 5, 0);
            collision = false;
            CheckCollision();
            
            if (collision)
            {
                // A ceiling turns vertical speed downward without damping.
                grenadeMoveVector[gNum].Y = -Math.Abs(grenadeMoveVector[gNum].Y);
            }
            else
            {
                collision = false;

                // These diagonal downward probes only push the grenade out; their results change
                // no speed.
                probeVector = new Vector3(0, -3.535f, 3.535f);
                CheckCollision();

                probeVector = new Vector3(-3.535f, -3.535f, 0);
                CheckCollision();

                probeVector = new Vector3(3.535f, -3.535f, 0);
                CheckCollision();

                probeVector = new Vector3(0, -3.535f, -3.535f);
                CheckCollision();

                if (!collision)
                {
                    probeVector = new Vector3(2.886f, -2.886f, 3.535f);
                    CheckCollision();

                    probeVector = new Vector3(2.886f, -2.886f, -2.886f);
                    CheckCollision();

                    probeVector = new Vector3(-2.886f, -2.886f, -2.886f);
                    CheckCollision();

                    probeVector = new Vector3(-2.886f, -2.886f, 2.886f);
                    CheckCollision();
                }
            }
        }

        probeVector = new Vector3(0, 0, 5);
        collision = false;
        CheckCollision();

        if (collision)
        {
            // Each axis probe reflects only its own component, away from the wall, at 60%.
            grenadeMoveVector[gNum].Z = -Math.Abs(grenadeMoveVector[gNum].Z) * 0.6f;
        }

        probeVector = new Vector3(5, 0, 0);
        collision = false;
        CheckCollision();

        if (collision)
        {
            grenadeMoveVector[gNum].X = -Math.Abs(grenadeMoveVector[gNum].X) * 0.6f;
        }

        probeVector = new Vector3(0, 0, -5);
        collision = false;
        CheckCollision();

        if (collision)
        {
            grenadeMoveVector[gNum].Z = Math.Abs(grenadeMoveVector[gNum].Z) * 0.6f;
        }

        probeVector = new Vector3(-5, 0, 0);
        collision = false;
        CheckCollision();

        if (collision)
        {
            grenadeMoveVector[gNum].X = Math.Abs(grenadeMoveVector[gNum].X) * 0.6f;
        }

        // Here collision holds only the -X probe's result, because each axis probe resets it
        // first.
        if (!collision)
        {
            probeVector = new Vector3(-3.535f, 0, -3.535f);
            CheckCollision();

            probeVector = new Vector3(3.535f, 0, 3.535f);
            CheckCollision();

            probeVector = new Vector3(3.535f, 0, -3.535f);
            CheckCollision();

            probeVector = new Vector3(-3.535f, 0, 3.535f);
            CheckCollision();
        }

        Game1.loopExitBool = false;
    }

    private static void CheckCollision()
    {
        // Grid cells are 10 units, and a negative gameGrid value marks a solid cell. While the
        // probe point is in solid, the grenade steps back by 2% of the probe, 0.1 units for a
        // 5-unit probe. The loop stops after 254 steps, about 25 units in all.
        byte counter = 0;
        short wPosX;
        short wPosY;
        short wPosZ;

        while (true)
        {
            counter++;

            if (counter > 254)
            {
                break;
            }

            Vector3 tempVector = grenadePosition[gNum] + probeVector;

            // Casting to short truncates toward zero.
            wPosX = (short)(tempVector.X * 0.1f);
            wPosY = (short)(tempVector.Y * 0.1f);
            wPosZ = (short)(tempVector.Z * 0.1f);

            if (Game1.gameGrid[wPosX, wPosY, wPosZ] >= 0)
            {
                break;
            }
            else
            {
                collision = true;
                grenadePosition[gNum] -= probeVector * 0.02f;
            }
        }

        Game1.loopExitBool = false;
        return;
    }
}
