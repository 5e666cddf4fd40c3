/*
 * Runs the player's and robots' weapons and everything their shots leave behind, once per frame.
 * MainGunLoop reads the camera angles and steps the reload, swap and pick-up tilt animations. It
 * then eases the gun model toward its hip or zoom pose, steps the bullets already in flight
 * through the voxel grid Game1.gameGrid, spawns new player and robot shots and moves debris.
 * Bullets, bullet holes, smoke puffs and debris live in static parallel arrays indexed by slot;
 * spawners claim the first slot whose enabled flag is false or advance a wrapping counter. Several
 * statics act as hidden parameters and must be set before the routine that reads them: bullet,
 * robotHitNum, botHitNum, debrisReflectionNormal, inputGrenadePosition, BCnum and GDnum.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using System;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Androids;
/// <summary>
/// Every member is static, so the class holds exactly one gun state, one bullet pool, one hole
/// ring, one smoke ring and one debris pool. These are shared by the player, every robot, grenades
/// and the end sequence. A spawner from any of these sources can take a slot that another source
/// filled earlier.
/// </summary>
class Gun
    {
      /// <summary>
      /// Sideways and vertical walk-bob offsets, recomputed each frame by GunBounce from camera
      /// speed. SelectgunPos adds them to both the target and the current gun position, and only
      /// when not zoomed.
      /// </summary>
      public static float gunMoveX ;
      public static float gunMoveY ;
      /// <summary>
      /// Gun pitch and yaw in radians. MainGunLoop and PositionGunDuringLoad rebuild them from the
      /// camera angles at the start of every frame. Reload, swap, pick-up and recoil then add
      /// offsets that last only until the next rebuild.
      /// </summary>
      public static float gunRotationX;
      public static float gunRotationY;
      /// <summary>
      /// Roll, used as the first factor of gunRotationMatrix. Nothing in this class assigns it, so
      /// it stays at its default of zero unless other code sets it.
      /// </summary>
      public static float gunRotationZ;
      /// <summary>
      /// Spin angle of gun 4's barrel in radians. It advances by cycloneBarrelSpeed/60 per frame
      /// and wraps by subtracting 6.283, about one full turn.
      /// </summary>
      public static float cycloneBarrelRotation;
      /// <summary>
      /// Spin-up level of gun 4's barrel, held between 0 and 30. It rises by one per frame while
      /// the trigger is held and falls by one otherwise, and it drives both the spin rate and the
      /// motor pitch.
      /// </summary>
      static byte cycloneBarrelSpeed;
      /// <summary>
      /// Current recoil angle offsets, eased each fire pulse toward destGunKickRotX/Y. Those
      /// targets are zeroed right after the easing, so a shot's random kick is approached briefly
      /// and then relaxes back to zero.
      /// </summary>
      static float gunKickRotX = 0;
      static float gunKickRotY = 0;
      static float destGunKickRotX = 0;
      static float destGunKickRotY = 0;
      static int scanX;        //used to convert vector3 contents to integers for access to gameGrid array
      static int scanY;        //used to convert vector3 contents to integers for access to gameGrid array
      static int scanZ;        //used to convert vector3 contents to integers for access to gameGrid array
        
      /// <summary>
      /// Target gun offset in camera space: X right, Y up, Z along the firing axis. SelectgunPos
      /// overwrites it every frame with the hip or zoom pose, and InterpolateGunPos eases gunPos
      /// toward it.
      /// </summary>
      static Vector3 gunDestPos = new Vector3(-0.4f, -0.74f, 1.4f);
      /// <summary>
      /// Eased gun offset in camera space. PositionTheGun subtracts gunKick from its Z, then turns
      /// it into the world position stored in Game1.sceneryObjectPosition[9].
      /// </summary>
      static Vector3 gunPos = gunDestPos;
      /// <summary>
      /// Muzzle-flash placement for the player's gun, set on the frame of a shot. MainGunLoop
      /// clears gunFlareEnabled every frame before firing, so the flash shows only on frames in
      /// which a bullet was spawned.
      /// </summary>
      public static Vector3 gunFlarePosition;
      public static Vector3 gunFlareScale;
      public static float gunFlareZrotation;
      /// <summary>
      /// Flash texture index, chosen per gun by SetGunParameters.
      /// </summary>
      public static byte gunFlareTextureNum = 1;
      public static bool gunFlareEnabled = false;
      /// <summary>
      /// Multipliers set by MoveBullets just before InitializeRobotDebris: 2 and 1 for an ordinary
      /// robot hit, 7 and 2 when a destroyed part is launched. A debrisBlastFactor above 2 also
      /// raises the robot debris count to 40.
      /// </summary>
      static byte debrisBlastFactor;
      static byte debrisScaleFactor;
      static Random rand = new Random();

     // bullet variables
      public static bool [] bulletEnabled = new bool [Game1.bulletHoleNum + 1];
      /// <summary>
      /// The bullet arrays are parallel and indexed by slot. Every spawner and MoveBullets walk
      /// only slots 0 to 49, matching the 50-entry bulletMoveVector; a slot counts as free while
      /// bulletEnabled is false.
      /// </summary>
      public static bool [] firstBulletPosition = new bool [Game1.bulletHoleNum+1];
      /// <summary>
      /// Player shots start with this flag true, so the player-hit test in MoveBullets ignores them
      /// until they have once been more than 25 units from the point 20 units below the camera.
      /// Robot and shrapnel bullets start false and can hit the player on their first step.
      /// </summary>
      static bool [] bulletStillNearPlayer = new bool [Game1.bulletHoleNum+1];
      public static Vector3 [] bulletPos = new Vector3 [Game1.bulletHoleNum+1];
        public static Vector3[] bulletScale = new Vector3[Game1.bulletHoleNum + 1];
        public static float[] bulletRotationX = new float[Game1.bulletHoleNum + 1];
        public static float[] bulletRotationY = new float[Game1.bulletHoleNum + 1];
        public static Vector3[] bulletColour = new Vector3[Game1.bulletHoleNum + 1];
       /// <summary>
       /// True for grenade shrapnel. BulletHoles then shifts the decal by 19 units instead of 7 and
       /// sizes it larger, and InitializeSceneryDebris spawns one large type 3 chunk instead of
       /// several chips.
       /// </summary>
       public static bool [] bulletIsBombBlast = new bool [Game1.bulletHoleNum+1];
       public static bool[] bulletHoleEnabled = new bool[Game1.bulletHoleNum + 1];
        public static bool[] bulletHoleVisible = new bool[Game1.bulletHoleNum + 1];
        public static Vector3 [] bulletHolePos = new Vector3 [Game1.bulletHoleNum+1];
       public static float [] bulletHoleScale = new float [Game1.bulletHoleNum+1];
        public static float[] bulletHoleRotationX = new float[Game1.bulletHoleNum + 1];
        public static float[] bulletHoleRotationY = new float[Game1.bulletHoleNum + 1];
        public static float[] bulletHoleRotationZ = new float[Game1.bulletHoleNum + 1];
       /// <summary>
       /// Glass object number the hole sits on, copied from Glass.glassObjectNum. MoveBullets
       /// resets that to 0 before every solid hit and sets the pane number for glass cells.
       /// </summary>
       public static byte [] bulletHoleSatOnObjectNum = new byte [Game1.bulletHoleNum+1];
       /// <summary>
       /// Ten-slot smoke ring shared by wall hits and robot hits. bulletSmokeCounter advances
       /// before each use and wraps from 9 to 0, so the eleventh puff overwrites the first.
       /// </summary>
       public static bool [] bulletSmokeUsed = new bool [10];
       public static byte[] bulletHoleTextureNumber = new byte [Game1.bulletHoleNum+1];
       public static Vector3[] bulletSmokePos = new Vector3[10];
       static Vector3[] bulletSmokeRefNormal = new Vector3[10];
       public static float[] bulletSmokeZscale = new float[10];
       public static float[] bulletSmokeRotationX = new float[10];
       public static float[] bulletSmokeRotationY = new float[10];
       public static float[] bulletSmokeRotationZ = new float[10];
       /// <summary>
       /// Per-step displacement of each bullet, applied 16 times a frame by MoveBullets. It is 10
       /// units long for player and robot shots and 4 units for grenade, laser-splash and
       /// end-sequence bullets.
       /// </summary>
       public static Vector3[] bulletMoveVector = new Vector3[50];
       /// <summary>
       /// Scratch differences shared by CalculateRobotsGunRotationAngles and the robot-hit smoke
       /// orientation in MoveBullets. Their values are only meaningful right after those writes.
       /// </summary>
       public static float diffX;
       public static float diffY;
       public static float diffZ;
       /// <summary>
       /// Ring index for bullet-hole decals. BulletHoles advances it before use and wraps it from
       /// past Game1.bulletHoleNum back to 0, so the oldest decal is reused.
       /// </summary>
       public static byte bulletHoleCounter;
       public static byte bulletSmokeCounter;
       /// <summary>
       /// Backward push on the gun along Z. A shot sets it to 0.1 to 5 depending on the gun, and
       /// the next fire pulse zeroes it, so it acts for one frame.
       /// </summary>
       static float gunKick = 0;
       /// <summary>
       /// Phase of the walk bob, advanced by camera forward speed in GunBounce and kept within 0 to
       /// 360.
       /// </summary>
       static float gunRunAngle;
       /// <summary>
       /// Rotation built by CalculateTheGunRotationMatrix from the gun's roll, pitch and yaw. It
       /// aims new bullets and places the flash and the sight point.
       /// </summary>
       public static Matrix gunRotationMatrix;
       public static Vector3 gunSightPosition;
       static float intSpeed = 0.3f; //used for weapon interpolation
       public static bool drawGunSight;
       /// <summary>
       /// Shared outward surface normal. BulletHoles sets it for wall hits, InitializeRobotDebris
       /// for robot hits, and the fire routines set it before gun smoke. The debris, smoke and
       /// ricochet initializers read whatever value was stored last.
       /// </summary>
       public static Vector3 debrisReflectionNormal;
       public static bool robotSpark;
       public static Vector3 sparkEmitterPosition;
       public static Vector3 inputGrenadePosition;
       /// <summary>
       /// Per-frame caps on sound playback; MainGunLoop zeroes all three every frame. Ricochets
       /// play for the first 4 scenery hits, robot gunshots for the first 5 shots and sparks for
       /// the first burst only.
       /// </summary>
       static byte ricochetSoundCounter;
       static byte gunSoundCounter;
       static byte sparkSoundCounter;
       /// <summary>
       /// Latch that stops one held Y press from repeating a swap or the hint message. It is
       /// cleared only when Y is released.
       /// </summary>
       static bool Yinterlock;
       static bool swapWeaponsEnabled;
       /// <summary>
       /// Hold-frame counter shared by the reload, swap and pick-up animations. Each animation sets
       /// it to 0 when starting and counts it during stage 2.
       /// </summary>
       public static byte reloadTimer;
       static bool reloadGo;
       /// <summary>
       /// Counts fire-pulse calls while the trigger is held. A bullet spawns only when it equals 1,
       /// and it resets once it reaches playerFireRate, so a rate of 3 gives one shot per three
       /// calls.
       /// </summary>
       static byte playerFireRateTimer;
       static byte playerFireRate;
       /// <summary>
       /// Latch for PlayerFirePulse2 that allows one blast per trigger pull; it is cleared when the
       /// trigger is released.
       /// </summary>
       static bool shotgunFireInterlock;

       /// <summary>
       /// Rounds left and spare clips per gun number 1 to 5. Guns 1 and 5 copy both counts into
       /// each other on every shot and reload, so they act as one supply.
       /// </summary>
       public static byte [] ammo = new byte [6];
       public static sbyte [] clips = new sbyte [6];
       /// <summary>
       /// Which of the two carry slots in gunNumUsed is active, 0 or 1; SwapWeapons flips it.
       /// </summary>
       public static byte gunYnum;
       public static byte gunNum;
       /// <summary>
       /// Gun numbers held in the two carry slots, with 0 meaning empty. gunNumUsed[gunYnum]
       /// selects every per-gun branch in this class.
       /// </summary>
       public static byte [] gunNumUsed = new byte [2];

        //debris variables

       public static bool [] debrisEnabled = new bool [Game1.debrisNum+1];
       /// <summary>
       /// Debris kind. 1 is scenery chips: stronger gravity, higher bounce, no colour fade. 2 is
       /// robot, steel and spark fragments. 3 is grenade and blast chunks with slower damping.
       /// </summary>
       public static byte [] debrisType = new byte [Game1.debrisNum+1];
       /// <summary>
       /// Set once a piece has played its ground-bounce sound, so that sound plays once per piece.
       /// Scenery and grenade debris spawning clears it.
       /// </summary>
       static bool [] debrisSoundPlayed = new bool [Game1.debrisNum+1];
       public static Vector3 [] debrisPosition = new Vector3 [Game1.debrisNum+1]; 
       static Vector3 [] debrisMovementVector = new Vector3 [Game1.debrisNum+1];
       public static Vector3 [] debrisDiffuseColour = new Vector3 [Game1.debrisNum+1]; 
       /// <summary>
       /// Vertical speed kept apart from debrisMovementVector, so gravity, the -19 floor and
       /// bounces act on it alone. MoveDebris adds it to Y after the horizontal move.
       /// </summary>
       static float [] debrisYspeed= new float [Game1.debrisNum+1];
       /// <summary>
       /// Which arm a robot fires from next: 0 uses parts 7 to 9, 1 uses parts 11 to 13.
       /// </summary>
       public static byte[] robotGunLR = new byte [Game1.robots+1];
       /// <summary>
       /// Player health from 0 to 100, held as an sbyte. MoveBullets subtracts 5 or 10 per hit and
       /// clamps at 0 before calling PlayerDeathInitialization.
       /// </summary>
       public static sbyte playerHealth = 100; 
       public static float[] debrisRotationX = new float[Game1.debrisNum + 1];
        public static float[] debrisRotationY = new float[Game1.debrisNum + 1];
        public static float[] debrisRotationXspeed = new float[Game1.debrisNum + 1];
        public static float[] debrisRotationYspeed = new float[Game1.debrisNum + 1];
        public static Vector3[] debrisScale = new Vector3[Game1.debrisNum + 1];
       /// <summary>
       /// Robot index read implicitly by RobotFirePulse and RobotFirePulse2; MainGunLoop sets it in
       /// its loop before each call.
       /// </summary>
       public static byte robotNumFiring;
       /// <summary>
       /// Slot of the bullet being resolved. MoveBullets sets it before BulletHoles and
       /// InitializeRobotDebris, and those routines and the debris initializers they call read it
       /// instead of taking a parameter.
       /// </summary>
       public static byte bullet;
       /// <summary>
       /// Robot index and part index of the latest robot hit, read by InitializeRobotDebris and by
       /// Robot's hit routines.
       /// </summary>
       public static byte robotHitNum;
       public static byte botHitNum;
       /// <summary>
       /// Per-hit flags set by MoveBullets from the grid value and read by BulletHoles. They choose
       /// between steel ricochet, glass pane, and scenery decal with debris.
       /// </summary>
       static bool steelHit;
       static bool glassHit;
       /// <summary>
       /// Muzzle pitch and yaw per robot and arm, computed by CalculateRobotsGunRotationAngles.
       /// They are copied into new robot bullets so the bullet models point along their flight.
       /// </summary>
       public static float [] robotRGunRotationX = new float [Game1.robots+1];
       public static float [] robotRGunRotationY = new float [Game1.robots+1];
       public static float [] robotLGunRotationX = new float [Game1.robots+1];
       public static float [] robotLGunRotationY = new float [Game1.robots+1];
       /// <summary>
       /// Camera shove accumulated on each non-fatal hit, half of the incoming bullet's step on X
       /// and Z.
       /// </summary>
       public static float camBulletKickX;
       public static float camBulletKickZ;

       /// <summary>
       /// Stage of the swap animation: 0 idle, 1 tilt out by 5 degrees per frame up to 45, 2 hold,
       /// 3 tilt back. pickUpWeaponsMode and reloadMode use the same stages, and all three share
       /// reloadXangle and reloadTimer.
       /// </summary>
       public static byte swapWeaponsMode;
       public static byte pickUpWeaponsMode;
       public static Vector3 gunScale = new Vector3(0.15f, 0.2f, 0.2f);
      public static byte reloadMode;
      /// <summary>
      /// Tilt in degrees added to both gun pitch and yaw during those animations. It steps by 5
      /// between 0 and 45, so as a byte it lands exactly on both ends.
      /// </summary>
      public static byte reloadXangle;
      /// <summary>
      /// Counts reminder sounds for an empty gun, so at most three play per trigger hold. It resets
      /// on trigger release and after a reload.
      /// </summary>
      static byte reloadReminderCounter;
      
    //robot gun variables
      public static byte [] robotFireRateTimer = new byte [Game1.robots+1];
      /// <summary>
      /// Frames between shots for each robot. robotFireRateTimer counts up to it in
      /// CreateRobotFirePulseAndSwapRobotFiringArm.
      /// </summary>
      public static byte [] robotFireRate = new byte [Game1.robots+1];
      
      /// <summary>
      /// Set for the one frame in which a robot is due to shoot; RobotFirePulse or RobotFirePulse2
      /// consume it.
      /// </summary>
      public static bool [] robotShoot = new bool [Game1.robots+1];
      /// <summary>
      /// Robot muzzle-flash point, 4 units past the muzzle part along the shot. Its rotation is
      /// copied from the bullet.
      /// </summary>
      public static Vector3 [] robotGunFlarePosition = new Vector3 [Game1.robots+1];
      public static float [] robotGunFlareRotationX = new float [Game1.robots+1];
      public static float [] robotGunFlareRotationY = new float [Game1.robots+1];

    
    
    /// <summary>
    /// Shrapnel count read by the grenade, laser and end-sequence bullet initializers. Callers set
    /// it just before the call (10 for a destroyed LARA bot, 3 for a laser splash); otherwise it
    /// keeps its last value.
    /// </summary>
    public static byte BCnum = 40;
    /// <summary>
    /// Wrapping slot index used only by InitializeEndSequenceGrenadeBullets.
    /// </summary>
    static byte bulletCounter;
    /// <summary>
    /// Debris ring index. Every debris initializer advances it and wraps it past Game1.debrisNum to
    /// 0, overwriting the oldest piece whether or not it is still moving.
    /// </summary>
    static byte debrisCounter;
    /// <summary>
    /// Piece count read by InitializeGrenadeDebris; MoveBullets sets it to 5 to 9 for a destroyed
    /// LARA bot.
    /// </summary>
    public static byte GDnum = 130;
   

        /// <summary>
        /// Per-frame entry point. While the player is alive it runs the animation stages, poses the
        /// gun, steps existing bullets and then spawns new shots, so a bullet fired this frame is
        /// first moved on the next call. Robots then fire in index order and debris moves last.
        /// Once the player is dead or dying only the pose, smoke, bullet and debris steps run, so
        /// shots and debris already in flight finish without any new firing.
        /// </summary>
        public static void MainGunLoop()
        {
            // The gun angles are rebuilt from the camera every frame, so every offset added later
            // in this call lasts one frame and must be added again to persist. That covers reload
            // tilt, swap tilt and recoil.
            gunRotationX = MathHelper.ToRadians(-Camera.camAngle3);
            gunRotationY = MathHelper.ToRadians(Camera.camAngle);
            // Zeroing these here makes the sound caps in the fire and debris routines apply per
            // frame.
            ricochetSoundCounter = 0;
            gunSoundCounter = 0;
            sparkSoundCounter = 0;
            if (!Game1.playerDeadOrDying)
            {
                SwapWeapons();
                PickUpWeapons();
                Reload();
                // GunBounce must run before SelectgunPos, which adds the new bob to the target.
                // InterpolateGunPos and PositionTheGun must run before firing so the muzzle
                // position read from Game1.sceneryObjectPosition[9] is current.
                GunBounce();
                SelectgunPos();
                InterpolateGunPos();
                PositionTheGun();
                AnimateBulletSmoke();
                MoveBullets();
                CalculateTheGunRotationMatrix();
                // Light 99 is the player's muzzle light. Switching it off here, and on only inside
                // a successful shot, makes it flash for just the frame of the shot.
                Lighting.lightUsed[99] = false;
                Lighting.lightInScene[99] = false;
                gunFlareEnabled = false;
                // Routing by gun number. Guns 1, 2 and 5 use the timed PlayerFirePulse, gun 3 uses
                // the one-blast-per-pull PlayerFirePulse2, and gun 4 is fired from the barrel
                // spin-up block below.
                if (gunNumUsed[gunYnum] < 3 || gunNumUsed[gunYnum] > 4)
                {
                    PlayerFirePulse();
                }
                if (gunNumUsed[gunYnum] == 3)
                {
                    PlayerFirePulse2();
                }
                // Sight point 100 units along the gun's firing axis from the gun model.
                gunSightPosition = Game1.sceneryObjectPosition[9] + Vector3.Transform(new Vector3(0, 0, 100), gunRotationMatrix);

                //cyclone gun only between loops
                if (gunNumUsed[gunYnum] == 4)
                {
                    // Barrel spin builds only while the trigger is held and no reload or swap is
                    // running; otherwise it winds down by one per frame.
                    if (Kboard.Rtrigger && reloadMode == 0 && swapWeaponsMode == 0)
                    {
                        if (cycloneBarrelSpeed < 30)
                        {
                            cycloneBarrelSpeed++;
                        }
                    }
                    else if (cycloneBarrelSpeed > 0)
                    {
                        cycloneBarrelSpeed--;
                    }

                    if (cycloneBarrelSpeed > 0)
                    {
                        // At full speed 30 the barrel turns 0.5 radians per frame; at speed 6 it
                        // turns 0.1.
                        cycloneBarrelRotation += cycloneBarrelSpeed / 60.0f;
                        if (cycloneBarrelRotation > 6.283f)
                        {
                            cycloneBarrelRotation -= 6.283f;
                        }
                        // Motor pitch runs from -1 at speed 0 through 0 at 15 to 1 at 30. The fire
                        // check above 0.9 therefore needs speed 29 or 30, so gun 4 starts firing
                        // only after about 29 frames of spin-up and then fires every frame the
                        // rate allows.
                        float cycloneMotorPitch = -1 + cycloneBarrelSpeed / 15.0f;
                        Game1.cycloneMotor.Play(0.32f, cycloneMotorPitch, 0);
                        //run fire pulse too if motors are running full pelt..
                        if (cycloneMotorPitch > 0.9f)
                        {
                            PlayerFirePulse();
                        }
                    }
                }
                //robot bullet fire pulse
                robotNumFiring = 1;
                // Robots are numbered from 1; robotNumFiring is the shared index the robot fire
                // routines read.
                while (robotNumFiring <= Game1.robots)
                {
                    // Rank 1 robots fire a five-pellet spread through RobotFirePulse2; every other
                    // rank fires single bullets.
                    if (RobotAI.robotRank[robotNumFiring] != 1)
                    {
                        RobotFirePulse();
                    }
                    else
                    {
                        RobotFirePulse2();
                    }
                    robotNumFiring++;
                }
                MoveDebris();

                // The sight point is hidden only while gun 1 is zoomed with LT.
                if (Kboard.Ltrigger && gunNumUsed[gunYnum] == 1)
                {
                    drawGunSight = false;
                }
                else
                { drawGunSight = true; }
               
            }

            else
            {
                // Dead branch: no input, no animation stages, no player or robot firing, but gun
                // pose, smoke, bullets and debris still advance.
                InterpolateGunPos();
                PositionTheGun();
                AnimateBulletSmoke();
                MoveBullets();
                CalculateTheGunRotationMatrix();
                MoveDebris();
                drawGunSight = false;
            }
        }
       

        /// <summary>
        /// Halves each active puff's length every frame and gives it a new random roll of 0 to 6
        /// radians. A puff is freed once its length drops below 1. A wall puff of 5 lasts three
        /// frames (2.5, 1.25, 0.625); a robot-hit puff of 15 lasts four.
        /// </summary>
        static void AnimateBulletSmoke()
        {
            for (byte bulletSmokeNum = 0; bulletSmokeNum < 10; bulletSmokeNum++)
            {
                if (bulletSmokeUsed[bulletSmokeNum])
                {
                    bulletSmokeZscale[bulletSmokeNum] *= 0.5f;
                    bulletSmokeRotationZ[bulletSmokeNum] = rand.Next(61) * 0.1f;

                    //if bullet smoke is small then turn it off
                    if (bulletSmokeZscale[bulletSmokeNum] < 1)
                    {
                        bulletSmokeUsed[bulletSmokeNum] = false;
                    }
                }
            }
        }

        /// <summary>
        /// For every robot, turns the vector from arm part 7 to muzzle part 9, and from 11 to 13
        /// for the other arm, into pitch and yaw. Pitch is minus the atan2 of height over
        /// horizontal length, and yaw is the atan2 of X over Z. For a direction (0, 1, 1) that
        /// gives pitch -45 degrees and yaw 0. The results orient robot bullets and their flashes.
        /// </summary>
        public static void CalculateRobotsGunRotationAngles()
        {
            for (byte i = 1; i <= Game1.robots; i++)
            {
                diffX = Game1.botModelPosition[i, 9].X - Game1.botModelPosition[i, 7].X;
                diffY = Game1.botModelPosition[i, 9].Y - Game1.botModelPosition[i, 7].Y;
                diffZ = Game1.botModelPosition[i, 9].Z - Game1.botModelPosition[i, 7].Z;
                float hyp = (float)Math.Sqrt(diffX * diffX + diffZ * diffZ);
                robotRGunRotationX[i] = -(float)Math.Atan2(diffY, hyp);
                robotRGunRotationY[i] = (float)Math.Atan2(diffX, diffZ);


                diffX = Game1.botModelPosition[i, 13].X - Game1.botModelPosition[i, 11].X;
                diffY = Game1.botModelPosition[i, 13].Y - Game1.botModelPosition[i, 11].Y;
                diffZ = Game1.botModelPosition[i, 13].Z - Game1.botModelPosition[i, 11].Z;

                hyp = (float)Math.Sqrt(diffX * diffX + diffZ * diffZ);
                robotLGunRotationX[i] = -(float)Math.Atan2(diffY, hyp);
                robotLGunRotationY[i] = (float)Math.Atan2(diffX, diffZ);
            }
        }

        /// <summary>
        /// Runs only the camera-angle rebuild and pose steps of MainGunLoop. This places and
        /// orients the gun model while loading, without input, animation stages, firing or bullets.
        /// </summary>
        public static void PositionGunDuringLoad()
        {
            gunRotationX = MathHelper.ToRadians(-Camera.camAngle3);
            gunRotationY = MathHelper.ToRadians(Camera.camAngle);
            GunBounce();
            SelectgunPos();
            InterpolateGunPos();
            PositionTheGun();
            CalculateTheGunRotationMatrix(); 
        }

        /// <summary>
        /// Handles the Y button. With only one gun it prints a four-line hint. With two guns it
        /// starts a tilt-out, hold, tilt-back animation that flips gunYnum at the 45 degree peak.
        /// The stage blocks are tested in the order 3, 2, 1, so a stage entered late in this call
        /// first runs on the next frame. Each call re-adds the current tilt because MainGunLoop
        /// rebuilds the gun angles every frame.
        /// </summary>
        static void SwapWeapons()
        {
            // Swapping needs both carry slots filled, since a gun number of 0 marks an empty slot.
            if (gunNumUsed[0] > 0 && gunNumUsed[1] > 0)
            { swapWeaponsEnabled = true; }
            else
            { swapWeaponsEnabled = false; }

            if (!Kboard.Y)
            { Yinterlock = false; }


            // Each message line, including the blank spacers, is written to
            // OverlayDisplay.stringOutput and pushed separately with AddToOutputStack.
            if (Kboard.Y && !swapWeaponsEnabled && !Yinterlock)
            {
                Yinterlock = true;
                OverlayDisplay.stringOutput = "";
                OverlayDisplay.AddToOutputStack();
                OverlayDisplay.stringOutput = "YOU ONLY HAVE THE SMG9";
                OverlayDisplay.AddToOutputStack();
                OverlayDisplay.stringOutput = "";
                OverlayDisplay.AddToOutputStack();
                OverlayDisplay.stringOutput = "SEARCH FOR ANOTHER GUN";
                OverlayDisplay.AddToOutputStack();
                
            }
            
            // A swap cannot start while a swap, reload or pick-up is already running, so the
            // shared reloadXangle and reloadTimer have one owner at a time.
            if (Kboard.Y && swapWeaponsEnabled && swapWeaponsMode == 0 && !Yinterlock && reloadMode == 0 && pickUpWeaponsMode == 0)
            {
                Yinterlock = true;
                swapWeaponsMode = 1;
                reloadXangle = 0;
                reloadTimer = 0;
            }

            //run if swap weapons mode 3
            if (swapWeaponsMode == 3)
            {
                // Tilt back by 5 degrees a frame; reaching 0 ends the swap and frees the shared
                // tilt.
                reloadXangle -= 5;
                if (reloadXangle <= 0)
                {

                    swapWeaponsMode = 0;
                    reloadXangle = 0;

                }
                gunRotationX += MathHelper.ToRadians(reloadXangle);
                gunRotationY += MathHelper.ToRadians(reloadXangle);

            }


            //run if swap weapons mode 2
            if (swapWeaponsMode == 2)
            {

                gunRotationX += MathHelper.ToRadians(reloadXangle);
                gunRotationY += MathHelper.ToRadians(reloadXangle);

                // The hold ends when the timer passes 25, that is after 26 frames.
                reloadTimer++;
                if (reloadTimer > 25)
                {
                    reloadTimer = 0;
                    swapWeaponsMode = 3;

                }
            }

            //run if swap weapons mode 1
            if (swapWeaponsMode == 1)
            {

                // Tilt out by 5 degrees a frame; from 0 it reaches 45 on the ninth call. There the
                // slot index flips (0 becomes 1, 1 becomes 0) while the gun is turned away, and
                // SetGunParameters loads the new model, tint, scale, HUD position and fire rate.
                reloadXangle += 5;
                gunRotationX += MathHelper.ToRadians(reloadXangle);
                gunRotationY += MathHelper.ToRadians(reloadXangle);

                if (reloadXangle >= 45)
                {
                    gunYnum += 1;
                    if (gunYnum > 1)
                    {
                        gunYnum = 0;
                    }
                    SetGunParameters();
                    swapWeaponsMode = 2;
                    Game1.reload.Play(0.4f, -1, 0);

                }
            }
        }

        /// <summary>
        /// Same three-stage tilt as SwapWeapons, run once pickUpWeaponsMode is 1. At the 45 degree
        /// peak the active gun is exchanged with the collectable in CollectableItems.swapItemSlot,
        /// using item type = gun number + 2. Picking up item type 6 gives gun 4, and dropping gun 1
        /// leaves item type 3 in the world.
        /// </summary>
        public static void PickUpWeapons()
        {
            //run if reload mode 3
            if (pickUpWeaponsMode == 3)
            {
                reloadXangle -= 5;
                if (reloadXangle <= 0)
                {

                    pickUpWeaponsMode = 0;
                    reloadXangle = 0;

                }
                gunRotationX += MathHelper.ToRadians(reloadXangle);
                gunRotationY += MathHelper.ToRadians(reloadXangle);

            }


            //run if reload mode 2
            if (pickUpWeaponsMode == 2)
            {

                gunRotationX += MathHelper.ToRadians(reloadXangle);
                gunRotationY += MathHelper.ToRadians(reloadXangle);

                reloadTimer++;
                if (reloadTimer > 25)
                {
                    reloadTimer = 0;
                    pickUpWeaponsMode = 3;

                }
            }

            //run if reload mode 1
            if (pickUpWeaponsMode == 1)
            {

                reloadXangle += 5;
                gunRotationX += MathHelper.ToRadians(reloadXangle);
                gunRotationY += MathHelper.ToRadians(reloadXangle);

                if (reloadXangle >= 45)
                {
                    // Keep the outgoing gun number before it is overwritten, so the item can be
                    // turned into that gun.
                    byte droppedGunNum = gunNumUsed[gunYnum];
                    gunNumUsed[gunYnum] = (byte)(CollectableItems.itemType[CollectableItems.swapItemSlot] - 2);
                    CollectableItems.itemType[CollectableItems.swapItemSlot] = (byte)(droppedGunNum + 2); // make sure correct frame of item model is used for this gun
                    SetGunParameters();
                    pickUpWeaponsMode = 2;
                    Game1.reload.Play(0.4f, -1, 0);

                }
            }
        }

        /// <summary>
        /// Loads the look and fire rate of gunNumUsed[gunYnum] into shared state: the gun model and
        /// tint go into scenery slot 9, which PositionTheGun moves. It also sets the HUD info bar
        /// position and refreshes the ammo digits. Gun 3 does not set playerFireRate and keeps the
        /// previous value, because its firing path, PlayerFirePulse2, uses an interlock instead.
        /// </summary>
        public static void SetGunParameters()
        {
            //machine gun
            if (gunNumUsed[gunYnum] == 1)
            {
                gunFlareTextureNum = 0;
                Game1.sceneryModel[9] = Game1.gunModel[1];
                Game1.sceneryObjectcolour[9] = new Vector3(0.75f, 0.75f, 0.75f);
                gunScale = new Vector3(0.15f, 0.15f, 0.2f);
                OverlayDisplay.infoBarPosition = new Vector3(0.75f, 0.1f, 2.5f);
                playerFireRate = 3;
            }

            //shotgun
            if (gunNumUsed[gunYnum] == 2)
            {
                gunFlareTextureNum = 2;
                Game1.sceneryModel[9] = Game1.gunModel[2];
                Game1.sceneryObjectcolour[9] = new Vector3(0.25f, 0.25f, 1f);
                gunScale = new Vector3(0.2f, 0.2f, 0.2f);
                OverlayDisplay.infoBarPosition = new Vector3(-0.75f, 0.75f, 5f);
                playerFireRate = 2;
            }

            //plasma rifle
            if (gunNumUsed[gunYnum] == 3)
            {
                gunFlareTextureNum = 1;
                Game1.sceneryModel[9] = Game1.gunModel[3];
                Game1.sceneryObjectcolour[9] = new Vector3(0.8f, 0.8f, 1f);
                gunScale = new Vector3(0.2f, 0.2f, 0.2f);
                OverlayDisplay.infoBarPosition = new Vector3(0f, 0.30f, 3f);
            }

            //cyclone rifle
            if (gunNumUsed[gunYnum] == 4)
            {
                gunFlareTextureNum = 0;
                Game1.sceneryModel[9] = Game1.gunModel[4];
                Game1.sceneryObjectcolour[9] = new Vector3(0.75f, 0.75f, 0.75f);
                gunScale = new Vector3(0.2f, 0.2f, 0.2f);
                OverlayDisplay.infoBarPosition = new Vector3(0f, 1f, 1.5f);
                playerFireRate = 1;
            }

            //SMG 9
            if (gunNumUsed[gunYnum] == 5)
            {
                gunFlareTextureNum = 1;
                Game1.sceneryModel[9] = Game1.gunModel[5];
                Game1.sceneryObjectcolour[9] = new Vector3(1f, 1f, 0.75f);
                gunScale = new Vector3(0.15f, 0.15f, 0.2f);
                OverlayDisplay.infoBarPosition = new Vector3(0.6f, 0f, 3f);
                playerFireRate = 2;
            }
            OverlayDisplay.CalculateTheAmmoDigitsToBeDisplayed();
        }
        /// <summary>
        /// Starts a reload on RB when nothing else is animating and a spare clip exists, then runs
        /// the same tilt-out, hold, tilt-back stages as swapping. The clip is spent and ammo
        /// refilled at the 45 degree peak, not at the press, so the refill happens while the gun is
        /// turned away.
        /// </summary>
        static void Reload()
        {
            reloadGo = false;
            //run if reload pressed or out of ammo
            if (gunNumUsed[gunYnum] != 3) // reload with spare clips and reload not in progress
            {
                if (Kboard.RB && reloadMode == 0 && ammo[gunNumUsed[gunYnum]] <= 10 && clips[gunNumUsed[gunYnum]] > 0 && swapWeaponsMode == 0 && pickUpWeaponsMode == 0)
                {
                    reloadGo = true;
                }
            }
            else //reload gun 3 only when ammo = 0, with spare clips and reload not in progress
            {
                if (Kboard.RB && reloadMode == 0 && ammo[gunNumUsed[gunYnum]] == 0 && clips[gunNumUsed[gunYnum]] > 0 && swapWeaponsMode == 0 && pickUpWeaponsMode == 0)
                {
                    reloadGo = true;
                }
            }
            // reloadGo is recomputed on every call. Holding RB after the animation has started
            // does nothing until reloadMode is back at 0.
            if (reloadGo)
            {
                reloadMode = 1;
                reloadXangle = 0;
                reloadTimer = 0;
            }

            //run if reload mode 3
            if (reloadMode == 3)
            {
                // As in SwapWeapons, stage 3 is tested before 2 and 2 before 1, so a stage entered
                // during a call first runs on the next one.
                reloadXangle -= 5;
                
                //run if reload mode off
                if (reloadXangle <= 0)
                {
                    
                    reloadMode = 0;
                    reloadXangle = 0;
                  
                }
                gunRotationX += MathHelper.ToRadians(reloadXangle);
                gunRotationY += MathHelper.ToRadians(reloadXangle);

            }


            //run if reload mode 2
            if (reloadMode == 2)
            {

                gunRotationX += MathHelper.ToRadians(reloadXangle);
                gunRotationY += MathHelper.ToRadians(reloadXangle);

                reloadTimer++;
                if (reloadTimer > 25)
                {
                    reloadTimer = 0;
                    reloadMode = 3;
                   
                }
            }

            //run if reload mode 1
            if (reloadMode == 1)
            {
                
                reloadXangle += 5;
                gunRotationX += MathHelper.ToRadians(reloadXangle);
                gunRotationY += MathHelper.ToRadians(reloadXangle);
                
                if (reloadXangle >= 45)
                {
                    reloadMode = 2;
                    Game1.reload.Play(0.4f, -0.6f, 0);
                    // clips is an sbyte per gun; the start condition required at least one clip,
                    // so this leaves it at 0 or more.
                    clips[gunNumUsed[gunYnum]]--;

                    //refill main ammo cache for this gun & reset clip counter on hud
                    if (gunNumUsed[gunYnum] == 1)
                    {
                        // Guns 1 and 5 share one supply. Both refill to 40, and the clip count is
                        // copied across so the HUD agrees whichever gun is shown.
                        ammo[1] = 40;
                        ammo[5] = 40;
                        clips[5] = clips[1];
                    }
                    if (gunNumUsed[gunYnum] == 2)
                    {
                        // Refill sizes per gun: 50 for gun 2, 12 for gun 3, 99 for gun 4.
                        ammo[2] = 50;
                    }
                    if (gunNumUsed[gunYnum] == 3)
                    {
                        ammo[3] = 12;
                    }
                    if (gunNumUsed[gunYnum] == 4)
                    {
                        ammo[4] = 99;
                    }
                    if (gunNumUsed[gunYnum] == 5)
                    {
                        ammo[1] = 40;
                        ammo[5] = 40;
                        clips[1] = clips[5];
                    }

                    OverlayDisplay.CalculateTheAmmoDigitsToBeDisplayed();
                    // A fresh clip re-arms the empty-gun reminder so it can sound again.
                    reloadReminderCounter = 0;
                }

            }
        }

        
    

    






    /// <summary>
    /// Timed fire for guns 1, 2, 5 and, at full spin, 4. It first eases the recoil and adds it to
    /// the gun angles. Then, when the trigger timer is on its first tick, it claims the first free
    /// bullet slot and spends a round. It aims the bullet along the freshly kicked gun matrix and
    /// sets the flash, muzzle light, smoke and sound for the gun. If all 50 slots are busy no
    /// bullet is made and no ammo is spent.
    /// </summary>
    static void PlayerFirePulse()
    {
        // SmoothStep with amount 0.2 moves 0.104 of the way (3t² − 2t³): a 10 degree target gains
        // 1.04 degrees this call. Because the targets are zeroed right after, the kick relaxes
        // from then on unless a new shot sets them again.
        gunKickRotX = MathHelper.SmoothStep(gunKickRotX, destGunKickRotX, 0.2f);
        gunKickRotY = MathHelper.SmoothStep(gunKickRotY, destGunKickRotY , 0.2f);

        gunRotationX += gunKickRotX;
        gunRotationY += gunKickRotY;
        // The recoil push lasts one frame; it is set again below only when a bullet spawns.
        gunKick = 0;
        destGunKickRotX = 0;
        destGunKickRotY = 0;


        // For gun 5 the whole fire block is skipped when rand.Next(7) returns 0, about one call in
        // seven, which roughens its rhythm. Other guns always enter.
        if (gunNumUsed[gunYnum] != 5 || rand.Next(7) != 0)
        {
            // Drops the green channel of info models 2 and 3 while the active gun is empty; the
            // reminder below raises it back to 1.
            if (ammo[gunNumUsed[gunYnum]] == 0)
            {
                Game1.infoModelColour[2].Y = 0;
                Game1.infoModelColour[3].Y = 0;
            }
            playerFireRateTimer++;
            // Releasing the trigger zeroes the timer, so the next press makes it 1 on the first
            // call and fires at once. The reminder count and rumble also reset.
            if (!Kboard.Rtrigger)
            {
                playerFireRateTimer = 0;
                reloadReminderCounter = 0;
                Kboard.leftBigMotorSpeed = 0;
            }
            // Fire only on timer value 1 with no reload or swap running; the pick-up animation
            // does not block firing here.
            if (Kboard.Rtrigger && playerFireRateTimer == 1 && reloadMode == 0 && swapWeaponsMode == 0)
            {
                if (ammo[gunNumUsed[gunYnum]] == 0) // reload reminder if no ammo
                {
                    Kboard.leftBigMotorSpeed = 0;

                    // At most three reminders per trigger hold, counted by reloadReminderCounter.
                    if (reloadReminderCounter < 3)
                    {
                        reloadReminderCounter++;
                        Game1.infoModelColour[2].Y = 1;
                        Game1.infoModelColour[3].Y = 1;
                        Game1.reloadReminder.Play(0.48f, 0, 0);
                    }
                }
                else
                {

                    //find bullet not in use to populated
                    for (byte bs = 0; bs < 50; bs++)
                    {
                        // First free slot wins; the break after filling it keeps this to one
                        // bullet per pulse.
                        if (!bulletEnabled[bs])
                        {
                            ammo[gunNumUsed[gunYnum]]--;
                            //machine gun and smg9 share ammo
                            if (gunNumUsed[gunYnum] == 1)
                            {
                                // Copy the count so guns 1 and 5 stay equal after every shot.
                                ammo[5] = ammo[1];
                            }
                            if (gunNumUsed[gunYnum] == 5)
                            {
                                ammo[1] = ammo[5];
                            }

                            OverlayDisplay.CalculateTheAmmoDigitsToBeDisplayed();
                            if (gunNumUsed[gunYnum] == 3)
                            {
                                Camera.camAngle3++;

                            }

                            bulletEnabled[bs] = true;
                            bulletIsBombBlast[bs] = false;
                            bulletStillNearPlayer[bs] = true;
                            // New recoil target: up to ±12.5 degrees per axis for guns 1, 2 and 5,
                            // halved to ±6.25 while LT is held, and ±6.25 for gun 4. The easing at
                            // the top of later calls reaches it gradually.
                            if (gunNumUsed[gunYnum] != 4)
                            {
                                destGunKickRotX = MathHelper.ToRadians((rand.Next(51) - 25) * 0.5f);
                                destGunKickRotY = MathHelper.ToRadians((rand.Next(51) - 25) * 0.5f);

                                //tighten up aim when laser sight on for sniper
                                if (Kboard.Ltrigger)
                                {
                                    destGunKickRotX *= 0.5f;
                                    destGunKickRotY *= 0.5f;
                                }
                            }
                            else
                            {
                                destGunKickRotX = MathHelper.ToRadians((rand.Next(51) - 25) * 0.25f);
                                destGunKickRotY = MathHelper.ToRadians((rand.Next(51) - 25) * 0.25f);

                            }


                            // The kick eased at the top is added a second time before the matrix
                            // is rebuilt. The bullet therefore leaves along the already recoiled
                            // aim, not along the new random target.
                            gunRotationX += gunKickRotX;
                            gunRotationY += gunKickRotY;
                            CalculateTheGunRotationMatrix();

                            // (0, 0, 10) turned by the gun matrix gives a 10-unit step along the
                            // barrel, the same size as a grid cell. MoveBullets applies it 16
                            // times a frame.
                            bulletMoveVector[bs] = Vector3.Transform(new Vector3(0, 0, 10), gunRotationMatrix);
                            // Spawn 15 to 19.5 units ahead of the gun model (1.5 steps plus 0 to
                            // 0.45), so consecutive rounds do not stack on one point.
                            bulletPos[bs] = Game1.sceneryObjectPosition[9] + bulletMoveVector[bs] * (rand.Next(10) * 0.05f + 1.5f);
                            bulletRotationX[bs] = gunRotationX;
                            bulletRotationY[bs] = gunRotationY;
                            gunFlareEnabled = true;
                            Lighting.lightUsed[99] = true;
                            Lighting.lightInScene[99] = true;
                            // The muzzle light sits at the camera, not at the flash, and takes the
                            // bullet colour set below.
                            Lighting.lightingPosition[99] = Game1.cameraPosition;

                            //machine gun
                            if (gunNumUsed[gunYnum] == 1)
                            {
                                // Gun 1: flash 14 units out with size 0.6 to 1.196, a thin tracer
                                // whose green runs 0.3 to 1.0 over full red, gun pushed back 0.8.
                                // Smoke comes every shot, with debrisReflectionNormal set to half
                                // the bullet step for the smoke direction.
                                gunFlarePosition = Game1.sceneryObjectPosition[9] + Vector3.Transform(new Vector3(0, 0, 14), gunRotationMatrix);
                                bulletColour[bs] = new Vector3(1f, rand.Next(8) * 0.1f + 0.3f, 0);
                                //position new bullet at origin (eject as round to form stream) then delete later firstBulletPosition = false;
                                firstBulletPosition[bs] = true;
                                bulletScale[bs] = new Vector3(0.00003f, 0.00003f, 0.01f);
                                gunFlareScale = new Vector3(rand.Next(150) * 0.004f + 0.6f);
                                gunKick = 0.8f;
                                Game1.gunSound[1].Play(0.24f, 0.5f, 0);
                                Lighting.lightColour[99] = bulletColour[bs];
                                Smoke.BHSMKpos = gunFlarePosition;
                                debrisReflectionNormal = bulletMoveVector[bs] * 0.5f;
                                Smoke.InitializePlayerGunSmoke();

                            }
                            //shotgun
                            if (gunNumUsed[gunYnum] == 2)
                            {
                                // Gun 2: flash 2.5 units out, bluish-white bullet with a 10-unit Z
                                // scale, small flash of 0.03 to 0.099, kick 0.2, no smoke.
                                gunFlarePosition = Game1.sceneryObjectPosition[9] + Vector3.Transform(new Vector3(0, 0, 2.5f), gunRotationMatrix);
                                float col = rand.Next(31) * 0.01f + 0.7f;
                                bulletColour[bs] = new Vector3(col, col, 1);
                                firstBulletPosition[bs] = false;
                                bulletScale[bs] = new Vector3(0.01f, 0.01f, 10f);
                                gunFlareScale = new Vector3(rand.Next(70) * 0.001f + 0.03f);
                                gunKick = 0.2f;
                                Game1.gunSound[2].Play(0.8f, 1, 0);
                                Lighting.lightColour[99] = bulletColour[bs];
                            }
                            //cyclone 9 rifle
                            if (gunNumUsed[gunYnum] == 4)
                            {
                                // Gun 4: flash 13 units out, light kick of 0.1. Its light is
                                // dropped on about half the shots and smoke is made on about one
                                // in five, so the flash flickers during sustained fire.
                                gunFlarePosition = Game1.sceneryObjectPosition[9] + Vector3.Transform(new Vector3(0, 0, 13), gunRotationMatrix);
                                bulletColour[bs] = new Vector3(1f, rand.Next(8) * 0.1f + 0.3f, 0);
                                bulletScale[bs] = new Vector3(0.00005f, 0.00005f, 0.01f);
                                //position new bullet at origin (eject as round to form stream) then delete later firstBulletPosition = false;
                                firstBulletPosition[bs] = true;
                                gunFlareScale = new Vector3(rand.Next(150) * 0.004f + 0.6f);
                                gunKick = 0.1f;
                                Game1.gunSound[4].Play(0.6f, 0, 0);
                                Lighting.lightColour[99] = bulletColour[bs];
                                if (rand.Next(2) == 0)
                                {
                                    Lighting.lightUsed[99] = false;
                                }
                                if (rand.Next(5) == 0)
                                {
                                    Smoke.BHSMKpos = gunFlarePosition;
                                    debrisReflectionNormal = bulletMoveVector[bs] * 0.5f;
                                    Smoke.InitializePlayerGunSmoke();
                                }
                            }

                            //smg 9 Sub Machine Gun
                            if (gunNumUsed[gunYnum] == 5)
                            {
                                // Gun 5: flash 10 units out with a smaller size of 0.15 to 0.298,
                                // kick 0.8, smoke every shot.
                                gunFlarePosition = Game1.sceneryObjectPosition[9] + Vector3.Transform(new Vector3(0, 0, 10), gunRotationMatrix);
                                bulletColour[bs] = new Vector3(1f, rand.Next(8) * 0.1f + 0.3f, 0);
                                bulletScale[bs] = new Vector3(0.00003f, 0.00003f, 0.01f);
                                //position new bullet at origin (eject as round to form stream) then delete later firstBulletPosition = false;
                                firstBulletPosition[bs] = true;
                                gunFlareScale = new Vector3(rand.Next(75) * 0.002f + 0.15f);
                                gunKick = 0.8f;
                                Game1.gunSound[5].Play(0.32f, 0, 0);
                                Lighting.lightColour[99] = bulletColour[bs];
                                Smoke.BHSMKpos = gunFlarePosition;
                                debrisReflectionNormal = bulletMoveVector[bs] * 0.5f;
                                Smoke.InitializePlayerGunSmoke();
                            }

                            // Random flash roll of 0, 120 or 240 degrees, plus or minus up to 7.
                            gunFlareZrotation = MathHelper.ToRadians(rand.Next(3) * 120 + (rand.Next(15) - 7));
                            // Rumble on for the shot. The rate reset below turns it off again for
                            // every gun except 4, whose motor keeps running while it fires.
                            Kboard.leftBigMotorSpeed = 1;
                            break;
                        }
                    }
                    Game1.loopExitBool = false;
                }
            }
            // Wrap the timer at the gun's rate. With rate 2 the timer runs 1 (fire), 2 (reset to
            // 0), 1 (fire), giving one shot every two calls; rate 1 fires on every call.
            if (playerFireRateTimer >= playerFireRate)
            {
                playerFireRateTimer = 0;
                if (gunNumUsed[gunYnum] != 4)
                { Kboard.leftBigMotorSpeed = 0; }
            }
        }
        Game1.loopExitBool = false;
    }

    /// <summary>
    /// Fires gun 3 as a blast of up to seven pellets, once per trigger pull thanks to
    /// shotgunFireInterlock. Recoil easing matches PlayerFirePulse. One round is spent per blast.
    /// Each pellet takes its own random deviation from the aim stored before the loop, so the
    /// spread does not accumulate from pellet to pellet. Pellets that find no free slot are
    /// dropped, but the round is still spent.
    /// </summary>
    static void PlayerFirePulse2()
    {
        //Only shotgun is run here
        gunKickRotX = MathHelper.SmoothStep(gunKickRotX, destGunKickRotX, 0.2f);
        gunKickRotY = MathHelper.SmoothStep(gunKickRotY, destGunKickRotY, 0.2f);

        gunRotationX += gunKickRotX;
        gunRotationY += gunKickRotY;
        gunKick = 0;
        destGunKickRotX = 0;
        destGunKickRotY = 0;
        gunFlareEnabled = false;
        if (ammo[gunNumUsed[gunYnum]] == 0)
        {
            Game1.infoModelColour[2].Y = 0;
            Game1.infoModelColour[3].Y = 0;
        }

        // Releasing the trigger re-arms the next blast.
        if (!Kboard.Rtrigger)
        {
            shotgunFireInterlock = false;
        }

        // Rumble halves on every call (1, 0.5, 0.25, and so on) after a blast sets it to 1.
        Kboard.leftBigMotorSpeed *= 0.5f;
        if (Kboard.Rtrigger && !shotgunFireInterlock && reloadMode == 0 && swapWeaponsMode == 0)
        {

            // The interlock is not set when the gun is empty, so the reminder plays on every call
            // while the trigger stays held.
            if (ammo[gunNumUsed[gunYnum]] == 0)
            {
                Game1.infoModelColour[2].Y = 1;
                Game1.infoModelColour[3].Y = 1;
                Game1.reloadReminder.Play(0.48f, 0, 0);
            }
            else
            {

                shotgunFireInterlock = true;
                // A large 5-unit push back on the gun, for this frame only.
                gunKick = 5;
                Kboard.leftBigMotorSpeed = 1;
                ammo[gunNumUsed[gunYnum]]--;
                OverlayDisplay.CalculateTheAmmoDigitsToBeDisplayed();

                Game1.gunSound[1].Play(0.45f, -0.3f, 0);
                Lighting.lightUsed[99] = true;
                Lighting.lightInScene[99] = true;
                Lighting.lightColour[99] = new Vector3(1f, 0.8f, 0);
                // The muzzle light is fixed to orange and placed at the camera.
                Lighting.lightingPosition[99] = Game1.cameraPosition;

                //store gun rotation angles ready to deviate the pellet rotation
                float storeGunRotX = gunRotationX;
                float storeGunRotY = gunRotationY;

                for (byte pelletNum = 0; pelletNum < 7; pelletNum++)
                {
                    //find bullet not in use to populated
                    for (byte bs = 0; bs < 50; bs++)
                    {
                        if (!bulletEnabled[bs])
                        {
                            bulletEnabled[bs] = true;
                            firstBulletPosition[bs] = true;
                            bulletStillNearPlayer[bs] = true;
                            bulletIsBombBlast[bs] = false;
                            //deviate aim, the bigger the spread, the more each extra shotgun pellet is deviated
                            gunKickRotX = MathHelper.ToRadians((rand.Next(51) - 25) * 0.3f);
                            gunKickRotY = MathHelper.ToRadians((rand.Next(51) - 25) * 0.3f);

                            //tighten up aim when laser sight on for sniper
                            if (Kboard.Ltrigger)
                            {
                                gunKickRotX *= 0.5f;
                                gunKickRotY *= 0.5f;
                            }

                            // The matrix is rebuilt per pellet, so the bullet step, spawn point
                            // and flash follow that pellet's direction. After the loop the gun
                            // keeps the last pellet's angles for this frame.
                            gunRotationX = storeGunRotX + gunKickRotX;
                            gunRotationY = storeGunRotY + gunKickRotY;
                            CalculateTheGunRotationMatrix();

                            bulletMoveVector[bs] = Vector3.Transform(new Vector3(0, 0, 10), gunRotationMatrix);
                            bulletPos[bs] = Game1.sceneryObjectPosition[9] + bulletMoveVector[bs] * (rand.Next(10) * 0.05f + 1.5f);
                            bulletRotationX[bs] = gunRotationX;
                            bulletRotationY[bs] = gunRotationY;
                            gunFlareEnabled = true;
                            gunFlarePosition = Game1.sceneryObjectPosition[9] + Vector3.Transform(new Vector3(0, 0, 14), gunRotationMatrix);
                            bulletColour[bs] = new Vector3(1f, rand.Next(8) * 0.1f + 0.3f, 0);
                            bulletScale[bs] = new Vector3(0.00003f, 0.00003f, 0.01f);
                            // Flash stretched on X (0.8 to 1.396) and flattened on Y (0.2 to
                            // 0.496), rolled 0 or 180 degrees plus or minus up to 7.
                            gunFlareScale = new Vector3(rand.Next(150) * 0.004f + 0.8f, rand.Next(75) * 0.004f + 0.2f, 1f);
                            gunFlareZrotation = MathHelper.ToRadians(rand.Next(2) * 180 + (rand.Next(15) - 7));
                            // Smoke is emitted once per pellet, at that pellet's own flash point.
                            Smoke.BHSMKpos = gunFlarePosition;
                            debrisReflectionNormal = bulletMoveVector[bs] * 0.5f;
                            Smoke.InitializePlayerGunSmoke();
                            break;

                        }
                    }
                    Game1.loopExitBool = false;
                }
            }
        }
    }

    /// <summary>
    /// For every robot, clears robotShoot, then counts robotFireRateTimer toward robotFireRate for
    /// robots flagged as firing while the player lives. On reaching the rate the timer resets,
    /// robotShoot is set for this frame and robotGunLR toggles between arms; with rate 4 a robot
    /// shoots on every fourth call. Upper-body frames 3, 6 and 8 pin the arm to 0, so those poses
    /// always fire from parts 7 to 9.
    /// </summary>
    public static void CreateRobotFirePulseAndSwapRobotFiringArm()
    {
        for (byte i = 1; i <= Game1.robots; i++)
        {
            robotShoot[i] = false;
            //run fire mode to calculate update allow bullets to be populated 
            if (RobotAI.robotFiring[i] && !Game1.playerDeadOrDying)
            {
                robotFireRateTimer[i]++;

                bool robotLaserFrame = false;
                //non plasma robot bullets heavier arms for marching so use this when walking
                if (Robot.upperDestinationFrame[i] == 3 || Robot.upperDestinationFrame[i] == 6 || Robot.upperDestinationFrame[i] == 8)
                {
                    robotLaserFrame = true;
                }

                if (robotFireRateTimer[i] >= robotFireRate[i])
                {
                    robotFireRateTimer[i] = 0;
                    robotShoot[i] = true;
                    // Alternation: 0 becomes 1, and 1 becomes 2, which the test below turns back
                    // to 0.
                    robotGunLR[i]++;

                    //run if robot not in left arm position
                    if (robotGunLR[i] > 1 || robotLaserFrame)
                    {
                        robotGunLR[i] = 0;
                    }

                }
            }
        }
    }


    /// <summary>
    /// Spawns one bullet for robotNumFiring if it is due to shoot this frame. The shot runs along
    /// the arm from its base part to its muzzle part, normalized to a 10-unit step. It gets a light
    /// of range 400 from Lighting plus a rank-based colour, size and sound. The firing muzzle part
    /// glows at half the bullet colour. Both the light and the bullet are claimed inside the
    /// free-slot branch, so with no free slot nothing happens.
    /// </summary>
    public static void RobotFirePulse()
    {
        if (robotShoot[robotNumFiring])
        {
            for (byte bs = 0; bs < 50; bs++)
            {
                if (!bulletEnabled[bs])
                {
                    bulletEnabled[bs] = true;
                    firstBulletPosition[bs] = false;
                    bulletStillNearPlayer[bs] = false;
                    bulletIsBombBlast[bs] = false;
                    Lighting.GetNextAvailableLightNum();
                    Lighting.lightUsed[Lighting.AvailableLightNum] = true;
                    Lighting.lightInScene[Lighting.AvailableLightNum] = true;
                    Lighting.lightingRange[Lighting.AvailableLightNum] = 400;


                    //calculate move vector for bullet and gun flare
                    if (robotGunLR[robotNumFiring] == 0)
                    {
                        // Arm 0 fires from part 7 toward part 9. The bullet starts 0 to 4.9 units
                        // past the muzzle and the flash sits 4 units past it.
                        bulletMoveVector[bs] = Game1.botModelPosition[robotNumFiring, 9] - Game1.botModelPosition[robotNumFiring, 7];
                        bulletMoveVector[bs].Normalize();
                        bulletMoveVector[bs] = bulletMoveVector[bs] * 10;

                        bulletPos[bs] = Game1.botModelPosition[robotNumFiring, 9] + bulletMoveVector[bs] * (rand.Next(50) * 0.1f);
                        robotGunFlarePosition[robotNumFiring] = Game1.botModelPosition[robotNumFiring, 9] + bulletMoveVector[bs] * 0.4f;

                        bulletRotationX[bs] = robotRGunRotationX[robotNumFiring];
                        bulletRotationY[bs] = robotRGunRotationY[robotNumFiring];
                    }
                    else
                    {
                        // Arm 1 fires from part 11 toward part 13, with the start pushed one unit
                        // further, 1 to 5.9 units past the muzzle.
                        bulletMoveVector[bs] = Game1.botModelPosition[robotNumFiring, 13] - Game1.botModelPosition[robotNumFiring, 11];
                        bulletMoveVector[bs].Normalize();
                        bulletMoveVector[bs] = bulletMoveVector[bs] * 10;

                        bulletPos[bs] = Game1.botModelPosition[robotNumFiring, 13] + bulletMoveVector[bs] * (rand.Next(50) * 0.1f + 1f);
                        robotGunFlarePosition[robotNumFiring] = Game1.botModelPosition[robotNumFiring, 13] + bulletMoveVector[bs] * 0.4f;

                        bulletRotationX[bs] = robotLGunRotationX[robotNumFiring];
                        bulletRotationY[bs] = robotLGunRotationY[robotNumFiring];
                    }
                    robotGunFlareRotationX[robotNumFiring] = bulletRotationX[bs];
                    robotGunFlareRotationY[robotNumFiring] = bulletRotationY[bs];

                    bool playRobotSound = false;
                    // Only the first five robot shots in a frame may make a sound, and only if the
                    // distance-based volume from Audio.GetVolumeAndPan within range 1200 exceeds
                    // 0.05.
                    gunSoundCounter++;
                    if (gunSoundCounter < 6)
                    {
                        Audio.AudioEmitterPosition = Game1.robotPosition[robotNumFiring];
                        Audio.AudiovolumeRange = 1200;
                        Audio.GetVolumeAndPan();
                        if (Audio.AudioEmitterVolume > 0.05f)
                        {
                            playRobotSound = true;
                        }
                    }


                    // Rank 0: orange tracer 0.04 wide and 5 long, volume 0.35 of the emitter
                    // volume clamped below 0.99, plus gun smoke. Its pitch rises 0.05 per robot
                    // index, from -0.15 for robot 1.
                    if (RobotAI.robotRank[robotNumFiring] == 0)
                    {
                        bulletColour[bs] = new Vector3(1f, rand.Next(7) * 0.1f + 0.3f, 0);
                        bulletScale[bs] = new Vector3(0.04f, 0.04f, 5f);
                        if (playRobotSound)
                        {
                            float adjustedVolume = Audio.AudioEmitterVolume * 0.35f * RobotAI.robotVolumeAttenuation[robotNumFiring];
                            adjustedVolume = MathHelper.Clamp(adjustedVolume, 0, 0.99f);
                            Game1.gunSound[3].Play(adjustedVolume, robotNumFiring * 0.05f - 0.2f, Audio.AudioEmitterPan);
                        }
                        Smoke.BHSMKpos = robotGunFlarePosition[robotNumFiring];
                        debrisReflectionNormal = bulletMoveVector[bs] * 0.1f;
                        Smoke.InitializeRobotGunSmoke();
                    }
                    // Rank 2: pale blue bolt 0.16 wide and 2.5 long. Rank 3: green, 0.06 by 5.
                    // Rank 4: red, 0.5 by 2. Rank 4's Z scale of exactly 2 is what MoveBullets
                    // tests for double player damage and BulletHoles tests for the laser splash.
                    if (RobotAI.robotRank[robotNumFiring] == 2)
                    {
                        bulletColour[bs] = new Vector3(rand.Next(51) * 0.01f + 0.5f, rand.Next(51) * 0.01f + 0.5f, 1);
                        bulletScale[bs] = new Vector3(0.16f, 0.16f, 2.5f);
                        if (playRobotSound)
                        {
                            Game1.robotLaser.Play(Audio.AudioEmitterVolume * 0.24f * RobotAI.robotVolumeAttenuation[robotNumFiring], robotNumFiring * 0.04f - 1, Audio.AudioEmitterPan);
                        }
                    }
                    if (RobotAI.robotRank[robotNumFiring] == 3)
                    {
                        bulletColour[bs] = new Vector3(rand.Next(26) * 0.01f, 1f, rand.Next(26) * 0.01f);
                        bulletScale[bs] = new Vector3(0.06f, 0.06f, 5f);
                        if (playRobotSound)
                        {
                            Game1.robotLaser.Play(Audio.AudioEmitterVolume * 0.4f * RobotAI.robotVolumeAttenuation[robotNumFiring], robotNumFiring * 0.04f - 0.5f, Audio.AudioEmitterPan);
                        }
                    }
                    if (RobotAI.robotRank[robotNumFiring] == 4)
                    {
                        bulletColour[bs] = new Vector3(1f, rand.Next(26) * 0.01f, rand.Next(26) * 0.01f);
                        bulletScale[bs] = new Vector3(0.5f, 0.5f, 2f);

                        if (playRobotSound)
                        {
                            Game1.robotLaser2.Play(Audio.AudioEmitterVolume * 0.6f * RobotAI.robotVolumeAttenuation[robotNumFiring], robotNumFiring * 0.04f - 0.35f, Audio.AudioEmitterPan);
                        }
                    }
                    // The robot's light takes the bullet colour.
                    Lighting.lightColour[Lighting.AvailableLightNum] = bulletColour[bs];


                    if (robotGunLR[robotNumFiring] == 0)
                    {
                        // Muzzle glow at half the bullet colour. MoveBullets multiplies red by 0.9
                        // and green by 0.75 every frame, so the glow fades within a few frames.
                        Game1.botModelEmissiveColour[robotNumFiring, 9] = bulletColour[bs] * 0.5f;
                        Lighting.lightingPosition[Lighting.AvailableLightNum] = Game1.botModelPosition[robotNumFiring, 9];
                    }
                    else
                    {
                        Game1.botModelEmissiveColour[robotNumFiring, 13] = bulletColour[bs] * 0.5f;
                        Lighting.lightingPosition[Lighting.AvailableLightNum] = Game1.botModelPosition[robotNumFiring, 13];
                    }

                    break;

                }
            }
            Game1.loopExitBool = false;
        }
    }

    /// <summary>
    /// Rank 1 robots: when due, claims one light and one sound for the whole volley, then fires
    /// five orange pellets. Before each pellet the muzzle part is nudged by up to ±0.5 units per
    /// axis and all robots' gun angles are recomputed, so each pellet leaves along a slightly
    /// different line. The nudges are written into Game1.botModelPosition itself. Pellets that find
    /// no free slot are skipped.
    /// </summary>
    public static void RobotFirePulse2()
    {
        bool playRobotSound = false;
        if (robotShoot[robotNumFiring])
        {
            Lighting.GetNextAvailableLightNum();
            Lighting.lightUsed[Lighting.AvailableLightNum] = true;
            Lighting.lightInScene[Lighting.AvailableLightNum] = true;
            Lighting.lightingRange[Lighting.AvailableLightNum] = 400;
            gunSoundCounter++;
            if (gunSoundCounter < 6)
            {
                Audio.AudioEmitterPosition = Game1.robotPosition[robotNumFiring];
                Audio.AudiovolumeRange = 1200;
                Audio.GetVolumeAndPan();
                if (Audio.AudioEmitterVolume > 0.05f)
                {
                    playRobotSound = true;
                }
            }
            if (playRobotSound)
            {
                float adjustedVolume = Audio.AudioEmitterVolume * 0.56f * RobotAI.robotVolumeAttenuation[robotNumFiring];
                adjustedVolume = MathHelper.Clamp(adjustedVolume, 0, 0.99f);
                // Volume is 0.56 of the emitter volume clamped below 0.99; pitch is -0.45 for
                // robot 1 and rises 0.05 per robot index.
                Game1.gunSound[1].Play(adjustedVolume, -0.5f + robotNumFiring * 0.05f, Audio.AudioEmitterPan);
            }
            // The smoke point is taken here, before the pellets overwrite robotGunFlarePosition,
            // so the single smoke call after the loop uses the flash point stored by this robot's
            // previous shot.
            Smoke.BHSMKpos = robotGunFlarePosition[robotNumFiring];

            for (byte shotgunBullet = 0; shotgunBullet < 5; shotgunBullet++)
            {

                for (byte bs = 0; bs < 50; bs++)
                {
                    if (!bulletEnabled[bs])
                    {
                        bulletEnabled[bs] = true;
                        firstBulletPosition[bs] = false;
                        bulletStillNearPlayer[bs] = false;
                        bulletIsBombBlast[bs] = false;

                        bulletColour[bs] = new Vector3(1f, rand.Next(7) * 0.1f + 0.3f, 0);
                        bulletScale[bs] = new Vector3(0.05f, 0.05f, 5f);
                        debrisReflectionNormal = bulletMoveVector[bs] * 0.1f;

                        Lighting.lightColour[Lighting.AvailableLightNum] = bulletColour[bs];

                        //calculate move vector for bullet and gun flare
                        if (robotGunLR[robotNumFiring] == 0)
                        {
                            // rand.Next(21) * 0.05 - 0.5 gives -0.5 to +0.5 in 0.05 steps on each
                            // axis.
                            Game1.botModelPosition[robotNumFiring, 9] += new Vector3(rand.Next(21) * 0.05f - 0.5f, rand.Next(21) * 0.05f - 0.5f, rand.Next(21) * 0.05f - 0.5f);
                            CalculateRobotsGunRotationAngles();

                            bulletMoveVector[bs] = Game1.botModelPosition[robotNumFiring, 9] - Game1.botModelPosition[robotNumFiring, 7];

                            bulletMoveVector[bs].Normalize();
                            bulletMoveVector[bs] = bulletMoveVector[bs] * 10;

                            bulletPos[bs] = Game1.botModelPosition[robotNumFiring, 9] + bulletMoveVector[bs] * (rand.Next(50) * 0.1f);
                            robotGunFlarePosition[robotNumFiring] = Game1.botModelPosition[robotNumFiring, 9] + bulletMoveVector[bs] * 0.4f;

                            bulletRotationX[bs] = robotRGunRotationX[robotNumFiring];
                            bulletRotationY[bs] = robotRGunRotationY[robotNumFiring];
                        }
                        else
                        {
                            Game1.botModelPosition[robotNumFiring, 13] += new Vector3(rand.Next(21) * 0.05f - 0.5f, rand.Next(21) * 0.05f - 0.5f, rand.Next(21) * 0.05f - 0.5f);
                            CalculateRobotsGunRotationAngles();

                            bulletMoveVector[bs] = Game1.botModelPosition[robotNumFiring, 13] - Game1.botModelPosition[robotNumFiring, 11];
                            bulletMoveVector[bs].Normalize();
                            bulletMoveVector[bs] = bulletMoveVector[bs] * 10;

                            bulletPos[bs] = Game1.botModelPosition[robotNumFiring, 13] + bulletMoveVector[bs] * (rand.Next(50) * 0.1f + 1f);
                            robotGunFlarePosition[robotNumFiring] = Game1.botModelPosition[robotNumFiring, 13] + bulletMoveVector[bs] * 0.4f;

                            bulletRotationX[bs] = robotLGunRotationX[robotNumFiring];
                            bulletRotationY[bs] = robotLGunRotationY[robotNumFiring];
                        }
                        // debrisReflectionNormal is overwritten here with 0.3 of the pellet step,
                        // and the smoke call after the loop reads it.
                        debrisReflectionNormal = bulletMoveVector[bs] * 0.3f;
                        robotGunFlareRotationX[robotNumFiring] = bulletRotationX[bs];
                        robotGunFlareRotationY[robotNumFiring] = bulletRotationY[bs];

                        if (robotGunLR[robotNumFiring] == 0)
                        {
                            Game1.botModelEmissiveColour[robotNumFiring, 9] = bulletColour[bs] * 0.5f;
                            Lighting.lightingPosition[Lighting.AvailableLightNum] = Game1.botModelPosition[robotNumFiring, 9];
                        }
                        else
                        {
                            Game1.botModelEmissiveColour[robotNumFiring, 13] = bulletColour[bs] * 0.5f;
                            Lighting.lightingPosition[Lighting.AvailableLightNum] = Game1.botModelPosition[robotNumFiring, 13];
                        }
                        break;
                    }
                }
                Game1.loopExitBool = false;
            }
            Smoke.InitializeRobotGunSmoke();
        }
    }

    /// <summary>
    /// Spawns BCnum shrapnel bullets at inputGrenadePosition, each marked as bomb blast. With
    /// gravity on, directions are random over the upper hemisphere (Y from 1 to 51 against X and Z
    /// from -50 to 50); with it off they cover the whole sphere. The first one always points
    /// straight down. Each is normalized to a 4-unit step, giving 64 units per frame in
    /// MoveBullets. Pitch and yaw come from the direction as in CalculateRobotsGunRotationAngles.
    /// </summary>
    public static void InitializeGrenadeBullets()
    {
        {
            float hyp;

            for (byte bCounter = 0; bCounter < BCnum; bCounter++)
            {
                //find bullet not in use to populate
                for (byte bs = 0; bs < 50; bs++)
                {
                    if (!bulletEnabled[bs])
                    {
                        bulletEnabled[bs] = true;
                        firstBulletPosition[bs] = false;
                        bulletStillNearPlayer[bs] = false;
                        bulletIsBombBlast[bs] = true;

                        bulletMoveVector[bs] = new Vector3(rand.Next(101) - 50, rand.Next(51) + 1, rand.Next(101) - 50);
                        if (!Game1.gravityEnabled) //if no gravity - sphere flash of bullets in all directions
                        {
                            bulletMoveVector[bs].Y = rand.Next(101) - 50;
                        }
                        //make sure one keeps vertical in case explosion is on hilltop
                        if (bCounter == 0)
                        {
                            bulletMoveVector[bs] = new Vector3(0, -1, 0);
                        }
                        bulletMoveVector[bs].Normalize();
                        bulletMoveVector[bs] = bulletMoveVector[bs] * 4;


                        bulletPos[bs] = inputGrenadePosition;

                        float bulX = bulletMoveVector[bs].X;
                        float bulY = bulletMoveVector[bs].Y;
                        float bulZ = bulletMoveVector[bs].Z;

                        hyp = (float)Math.Sqrt(bulX * bulX + bulZ * bulZ);
                        bulletRotationX[bs] = -(float)Math.Atan2(bulY, hyp);
                        bulletRotationY[bs] = (float)Math.Atan2(bulX, bulZ);


                        bulletColour[bs] = new Vector3(1f, rand.Next(7) * 0.1f + 0.3f, 0);
                        // Width and height 0.06 to 0.16; length is a whole number from 1 to 5.
                        bulletScale[bs] = new Vector3(rand.Next(101) * 0.001f + 0.06f, rand.Next(101) * 0.001f + 0.06f, rand.Next(5) + 1);

                        // Length 2 is moved to 2.2, so shrapnel never equals 2. MoveBullets treats
                        // that value as double damage and BulletHoles as a laser-splash trigger.
                        if (bulletScale[bs].Z == 2)
                        {
                            bulletScale[bs].Z = 2.2f;
                        }


                        break;
                    }
                }
                Game1.loopExitBool = false;
            }
        }
    }

    /// <summary>
    /// Same as the grenade initializer, with three differences: directions cover the whole sphere
    /// regardless of gravity, the bullets are not marked as bomb blast, and length 2 is kept as is.
    /// A splash bullet of length 2 therefore deals 10 damage to the player and can start a further
    /// splash in BulletHoles.
    /// </summary>
    public static void InitializeLaserBullets()
    {
        {
            float hyp;

            for (byte bCounter = 0; bCounter < BCnum; bCounter++)
            {
                //find bullet not in use to populate
                for (byte bs = 0; bs < 50; bs++)
                {
                    if (!bulletEnabled[bs])
                    {
                        bulletEnabled[bs] = true;
                        firstBulletPosition[bs] = false;
                        bulletStillNearPlayer[bs] = false;
                        bulletIsBombBlast[bs] = false;

                        bulletMoveVector[bs] = new Vector3(rand.Next(101) - 50, rand.Next(101) - 50, rand.Next(101) - 50);

                        bulletMoveVector[bs].Normalize();
                        bulletMoveVector[bs] = bulletMoveVector[bs] * 4;


                        bulletPos[bs] = inputGrenadePosition;

                        float bulX = bulletMoveVector[bs].X;
                        float bulY = bulletMoveVector[bs].Y;
                        float bulZ = bulletMoveVector[bs].Z;

                        hyp = (float)Math.Sqrt(bulX * bulX + bulZ * bulZ);
                        bulletRotationX[bs] = -(float)Math.Atan2(bulY, hyp);
                        bulletRotationY[bs] = (float)Math.Atan2(bulX, bulZ);


                        bulletColour[bs] = new Vector3(1f, rand.Next(7) * 0.1f + 0.3f, 0);
                        bulletScale[bs] = new Vector3(rand.Next(101) * 0.001f + 0.06f, rand.Next(101) * 0.001f + 0.06f, rand.Next(5) + 1);



                        break;
                    }
                }
                Game1.loopExitBool = false;
            }
        }
    }

    /// <summary>
    /// End-sequence burst that writes BCnum bullets into slots taken in rotation from
    /// bulletCounter. It reuses slots whether or not they are in flight, so it always places all of
    /// its shrapnel. Directions lean upward (Y from -25 to 75) and are normalized to 4 units.
    /// MoveEndSequenceBullets later moves them 32 units a frame without collision.
    /// </summary>
    public static void InitializeEndSequenceGrenadeBullets()
    {
        {
            float hyp;

            for (byte bCounter = 0; bCounter < BCnum; bCounter++)
            {

                //ensure bullets used cycles around to start once reached 50 bullets - this assumes grenades cannit be used at end sequence
                bulletCounter++;
                // bulletCounter advances before use, so the first slot written is the one after
                // the previous call's last.
                if (bulletCounter > 49)
                {
                    bulletCounter = 0;
                }

                bulletEnabled[bulletCounter] = true;
                firstBulletPosition[bulletCounter] = false;
                bulletStillNearPlayer[bulletCounter] = false;
                bulletIsBombBlast[bulletCounter] = true;

                bulletMoveVector[bulletCounter] = new Vector3(rand.Next(101) - 50, rand.Next(101) - 25, rand.Next(101) - 50);

                bulletMoveVector[bulletCounter].Normalize();
                bulletMoveVector[bulletCounter] = bulletMoveVector[bulletCounter] * 4;


                bulletPos[bulletCounter] = inputGrenadePosition;

                float bulX = bulletMoveVector[bulletCounter].X;
                float bulY = bulletMoveVector[bulletCounter].Y;
                float bulZ = bulletMoveVector[bulletCounter].Z;

                hyp = (float)Math.Sqrt(bulX * bulX + bulZ * bulZ);
                bulletRotationX[bulletCounter] = -(float)Math.Atan2(bulY, hyp);
                bulletRotationY[bulletCounter] = (float)Math.Atan2(bulX, bulZ);


                bulletColour[bulletCounter] = new Vector3(1f, rand.Next(7) * 0.1f + 0.3f, 0);
                bulletScale[bulletCounter] = new Vector3(rand.Next(101) * 0.001f + 0.06f, rand.Next(101) * 0.001f + 0.06f, rand.Next(5) + 1);


            }
        }
    }

    /// <summary>
    /// Steps every live bullet 16 times per frame and resolves the first thing a step touches.
    /// Solid grid cells are checked first (floor, LARA bot, steel, glass or scenery, the last three
    /// through BulletHoles), then the player, then robot parts. One step is the bullet's full move
    /// vector, 10 units for aimed shots, which matches the 10-unit grid cell so walls are not
    /// stepped over. Steel hits keep the bullet alive with a reflected vector; every other hit
    /// frees the slot and ends its steps for the frame.
    /// </summary>
    static void MoveBullets()
    {

        //fade out all robot part exclussions that are still half red 
        for (byte botNum = 1; botNum <= Game1.robots; botNum++)
        {
            // Fades the hit glow on every robot part except 3, the hip, whose emissive colour
            // shows health. Red keeps 0.9 and green 0.75 per frame, so the orange hit colour (1,
            // 0.5, 0) shifts toward red as it dims.
            for (byte botPiece = 1; botPiece <= 21; botPiece++)
            {
                if (botPiece != 3)
                {
                    Game1.botModelEmissiveColour[botNum, botPiece].X = Game1.botModelEmissiveColour[botNum, botPiece].X * 0.9f;
                    Game1.botModelEmissiveColour[botNum, botPiece].Y = Game1.botModelEmissiveColour[botNum, botPiece].Y * 0.75f;
                }
            }
        }


        // Only the first 50 slots are stepped, matching the spawners.
        for (byte bs = 0; bs < 50; bs++)
        {
            if (bulletEnabled[bs])
            {
                //Detect bullet hits

                //test to ensure steps between bullet vectors are not large enough to skip test for a wall.
                for (byte bulletVectorSteps = 1; bulletVectorSteps <= 16; bulletVectorSteps++)
                {
                    bulletPos[bs] = bulletPos[bs] + bulletMoveVector[bs];
                    //convert to integers
                    scanX = (int)bulletPos[bs].X / 10;
                    scanY = (int)bulletPos[bs].Y / 10;
                    scanZ = (int)bulletPos[bs].Z / 10;
                    //apply parameter restraints to array contents
                    scanX = (int)MathHelper.Clamp(scanX, 1, 398);
                    scanY = (int)MathHelper.Clamp(scanY, 1, 48);
                    scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);
                    steelHit = false;
                    glassHit = false;

                    //check for hit with wall
                    if (Game1.gameGrid[scanX, scanY, scanZ] < 0) //run if hit stationary object
                    {
                        bullet = bs; //find current bullet for 

                        if (Game1.gameGrid[scanX, scanY, scanZ] == -99) //hit floor, demolish bullet.. fixes error with floor
                        {
                            bulletEnabled[bs] = false;
                            break;
                        }
                        if (Game1.gameGrid[scanX, scanY, scanZ] == -66) //hit lara bot
                        {
                            bulletEnabled[bs] = false;
                            // Only the first enabled LARA bot within 10.5 units of the bullet is
                            // destroyed. If none is that close, the bullet is still spent.
                            for (byte botLNum = 0; botLNum < Game1.numLaraBots; botLNum++)
                            {
                                if (LARA.LARAbotEnabled[botLNum])
                                {
                                    float laraBotDistance = Vector3.Distance(bulletPos[bs], LARA.LARAbotPos[botLNum]);
                                    if (laraBotDistance < 10.5f)
                                    {
                                        // LevelModifier.byteVar1 drops by one per kill but not
                                        // below 10. col is its share of Game1.numLaraBots and
                                        // tints objects 312 to 315 from green toward red; 15 of 20
                                        // gives (0.25, 0.75, 0).
                                        LevelModifier.byteVar1--;
                                        if (LevelModifier.byteVar1 < 10)
                                        {
                                            LevelModifier.byteVar1 = 10;
                                        }
                                        float col = LevelModifier.byteVar1 / (float)Game1.numLaraBots;
                                        for (short n = 312; n < 316; n++)
                                        {
                                            Lighting.objectEmissiveColour[n] = new Vector3(1f - col, col, 0);
                                        }

                                        LARA.LARAbotEnabled[botLNum] = false;
                                        Audio.AudioEmitterPosition = LARA.LARAbotPos[botLNum];
                                        Audio.AudiovolumeRange = 1200;
                                        Audio.GetVolumeAndPan();
                                        Game1.explosion.Play(Audio.AudioEmitterVolume * 0.8f, 1, Audio.AudioEmitterPan);
                                        // The explosion at the bot makes 5 to 9 chunks and 10
                                        // shrapnel bullets. The shrapnel may reuse this slot,
                                        // which is already freed, and any later slot it takes is
                                        // stepped later in this same pass.
                                        inputGrenadePosition = LARA.LARAbotPos[botLNum];
                                        GDnum = (byte)(rand.Next(5) + 5);
                                        InitializeGrenadeDebris();
                                        BCnum = 10;
                                        InitializeGrenadeBullets();
                                        break;
                                    }
                                }
                            }
                            break;
                        }

                        //is it a steel object..
                        if (Game1.gameGrid[scanX, scanY, scanZ] == -2 || Game1.gameGrid[scanX, scanY, scanZ] == -3)
                        {
                            steelHit = true;
                        }

                        Glass.glassObjectNum = 0;
                        // Glass cells encode pane numbers as -(n + 10): -10 is pane 0 and -29 is
                        // pane 19. Only panes 0 to 19 start a smash.
                        if (Game1.gameGrid[scanX, scanY, scanZ] < -9)
                        {
                            glassHit = true;
                            Glass.glassObjectNum = (byte)-(Game1.gameGrid[scanX, scanY, scanZ] + 10);
                            Glass.glassSceneryObjectNum = Glass.glassPaneObjectNum[Glass.glassObjectNum];                      
                        }

                        //form bullet holes at hit location (test in 6 directions)
                        BulletHoles();

                        // By now BulletHoles has placed the hole, or reflected the bullet if steel
                        // was hit; a glass pane then smashes with the bullet's step as its force.
                        if (glassHit)
                        {
                            Glass.glassSmashForce = bulletMoveVector[bullet];
                            Glass.smashPoint = bulletPos[bullet];
                            if (Glass.glassObjectNum >= 0 && Glass.glassObjectNum < 20)
                            {
                                Glass.InitializeGlassSmash();
                            }
                        }



                        //if hit steel may be deflected so dont disable
                        if (!steelHit)
                        {
                            // Steel may have deflected the bullet, so only non-steel hits free the
                            // slot.
                            bulletEnabled[bs] = false;
                        }

                        // A wall hit ends this bullet's steps for the frame, steel included; a
                        // ricochet continues on the next frame.
                        break;
                    }

                    // The player-hit test uses a point 20 units below the camera.
                    float d = Vector3.Distance(bulletPos[bs], Game1.cameraPosition + new Vector3(0, -20, 0));
                    // Once a player shot is more than 25 units from that point it becomes able to
                    // hit the player.
                    if (d > 25)
                    {
                        bulletStillNearPlayer[bs] = false;
                    }

                    if (!bulletStillNearPlayer[bs])
                    {
                        // && binds tighter than ||, so this reads as: no wall and d under 25, or
                        // wall and d under 10.
                        if (!Camera.wallDetected && d < 25 || Camera.wallDetected && d < 10)
                        {
                            //hit player
                            if (playerHealth > 0) // only if not dying
                            {
                                // Rank 4 bolts (Z scale exactly 2) take 10 health and anything
                                // else takes 5, so full health lasts 20 ordinary hits.
                                if (bulletScale[bs].Z == 2) //full laser power
                                {
                                    playerHealth -= 10;
                                }
                                else
                                {
                                    playerHealth -= 5; //regular bullet

                                }

                                // The sbyte health can go below zero here (5 - 10 = -5), so it is
                                // clamped before the death setup.
                                if (playerHealth <= 0)
                                {
                                    playerHealth = 0;
                                    PlayerDeathInitialization();
                                }
                                else
                                {
                                    // Non-fatal hit: shove the camera along the bullet, rumble,
                                    // jolt two camera angles by up to ±8, cry out one time in
                                    // three, play the strike sound, and snap the fog to red
                                    // starting at distance 0.
                                    camBulletKickX += bulletMoveVector[bs].X * 0.5f;
                                    camBulletKickZ += bulletMoveVector[bs].Z * 0.5f;
                                    Kboard.rightSmallMotorSpeed = 1;
                                    Camera.camAngle2 += rand.Next(17) - 8;
                                    Camera.camAngle4 += rand.Next(17) - 8;

                                    //1 in 3 chance of hurt cry
                                    if (rand.Next(3) == 0)
                                    {
                                        Game1.playerHurtCry.Play(0.4f, ((float)rand.Next(11) - 5) * 0.02f, 0);
                                    }

                                    //play random bullet hit sound
                                    Game1.playerBulletStrike.Play(0.8f, (rand.Next(11) - 5) * 0.04f, 0);
                                    Game1.fogDestColour = new Vector3(1, 0, 0);
                                    Game1.fogColour = Game1.fogDestColour;
                                    Game1.fogDestStart = 0;
                                    Game1.fogStart = 0;
                                }
                                // Health bar: scale X is -0.3 at full health, and the colour
                                // slides from green toward red as health falls. At 40 health,
                                // green is 0.308 and red 0.462.
                                Game1.infoModelScale[1].X = playerHealth * -0.003f;
                                Game1.infoModelColour[1].Y = playerHealth * 0.0077f;
                                Game1.infoModelColour[1].X = ((100) - playerHealth) * 0.0077f;
                                bulletEnabled[bs] = false;
                                break;
                            }
                        }
                    }

                    //detect robot bullet hits
                    bool robotHit = false;
                    // Coarse test first: only robots whose part 4 is within 50 units get the
                    // per-part test over parts 1 to 21.
                    for (byte i = 1; i <= Game1.robots; i++)
                    {
                        float d2 = Vector3.Distance(bulletPos[bs], Game1.botModelPosition[i, 4]);
                        if (d2 < 50)
                        {
                            for (byte j = 1; j <= 21; j++)
                            {
                                //run if 10 units between bullet and bot part
                                float d3 = Vector3.Distance(bulletPos[bs], Game1.botModelPosition[i, j]);
                                // Within 10 units of a part, step the bullet back one move so the
                                // smoke and debris start outside the part.
                                if (d3 < 10)
                                {
                                    bulletPos[bs] = bulletPos[bs] - bulletMoveVector[bs];


                                    //form bullet smoke at hit location
                                    bulletSmokeCounter++;
                                    if (bulletSmokeCounter > 9)
                                    {
                                        bulletSmokeCounter = 0;
                                    }
                                    bulletSmokeUsed[bulletSmokeCounter] = true;
                                    bulletSmokeRotationZ[bulletSmokeCounter] = rand.Next(61) * 0.1f;



                                    // The smoke points from the part toward the bullet, with pitch
                                    // atan2(dy, horizontal) and yaw atan2(dx, dz), and is placed
                                    // at the part's centre.
                                    diffX = bulletPos[bs].X - Game1.botModelPosition[i, j].X;
                                    diffY = bulletPos[bs].Y - Game1.botModelPosition[i, j].Y;
                                    diffZ = bulletPos[bs].Z - Game1.botModelPosition[i, j].Z;
                                    float hyp = (float)Math.Sqrt(diffX * diffX + diffZ * diffZ);
                                    bulletSmokeRotationX[bulletSmokeCounter] = (float)Math.Atan2(diffY, hyp);
                                    bulletSmokeRotationY[bulletSmokeCounter] = (float)Math.Atan2(diffX, diffZ);
                                    bulletSmokeZscale[bulletSmokeCounter] = (float)rand.Next(6) + 10;
                                    bulletSmokePos[bulletSmokeCounter] = Game1.botModelPosition[i, j];


                                    //cancel current robot action and maintain attack mode
                                    if (RobotAI.botActionMode[i] == 6)
                                    {
                                        // A robot in action mode 6 has its countdown cut to 2 when
                                        // hit.
                                        RobotAI.botActionCountdownTimer[i] = 2;
                                    }

                                    if (RobotAI.robotOperational[i])
                                    {
                                        // An unalerted robot is alerted on its first hit, and the
                                        // check for other robots runs after it.
                                        if (!RobotAI.robotAlerted[i])
                                        {
                                            RobotAI.robotAlertNum = i;
                                            RobotAI.AlertTheRobot();
                                            RobotAI.CheckForOtherRobotAlert();
                                        }

                                        // Damage table. Operational robots lose 100, 50 or 25 for
                                        // part 1 and 25, 15 or 8 elsewhere at difficulty 0, 1 or
                                        // 2. Non-operational ones lose 25, 20 or 10 for any part.
                                        // A difficulty outside 0 to 2 deals no damage.
                                        if (Game1.difficulty == 0)
                                        {
                                            if (j == 1)  //larger damage on head hit
                                            {
                                                RobotAI.robotHealth[i] -= 100;
                                            }
                                            else
                                            {
                                                RobotAI.robotHealth[i] -= 25;

                                            }
                                        }

                                        if (Game1.difficulty == 1) //harder
                                        {
                                            if (j == 1)  //larger damage on head hit
                                            {
                                                RobotAI.robotHealth[i] -= 50;
                                            }
                                            else
                                            {
                                                RobotAI.robotHealth[i] -= 15;
                                            }
                                        }

                                        if (Game1.difficulty == 2) //hardest
                                        {
                                            if (j == 1)  //larger damage on head hit
                                            {
                                                RobotAI.robotHealth[i] -= 25;
                                            }
                                            else
                                            {
                                                RobotAI.robotHealth[i] -= 8;

                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (Game1.difficulty == 0)
                                        {
                                            RobotAI.robotHealth[i] -= 25;
                                        }

                                        if (Game1.difficulty == 1) //harder
                                        {
                                            RobotAI.robotHealth[i] -= 20;
                                        }

                                        if (Game1.difficulty == 2) //hardest
                                        {
                                            RobotAI.robotHealth[i] -= 10;
                                        }
                                    }

                                    if (RobotAI.robotHealth[i] < 0)
                                    {
                                        RobotAI.robotHealth[i] = 0;
                                    }

                                    // The hip, part 3, shows health: 60 health gives (0.4, 0.6,
                                    // 0).
                                    if (RobotAI.robotOperational[i])
                                    {
                                        Game1.botModelEmissiveColour[i, 3] = new Vector3(1 - RobotAI.robotHealth[i] * 0.01f, RobotAI.robotHealth[i] * 0.01f, 0);
                                    }

                                    //-if robot is running forearms are actually the head/neck component so join neck/head 10/14 and 17/21
                                    if (RobotAI.walkRunMode[i] > 0)
                                    {
                                        // While the robot walks or runs, hits on parts 17 or 21
                                        // are moved down to parts 15 or 19.
                                        if (j == 17 || j == 21)
                                        {
                                            j--;
                                            j--; //collect bot neck position instead of arms
                                        }
                                    }
                                    // Defaults for an ordinary hit, raised below when a destroyed
                                    // part is launched.
                                    debrisBlastFactor = 2;
                                    debrisScaleFactor = 1;


                                    //if robot destroyed
                                    if (RobotAI.robotHealth[i] <= 0)
                                    {
                                        //even body segments move up one so the whole part is affected
                                        float halfPart = (j / 2.0f);
                                        // halfPartFraction is 0.5 for odd j and 0 for even j, so
                                        // an even part moves up one (6 becomes 7). The destroyed
                                        // part is therefore odd-numbered before the running remap.
                                        float halfPartFraction = halfPart - (j / 2);
                                        if (halfPartFraction < 0.3f)
                                        {
                                            j++;
                                        }
                                        botHitNum = j;

                                        //convert to lower extremity
                                        if (RobotAI.walkRunMode[i] > 0) //
                                        {
                                            if (j == 17 || j == 21)
                                            {
                                                j--;
                                                j--; //collect bot neck position instead of arms
                                            }
                                        }


                                        //if robot destroyed make it fly in direction of shot - if robot operational, make part fly backwards and then drop physics take over.
                                        if (RobotAI.robotOperational[i] || RobotAI.botRepairing[i])
                                        {
                                            // For a robot that is operational or repairing, half
                                            // the kills launch the part at three bullet steps plus
                                            // 16.5 upward, since the loop adds 1.5 eleven times.
                                            // The debris for that hit gets blast factor 7 and
                                            // scale factor 2.
                                            if (rand.Next(2) == 0)
                                            {

                                                Game1.botModelSpeed[i, j] = bulletMoveVector[bs] * 3;
                                                for (int debrisUp = 1; debrisUp <= 21; debrisUp += 2)
                                                {
                                                    Game1.botModelSpeed[i, j].Y += 1.5f;
                                                }
                                                debrisBlastFactor = 7;
                                                debrisScaleFactor = 2;
                                            }
                                        }

                                        if (!RobotAI.robotOperational[i])
                                        {
                                            // For a robot already shut down, the part is simply
                                            // set moving along the bullet.
                                            Game1.botModelSpeed[i, j] = bulletMoveVector[bs];
                                        }


                                    }
                                    else
                                    {
                                        // Surviving robot: the part is shoved three steps along
                                        // the bullet, Robot's hit routines move the body and
                                        // connected parts, and every part but the hip flashes
                                        // orange.
                                        Game1.botModelPosition[i, j] = Game1.botModelPosition[i, j] + bulletMoveVector[bs] * 3;
                                        robotHitNum = i;
                                        Robot.ForwardMovementWhenHit();
                                        Robot.PositionIntermediateBotsWhenHit();
                                        Robot.MeasurePositionalStiffnessDistancesWhenHit();

                                        //set colour of all parts but the hip to orange
                                        if (j != 3)
                                        {
                                            Game1.botModelEmissiveColour[i, j] = new Vector3(1, 0.5f, 0);
                                        }
                                    }
                                    // Publish the hit for InitializeRobotDebris, which reads
                                    // bullet, robotHitNum and botHitNum.
                                    bullet = bs; //find current bullet for 
                                    robotHitNum = i;
                                    botHitNum = j;
                                    InitializeRobotDebris();
                                    bulletEnabled[bs] = false;

                                    // The killing blow on a still-operational robot plays one of
                                    // five shutdown sounds. One time in seven it also removes a
                                    // limb for good: parts 1–5, 6–9, 10–13, 14–17 and 18–21 map to
                                    // limbs 1 to 5 and hide parts 4, 6, 10, 14 or 18, and repair
                                    // is ruled out.
                                    if (RobotAI.robotHealth[i] == 0 && RobotAI.robotOperational[i])
                                    {
                                        Audio.AudioEmitterPosition = Game1.robotPosition[i];
                                        Audio.AudiovolumeRange = 1000;
                                        Audio.GetVolumeAndPan();
                                        Game1.shutdown[rand.Next(5)].Play(Audio.AudioEmitterVolume * RobotAI.robotVolumeAttenuation[RobotAI.currentBot] * 0.8f, -0.5f, Audio.AudioEmitterPan);
                                        //1 in 7 chance of permanent robot limb cut
                                        if (rand.Next(7) == 0)
                                        {
                                            RobotAI.repairPossible[i] = false;
                                            if (j < 6)
                                            {
                                                Grenade.limbCut[i, 1] = true;
                                                Game1.botObjectUsed[i, 4] = false;
                                            }
                                            if (j > 5 && j < 10)
                                            {
                                                Grenade.limbCut[i, 2] = true;
                                                Game1.botObjectUsed[i, 6] = false;
                                            }
                                            if (j > 9 && j < 14)
                                            {
                                                Grenade.limbCut[i, 3] = true;
                                                Game1.botObjectUsed[i, 10] = false;
                                            }
                                            if (j > 13 && j < 18)
                                            {
                                                Grenade.limbCut[i, 4] = true;
                                                Game1.botObjectUsed[i, 14] = false;
                                            }
                                            if (j > 17 && j < 22)
                                            {
                                                Grenade.limbCut[i, 5] = true;
                                                Game1.botObjectUsed[i, 18] = false;
                                            }
                                        }
                                    }

                                    robotHit = true;
                                    break;
                                }
                            }
                        }
                        // After the first part hit, leave the robot loop and then the step loop.
                        if (robotHit)
                        {
                            break;
                        }
                    }
                    if (robotHit)
                    {
                        break;
                    }
                }
            }
            Game1.loopExitBool = false;
        }
    }

    /// <summary>
    /// End-sequence bullets move eight steps per frame with no collision, damage or expiry. They
    /// stay enabled until their slot is reused or reset.
    /// </summary>
    public static void MoveEndSequenceBullets()
    {

        for (byte bs = 0; bs < 50; bs++)
        {
            if (bulletEnabled[bs])
            {
                bulletPos[bs] += bulletMoveVector[bs] * 8;
            }
        }
    }
    /// <summary>
    /// Turns the wall hit of slot bullet into a smoke puff and a hole decal in the next ring slot.
    /// It backs the decal out of the solid cell and finds which neighbouring cell is solid, which
    /// orients the decal and sets debrisReflectionNormal. It shifts the decal away from open edges,
    /// then branches on steelHit and glassHit. Callers must set bullet, steelHit, glassHit and
    /// Glass.glassObjectNum first.
    /// </summary>
    static void BulletHoles()
    {
        //make smoke for all wall hits including if near object exclussion
        bulletSmokeCounter++;
        if (bulletSmokeCounter > 9)
        {
            bulletSmokeCounter = 0;
        }
        bulletSmokeUsed[bulletSmokeCounter] = true;
        bulletSmokeRotationZ[bulletSmokeCounter] = rand.Next(61) * 0.1f;

        bulletHoleCounter++;
        if (bulletHoleCounter > Game1.bulletHoleNum)
        {
            bulletHoleCounter = 0;
        }
        bulletHoleSatOnObjectNum[bulletHoleCounter] = Glass.glassObjectNum;
        bulletHolePos[bulletHoleCounter] = bulletPos[bullet];
        // Texture 0, 1 or 2 for ordinary holes; glass holes are switched to 3 below.
        bulletHoleTextureNumber[bulletHoleCounter] = (byte)rand.Next(3);

        //micro adjust to locate bullet hole away from wall towards bullet direction to avoid over-lapping textures - check 100 times to move back enough to stop issue
        short gridCell;
        // Back off in tenths of the bullet step until the cell is no longer solid, at most 101
        // tries. A tenth is 1 unit for a 10-unit step and 0.4 for shrapnel. One more tenth is then
        // taken so the decal sits clear of the surface.
        byte c = 0;
        do
        {
            bulletHolePos[bulletHoleCounter] -= bulletMoveVector[bullet] * 0.1f;
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);
            gridCell = Game1.gameGrid[scanX, scanY, scanZ];
            c++;
        } while (c <= 100 && gridCell < 0);
        bulletHolePos[bulletHoleCounter] -= bulletMoveVector[bullet] * 0.1f;
        scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
        scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
        scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
        scanX = (int)MathHelper.Clamp(scanX, 1, 398);
        scanY = (int)MathHelper.Clamp(scanY, 1, 48);
        scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);
       


        //offset hole location to avoid open spaces hzor l or vert..
        byte bulletHoleShr;
        // Edge shift of 19 units for shrapnel holes and 7 otherwise.
        if (bulletIsBombBlast[bullet])
        {
            bulletHoleShr = 19;
        }
        else
        {
            bulletHoleShr = 7;
        }

        //wall facing right hit..
        byte bulStepx = 0;
        // Flags for a shift in each direction along the wall's two in-plane axes. A shift both
        // ways on one axis means the wall cell is open on both sides, and the hole is then
        // disabled.
        byte bulStepex = 0;
        byte bulStepy = 0;
        byte bulStepey = 0;
        // The first solid neighbour in the order +Z, -Z, +X, -X, +Y, -Y decides the face. The
        // normal points from that wall back into the open cell, so a solid +Z neighbour gives (0,
        // 0, -1). If no neighbour is solid, no branch runs: the slot keeps its earlier rotations
        // and debrisReflectionNormal keeps its last value.
        if (Game1.gameGrid[scanX, scanY, scanZ + 1] < 0)
        {
            bulletHoleRotationX[bulletHoleCounter] = 0;
            bulletHoleRotationZ[bulletHoleCounter] = MathHelper.ToRadians(rand.Next(360));
            bulletHoleRotationY[bulletHoleCounter] = 0;
            debrisReflectionNormal = new Vector3(0, 0, -1);
            bulletSmokeRotationY[bulletSmokeCounter] = MathHelper.ToRadians(0);
            bulletSmokeRotationX[bulletSmokeCounter] = 0;

            //left side test
            if (Game1.gameGrid[scanX + 1, scanY, scanZ + 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].X -= bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepx = 1;

            }

            //recalculate wall hit position to test walls along the wall axis left and right 10units either side
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //right side test
            if (Game1.gameGrid[scanX - 1, scanY, scanZ + 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].X += bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepex = 1;

            }

            //recalculate wall hit position to test walls along the y axis above and below 10units 
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //above side test
            if (Game1.gameGrid[scanX, scanY + 1, scanZ + 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].Y -= bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepy = 1;
            }

            //recalculate wall hit position to test walls along the y axis above and below 10units 
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //below side test
            if (Game1.gameGrid[scanX, scanY - 1, scanZ + 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].Y += bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepey = 1;
            }

        }


        //wall facing left hit..
        else if (Game1.gameGrid[scanX, scanY, scanZ - 1] < 0)
        {
            // Same pattern for a solid -Z neighbour, with normal (0, 0, 1) and smoke turned 180
            // degrees.
            bulletHoleRotationX[bulletHoleCounter] = 0;
            bulletHoleRotationZ[bulletHoleCounter] = MathHelper.ToRadians(rand.Next(360));
            bulletHoleRotationY[bulletHoleCounter] = 0;
            debrisReflectionNormal = new Vector3(0, 0, 1);
            bulletSmokeRotationY[bulletSmokeCounter] = MathHelper.ToRadians(180);
            bulletSmokeRotationX[bulletSmokeCounter] = 0;

            //left side test
            if (Game1.gameGrid[scanX + 1, scanY, scanZ - 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].X -= bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepx = 1;
            }

            //recalculate wall hit position to test walls along the wall axis left and right 10units either side
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //right side test
            if (Game1.gameGrid[scanX - 1, scanY, scanZ - 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].X += bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepex = 1;
            }

            //recalculate wall hit position to test walls along the y axis above and below 10units 
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //above side test
            if (Game1.gameGrid[scanX, scanY + 1, scanZ - 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].Y -= bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepy = 1;
            }

            //recalculate wall hit position to test walls along the y axis above and below 10units 
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //below side test
            if (Game1.gameGrid[scanX, scanY - 1, scanZ - 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].Y += bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepey = 1;
            }

        }


        //wall facing front hit..
        else if (Game1.gameGrid[scanX + 1, scanY, scanZ] < 0)
        {
            // Solid +X neighbour: decal turned 90 degrees about Y and normal (-1, 0, 0); the
            // in-plane shifts run along Z and Y.
            bulletHoleRotationX[bulletHoleCounter] = 0;
            bulletHoleRotationZ[bulletHoleCounter] = MathHelper.ToRadians(rand.Next(360));
            bulletHoleRotationY[bulletHoleCounter] = MathHelper.ToRadians(90);
            debrisReflectionNormal = new Vector3(-1, 0, 0);
            bulletSmokeRotationY[bulletSmokeCounter] = MathHelper.ToRadians(90);
            bulletSmokeRotationX[bulletSmokeCounter] = 0;

            //left side test
            if (Game1.gameGrid[scanX + 1, scanY, scanZ + 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].Z -= bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepx = 1;
            }

            //recalculate wall hit position to test walls along the wall axis left and right 10units either side
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //right side test
            if (Game1.gameGrid[scanX + 1, scanY, scanZ - 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].Z += bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepex = 1;
            }

            //recalculate wall hit position to test walls along the y axis above and below 10units 
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //above side test
            if (Game1.gameGrid[scanX + 1, scanY + 1, scanZ] == 0)
            {
                bulletHolePos[bulletHoleCounter].Y -= bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepy = 1;
            }

            //recalculate wall hit position to test walls along the y axis above and below 10units 
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //below side test
            if (Game1.gameGrid[scanX + 1, scanY - 1, scanZ] == 0)
            {
                bulletHolePos[bulletHoleCounter].Y += bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepey = 1;
            }

        }


        //wall facing back hit..
        else if (Game1.gameGrid[scanX - 1, scanY, scanZ] < 0)
        {
            // Solid -X neighbour: normal (1, 0, 0) and smoke turned 270 degrees.
            bulletHoleRotationX[bulletHoleCounter] = 0;
            bulletHoleRotationZ[bulletHoleCounter] = MathHelper.ToRadians(rand.Next(360));
            bulletHoleRotationY[bulletHoleCounter] = MathHelper.ToRadians(90);
            debrisReflectionNormal = new Vector3(1, 0, 0);
            bulletSmokeRotationY[bulletSmokeCounter] = MathHelper.ToRadians(270);
            bulletSmokeRotationX[bulletSmokeCounter] = 0;

            //left side test
            if (Game1.gameGrid[scanX - 1, scanY, scanZ + 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].Z -= bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepx = 1;
            }

            //recalculate wall hit position to test walls along the wall axis left and right 10units either side
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //right side test
            if (Game1.gameGrid[scanX - 1, scanY, scanZ - 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].Z += bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepex = 1;
            }

            //recalculate wall hit position to test walls along the y axis above and below 10units 
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //above side test
            if (Game1.gameGrid[scanX - 1, scanY + 1, scanZ] == 0)
            {
                bulletHolePos[bulletHoleCounter].Y -= bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepy = 1;
            }

            //recalculate wall hit position to test walls along the y axis above and below 10units 
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //below side test
            if (Game1.gameGrid[scanX - 1, scanY - 1, scanZ] == 0)
            {
                bulletHolePos[bulletHoleCounter].Y += bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepey = 1;
            }

        }


        //wall facing down hit..
        else if (Game1.gameGrid[scanX, scanY + 1, scanZ] < 0)
        {
            // Solid cell above: decal laid flat with 90 degrees about X and a random yaw, normal
            // (0, -1, 0); the in-plane shifts run along Z and X.
            bulletHoleRotationX[bulletHoleCounter] = MathHelper.ToRadians(90);
            bulletHoleRotationZ[bulletHoleCounter] = 0;
            bulletHoleRotationY[bulletHoleCounter] = MathHelper.ToRadians(rand.Next(360));
            debrisReflectionNormal = new Vector3(0, -1, 0);
            bulletSmokeRotationY[bulletSmokeCounter] = 0;
            bulletSmokeRotationX[bulletSmokeCounter] = MathHelper.ToRadians(270);

            //left side test
            if (Game1.gameGrid[scanX, scanY + 1, scanZ + 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].Z -= bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepx = 1;
            }

            //recalculate wall hit position to test walls along the wall axis left and right 10units either side
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //right side test
            if (Game1.gameGrid[scanX, scanY + 1, scanZ - 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].Z += bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepex = 1;
            }

            //recalculate wall hit position to test walls along the y axis above and below 10units 
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //above side test
            if (Game1.gameGrid[scanX + 1, scanY + 1, scanZ] == 0)
            {
                bulletHolePos[bulletHoleCounter].X -= bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepy = 1;
            }

            //recalculate wall hit position to test walls along the y axis above and below 10units 
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //below side test
            if (Game1.gameGrid[scanX - 1, scanY + 1, scanZ] == 0)
            {
                bulletHolePos[bulletHoleCounter].X += bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepey = 1;
            }

        }


        //wall facing Up hit..
        else if (Game1.gameGrid[scanX, scanY - 1, scanZ] < 0)
        {
            // Solid cell below: normal (0, 1, 0) and smoke turned 90 degrees about X.
            bulletHoleRotationX[bulletHoleCounter] = MathHelper.ToRadians(90);
            bulletHoleRotationZ[bulletHoleCounter] = 0;
            bulletHoleRotationY[bulletHoleCounter] = MathHelper.ToRadians(rand.Next(360));
            debrisReflectionNormal = new Vector3(0, 1, 0); 
            bulletSmokeRotationY[bulletSmokeCounter] = 0;
            bulletSmokeRotationX[bulletSmokeCounter] = MathHelper.ToRadians(90);

            //left side test
            if (Game1.gameGrid[scanX, scanY - 1, scanZ + 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].Z -= bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepx = 1;
            }

            //recalculate wall hit position to test walls along the wall axis left and right 10units either side
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //right side test
            if (Game1.gameGrid[scanX, scanY - 1, scanZ - 1] == 0)
            {
                bulletHolePos[bulletHoleCounter].Z += bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepex = 1;
            }

            //recalculate wall hit position to test walls along the y axis above and below 10units 
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //above side test
            if (Game1.gameGrid[scanX + 1, scanY - 1, scanZ] == 0)
            {
                bulletHolePos[bulletHoleCounter].X -= bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepy = 1;
            }

            //recalculate wall hit position to test walls along the y axis above and below 10units 
            scanX = (int)bulletHolePos[bulletHoleCounter].X / 10;
            scanY = (int)bulletHolePos[bulletHoleCounter].Y / 10;
            scanZ = (int)bulletHolePos[bulletHoleCounter].Z / 10;
            scanX = (int)MathHelper.Clamp(scanX, 1, 398);
            scanY = (int)MathHelper.Clamp(scanY, 1, 48);
            scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

            //below side test
            if (Game1.gameGrid[scanX - 1, scanY - 1, scanZ] == 0)
            {
                bulletHolePos[bulletHoleCounter].X += bulletHoleShr; //if empty, move bullet hole towards wall of same transparency as bullet
                bulStepey = 1;
            }

        }

        // Branch on material: scenery gets chip debris and hole smoke, glass gets a pane hole, and
        // steel, further down, gets no decal and a ricochet.
        if (!steelHit)
        {
            if (!glassHit)
            {
                // Move the bullet to the decal point, so InitializeSceneryDebris starts the chips
                // at the wall surface.
                bulletPos[bullet] = bulletHolePos[bulletHoleCounter];
                InitializeSceneryDebris();

                Smoke.BHSMKpos = bulletHolePos[bulletHoleCounter];
                Smoke.InitializeBHsmoke();

                //if blast initialize monster explosion bullets
                if (bulletScale[bullet].Z == 2)
                {
                    // A length-2 bullet bursts into 3 laser bullets starting 10 units out along
                    // the normal. That covers a rank 4 bolt or a length-2 splash bullet.
                    inputGrenadePosition = bulletHolePos[bulletHoleCounter] + debrisReflectionNormal * 10;
                    BCnum = 3;
                    InitializeLaserBullets();
                }
            }
            else //move glass pane holes closer towards player so not floating surface hole drawn
            {
                // Glass holes move 10 units against the normal, toward the pane cell, and use
                // texture 3.
                bulletHolePos[bulletHoleCounter] -= debrisReflectionNormal * 10;
                bulletHoleTextureNumber[bulletHoleCounter] = 3;
            }


            //test to stop bullet holes overlapping boundaries in this game, if steps the wall position to another dont render hole
            if (bulStepx + bulStepex > 1 || bulStepy + bulStepey > 1)
            {
                bulletHoleEnabled[bulletHoleCounter] = false;
            }
            else
            {
                bulletHoleEnabled[bulletHoleCounter] = true;
                bulletHoleVisible[bulletHoleCounter] = true;
                if (bulletIsBombBlast[bullet])
                {
                    // Sizes: shrapnel 2.16 to 4.59, ordinary 0.8 to 1.7, glass 2.4 to 5.1.
                    bulletHoleScale[bulletHoleCounter] = (rand.Next(10) + 8) * 0.27f;
                }
                else
                {
                    bulletHoleScale[bulletHoleCounter] = (rand.Next(10) + 8) * 0.1f;

                    //if glass pane increase bullet hole size
                    if (glassHit)
                    {
                        bulletHoleScale[bulletHoleCounter] *= 3;
                    }
                }


                //lighting update for bullet hole
                Lighting.CalculateSingleBulletHoleLighting();

            }
        }

        // Steel: no decal. InitializeSteelDebris reflects the still-enabled bullet and throws
        // fragments from the decal point.
        if (steelHit)
        {
            bulletHoleEnabled[bulletHoleCounter] = false;
            bulletPos[bullet] = bulletHolePos[bulletHoleCounter];
            InitializeSteelDebris();
        }

        // Wall puffs start 5 to 10 long and sit one unit against the normal from the decal.
        bulletSmokeZscale[bulletSmokeCounter] = (float)rand.Next(6) + 5;
        bulletSmokePos[bulletSmokeCounter] = bulletHolePos[bulletHoleCounter] - debrisReflectionNormal;
    }


    /// <summary>
    /// Walk bob from camera forward speed. The phase advances 0.05 per unit of speed and is fed
    /// straight to Math.Cos. Both offsets scale with speed squared, so at camZmove 10 the gun dips
    /// up to 0.2 and sways up to ±0.1, and at rest both are 0. The dip is never positive because it
    /// uses the absolute cosine with a negative factor.
    /// </summary>
    static void GunBounce()
    {
        gunRunAngle += Camera.camZmove * 0.05f;
        if (gunRunAngle > 360)
        {
            gunRunAngle -= 360;
        }
        if (gunRunAngle < 0)
        {
            gunRunAngle += 360;
        }
        gunMoveY = Math.Abs((float)Math.Cos(gunRunAngle)) * Math.Abs(Camera.camZmove * Camera.camZmove) * -0.002f;
        gunMoveX = (float)Math.Cos(gunRunAngle) * Camera.camZmove * Camera.camZmove * 0.001f;

    }
   
    /// <summary>
    /// Chooses the gun's camera-space target and the camera zoom. While LT is held and reloadMode
    /// is 0 or 3, it picks a centred sight pose with tighter zoom (25 to 40). Otherwise it picks a
    /// lowered hip pose with zoom 45 plus the walk bob.
    /// </summary>
    static void SelectgunPos()
    {
        //zoom
        if (Kboard.Ltrigger && (reloadMode == 0 || reloadMode == 3))
        {
            if (gunNumUsed[gunYnum] == 1)
            {
                gunDestPos = new Vector3(0, -0.65f, 1.5f);
                Camera.destZoom = 25;
            }
            if (gunNumUsed[gunYnum] == 2)
            {
                gunDestPos = new Vector3(0, -0.6f, 1.5f);
                Camera.destZoom = 30;
            }
            if (gunNumUsed[gunYnum] == 3)
            {
                gunDestPos = new Vector3(0, -0.79f, 1.5f);
                Camera.destZoom = 35;
            }
            if (gunNumUsed[gunYnum] == 4)
            {
                gunDestPos = new Vector3(0, -1.8f, 2.8f);
                Camera.destZoom = 40;
            }
            if (gunNumUsed[gunYnum] == 5)
        {
            gunDestPos = new Vector3(0, -0.55f, 1.2f);
            Camera.destZoom = 30;
        }





        }
        else
        {

            if (gunNumUsed[gunYnum] == 1)
            {
                gunDestPos = new Vector3(-0.8f, -1.48f, 2.8f);
                Camera.destZoom = 45;
            }
            if (gunNumUsed[gunYnum] == 2)
            {
                gunDestPos = new Vector3(-0.8f, -1.2f, 2.8f);
                Camera.destZoom = 45;
            }
            if (gunNumUsed[gunYnum] == 3)
            {
                gunDestPos = new Vector3(-0.8f, -1.48f, 2.8f);
                Camera.destZoom = 45;
            }
            if (gunNumUsed[gunYnum] == 4)
            {
                gunDestPos = new Vector3(0, -2, 2.8f);
                Camera.destZoom = 45;
            }
            if (gunNumUsed[gunYnum] == 5)
            {
                gunDestPos = new Vector3(-0.8f, -1.48f, 2.8f);
                Camera.destZoom = 45;
            }
            // The bob goes into gunPos as well as the target, so it shows at once instead of being
            // eased away by InterpolateGunPos.
            gunDestPos += new Vector3(gunMoveX, gunMoveY, 0);
            gunPos += new Vector3(gunMoveX, gunMoveY, 0);
        }
    }



    /// <summary>
    /// Eases the gun toward its target each frame. SmoothStep turns amount 0.3 into 0.216 of the
    /// remaining gap and 0.4 (LT held) into 0.352, so aiming in settles faster than lowering.
    /// </summary>
    static void InterpolateGunPos()
    {
        if (Kboard.Ltrigger)
        {
            intSpeed = 0.4f;
        }
        else
        {
            intSpeed = 0.3f;
        }

        gunPos = Vector3.SmoothStep(gunPos, gunDestPos, intSpeed);
    }

    /// <summary>
    /// Applies this frame's recoil by pulling gunPos back along Z, then places the gun model in
    /// world space as the camera position plus the offset turned by the camera rotation. The pull
    /// is written into gunPos itself, so InterpolateGunPos brings the gun forward again over the
    /// following frames.
    /// </summary>
    public static void PositionTheGun()
    {
        gunPos.Z -= gunKick;
        Game1.sceneryObjectPosition[9] = Game1.cameraPosition + Vector3.Transform(gunPos, Camera.cameraRotationMatrix);
    }

    /// <summary>
    /// Roll about Z is applied first, then pitch about X, then yaw about Y, so the forward vector
    /// (0, 0, 10) is tilted before it is turned to face the aim.
    /// </summary>
    public static void CalculateTheGunRotationMatrix()
    {
        gunRotationMatrix = Matrix.CreateRotationZ(gunRotationZ) * Matrix.CreateRotationX(gunRotationX) * Matrix.CreateRotationY(gunRotationY);
    }

    
    

    /// <summary>
    /// Clears bullets and bullet holes over 0 to Game1.bulletHoleNum, and every debris slot. Smoke
    /// and the ring counters are left as they are.
    /// </summary>
    public static void ResetAllBulletHolesAndDebris()
    {
        for (byte bulletHoleNum = 0; bulletHoleNum <= Game1.bulletHoleNum; bulletHoleNum++)
        {
            bulletEnabled[bulletHoleNum] = false;
            bulletHoleEnabled[bulletHoleNum] = false;

        }
        for (byte debrisNum = 0; debrisNum <= Game1.debrisNum; debrisNum++)
        {
            debrisEnabled[debrisNum] = false;
        }
    }

    /// <summary>
    /// Puts the player into the dying state. It sets health to 0 and the death flags, takes a death
    /// spin from the right stick X scaled by -9 plus 0 to 2 on the other axis, and restores the fog
    /// start. It also clears the flash and all smoke, plays one of three cries, and raises a
    /// crouched camera by 30 units.
    /// </summary>
    public static void PlayerDeathInitialization()
    {
        playerHealth = 0;
        Game1.deathCounter = 0;
        Game1.playerDying = true;
        Game1.playerDeadOrDying = true;
        // Death spin speeds for the camera; the right stick's position at the moment of death sets
        // the yaw spin.
        Camera.camYaxisDeathSpeed = Kboard.RjoyX * -9;
        Camera.camXaxisDeathSpeed = (rand.Next(21) * 0.1f);
        Game1.fogDestStart = Game1.fogStartOrigin;
        gunFlareEnabled = false;
        for (byte bulletSmokeNum = 0; bulletSmokeNum < 10; bulletSmokeNum++)
        {
            bulletSmokeUsed[bulletSmokeNum] = false;
        }

        byte deathSound = (byte)(rand.Next(3));
        if (deathSound == 0)
        {
            Game1.dying1.Play(0.8f, 0, 0);
        }
        if (deathSound == 1)
        {
            Game1.dying2.Play(0.8f, 0, 0);

        }
        if (deathSound == 2)
        {
            Game1.dying3.Play(0.8f, 0, 0);
        }
        if (Camera.crouch)
        {
            Camera.crouch = false;
            Game1.camy += 30;
        }
        
    }


    /// <summary>
    /// Throws chips from a scenery hole. The incoming bullet step is reflected about
    /// debrisReflectionNormal to give a direction. Then 3 to 10 chips, or one large type 3 chunk
    /// for shrapnel, are placed at the hole with random size, spin and grey level.
    /// </summary>
    static void InitializeSceneryDebris()
    {
        // Only the first four scenery hits per frame play a ricochet.
        ricochetSoundCounter++;
        if (ricochetSoundCounter < 5)
        {
            Audio.AudioEmitterPosition = bulletHolePos[bulletHoleCounter];
            Audio.AudiovolumeRange = 1000;
            Audio.GetVolumeAndPan();
            Game1.rico[rand.Next(4)].Play(Audio.AudioEmitterVolume * 0.48f, rand.Next(50) * 0.01f, Audio.AudioEmitterPan);
        }

        Vector3 debrisDirection = Vector3.Reflect(bulletMoveVector[bullet], debrisReflectionNormal);

        debrisDirection.Normalize();
        int debrisNum = rand.Next(8) + 3;

       if (bulletIsBombBlast[bullet])
       {
           debrisNum = 1;
       }
        for (byte i = 1; i <= debrisNum; i++)
        {
            debrisCounter++;
            if (debrisCounter > Game1.debrisNum)
            {
                debrisCounter = 0; //recycle
            }

            debrisEnabled[debrisCounter] = true;
            debrisSoundPlayed[debrisCounter] = false;
            debrisPosition[debrisCounter] = bulletHolePos[bulletHoleCounter];
            // This local float hides the static byte of the same name. For chips it is 0.1 to 1.0
            // and divides both spin and speed, so a 0.1 chip moves ten times faster than a 1.0
            // chip.
            float debrisScaleFactor;
            if (bulletIsBombBlast[bullet])
            {
                //debris
                debrisType[debrisCounter] = 3;
                debrisScaleFactor = 1;
                debrisScale[debrisCounter] = new Vector3(rand.Next(10) * 0.3f + 0.6f, rand.Next(10) * 0.3f + 0.6f, rand.Next(10) * 0.3f + 0.6f);
            }
            else
            {
                debrisType[debrisCounter] = 1;
                debrisScaleFactor = rand.Next(10) * 0.1f + 0.1f;
                debrisScale[debrisCounter] = new Vector3(rand.Next(10) * 0.1f + 0.2f, rand.Next(10) * 0.1f + 0.2f, rand.Next(10) * 0.1f + 0.2f) * debrisScaleFactor;
            }
            debrisRotationX[debrisCounter] = MathHelper.ToRadians(rand.Next(360));
            debrisRotationY[debrisCounter] = MathHelper.ToRadians(rand.Next(360));
            debrisRotationXspeed[debrisCounter] = (rand.Next(21) * 0.1f - 1) / debrisScaleFactor;
            debrisRotationYspeed[debrisCounter] = (rand.Next(21) * 0.1f - 1) / debrisScaleFactor;
            debrisDiffuseColour[debrisCounter] = new Vector3(rand.Next(101) * 0.01f);
            // With gravity, X and Z speeds are 10 to 29 times the matching direction components,
            // with an upward speed of 0 to 19.8. Without gravity, the Y component follows the
            // direction and a ±5 jitter is added on each axis.
            if (Game1.gravityEnabled)
            {
                debrisYspeed[debrisCounter] = rand.Next(100) * 0.2f;
                debrisMovementVector[debrisCounter] = new Vector3(rand.Next(20) + 10, 0, rand.Next(20) + 10) * debrisDirection;
            }
            else
            {
                debrisYspeed[debrisCounter] = 0;
                debrisMovementVector[debrisCounter].Y = (rand.Next(20) + 10) * debrisDirection.Y;
                debrisMovementVector[debrisCounter] += new Vector3((rand.Next(101) - 50) * 0.1f, (rand.Next(101) - 50) * 0.1f, (rand.Next(101) - 50) * 0.1f);


            }

            debrisMovementVector[debrisCounter] /= debrisScaleFactor;
        }
    }

    /// <summary>
    /// Debris from a robot hit, starting at the bullet's backed-off position. Half the time a
    /// ricochet plays with a jittered pan. Then 6 to 17 pieces fly along the bullet reflected about
    /// the normal from the hit part to the bullet. Speed and lift scale with debrisBlastFactor and
    /// size with debrisScaleFactor, both set by MoveBullets.
    /// </summary>
    static void InitializeRobotDebris()
    {
        if (rand.Next(2) == 0)
        {
            Audio.AudioEmitterPosition = Game1.robotPosition[robotHitNum];
            Audio.AudiovolumeRange = 1500;
            Audio.GetVolumeAndPan();
            float pitch = rand.Next(50) * 0.01f;
            Audio.AudioEmitterPan += ((rand.Next(21) - 10) * 0.02f);
            Audio.AudioEmitterPan = MathHelper.Clamp(Audio.AudioEmitterPan, -1, 1);
            Game1.rico[rand.Next(2) + 4].Play(Audio.AudioEmitterVolume * 0.8f, pitch, Audio.AudioEmitterPan);
        }



        int debrisNum = rand.Next(12) + 6; //6-17

        // A blast factor above 2 comes only from a launched destroyed part in MoveBullets.
        if (debrisBlastFactor > 2)
        {
            debrisNum = 40; //robot destroyed debris
        }


        for (byte i = 1; i <= debrisNum; i++)
        {
            debrisCounter++;
            if (debrisCounter > Game1.debrisNum)
            {
                debrisCounter = 0; //recycle
            }

            debrisEnabled[debrisCounter] = true;
            debrisType[debrisCounter] = 2;
            debrisPosition[debrisCounter] = bulletPos[bullet];
            debrisScale[debrisCounter] = new Vector3(rand.Next(10) * 0.03f + 0.06f, rand.Next(10) * 0.03f + 0.06f, rand.Next(10) * 0.03f + 0.06f) * debrisScaleFactor;
            debrisRotationX[debrisCounter] = MathHelper.ToRadians(rand.Next(360));
            debrisRotationY[debrisCounter] = MathHelper.ToRadians(rand.Next(360));
            debrisRotationXspeed[debrisCounter] = rand.Next(21) * 0.1f - 1;
            debrisRotationYspeed[debrisCounter] = rand.Next(21) * 0.1f - 1;
            debrisDiffuseColour[debrisCounter] = new Vector3(1, rand.Next(76) * 0.01f + 0.25f, rand.Next(51) * 0.01f); //colour burnt component
            // The normal is recomputed for each piece and stored in the shared
            // debrisReflectionNormal, so later readers see the robot-hit normal.
            debrisReflectionNormal = Vector3.Subtract(bulletPos[bullet], Game1.botModelPosition[robotHitNum, botHitNum]);
            debrisReflectionNormal.Normalize(); //normal from any element to bullet
            Vector3 debrisDirection = Vector3.Reflect(bulletMoveVector[bullet], debrisReflectionNormal);//incoming bullet vector reflected from normal
            debrisDirection.Normalize(); //normal of debris movement

            // Horizontal speed is 0 to 7.8 times the direction components and the blast factor.
            // With gravity the upward speed is 0.04 to 4.0 times the blast factor; without gravity
            // it is -4 to +4 times it.
            debrisMovementVector[debrisCounter] = new Vector3(rand.Next(40) * 0.2f, 0, rand.Next(40) * 0.2f) * debrisDirection * debrisBlastFactor;

                if (Game1.gravityEnabled)
                {
                    debrisYspeed[debrisCounter] = (rand.Next(100) * 0.04f + 0.04f) * debrisBlastFactor; //vertical speed  
                }
                else
                {
                    debrisYspeed[debrisCounter] = (rand.Next(201) * 0.04f - 4) * debrisBlastFactor;
                }

        }
    }
    
    /// <summary>
    /// One spark burst. All sparks share one random horizontal heading of length 4 to 12, each with
    /// ±1 jitter on X and Z. The source is a random part 1 to 21 of robot RobotAI.robotCounter when
    /// robotSpark is set, otherwise sparkEmitterPosition. It makes at most one sound per frame, a
    /// blue light of range 200, and 6 to 17 blue-white sparks that rise 5 to 8 per frame with
    /// gravity or move down 24 to 30 without.
    /// </summary>
    public static void InitializeSparkParticles()
    {

        //initialize trajectory for all sparks - random and same for all
        Vector3 sparkTrajectory = new Vector3(rand.Next(51) - 25, 0, rand.Next(51) - 25);
        sparkTrajectory.Normalize();
        sparkTrajectory = sparkTrajectory * (rand.Next(81) * 0.1f + 4);
 
        byte sparkPartNum;

        //initialize smoke
        sparkPartNum = (byte)(rand.Next(21) + 1);

        // Smoke goes to the chosen robot part, or otherwise to a fixed world position with a -X
        // normal.
        if (robotSpark)
        {
            Smoke.BHSMKpos = Game1.botModelPosition[RobotAI.robotCounter, sparkPartNum];
            debrisReflectionNormal = new Vector3(0, 1, 0);
        }
        else
        {
            Smoke.BHSMKpos = new Vector3(2770, 110, 1910); //control box toppper 
            debrisReflectionNormal = new Vector3(-1, 0, 0);
        }
        Smoke.InitializeBHsmoke();
        
        
        // Only the first burst in a frame plays a sound, and only above volume 0.05.
        sparkSoundCounter++;
        if (sparkSoundCounter < 2)
        {
            float adjustedVolume;
            if (robotSpark)
            {
                Audio.AudioEmitterPosition = Game1.botModelPosition[RobotAI.robotCounter, sparkPartNum];
                Audio.AudiovolumeRange = 800;
                Audio.GetVolumeAndPan();
                adjustedVolume = Audio.AudioEmitterVolume * RobotAI.robotVolumeAttenuation[RobotAI.currentBot];
                adjustedVolume = MathHelper.Clamp(adjustedVolume, 0, 0.99f);
            }
            else
            {
                Audio.AudioEmitterPosition = sparkEmitterPosition;
                Audio.AudiovolumeRange = 800;
                Audio.GetVolumeAndPan();
                adjustedVolume = Audio.AudioEmitterVolume;
                adjustedVolume = MathHelper.Clamp(adjustedVolume, 0, 0.99f);
            }

            if (Audio.AudioEmitterVolume > 0.05f)
            {
                // Pan jittered by up to ±0.2 and held inside ±0.99.
                Audio.AudioEmitterPan += ((rand.Next(21) - 10) * 0.02f);
                float adjustedPan = MathHelper.Clamp(Audio.AudioEmitterPan, -0.99f, 0.99f);

                //wibbly effect requires  slightly cut volume before play and over high vol generates weird hissing / distortion
                float pitch = (rand.Next(11) * 0.02f + 0.5f);
                pitch = MathHelper.Clamp(pitch, 0.5f, 0.72f);
                Game1.spark.Play(adjustedVolume * 0.8f, pitch, adjustedPan);
            }



        }

        // One light per burst; every spark writes the same blue colour into it.
        Lighting.GetNextAvailableLightNum();
        Lighting.lightUsed[Lighting.AvailableLightNum] = true;
        Lighting.lightInScene[Lighting.AvailableLightNum] = true;
        Lighting.lightingRange[Lighting.AvailableLightNum] = 200;
        if (robotSpark)
        {
            Lighting.lightingPosition[Lighting.AvailableLightNum] = Game1.botModelPosition[RobotAI.robotCounter, sparkPartNum];
        }
        else
        {
            Lighting.lightingPosition[Lighting.AvailableLightNum] = sparkEmitterPosition;
        }

        byte sparksDebrisNum = (byte)(rand.Next(12) + 6); //6-17


        //randomly generate sparks in all directions from that element reflected upwards
        for (byte i = 1; i <= sparksDebrisNum; i++)
        {
            debrisCounter++;
            if (debrisCounter > Game1.debrisNum)
            {
                debrisCounter = 0; //recycle
            }

            debrisEnabled[debrisCounter] = true;
            debrisType[debrisCounter] = 2;
            if (robotSpark)
            {
                debrisPosition[debrisCounter] = Game1.botModelPosition[RobotAI.robotCounter, sparkPartNum];
            }
            else
            {
                debrisPosition[debrisCounter] = sparkEmitterPosition;
            }
            debrisScale[debrisCounter] = new Vector3(rand.Next(10) * 0.02f + 0.06f, rand.Next(10) * 0.02f + 0.06f, rand.Next(10) * 0.02f + 0.06f);
            debrisRotationX[debrisCounter] = MathHelper.ToRadians(rand.Next(360));
            debrisRotationY[debrisCounter] = MathHelper.ToRadians(rand.Next(360));
            debrisRotationXspeed[debrisCounter] = rand.Next(21) * 0.1f - 1;
            debrisRotationYspeed[debrisCounter] = rand.Next(21) * 0.1f - 1;
            debrisDiffuseColour[debrisCounter] = new Vector3(rand.Next(16) * 0.01f + 0.8f, rand.Next(16) * 0.01f + 0.8f, 5f);
            Lighting.lightColour[Lighting.AvailableLightNum] = new Vector3(0, 0, 1);

            //start direction of spark
            debrisMovementVector[debrisCounter].X = sparkTrajectory.X + ((rand.Next(21) - 10) * 0.1f);
            // Each spark's heading deviates from the shared trajectory by up to ±1 on X and Z.
            debrisMovementVector[debrisCounter].Z = sparkTrajectory.Z + ((rand.Next(21) - 10) * 0.1f);

            if (Game1.gravityEnabled)
            {
                debrisYspeed[debrisCounter] = rand.Next(31) * 0.1f + 5; //vertical speed  
            }
            else
            {
                debrisYspeed[debrisCounter] = rand.Next(61) * 0.1f - 30f; //vertical speed  
            }
        }



    }


    /// <summary>
    /// Ricochet off steel. The bullet step is reflected about the wall normal, jittered by up to ±3
    /// per axis, and normalized back to a 10-unit step so MoveBullets keeps its cell-sized
    /// stepping. The bullet is moved two steps (20 units) away from the decal point and its pitch
    /// and yaw are refreshed. Then 6 to 17 hot fragments follow the new direction with horizontal
    /// speeds of 2 to 41 times its components.
    /// </summary>
    static void InitializeSteelDebris()
    {
        Audio.AudioEmitterPosition = bulletHolePos[bulletHoleCounter];
        Audio.AudiovolumeRange = 1500;
        Audio.GetVolumeAndPan();
        float pitch = rand.Next(50) * 0.01f;
        Game1.rico[rand.Next(2) + 4].Play(Audio.AudioEmitterVolume * 0.64f, pitch, Audio.AudioEmitterPan);

        Vector3 ricochetDirection = Vector3.Reflect(bulletMoveVector[bullet], debrisReflectionNormal);
        ricochetDirection.X += (rand.Next(61) - 30) * 0.1f;
        ricochetDirection.Y += (rand.Next(61) - 30) * 0.1f;
        ricochetDirection.Z += (rand.Next(61) - 30) * 0.1f;
        ricochetDirection.Normalize();
        bulletMoveVector[bullet] = ricochetDirection * 10;
        bulletPos[bullet] += bulletMoveVector[bullet] * 2;

        //set bullet to have new rotation
        float bulX = bulletMoveVector[bullet].X;
        float bulY = bulletMoveVector[bullet].Y;
        float bulZ = bulletMoveVector[bullet].Z;
        float hyp = (float)Math.Sqrt(bulX * bulX + bulZ * bulZ);
        bulletRotationX[bullet] = -(float)Math.Atan2(bulY, hyp);
        bulletRotationY[bullet] = (float)Math.Atan2(bulX, bulZ);

        int debrisNum = rand.Next(12) + 6; //6-17
        for (byte i = 1; i <= debrisNum; i++)
        {
            debrisCounter++;
            if (debrisCounter > Game1.debrisNum)
            {
                debrisCounter = 0; //recycle
            }

            debrisEnabled[debrisCounter] = true;
            debrisType[debrisCounter] = 2;
            debrisPosition[debrisCounter] = bulletHolePos[bulletHoleCounter];
            debrisScale[debrisCounter] = new Vector3(rand.Next(20) * 0.015f + 0.03f, rand.Next(20) * 0.015f + 0.03f, rand.Next(20) * 0.015f + 0.03f);
            debrisRotationX[debrisCounter] = MathHelper.ToRadians(rand.Next(360));
            debrisRotationY[debrisCounter] = MathHelper.ToRadians(rand.Next(360));
            debrisRotationXspeed[debrisCounter] = rand.Next(21) * 0.1f - 1;
            debrisRotationYspeed[debrisCounter] = rand.Next(21) * 0.1f - 1;
            debrisDiffuseColour[debrisCounter] = new Vector3(1, rand.Next(51) * 0.01f + 0.5f, rand.Next(51) * 0.01f); //colour burnt component

            debrisMovementVector[debrisCounter] = new Vector3(rand.Next(40) + 2, 0, rand.Next(40) + 2) * ricochetDirection;

            if (Game1.gravityEnabled)
            {
                debrisYspeed[debrisCounter] = rand.Next(60) * 0.1f; //vertical speed  
            }
            else
            {
                debrisYspeed[debrisCounter] = 0;
                debrisMovementVector[debrisCounter].Y = (rand.Next(40) + 2) * ricochetDirection.Y;
            }
        }
    }

    /// <summary>
    /// Spawns GDnum type 3 chunks at inputGrenadePosition with size 0.3 to 1.7, spin up to ±4 and
    /// horizontal speed up to ±15. With gravity they rise at 1 to 15.7; without gravity they get a
    /// vertical speed of up to ±15 in the movement vector instead.
    /// </summary>
    public static void InitializeGrenadeDebris()
    {
        for (byte g = 1; g <= GDnum; g++)
        {
            debrisCounter++;
            if (debrisCounter > Game1.debrisNum)
            {
                debrisCounter = 0; //recycle
            }

            debrisEnabled[debrisCounter] = true;
            debrisSoundPlayed[debrisCounter] = false;
            debrisType[debrisCounter] = 3;
            debrisPosition[debrisCounter] = inputGrenadePosition;
            debrisScale[debrisCounter] = new Vector3(rand.Next(15) * 0.1f + 0.3f, rand.Next(15) * 0.1f + 0.3f, rand.Next(15) * 0.1f + 0.3f);
            debrisRotationX[debrisCounter] = MathHelper.ToRadians(rand.Next(360));
            debrisRotationY[debrisCounter] = MathHelper.ToRadians(rand.Next(360));
            debrisRotationXspeed[debrisCounter] = rand.Next(81) * 0.1f - 4;
            debrisRotationYspeed[debrisCounter] = rand.Next(81) * 0.1f - 4;
            debrisDiffuseColour[debrisCounter] = new Vector3(1, rand.Next(51) * 0.01f + 0.5f, rand.Next(51) * 0.01f); //colour burnt component
            debrisMovementVector[debrisCounter] = new Vector3((rand.Next(101) - 50) * 0.3f, 0, (rand.Next(101) - 50) * 0.3f); //speed & direction
            if (Game1.gravityEnabled)
            {
                debrisYspeed[debrisCounter] = rand.Next(50) * 0.3f + 1; //vertical speed 
                // One chunk in five trades half its sideways speed for double lift, so some tumble
                // high.
                if (rand.Next(5) == 0)
                {
                    debrisMovementVector[debrisCounter].X *= 0.5f; //halve sideways speed and double vertical speed for some tumbling
                    debrisYspeed[debrisCounter] *= 2;
                    debrisMovementVector[debrisCounter].Z *= 0.5f;
                }
            }
            else
            {
                debrisYspeed[debrisCounter] = 0;
                debrisMovementVector[debrisCounter].Y = (rand.Next(101) - 50) * 0.3f;
            }
        }
    }

    /// <summary>
    /// Per-frame debris physics. Gravity takes 2 per frame from type 1 and 0.6 from the other
    /// types, and vertical speed is floored at -19. The horizontal vector and spin are damped, more
    /// strongly with gravity. Each piece then checks the cell just below it. A floor cell (-99)
    /// deletes it, a solid cell with open space above bounces it, and open cells beside it turn its
    /// horizontal speed toward them.
    /// </summary>
    static void MoveDebris()
    {
        for (byte i = 0; i <= Game1.debrisNum; i++)
        {
            if (debrisEnabled[i])
            {

                if (debrisType[i] == 1 && Game1.gravityEnabled)
                {
                    debrisYspeed[i] -= 2f;
                }
                if (debrisType[i] > 1)
                {
                    // Blue keeps 0.985 per frame, green 0.99 and red 0.995. After 100 frames blue
                    // is about 22%, green 37% and red 61% of its start, so fragments cool toward
                    // red.
                    debrisDiffuseColour[i].X = debrisDiffuseColour[i].X * 0.995f;
                    debrisDiffuseColour[i].Y = debrisDiffuseColour[i].Y * 0.99f;
                    debrisDiffuseColour[i].Z = debrisDiffuseColour[i].Z * 0.985f;
                    if (Game1.gravityEnabled)
                    {
                        debrisYspeed[i] -= 0.6f; //fall low
                    }
                }
                //limit vertical speed to avoid clipping through wall when fast moving
                if (debrisYspeed[i] < -19)
                {
                    debrisYspeed[i] = -19;
                }

                // The horizontal move happens before damping, so a new piece covers its full
                // launch vector on its first frame.
                debrisPosition[i] = debrisPosition[i] + debrisMovementVector[i];

                //decrease sideways speed
                if (Game1.gravityEnabled)  //with gravity normal
                {
                    if (debrisType[i] < 3)
                    {
                        debrisMovementVector[i] = debrisMovementVector[i] * 0.9f;
                    }
                    else
                    {
                        debrisMovementVector[i] = debrisMovementVector[i] * 0.98f;
                    }
                }
                else //without gravity air resistence
                {
                    if (debrisType[i] < 3)
                    {
                        debrisMovementVector[i] = debrisMovementVector[i] * 0.98f;
                    }
                    else
                    {
                        debrisMovementVector[i] = debrisMovementVector[i] * 0.995f;
                    }
                }

                //move vertically
                debrisPosition[i].Y += debrisYspeed[i];

                //rotate debris
                debrisRotationX[i] += debrisRotationXspeed[i];
                debrisRotationY[i] += debrisRotationYspeed[i];

                //rotational speed decrease
                if (Game1.gravityEnabled)  //with gravity normal
                {
                    if (debrisType[i] < 3)
                    {
                        debrisRotationXspeed[i] = debrisRotationXspeed[i] * 0.9f;
                        debrisRotationYspeed[i] = debrisRotationYspeed[i] * 0.9f;
                    }
                    else
                    {
                        debrisRotationXspeed[i] = debrisRotationXspeed[i] * 0.94f;
                        debrisRotationYspeed[i] = debrisRotationYspeed[i] * 0.94f;

                    }
                }
                else //with out gravity air resistence
                {
                    if (debrisType[i] < 3)
                    {
                        debrisRotationXspeed[i] = debrisRotationXspeed[i] * 0.98f;
                        debrisRotationYspeed[i] = debrisRotationYspeed[i] * 0.98f;
                    }
                    else
                    {
                        debrisRotationXspeed[i] = debrisRotationXspeed[i] * 0.995f;
                        debrisRotationYspeed[i] = debrisRotationYspeed[i] * 0.995f;

                    }
                }

                //test to see if debris hits ground or walls..
                scanX = (int)((debrisPosition[i].X / 10));
                // Sampling 2 units below the piece makes it react just before sinking into the
                // ground. Y is clamped to 1–47 so the +1 and +2 lookups stay inside the grid.
                scanY = (int)(debrisPosition[i].Y - 2) / 10; //applying -2 here
                scanZ = (int)((debrisPosition[i].Z / 10));
                scanX = (int)MathHelper.Clamp(scanX, 1, 398);
                scanY = (int)MathHelper.Clamp(scanY, 1, 47);
                scanZ = (int)MathHelper.Clamp(scanZ, 1, 398);

                // Pieces in open cells only fly; every response below needs the sampled cell to be
                // solid.
                if (Game1.gameGrid[scanX, scanY, scanZ] < 0)
                {
                    if (Game1.gameGrid[scanX, scanY, scanZ] == -99)
                    {
                        debrisEnabled[i] = false;
                    }
                    else
                    {
                        //ground version test for debris that move and fall vertically.. does nothing for others
                        if (Game1.gameGrid[scanX, scanY + 1, scanZ] >= 0 || Game1.gameGrid[scanX, scanY + 2, scanZ] >= 0)
                        {
                            // Bounce with gravity: undo this frame's fall and flip upward, scenery
                            // chips keeping 60% and others 20%, so -10 becomes 6 or 2. Sideways
                            // speed drops to 85%. Without gravity the movement vector's Y is
                            // reversed instead.
                            if (Game1.gravityEnabled)
                            {
                                debrisPosition[i].Y -= debrisYspeed[i];
                                if (debrisType[i] == 1) //scenery debris bounces higher
                                {
                                    debrisYspeed[i] = Math.Abs(debrisYspeed[i]) * 0.6f;
                                }
                                else
                                {
                                    debrisYspeed[i] = Math.Abs(debrisYspeed[i]) * 0.2f;
                                }
                                debrisMovementVector[i] = debrisMovementVector[i] * 0.85f;
                            }
                            else
                            {
                                debrisPosition[i].Y -= debrisMovementVector[i].Y;
                                debrisMovementVector[i].Y = -debrisMovementVector[i].Y;
                            }

                            //inverse vertical speed and create bang sound effect for all debris as variable type
                            if (!debrisSoundPlayed[i])
                            {
                                // The ground-bounce sound plays once per piece, within range 500
                                // and only above volume 0.1.
                                debrisSoundPlayed[i] = true;
                                Audio.AudioEmitterPosition = debrisPosition[i];
                                Audio.AudiovolumeRange = 500;
                                Audio.GetVolumeAndPan();
                                if (Audio.AudioEmitterVolume > 0.1f)
                                { Game1.debrisSound.Play(Audio.AudioEmitterVolume * 0.8f, rand.Next(51) * 0.02f - 0.5f, Audio.AudioEmitterPan); }
                            }

                        }


                        //side
                        if (Game1.gameGrid[scanX + 1, scanY, scanZ] >= 0)
                        {
                            // A piece inside a solid cell with an open cell beside it is turned
                            // toward that open side, one axis at a time.
                            debrisMovementVector[i].X = Math.Abs(debrisMovementVector[i].X);
                            if (!debrisSoundPlayed[i])
                            {
                                Audio.AudioEmitterPosition = debrisPosition[i];
                                Audio.AudiovolumeRange = 500;
                                Audio.GetVolumeAndPan();
                                if (Audio.AudioEmitterVolume > 0.1f)
                                { Game1.debrisSound.Play(Audio.AudioEmitterVolume * 0.8f, rand.Next(51) * 0.02f - 0.5f, Audio.AudioEmitterPan); }
                            }
                        }

                        if (Game1.gameGrid[scanX - 1, scanY, scanZ] >= 0)
                        {
                            debrisMovementVector[i].X = -Math.Abs(debrisMovementVector[i].X);
                            if (!debrisSoundPlayed[i])
                            {
                                Audio.AudioEmitterPosition = debrisPosition[i];
                                Audio.AudiovolumeRange = 500;
                                Audio.GetVolumeAndPan();
                                if (Audio.AudioEmitterVolume > 0.1f)
                                { Game1.debrisSound.Play(Audio.AudioEmitterVolume * 0.8f, rand.Next(51) * 0.02f - 0.5f, Audio.AudioEmitterPan); }
                            }
                        }

                        if (Game1.gameGrid[scanX, scanY, scanZ + 1] >= 0)
                        {
                            debrisMovementVector[i].Z = Math.Abs(debrisMovementVector[i].Z);
                            if (!debrisSoundPlayed[i])
                            {
                                Audio.AudioEmitterPosition = debrisPosition[i];
                                Audio.AudiovolumeRange = 500;
                                Audio.GetVolumeAndPan();
                                if (Audio.AudioEmitterVolume > 0.1f)
                                { Game1.debrisSound.Play(Audio.AudioEmitterVolume * 0.8f, rand.Next(51) * 0.02f - 0.5f, Audio.AudioEmitterPan); }
                            }
                        }

                        if (Game1.gameGrid[scanX, scanY, scanZ - 1] >= 0)
                        {
                            debrisMovementVector[i].Z = -Math.Abs(debrisMovementVector[i].Z);
                            if (!debrisSoundPlayed[i])
                            {
                                Audio.AudioEmitterPosition = debrisPosition[i];
                                Audio.AudiovolumeRange = 500;
                                Audio.GetVolumeAndPan();
                                if (Audio.AudioEmitterVolume > 0.1f)
                                { Game1.debrisSound.Play(Audio.AudioEmitterVolume * 0.8f, rand.Next(51) * 0.02f - 0.5f, Audio.AudioEmitterPan); }
                            }
                        }
                    }
                }
            }
            Game1.loopExitBool = false;
        }
    }

    /// <summary>
    /// End-sequence debris slides along its movement vector only, without gravity, damping, spin or
    /// collision.
    /// </summary>
    public static void MoveEndSequenceDebris()
    {

        for (byte i = 0; i <= Game1.debrisNum; i++)
        {
            if (debrisEnabled[i])
            {
                debrisPosition[i] += debrisMovementVector[i];
            }
        }
    }

    /// <summary>
    /// Marks each enabled hole visible when its horizontal (X, Z) distance from the camera clip
    /// origin is at most Game1.clipDistance; height is ignored.
    /// </summary>
    public static void CheckIfBulletHolesAreVisible()
    {
        //check which bullet holes are visible, not clipped out into screen
        for (byte bs = 0; bs <= Game1.bulletHoleNum; bs++)
        {
            if (bulletHoleEnabled[bs])
            {

                float distanceF = Vector2.Distance(new Vector2(Camera.camClipOriginX, Camera.camClipOriginZ), new Vector2(bulletHolePos[bs].X, bulletHolePos[bs].Z));
                // The distance is truncated to a short before the compare, so 300.9 counts as 300.
                short distance = (short)distanceF;
                if (distance > Game1.clipDistance)
                {
                    bulletHoleVisible[bs] = false;
                }
                else
                {
                    bulletHoleVisible[bs] = true;
                }
            }
        }
    }
}
