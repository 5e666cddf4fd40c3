/*
 * Runs the robots' behaviour. Each MainAILoop call runs sensing, speech and decision steps for one
 * robot slot, currentBot, and runs movement, avoidance, physics, body turning, walking and head
 * steps for every slot. State is kept in static arrays indexed by robot slot, mostly walked from 1
 * to Game1.robots. Shared scratch fields such as LOSpos1, LOSpos2 and LOS, botFloorPosition and
 * targetWaypointLost are filled by one method and read by its caller straight after.
 * selectActionMode picks a behaviour number in botActionMode when a robot's countdown timer
 * reaches 1, and implementActionMode turns it into animation frames, look and lower-body targets,
 * walk speed and gun-arm aim, which PositionRobot, WallAvoidance and RotateTheBody then act on.
 * Routing hops between waypoints through paperTrail and tests paths by marching through
 * Game1.gameGrid in 10-unit steps, while death runs as a chain of modes through dimming, sinking,
 * shrinking and Respawn2, with an optional self-repair branch.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Androids;

//This class controls all the AI stuff for all the robots, works very closely with Robot class
class RobotAI
{
    /// <summary>
    /// Point each robot walks toward: its next waypoint plus a random X/Z offset, set by
    /// setRobotDestination. PositionRobot eases robotMoveVector toward it, and
    /// checkIfDestinationIsReached counts it reached within 80 units.
    /// </summary>
    public static Vector3[] robotDestination = new Vector3[Game1.robots + 1];
    /// <summary>
    /// currentBot's change in position over one MainAILoop call; only that slot is written per
    /// call.
    /// </summary>
    public static Vector3[] robotOverallSpeed = new Vector3[Game1.robots + 1];
    /// <summary>
    /// Head tilt in degrees, eased by HeadRotation toward destinationHeadAngle and split into X and
    /// Z rotation of model parts 0 and 1.
    /// </summary>
    public static float[] HeadAngle = new float[Game1.robots + 1];
    /// <summary>
    /// Target head tilt: a random value from -30 to 9, or 20 and -45 as set by PositionRobot when
    /// the robot rises or sinks.
    /// </summary>
    public static float[] destinationHeadAngle = new float[Game1.robots + 1];

    /// <summary>
    /// Waypoint positions by number; the loops here use slots 1 to waypointMaxNum.
    /// </summary>
    public static Vector3[] waypointPosition = new Vector3[101];

    /// <summary>
    /// Routing table read as paperTrail[next hop, final waypoint]; SetTargetWaypoint takes the
    /// absolute value as the following hop, and a result of 0 stops the robot walking.
    /// </summary>
    public static sbyte[,] paperTrail = new sbyte[101, 101];

    public static byte waypointCounter = 0;
    /// <summary>
    /// Highest waypoint number in use; waypoint scans and random waypoint picks run from 1 to this
    /// value.
    /// </summary>
    public static byte waypointMaxNum = 0;

    /// <summary>
    /// Next waypoint on a robot's route. botFinalTargetWaypoint, just below, is where the route
    /// ends, and SetTargetWaypoint moves this one a hop closer each time the destination is
    /// reached.
    /// </summary>
    public static byte[] botTargetWaypoint = new byte[Game1.robots + 1];
    //sets the waypoint target of the robot
    public static byte[] botFinalTargetWaypoint = new byte[Game1.robots + 1];

    /// <summary>
    /// Shared by all robots rather than per slot: a unison order sets it to 100, and
    /// selectActionMode lowers it by 1 per call whichever robot is current.
    /// </summary>
    static byte unisonMoveTimer;


    //declare a random number generator
    public static Random rand = new Random();

    /// <summary>
    /// True while a robot is alive and acting; decision, movement and avoidance steps skip slots
    /// where it is false. It is cleared by mode 10, and by GetBotFloorPosition and WallAvoidance
    /// when a robot leaves the grid; Respawn2 and repair mode 28 set it again.
    /// </summary>
    public static bool[] robotOperational = new bool[Game1.robots + 1];

    /// <summary>
    /// Set when a robot sees the player or is alerted by another robot, which switches
    /// selectActionMode to its combat choices; within this class only Respawn2 clears it.
    /// </summary>
    public static bool[] robotAlerted = new bool[Game1.robots + 1];

    /// <summary>
    /// Behaviour number for each robot, applied by implementActionMode on the robot's turn; the
    /// list below names the values. selectActionMode lets an alerted robot fire only in modes 15
    /// and up.
    /// </summary>
    public static byte[] botActionMode = new byte[Game1.robots + 1];
    //botActionMode: 1 = on guard, 2 = walking, 3 = alert, 4 = alert by other robot so not on camera yet, 5 = suspicious, 6 = surrender, 7 = gripped with player, 8 = walk-run in combat, 10 = just been destroyed,
    //11 = dying robot dims, 12 = robot is dead sinking, 13 = robot body blinks and fades, 14 = robot gets respawned, 26 = robot begins a repair, 27 = repairing,
    //28 = repair finished robot rebooted back to life, 31 = on guard with relaxing walking animation,
    //15 Aa - upper fires low stays, 16 Aa - upper fires low crouches, 17 Aa - both fire, 18 fire closer Aa backing off,
    //19 running to cover fire Aa, 20 walking carefully to cover fire Aa, 21 Ab running after exchange of fire, 22 walking carefully after exchange of fire, 23 on guard after exchange of fire

    private static byte[] botAImode = new byte[Game1.robots + 1];

    /// <summary>
    /// Health kept within 0 to 100 as an sbyte. An operational robot regains 1 per turn, and a
    /// value of 0 or below sends it to mode 10.
    /// </summary>
    public static sbyte[] robotHealth = new sbyte[Game1.robots + 1];
    //health of each robot
    public static byte robotCounter = 0;
    //count through the robots, dont even think of starting a loop with robotCounter, use a different counter to prevent disaster errors!

    public static bool[,] botCollisionChecked = new bool[Game1.robots + 1, Game1.robots + 1];
    //checks if robot physics has been executed by the bot yet


    public static float[] eyeScannerBrightness = new float[Game1.robots + 1];
    //controls brightness of the eye scanners
    public static short[] botLifeCounter = new short[Game1.robots + 1];
    //once the robot has been shot and his botActionMode set to 10, this counter counts up. When it counts down to zero the botActionMode is reset to 13 robot is finished
    public static float[] botOverallScale = new float[Game1.robots + 1];
    //when botActoinMode is set to 11, overall scale diminishes until it reaches zero so its effectively gone.

    public static byte[] botActionCountdownTimer = new byte[Game1.robots + 1];
    public static bool[] lowerInPosition = new bool[Game1.robots + 1];
    /// <summary>
    /// True when the robot is within Game1.clipDistance of the camera clip origin in X and Z. It
    /// gates gun turning, head turning, intermediate-position updates and the player push and
    /// shutdown checks.
    /// </summary>
    public static bool[] robotInCameraRange = new bool[Game1.robots + 1];


    /// <summary>
    /// Only ever rises: each respawn attempt moves it past one point, and once it reaches
    /// LevelEditor.maxNumRespawnPoints no robot respawns again.
    /// </summary>
    public static byte respawnPointCounter = 0;
    //this counter counts through the respawn points

    public static byte[] walkRunMode = new byte[Game1.robots + 1];
    //walk, run, careful walk mode used to set the speed of the robot, calculates projection distance to stop model passing through walls

    static short[] robotLostWaypointCounter = new short[Game1.robots + 1];

    /// <summary>
    /// Marks a robot shut down by the player; DimChestHealthIndicator never starts a self-repair
    /// for such a robot, and Respawn2 clears the mark.
    /// </summary>
    static bool[] robotShutdown = new bool[Game1.robots + 1];
    /// <summary>
    /// True after any PlayerRobotAvoidance call in which some robot met the shutdown prompt
    /// conditions; it is reset at the start of each such call.
    /// </summary>
    public static bool displayRobotShutdown;

    /// <summary>
    /// Behaviour type from the respawn point. Type 1 never picks a moving mode in selectActionMode,
    /// type 3 patrols random waypoints while unalerted, and type 4 starts alerted and charging.
    /// Types above 1 are sent to mode 10 after 100 turns without a reachable waypoint.
    /// </summary>
    public static byte[] robotType = new byte[Game1.robots + 1];
    /// <summary>
    /// Rank from the respawn point; Respawn2 sets size, colour and fire rate from it. Ranks 0 and 1
    /// may surrender, ranks below 3 do the occasional full spin, and each rank lowers the walk
    /// sound's pitch by 0.05.
    /// </summary>
    public static byte[] robotRank = new byte[Game1.robots + 1];
    /// <summary>
    /// True when, on the robot's last CheckPlayerRobotLOS, it had a clear line to the player and,
    /// if unalerted, the player was inside its facing.
    /// </summary>
    static bool[] robotPlayerLOS = new bool[Game1.robots + 1];

    /// <summary>
    /// Whether the robot is firing. selectActionMode rolls it on and off each turn while the robot
    /// is alerted, and dying robots in mode 11 fire stray shots.
    /// </summary>
    public static bool[] robotFiring = new bool[Game1.robots + 1];

    /// <summary>
    /// A robot speaks while robotSpeaking is true. robotSpeechTimer, on the next line, counts the
    /// calls left, and FlashHeadSpeechBands ends the speech when it reaches 1.
    /// </summary>
    public static bool[] robotSpeaking = new bool[Game1.robots + 1];
    public static byte[] robotSpeechTimer = new byte[Game1.robots + 1];

    /// <summary>
    /// Target gun-arm height offset, set from the aim direction by CalculateYaxisArmAdjustment or
    /// to 0 by other modes. gunArmYAdjustment eases toward it, and HeadRotation adds 1.5 times that
    /// value to the head tilt.
    /// </summary>
    public static float[] destinationGunArmYadjustment = new float[Game1.robots + 1];
    public static float[] gunArmYAdjustment = new float[Game1.robots + 1];

    /// <summary>
    /// Camera position raised by 25 in Y at the robot's last sighting of the player; modes 22 and
    /// 23 aim at it.
    /// </summary>
    public static Vector3[] robotsLastSeenPlayerPosition = new Vector3[Game1.robots + 1];

    /// <summary>
    /// Volume factor for a robot's sounds: 0.98 with a clear line to the camera and 0.4 otherwise,
    /// refreshed on the robot's own turn.
    /// </summary>
    public static float[] robotVolumeAttenuation = new float[Game1.robots + 1];

    /// <summary>
    /// Z rotation of the left and right guns and their random targets from 0 to 17, eased by
    /// RotateGuns.
    /// </summary>
    public static float[] LgunZrotation = new float[Game1.robots + 1];
    public static float[] RgunZrotation = new float[Game1.robots + 1];
    public static float[] LgunDestZrotation = new float[Game1.robots + 1];
    public static float[] RgunDestZrotation = new float[Game1.robots + 1];

    /// <summary>
    /// Whether a dead robot may repair itself. Twitching deaths, player shutdowns and level 7
    /// deaths below height 90 clear it; Respawn2 and a finished repair set it.
    /// </summary>
    public static bool[] repairPossible = new bool[Game1.robots + 1];

    /// <summary>
    /// Marks a death with twitching, which halves the chest dimming rate and rules out repair;
    /// twitchType holds a random value from 0 to 4.
    /// </summary>
    public static bool[] twitchingDeath = new bool[Game1.robots + 1];
    public static byte[] twitchType = new byte[Game1.robots + 1];

    /// <summary>
    /// Countdown until a robot given a unison order speaks its reply; see AllSayWeObey.
    /// </summary>
    static byte[] allSayWeObeyCounter = new byte[Game1.robots + 1];

    /// <summary>
    /// Degrees per call that the upper animation rotation moves: 1, 5 or 10, as chosen in
    /// selectActionMode.
    /// </summary>
    static byte[] upperAnimationRotationSpeed = new byte[Game1.robots + 1];
    /// <summary>
    /// True while a robot's upper animation rotation has not reached its target; selectActionMode
    /// chooses no new swing until it turns false.
    /// </summary>
    static bool[] upperAniRotNotInPos = new bool[Game1.robots + 1];
    /// <summary>
    /// Point the upper body turns to face; robotLookVector eases toward it in RotateTheBody.
    /// </summary>
    static Vector3[] robotDestinationLookVector = new Vector3[Game1.robots + 1];
    static Vector3[] robotLookVector = new Vector3[Game1.robots + 1];
    /// <summary>
    /// Point the legs turn toward and PositionRobot steps toward; robotLowerPointVector holds its
    /// eased value.
    /// </summary>
    static Vector3[] robotDestinationLowerPointVector = new Vector3[Game1.robots + 1];
    static Vector3[] robotLowerPointVector = new Vector3[Game1.robots + 1];
    /// <summary>
    /// Scratch easing amounts that RotateTheBody sets for each robot from its walkRunMode.
    /// </summary>
    static float upperRotationInterpolationSpeed;
    static float lowerRotationInterpolationSpeed;
    /// <summary>
    /// Slot that Respawn2 rebuilds; implementActionMode sets it to currentBot before calling
    /// Respawn2.
    /// </summary>
    public static byte respawnBotNum = 1;

    /// <summary>
    /// True while a robot is carried toward repairTarget in MainAILoop; selectActionMode skips
    /// robots that are repairing.
    /// </summary>
    public static bool[] botRepairing = new bool[Game1.robots + 1];

    /// <summary>
    /// Eye scanner angle in degrees, kept near ±60 by reversing eyeScannerDirection.
    /// </summary>
    public static float[] eyeScannerRotation = new float[Game1.robots + 1];
    public static float[] eyeScannerDirection = new float[Game1.robots + 1];

    /// <summary>
    /// Result of the last path test or waypoint search for currentBot; MainAILoop and
    /// DimChestHealthIndicator read it straight after.
    /// </summary>
    static bool targetWaypointLost = false;

    /// <summary>
    /// Slot whose sensing, decisions and mode effects MainAILoop runs. setCurrentRobot cycles it
    /// from 1 to Game1.robots, and some code swaps it briefly to reuse methods that act on it.
    /// </summary>
    public static byte currentBot = 1;

    /// <summary>
    /// Eased vector from the robot to its destination; the walking modes aim the legs along it.
    /// </summary>
    static Vector3[] robotMoveVector = new Vector3[Game1.robots + 1];
    /// <summary>
    /// Current step subtraction and multiplication used by PositionRobot, eased toward
    /// moveDestSubtraction and moveDestMultiplication.
    /// </summary>
    static float[] moveSubtraction = new float[Game1.robots + 1];
    static float[] moveMultiplication = new float[Game1.robots + 1];

    /// <summary>
    /// Set by CheckLowerInPosition when the legs have reached their target frame; WalkAnimation
    /// waits for it before stepping.
    /// </summary>
    static bool[] lowerInPos = new bool[Game1.robots + 1];
    /// <summary>
    /// Scratch results of the two destination checks for currentBot, read right after the check
    /// that sets them.
    /// </summary>
    static bool finalDestinationReached = false;
    static bool destinationReached = false;
    /// <summary>
    /// Output of GetBotFloorPosition for robot floorPositionTestRobot; BFP, on the next line, is
    /// its grid height index.
    /// </summary>
    static Vector3 botFloorPosition = new Vector3();
    static int BFP;

    /// <summary>
    /// Where a repairing robot is carried to, and its per-call step toward that point; both are
    /// recomputed in mode 27.
    /// </summary>
    static Vector3[] repairTarget = new Vector3[Game1.robots + 1];
    public static Vector3[] repairVector = new Vector3[Game1.robots + 1];

    /// <summary>
    /// Input slot for GetBotFloorPosition.
    /// </summary>
    static byte floorPositionTestRobot;
    /// <summary>
    /// Scratch targets for the step easing in PositionRobot, chosen by walk mode.
    /// </summary>
    static float moveDestSubtraction;
    static float moveDestMultiplication;


    /// <summary>
    /// Set when a robot begins self-repair and cleared only by Respawn2, which limits self-repair
    /// to once per life.
    /// </summary>
    static bool[] botRebooted = new bool[Game1.robots + 1];

    /// <summary>
    /// Input slot for CheckLowerInPosition.
    /// </summary>
    static int robotLowerInPosCheckNumber;
    /// <summary>
    /// Waypoint that FindWaypointNearestToPlayer tests on the current call.
    /// </summary>
    static byte WPNTPcounter = 0;

    /// <summary>
    /// Waypoint nearest the camera with a clear line to it, refined one waypoint per call. Robots
    /// use it as their final target, and alerted robots as their next hop.
    /// </summary>
    public static byte waypointNearestToPlayer = 1;
    /// <summary>
    /// Best distance so far in the nearest-waypoint scans. It is shared between methods and reset
    /// to 5000 before each scan.
    /// </summary>
    static float waypointNearestDistance = 5000;
    static float distanceToOldNearestWaypoint;

    /// <summary>
    /// Nearest visible waypoint to robot slot 1; it is only updated on level 11 while gameLogic[1]
    /// is set.
    /// </summary>
    public static byte waypointNearestToRobot1 = 1;


    /// <summary>
    /// Inputs and result of the Perform…LOScheck methods: set LOSpos1 and LOSpos2, call the check,
    /// then read LOS. Each check moves LOSpos1 along the ray, so it must be set again before every
    /// call.
    /// </summary>
    public static Vector3 LOSpos1;
    public static Vector3 LOSpos2;
    public static bool LOS;

    /// <summary>
    /// Slot that AlertTheRobot alerts and that CheckForOtherRobotAlert spreads the alert from.
    /// </summary>
    public static byte robotAlertNum = 0;

    /// <summary>
    /// Count of robots with a clear line to the player over the current round of turns, reset on
    /// slot 1's turn.
    /// </summary>
    public static byte numberOfRobotsInSight;
    static float playerCurrentRobotDistance;

    /// <summary>
    /// The order of steps matters. The steps for currentBot (sight, speech, mode choice, mode
    /// effects, routing) run before the steps that cover every robot, so the targets they set move
    /// robots in the same call. Physics runs after positions are moved, and robotOverallSpeed is
    /// measured last, from the position saved at the top.
    /// </summary>
    public static void MainAILoop()
    {
        //saves robot position for use by the repair mechanism to detect if the robot has stopped moving, decides if the robot should start the repair cycle
        Vector3 oldRobotPosition = Game1.robotPosition[currentBot];

        // Only currentBot's in-range flag is refreshed, so each robot's flag is updated on its own
        // turn and the all-robot loops read the value from that turn.
        CheckIfRobotInCameraRange();

        // Must run before the steps below. It sets robotPlayerLOS for currentBot, which the
        // speech, last-seen, path-test and firing steps read, and it may alert this robot and its
        // neighbours.
        CheckPlayerRobotLOS();

        UpdateTheRobotsLastSeenPlayerPosition2();

        RandomRobotSpeech();

        AttenuateRobotSounds();

        // Tests only one waypoint per call, so waypointNearestToPlayer lags the player. It is
        // copied into currentBot's final target below unless the robot is an unalerted type 3.
        FindWaypointNearestToPlayer();

        // On level 11 with gameLogic[1] set, the nearest waypoint to robot slot 1 is also tracked;
        // this scans every waypoint with a line-of-sight test on each call.
        if ((LevelEditor.loadLevelNum == 11) && (LevelModifier.gameLogic[1] == true))
        {
            FindWaypointNearestToRobot1();
        }

        if (robotOperational[currentBot])
        {
            // Fills finalDestinationReached for selectActionMode, which uses it to stop a walking
            // type 3 robot. The check runs again below, after the final target may have changed.
            checkIfFinalDestinationIsReached();

            selectActionMode();
        }

        // Runs for every operational robot. It turns robotUpperAnimationRotation one speed step
        // toward its target and updates upperAniRotNotInPos, which selectActionMode reads on the
        // next call.
        InterpolateAnimationRotation();

        //adjust robot fire position to pulse coming from beam end and swap the robot arm firing
        Gun.CreateRobotFirePulseAndSwapRobotFiringArm();

        // Runs even when currentBot is not operational, because the death, sinking, respawn and
        // repair modes are handled inside it.
        implementActionMode();

        for (byte i = 1; i <= Game1.robots; i++)
        {
            // Mode 13 shrinks the whole robot by 0.017 per call for every slot, not just
            // currentBot. From a scale of 1.0 it reaches 0 after 59 calls, and the slot then moves
            // to mode 14 to respawn. Once every respawn point is used the shrinking stops, and the
            // robot stays in mode 13 at its current scale.
            if ((botActionMode[i] == 13) && (respawnPointCounter < LevelEditor.maxNumRespawnPoints)) //flash before respawning
            {
                botOverallScale[i] -= 0.017f;
                if (botOverallScale[i] <= 0)
                {
                    botActionMode[i] = 14;
                }
            }
        }


        if (robotOperational[currentBot])
        {
            // Every robot except an unalerted type 3 heads for the waypoint nearest the player. An
            // unalerted type 3 keeps the random patrol target that selectActionMode gave it.
            if ((robotType[currentBot] != 3) ||
            ((robotType[currentBot] == 3) && (robotAlerted[currentBot] == true)))
            {
                botFinalTargetWaypoint[currentBot] = waypointNearestToPlayer;
            } //sets the waypoint target of the robot

            //level 10 pay door override
            if ((LevelEditor.loadLevelNum == 10) && (LevelModifier.gameLogic[2] == true))
            {
                // While level 10 has gameLogic[2] set, slots 1 to 4 get fixed final waypoints
                // whichever robot is current, overriding the assignment above for those slots.
                botFinalTargetWaypoint[1] = 56;
                botFinalTargetWaypoint[2] = 57;
                botFinalTargetWaypoint[3] = 54;
                botFinalTargetWaypoint[4] = 49;
            }
            //end level 10 pay door override

            checkIfFinalDestinationIsReached();

            // The check above runs again because the final target may have just changed. On
            // arrival the robot is put into mode 15 and routing stops; otherwise, once the robot
            // is within 80 units of its jittered destination, SetTargetWaypoint gives it the next
            // hop.
            if (finalDestinationReached == true)
            {//final destination is reached robot goes to on guard mode
                botActionMode[currentBot] = 15; //implementing the robots final destination arrival AI mode right here
            }
            else
            {
                checkIfDestinationIsReached();

                if (destinationReached == true)
                {
                    SetTargetWaypoint();
                }
            }

            //so if robot alerted checkIfTargetWaypointIsLost else checkIfTargetWaypointIsLostBotWise
            if (robotAlerted[currentBot] == true)
            {
                // An alerted robot that can see the player tests its path with the
                // three-dimensional march, which only passes if it stops on a grid cell of 10.
                // Every other robot uses the flat march, which passes on any unblocked path.
                if (robotPlayerLOS[currentBot] == true)
                {
                    checkIfTargetWaypointIsLost();
                }
                else
                {
                    checkIfTargetWaypointIsLost2();
                }
            }
            else
            {
                checkIfTargetWaypointIsLost2();
            }


            if (targetWaypointLost == true)
            {
                // Picks the nearest visible waypoint as the new next hop; targetWaypointLost stays
                // true if none is found, and that feeds the counter below.
                SearchForNewTargetWaypoint();
            }

            //so if level 3 type robot and waypoint lost, start shutdown or else waypointsearch in turn leads to shut down
            if (targetWaypointLost == true && robotType[currentBot] > 1)
            {
                // Counts consecutive turns with no reachable waypoint; type 1 robots are exempt.
                // Past 100 the robot is sent to mode 10, the destruction mode, and any turn with a
                // usable waypoint resets the count to 0.
                robotLostWaypointCounter[currentBot]++;
                if (robotLostWaypointCounter[currentBot] > 100)
                {
                    robotLostWaypointCounter[currentBot] = 0;
                    botActionMode[currentBot] = 10;
                }
            }
            else
            {
                robotLostWaypointCounter[currentBot] = 0;
            }




            // These four steps run only when currentBot is operational. FlashHeadSpeechBands
            // itself loops over every robot, so all speech timers tick only on calls whose
            // currentBot is operational.
            InterpolateYarmAdjustment();

            FlashHeadSpeechBands();

            AllSayWeObey();

            RotateGuns();
        }

        // From here on each step covers every robot slot, in this order: move toward destinations,
        // push robots apart, push them out of walls, turn bodies, then step walk frames.
        PositionRobot();

        RobotAvoidance();

        WallAvoidance();

        RotateTheBody();

        WalkAnimation();

        // Every pair is marked unchecked before the physics calls below.
        for (byte i = 1; i <= Game1.robots; i++)
        {
            for (byte j = 1; j <= Game1.robots; j++)
            {
                botCollisionChecked[i, j] = false;
            }
        }

        robotCounter = 1;
        while (robotCounter <= Game1.robots) //this prevents it optimizing for speed and not doing as we expect
        {
            // robotCounter is set to each slot before the argument-free Robot physics calls. The
            // second test reads the flag again, so if the first call clears robotOperational, the
            // dead physics also runs in the same pass.
            if (robotOperational[robotCounter])
            {
                Robot.RobotAlivePhysics();
            }
            if (!robotOperational[robotCounter])
            {
                Robot.RobotDeadPhysics();
            }

            // A repairing robot is carried along repairVector, a unit vector with its Y halved, so
            // it moves at most one unit per call until it is within 1 unit of repairTarget. Mode
            // 28 is then set, and implementActionMode finishes it when that robot is next
            // currentBot.
            if (botRepairing[robotCounter] == true)
            {
                if (Vector3.Distance(repairTarget[robotCounter], Game1.robotPosition[robotCounter]) > 1)
                {
                    Game1.robotPosition[robotCounter] += repairVector[robotCounter];
                }
                else
                {
                    botActionMode[robotCounter] = 28;
                }
            }

            Game1.botModelPosition[robotCounter, 0] = Game1.botModelPosition[robotCounter, 1];
            robotCounter++;
        }


        // Runs after physics, so the camera push-back and shutdown prompt use this call's model
        // point 4.
        PlayerRobotAvoidance();

        //robot firing injector
        if ((robotFiring[currentBot] == true) && (Game1.playerDeadOrDying == false))
        {
            //robot is firing so need to raise laserarm2 all the way by 0.4m
            Vector3 offSet;
            // Gun.robotGunLR picks which arm's pair of model points to shift. Both points move by
            // 40% of the vector from the lower-numbered point to the higher one, in the opposite
            // direction: a gap of (10, 0, 0) from point 7 to point 9 moves both by (-4, 0, 0).
            if (Gun.robotGunLR[currentBot] == 0)
            {
                offSet = (Game1.botModelPosition[currentBot, 9] - Game1.botModelPosition[currentBot, 7]) * 0.4f;
                Game1.botModelPosition[currentBot, 9] -= offSet;
                Game1.botModelPosition[currentBot, 7] -= offSet;
            }
            if (Gun.robotGunLR[currentBot] == 1)
            {
                offSet = (Game1.botModelPosition[currentBot, 13] - Game1.botModelPosition[currentBot, 11]) * 0.4f;
                Game1.botModelPosition[currentBot, 13] -= offSet;
                Game1.botModelPosition[currentBot, 11] -= offSet;
            }


        } //end robot firing injector

        // Intermediate positions are only worked out for robots within camera range.
        PositionIntermediateBots();

        HeadRotation();


        // Measured over this whole call for currentBot only. TriggerRobotDeath adds it to the body
        // parts, so a dying robot keeps its last motion.
        robotOverallSpeed[currentBot] = Game1.robotPosition[currentBot] - oldRobotPosition;
    }

    /// <summary>
    /// On each call, each of currentBot's two guns has a 1 in 8 chance to pick a new Z rotation
    /// target from 0 to 17. Every robot in camera range then turns its guns 10% of the remaining
    /// way, so a gap of 10 shrinks to 9 after one call.
    /// </summary>
    private static void RotateGuns()
    {
        if (rand.Next(8) == 0) LgunDestZrotation[currentBot] = rand.Next(18);
        if (rand.Next(8) == 0) RgunDestZrotation[currentBot] = rand.Next(18);
        for (byte i = 1; i <= Game1.robots; i++)
        {
            if (robotInCameraRange[i] == true)
            {
                LgunZrotation[i] = MathHelper.Lerp(LgunZrotation[i], LgunDestZrotation[i], 0.1f);
                RgunZrotation[i] = MathHelper.Lerp(RgunZrotation[i], RgunDestZrotation[i], 0.1f);
            }
        }
    }

    private static void RandomRobotSpeech() //the robots speak randomly when their faces are on-screen but they hadnt entered aggressive mode yet
    {
        // Speech only starts when currentBot has a clear line to the player and is not already
        // speaking. Below 26 health there is first a 1 in 15 chance of the malfunction line; the
        // general roll below is skipped once that line has set robotSpeaking.
        if ((robotPlayerLOS[currentBot] == true) && (robotSpeaking[currentBot] == false))
        {
            if (robotHealth[currentBot] < 26)
            {
                if (rand.Next(15) == 0)
                {
                    // The emitter position and range are set before GetVolumeAndPan is called and
                    // before AudioEmitterVolume and AudioEmitterPan are read; every robot sound
                    // here follows that order. The pitch, rand.Next(21) * 0.01 - 0.1, falls
                    // between -0.1 and 0.1 in 0.01 steps.
                    Audio.AudioEmitterPosition = Game1.robotPosition[currentBot];
                    Audio.AudiovolumeRange = 1200;
                    Audio.GetVolumeAndPan();

                    Game1.malfunction.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
                    robotSpeaking[currentBot] = true;
                    // The timer is the number of FlashHeadSpeechBands calls the head lights
                    // flicker for: 40 here, 78 for the surrender line and 35 for the short lines.
                    robotSpeechTimer[currentBot] = 40;
                }
            }

            // A 1 in 30 roll per call: a robot in surrender mode 6 repeats its surrender line, and
            // any other robot picks one of three lines with equal chance.
            if ((rand.Next(30) == 0) && (robotSpeaking[currentBot] == false))
            {
                Audio.AudioEmitterPosition = Game1.robotPosition[currentBot];
                Audio.AudiovolumeRange = 1200;
                Audio.GetVolumeAndPan();

                //surrender
                if (botActionMode[currentBot] == 6)
                {
                    Game1.iSurrender.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
                    robotSpeaking[currentBot] = true;
                    robotSpeechTimer[currentBot] = 78;
                }
                else
                {
                    //normal comment
                    byte voiceLine = (byte)rand.Next(3);

                    if (voiceLine == 0)
                    {
                        Game1.die.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
                        robotSpeaking[currentBot] = true;
                        robotSpeechTimer[currentBot] = 35;
                    }

                    if (voiceLine == 1)
                    {
                        Game1.killit.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
                        robotSpeaking[currentBot] = true;
                        robotSpeechTimer[currentBot] = 35;
                    }

                    if (voiceLine == 2)
                    {
                        Game1.destroy.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
                        robotSpeaking[currentBot] = true;
                        robotSpeechTimer[currentBot] = 35;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays the reply given by robots that received an order from AllKneelAttack or
    /// OneAttacksTheRestCover. The counter drops only on that robot's own turns as currentBot, and
    /// the line plays on the turn the counter reaches 1, so a start of 10 plays on the robot's
    /// ninth turn. The pitch here runs from 0 to 0.2.
    /// </summary>
    private static void AllSayWeObey()
    {
        if (allSayWeObeyCounter[currentBot] > 0)
        {
            allSayWeObeyCounter[currentBot]--;
        }

        if (allSayWeObeyCounter[currentBot] == 1)
        {
            Audio.AudioEmitterPosition = Game1.robotPosition[currentBot];
            Audio.AudiovolumeRange = 1200;
            Audio.GetVolumeAndPan();

            Game1.weObey.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.8f, rand.Next(21) * 0.01f, Audio.AudioEmitterPan);
            robotSpeaking[currentBot] = true;
            robotSpeechTimer[currentBot] = 40;
        }
    }

    /// <summary>
    /// Same update as UpdateTheRobotsLastSeenPlayerPosition2, but for every robot that has a clear
    /// line to the player.
    /// </summary>
    private static void UpdateTheRobotsLastSeenPlayerPosition()
    {
        for (byte i = 1; i <= Game1.robots; i++)
        {
            if (robotPlayerLOS[i] == true)
            {
                robotsLastSeenPlayerPosition[i] = Game1.cameraPosition;
                robotsLastSeenPlayerPosition[i].Y += 25;
            }
        }
    }

    /// <summary>
    /// While currentBot can see the player, stores the camera position raised by 25 units. The
    /// value stays put when sight is lost, which leaves modes 22 and 23 and the gun-arm aim a point
    /// to keep targeting.
    /// </summary>
    private static void UpdateTheRobotsLastSeenPlayerPosition2()
    {
        if (robotPlayerLOS[currentBot] == true)
        {
            robotsLastSeenPlayerPosition[currentBot] = Game1.cameraPosition;
            robotsLastSeenPlayerPosition[currentBot].Y += 25;
        }
    }

    /// <summary>
    /// Sets currentBot's sound level: 0.98 with an unbroken line from the robot to the camera and
    /// 0.4 otherwise. PerformAbsoluteLOScheck starts from a clear result and keeps it when the two
    /// points are farther apart than Game1.drawDistance, so far-off robots also get 0.98.
    /// </summary>
    static void AttenuateRobotSounds()
    {
        LOSpos1 = Game1.robotPosition[currentBot];
        LOSpos2 = Game1.cameraPosition;
        PerformAbsoluteLOScheck();
        if (LOS == true)
        {
            robotVolumeAttenuation[currentBot] = 0.98f;
        }
        else
        {
            robotVolumeAttenuation[currentBot] = 0.4f;
        }
    }

    /// <summary>
    /// robotCounter is set to each in-range slot before the argument-free
    /// Robot.PositionIntermediateBots call.
    /// </summary>
    private static void PositionIntermediateBots()
    {
        robotCounter = 1;
        while (robotCounter <= Game1.robots)
        {
            if (robotInCameraRange[robotCounter] == true)
            {
                Robot.PositionIntermediateBots();
            }
            robotCounter++;
        }
    }

    /// <summary>
    /// Counts down every robot's speech timer. While a robot speaks, each call randomly flickers
    /// its head lights and point light slot (robot number plus 60, so robot 3 uses 63) off or on;
    /// when lit, the light sits 10 units above the robot with a range of 150. When the timer
    /// reaches 1 or less, the lights go off and the speech ends, so a timer of 78 gives 77 calls of
    /// flicker.
    /// </summary>
    private static void FlashHeadSpeechBands()
    {
        for (byte i = 1; i <= Game1.robots; i++)
        {
            if (robotSpeechTimer[i] > 0)
            {
                robotSpeechTimer[i]--;
            }

            if (robotSpeaking[i] == true)
            {
                byte lightNum = (byte)(i + 60);

                if (rand.Next(2) == 0)
                {
                    Game1.botModelEmissiveColour[i, 0] = new Vector3(0);
                    Game1.botModelEmissiveColour[i, 1] = new Vector3(0);

                    Lighting.lightUsed[lightNum] = false;
                    Lighting.lightInScene[lightNum] = false;
                }
                else
                {
                    Game1.botModelEmissiveColour[i, 0] = new Vector3(1, 1, 1);//full white
                    Game1.botModelEmissiveColour[i, 1] = new Vector3(0.2f, 0.2f, 0.2f);

                    Lighting.lightUsed[lightNum] = true;
                    Lighting.lightInScene[lightNum] = true;
                    Lighting.lightingPosition[lightNum] = Game1.robotPosition[i] + new Vector3(0f, 10f, 0f);
                    Lighting.lightColour[lightNum] = new Vector3(1, 1, 1);//full white
                    Lighting.lightingRange[lightNum] = 150;
                }

                if (robotSpeechTimer[i] <= 1)
                {
                    Game1.botModelEmissiveColour[i, 0] = new Vector3(0);
                    Game1.botModelEmissiveColour[i, 1] = new Vector3(0);
                    robotSpeaking[i] = false;
                    Lighting.lightUsed[lightNum] = false;
                    Lighting.lightInScene[lightNum] = false;
                }
            }
        }
    }

    /// <summary>
    /// Eases the gun-arm offset toward its target. MathHelper.SmoothStep with amount 0.3 covers
    /// 3·0.3² − 2·0.3³ = 21.6% of the gap per call, so a gap of 10 shrinks to 7.84.
    /// </summary>
    private static void InterpolateYarmAdjustment()
    {
        gunArmYAdjustment[currentBot] = MathHelper.SmoothStep(gunArmYAdjustment[currentBot], destinationGunArmYadjustment[currentBot], 0.3f);
    }

    /// <summary>
    /// While the robot is alerted and the player alive, aims the gun arm from model point 9 at a
    /// point 20 units below the camera, or below the last seen position in modes 22 and 23. The
    /// direction is normalised and scaled to 18, and its Y becomes the target, so values stay
    /// within -18 to 18: a target level with the arm gives 0, and one 30 degrees below gives -9.
    /// </summary>
    private static void CalculateYaxisArmAdjustment()
    {
        if ((robotAlerted[currentBot] == true) && (Game1.playerDeadOrDying == false))
        {
            Vector3 targetVector;

            if ((botActionMode[currentBot] != 22) && (botActionMode[currentBot] != 23))
            {
                targetVector = Game1.cameraPosition - new Vector3(0, 20, 0) - Game1.botModelPosition[currentBot, 9];
            }
            else
            {
                targetVector = robotsLastSeenPlayerPosition[currentBot] - new Vector3(0, 20, 0) - Game1.botModelPosition[currentBot, 9];
            }

            targetVector.Normalize();
            targetVector *= 18;
            destinationGunArmYadjustment[currentBot] = targetVector.Y;
        }
        else
        {
            destinationGunArmYadjustment[currentBot] = 0;
        }
    }

    /// <summary>
    /// Chooses currentBot's next botActionMode. Most choices happen only on the call where
    /// botActionCountdownTimer drops to 1, and each choice reloads the timer, so the timer sets how
    /// many of the robot's turns a mode lasts. A timer already at 0 stays there until other code
    /// writes it, and repairing or non-operational robots are skipped entirely.
    /// </summary>
    private static void selectActionMode()
    {
        if ((robotOperational[currentBot] == true) && (botRepairing[currentBot] == false))
        {
            if (botActionCountdownTimer[currentBot] > 0)
            {
                botActionCountdownTimer[currentBot]--;
            }

            if (robotType[currentBot] == 1) //if the robot has type 1 they look immmediately for something to do and dont count the botActionCountdownTimer
            {
                // An unalerted type 1 robot switches to relaxed guard mode 31 with a random pose.
                // Upper frame 1 comes up half the time and frames 2, 3 and 8 one time in six each;
                // lower frame 1 comes up three times in four and frame 7 otherwise. The new timer
                // runs from 10 to 59.
                if ((robotAlerted[currentBot] == false) && (botActionCountdownTimer[currentBot] == 1))
                {
                    botActionMode[currentBot] = 31;
                    //randomly select on guard style
                    byte randomSelector = (byte)rand.Next(6);
                    if (randomSelector == 0) Robot.upperDestinationFrame[currentBot] = 2;
                    if (randomSelector == 1) Robot.upperDestinationFrame[currentBot] = 3;
                    if (randomSelector == 2) Robot.upperDestinationFrame[currentBot] = 8;
                    if (randomSelector == 3) Robot.upperDestinationFrame[currentBot] = 1;
                    if (randomSelector == 4) Robot.upperDestinationFrame[currentBot] = 1;
                    if (randomSelector == 5) Robot.upperDestinationFrame[currentBot] = 1;

                    randomSelector = (byte)rand.Next(4);
                    if (randomSelector == 0) Robot.lowerDestinationFrame[currentBot] = 7;
                    if (randomSelector == 1) Robot.lowerDestinationFrame[currentBot] = 1;
                    if (randomSelector == 2) Robot.lowerDestinationFrame[currentBot] = 1;
                    if (randomSelector == 3) Robot.lowerDestinationFrame[currentBot] = 1;

                    botActionCountdownTimer[currentBot] = (byte)(rand.Next(50) + 10);
                }

                // An alerted type 1 robot picks mode 15, 16 or 17 one time in five each, or mode
                // 23 two times in five, and gets a timer of 10.
                if ((robotAlerted[currentBot] == true) && (botActionCountdownTimer[currentBot] == 1))
                {
                    byte shoot = (byte)rand.Next(5);
                    if (shoot == 0)
                    {
                        botActionMode[currentBot] = 15;
                    }

                    if (shoot == 1)
                    {
                        botActionMode[currentBot] = 16;
                    }

                    if (shoot == 2)
                    {
                        botActionMode[currentBot] = 17;
                    }

                    if (shoot == 3)
                    {
                        botActionMode[currentBot] = 23;
                    }

                    if (shoot == 4)
                    {
                        botActionMode[currentBot] = 23;
                    }


                    botActionCountdownTimer[currentBot] = 10;
                }

            } //end if robot is type 1


            if (robotType[currentBot] > 1)
            {
                //if robot is not alerted, then it can walk or stand around on guard
                if (robotAlerted[currentBot] == false)
                {
                    // A patrolling type 3 robot in walking mode 2 has its timer pinned at 1 every
                    // turn. On the turn it reaches its final waypoint it switches to mode 31, and
                    // the block below picks its next action straight away.
                    if ((robotType[currentBot] == 3) && (botActionMode[currentBot] == 2))
                    {
                        botActionCountdownTimer[currentBot] = 1;

                        //if robot is type 3 checkIfFinalDestinationIsReached is also responsible for running the 'on guard' AI mode
                        if (finalDestinationReached == true) botActionMode[currentBot] = 31;

                    }


                    // From guard mode 31, a type 3 robot walks on half the time; otherwise the
                    // robot, like every other type above 1, stays in place and takes a random pose
                    // as type 1 does.
                    if ((botActionCountdownTimer[currentBot] == 1) && (botActionMode[currentBot] == 31))
                    {
                        if ((robotType[currentBot] == 3) && (rand.Next(2) == 0)) //make type 3 randomised later they should also patrol the level
                        {

                            botActionMode[currentBot] = 2;
                            walkRunMode[currentBot] = 1;
                            byte randomWaypoint = 0;
                            float distTest;
                            // Draws random waypoints from 1 to waypointMaxNum until one is at
                            // least 300 units from the robot, then makes it the final target.
                            // MainAILoop leaves that target in place while the robot stays
                            // unalerted.
                            do
                            {
                                randomWaypoint = (byte)(rand.Next(waypointMaxNum) + 1);
                                distTest = Vector3.Distance(Game1.robotPosition[currentBot], waypointPosition[randomWaypoint]);

                            } while (distTest < 300);

                            botFinalTargetWaypoint[currentBot] = randomWaypoint;
                        }
                        else
                        {
                            //if robot is type 2 then they stand around and fidgit
                            walkRunMode[currentBot] = 0;
                            byte randomSelector = (byte)rand.Next(6);
                            if (randomSelector == 0) Robot.upperDestinationFrame[currentBot] = 2;
                            if (randomSelector == 1) Robot.upperDestinationFrame[currentBot] = 3;
                            if (randomSelector == 2) Robot.upperDestinationFrame[currentBot] = 8;
                            if (randomSelector == 3) Robot.upperDestinationFrame[currentBot] = 1;
                            if (randomSelector == 4) Robot.upperDestinationFrame[currentBot] = 1;
                            if (randomSelector == 5) Robot.upperDestinationFrame[currentBot] = 1;

                            randomSelector = (byte)rand.Next(4);
                            if (randomSelector == 0) Robot.lowerDestinationFrame[currentBot] = 7;
                            if (randomSelector == 1) Robot.lowerDestinationFrame[currentBot] = 1;
                            if (randomSelector == 2) Robot.lowerDestinationFrame[currentBot] = 1;
                            if (randomSelector == 3) Robot.lowerDestinationFrame[currentBot] = 1;

                            botActionCountdownTimer[currentBot] = (byte)(rand.Next(50) + 10);
                        }

                        Game1.loopExitBool = false;
                    }
                } //end not alerted

                if (robotAlerted[currentBot] == true)
                {
                    //if robot is alerted and has lost the player then he will attack
                    if ((botActionCountdownTimer[currentBot] == 1) && (robotPlayerLOS[currentBot] == false))
                    {
                        // When the timer runs out with the player out of sight, the robot charges
                        // in mode 8 with a timer of 10 one time in five, takes mode 21 with a
                        // timer of 15 one time in five, and three times in five edges toward the
                        // last seen position in mode 22 with a timer of 15.
                        byte runAtYou = (byte)rand.Next(5);
                        if (runAtYou == 0)
                        {
                            botActionMode[currentBot] = 8; //surge forwards with gun trained on player
                            botActionCountdownTimer[currentBot] = 10;
                        }
                        if (runAtYou == 1)
                        {
                            botActionMode[currentBot] = 21; //backaway diagonally with gun trained on player
                            botActionCountdownTimer[currentBot] = 15;
                        }
                        if (runAtYou > 1)
                        {
                            botActionMode[currentBot] = 22; //walkcarefully with gun turned on last seen position
                            botActionCountdownTimer[currentBot] = 15;
                        }
                    }

                    //if the player has been in sights, then the robot will choose one of other AI modes when actionsCountdownTimer has reached a state of 1 (near expiry)
                    if ((botActionCountdownTimer[currentBot] == 1) && (robotPlayerLOS[currentBot] == true))
                    {
                        //level 1 and level 7 mode
                        if ((botActionMode[currentBot] == 1) || (botActionMode[currentBot] == 9) || (botActionMode[currentBot] == 2) || (botActionMode[currentBot] == 6) ||
                          (botActionMode[currentBot] == 15) || (botActionMode[currentBot] == 16) || (botActionMode[currentBot] == 17) || (botActionMode[currentBot] == 31))
                        {
                            // With the player in sight, a robot in one of the listed modes picks
                            // mode 15, 16, 17, 19 or 20 with equal chance. Each of the three
                            // blocks here reloads the timer to 10, so once one has run the later
                            // timer checks fail, and at most one choice is made per call.
                            byte shoot = (byte)rand.Next(5);
                            if (shoot == 0)
                            {
                                botActionMode[currentBot] = 15;
                            }

                            if (shoot == 1)
                            {
                                botActionMode[currentBot] = 16;
                            }

                            if (shoot == 2)
                            {
                                botActionMode[currentBot] = 17;
                            }

                            if (shoot == 3)
                            {
                                botActionMode[currentBot] = 19;
                            }

                            if (shoot == 4)
                            {
                                botActionMode[currentBot] = 20;
                            }

                            botActionCountdownTimer[currentBot] = 10;
                        }
                        // A robot already moving to cover in mode 19 or 20 picks again from ten
                        // equal slots. Modes 15, 16 and 17 get two slots each and modes 19, 20, 18
                        // and 21 one each, so mode 17, for example, comes up 20% of the time.
                        if (botActionCountdownTimer[currentBot] == 1)
                        {
                            if ((botActionMode[currentBot] == 19) || (botActionMode[currentBot] == 20))
                            {
                                //move to cover and fire
                                byte fireRandM = (byte)rand.Next(10);
                                if (fireRandM == 0)
                                {
                                    botActionMode[currentBot] = 15;
                                }

                                if (fireRandM == 1)
                                {
                                    botActionMode[currentBot] = 16;
                                }

                                if (fireRandM == 2)
                                {
                                    botActionMode[currentBot] = 17;
                                }

                                if (fireRandM == 3)
                                {
                                    botActionMode[currentBot] = 19;
                                }

                                if (fireRandM == 4)
                                {
                                    botActionMode[currentBot] = 20;
                                }

                                if (fireRandM == 5)
                                {
                                    botActionMode[currentBot] = 18;
                                }

                                if (fireRandM == 6)
                                {
                                    botActionMode[currentBot] = 21;
                                }

                                if (fireRandM == 7)
                                {
                                    botActionMode[currentBot] = 15;
                                }

                                if (fireRandM == 8)
                                {
                                    botActionMode[currentBot] = 16;
                                }

                                if (fireRandM == 9)
                                {
                                    botActionMode[currentBot] = 17;
                                }

                                botActionCountdownTimer[currentBot] = 10;
                            }
                        }
                        if (botActionCountdownTimer[currentBot] == 1)
                        {
                            // A robot in mode 18, 21, 22 or 8 chooses mode 19, 20, 18 or 21, one
                            // time in four each.
                            if ((botActionMode[currentBot] == 18) || (botActionMode[currentBot] == 21) || (botActionMode[currentBot] == 22) || (botActionMode[currentBot] == 8))
                            {
                                byte tackleRandN = (byte)rand.Next(4);
                                if (tackleRandN == 0)
                                {
                                    botActionMode[currentBot] = 19;
                                }

                                if (tackleRandN == 1)
                                {
                                    botActionMode[currentBot] = 20;
                                }

                                if (tackleRandN == 2)
                                {
                                    botActionMode[currentBot] = 18;
                                }

                                if (tackleRandN == 3)
                                {
                                    botActionMode[currentBot] = 21;
                                }

                                botActionCountdownTimer[currentBot] = 10;
                            }
                        }

                        //if alerted and health is low, can also raise hands and surrender
                        if ((robotRank[currentBot] < 2) && (rand.Next(10) == 0) && (robotHealth[currentBot] < 35))
                        {
                            // This runs after the choice above on the same call, so a rank 0 or 1
                            // robot under 35 health overrides that choice one time in ten. It
                            // takes surrender mode 6 with a timer of 100 and speaks the surrender
                            // line.
                            botActionMode[currentBot] = 6;
                            botActionCountdownTimer[currentBot] = 100;

                            Audio.AudioEmitterPosition = Game1.robotPosition[currentBot];
                            Audio.AudiovolumeRange = 1200;
                            Audio.GetVolumeAndPan();

                            Game1.iSurrender.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
                            robotSpeaking[currentBot] = true;
                            robotSpeechTimer[currentBot] = 78;
                        }
                    }//end if action countdown timer = 1
                }//end if robot alerted
            } //end if robot type > 1 unless ability == 0 ignores everything!

            if (unisonMoveTimer > 0)
            {
                unisonMoveTimer--;
            }

            //if alerted robot is uninjured orders all alert robots to perform some unison move that the player can exploit
            if ((unisonMoveTimer == 0) && (robotRank[currentBot] > 1) && (numberOfRobotsInSight > 2) && (rand.Next(1) == 10) && (Game1.playerDeadOrDying == false))
            {
                byte executeKneelOrAttack = (byte)rand.Next(2);
                if (executeKneelOrAttack == 0)
                {
                    AllKneelAttack();
                }

                if (executeKneelOrAttack == 1)
                {
                    OneAttacksTheRestCover();
                }
            }

            //this injector is repsonsible for alerting nearby robots that have not been alerted
            if ((robotAlerted[currentBot] == true) && (robotPlayerLOS[currentBot] == true))
            {
                // While currentBot is alerted and sees the player, one random slot from 1 to
                // Game1.robots is tried per call. That slot is alerted only if it is another
                // operational, unalerted robot within 600 units with a clear line from currentBot,
                // so the alert spreads one robot at a time.
                byte alertIndex = (byte)(rand.Next(Game1.robots) + 1);
                if ((alertIndex != currentBot) && (robotOperational[alertIndex] == true) && (robotAlerted[alertIndex] == false))
                {
                    float tempDist = Vector3.Distance(Game1.robotPosition[currentBot], Game1.robotPosition[alertIndex]);
                    if (tempDist < 600)
                    {
                        LOSpos1 = Game1.robotPosition[currentBot];
                        LOSpos2 = Game1.robotPosition[alertIndex];
                        PerformTrueVisionLOScheck();
                        if (LOS == true)
                        {
                            robotAlerted[alertIndex] = true;
                            botTargetWaypoint[alertIndex] = waypointNearestToPlayer;
                            // setRobotDestination works on currentBot, so the new robot stands in
                            // for it while its destination is set.
                            byte alertingBot = currentBot;
                            currentBot = alertIndex;
                            setRobotDestination();
                            currentBot = alertingBot;
                            // A timer of 8 gives the new robot its first choice 7 of its own turns
                            // later. Pointing robotAlertNum at it makes CheckForOtherRobotAlert
                            // spread the alert onward from the new robot.
                            botActionCountdownTimer[alertIndex] = 8;
                            robotAlertNum = alertIndex;
                            CheckForOtherRobotAlert(); //if robot is shot - check if nearby robots that havent been alerted yet and spread the word of the player's wrongdoing

                            // currentBot, the robot that raised the alert, speaks one of two call
                            // lines.
                            Audio.AudioEmitterPosition = Game1.robotPosition[currentBot];
                            Audio.AudiovolumeRange = 1200;
                            Audio.GetVolumeAndPan();

                            //call to alert another robot
                            byte voiceLine = (byte)rand.Next(2);
                            if (voiceLine == 0)
                            {
                                Game1.assistAssist.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
                            }

                            if (voiceLine == 1)
                            {
                                Game1.joinTheAttack.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
                            }

                            robotSpeaking[currentBot] = true;
                            robotSpeechTimer[currentBot] = 50;
                        }
                    }
                }
            }//end alert nearby robots


            if (upperAniRotNotInPos[currentBot] == false) //if upper not still going to animation pos then robot makes more animations otherwise wont at all to prevent 360 flips
            {
                if ((rand.Next(25) == 0) && (Robot.robotUpperAnimationRotation[currentBot] == 0)) //if robot is not rotated and rand.Next(0) then spin and alert robot against intruder
                {
                    Robot.robotDestUpperAnimationRotation[currentBot] = 40; //make him interpoalte over 80 degrees like checking both ways
                    if (robotAlerted[currentBot] == false)
                    {
                        upperAnimationRotationSpeed[currentBot] = 1; //slow speed
                    }
                    else //is robot is alerted spin faster
                    {
                        upperAnimationRotationSpeed[currentBot] = 5;
                    }
                }
                else
                {
                    // When alerted, a robot at +40 always swings to -40, and one at -40 always
                    // returns to 0; when unalerted, each swing happens only one time in ten per
                    // call. A new target is only set once the previous one is reached, so the
                    // look-around runs 0, 40, -40, 0.
                    bool rotationChosen = false;

                    if (robotAlerted[currentBot] == true) //if the robot is alerted animations always have same possiblity but at a faster speed so no checking if spinning and such
                    {
                        if (Robot.robotUpperAnimationRotation[currentBot] == 40)
                        {
                            Robot.robotDestUpperAnimationRotation[currentBot] = -40;
                            rotationChosen = true;
                        }
                        else if (Robot.robotUpperAnimationRotation[currentBot] == -40)
                        {
                            Robot.robotDestUpperAnimationRotation[currentBot] = 0;
                            rotationChosen = true;
                        }
                    }
                    else
                    {
                        if ((Robot.robotUpperAnimationRotation[currentBot] == 40) && (rand.Next(10) == 0))
                        {
                            Robot.robotDestUpperAnimationRotation[currentBot] = -40;
                            rotationChosen = true;
                        }
                        else if ((Robot.robotUpperAnimationRotation[currentBot] == -40) && (rand.Next(10) == 0))
                        {
                            Robot.robotDestUpperAnimationRotation[currentBot] = 0;
                            rotationChosen = true;
                        }
                    }

                    // If no swing was chosen, robots of rank 0 to 2 that are neither walking in
                    // mode 2 nor running in mode 8 may spin a full 360 one time in 200, or return
                    // to 0 one time in 50. Both rolls run, so the return can replace the spin on
                    // the same call.
                    if ((rotationChosen == false) && (robotRank[currentBot] < 3))
                    {
                        //ability is 0 doesnt make action moves
                        if ((botActionMode[currentBot] != 2) && (botActionMode[currentBot] != 8))
                        {
                            if (rand.Next(200) == 0) //let fat robots scan around occasionally
                            {
                                Robot.robotDestUpperAnimationRotation[currentBot] = 360; //make him spin around completely
                                                                                         //if robot is not alerted then spin slower
                                if (robotAlerted[currentBot] == false)
                                {
                                    upperAnimationRotationSpeed[currentBot] = 5;
                                }
                                else //if robot is alerted spin faster
                                {
                                    upperAnimationRotationSpeed[currentBot] = 10;
                                }
                            }
                            if (rand.Next(50) == 0)
                            {
                                Robot.robotDestUpperAnimationRotation[currentBot] = 0; //make him spin back again
                                                                                       //if robot is not alerted then spin slower
                                if (robotAlerted[currentBot] == false)
                                {
                                    upperAnimationRotationSpeed[currentBot] = 5;
                                }
                                else //if robot is alerted spin faster
                                {
                                    upperAnimationRotationSpeed[currentBot] = 10;
                                }
                            }
                        }//if bot not moving
                    }
                }

                Game1.loopExitBool = false;
            }

            //check if robot has LOS to camera and has a gun pointed at him function
            bool runMain = true;
            // In modes 22 and 23 the robot aims at the last seen position, so firing is only
            // allowed while model point 3 has a clear line to that position.
            if ((botActionMode[currentBot] == 22) || (botActionMode[currentBot] == 23))
            {
                LOSpos1 = Game1.botModelPosition[currentBot, 3];
                LOSpos2 = robotsLastSeenPlayerPosition[currentBot];
                PerformTrueVisionLOScheck();
                if (LOS == false) //if robot firing gun but canot see player then don't run main body of firing loop
                {
                    runMain = false;
                }
            }

            // highFire is the 1-in-N chance of starting to fire each call, and lowFire the 1-in-N
            // chance of stopping, rolled after the start. On difficulty 0 a robot starts one time
            // in 4 and stops one time in 5; on difficulty 2 it starts one time in 2 and stops one
            // time in 6.
            byte highFire = 1;
            byte lowFire = 1;
            if (Game1.difficulty == 0)
            {
                highFire = 4;
                lowFire = 5;
            }
            if (Game1.difficulty == 1)
            {
                highFire = 3;
                lowFire = 6;
            }
            if (Game1.difficulty == 2)
            {
                highFire = 2;
                lowFire = 6;
            }

            // Firing needs an alerted robot in a mode of 15 or above. Without sight of the player
            // only modes 22 and 23 may keep firing, and any other case stops firing at once.
            if ((robotAlerted[currentBot] == true) && (botActionMode[currentBot] >= 15))
            {
                if (rand.Next(highFire) == 0)
                {
                    robotFiring[currentBot] = true;
                }

                if (robotPlayerLOS[currentBot] == false)
                {
                    if ((botActionMode[currentBot] < 22) || (botActionMode[currentBot] > 23))
                    {
                        robotFiring[currentBot] = false;
                    }
                }

                if (rand.Next(lowFire) == 0)
                {
                    robotFiring[currentBot] = false;
                } //stop robot firing the moment he raises his arm also

                if (runMain == false)
                {
                    robotFiring[currentBot] = false;
                }

            }
            else
            {
                robotFiring[currentBot] = false;
            }


        }
    }

    /// <summary>
    /// Orders every operational, alerted robot of type above 1 that can see the player, the caller
    /// included, into kneeling fire mode 17 with timers of 20 to 29. The others get a reply counter
    /// of 10 for AllSayWeObey. The caller speaks the order and sets unisonMoveTimer to 100, which
    /// selectActionMode then counts down once per call.
    /// </summary>
    private static void AllKneelAttack()
    {
        if ((robotAlerted[currentBot] == true) && (robotPlayerLOS[currentBot] == true) && (robotType[currentBot] > 1))
        {
            for (byte i = 1; i <= Game1.robots; i++)
            {
                if ((robotOperational[i] == true) && (robotAlerted[i] == true) && (robotPlayerLOS[i] == true) && (robotType[i] > 1))
                {
                    botActionMode[i] = 17;
                    botActionCountdownTimer[i] = (byte)(20 + rand.Next(10));

                    if (i != currentBot)
                    {
                        allSayWeObeyCounter[i] = 10;
                    }
                }
            }

            Audio.AudioEmitterPosition = Game1.robotPosition[currentBot];
            Audio.AudiovolumeRange = 1200;
            Audio.GetVolumeAndPan();

            Game1.kneelAttack.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
            robotSpeaking[currentBot] = true;
            robotSpeechTimer[currentBot] = 78;

            unisonMoveTimer = 100;
        }
    }

    /// <summary>
    /// Works like AllKneelAttack, but gives the others timers of 60 to 69. The caller, which the
    /// loop also set to 17, is then overridden to mode 18 with a timer of 70 to 79, so it stays in
    /// its mode about 10 turns longer than the rest.
    /// </summary>
    private static void OneAttacksTheRestCover()
    {
        if ((robotAlerted[currentBot] == true) && (robotPlayerLOS[currentBot] == true) && (robotType[currentBot] > 1))
        {
            for (byte i = 1; i <= Game1.robots; i++)
            {
                if ((robotOperational[i] == true) && (robotAlerted[i] == true) && (robotPlayerLOS[i] == true) && (robotType[i] > 1))
                {
                    botActionMode[i] = 17;
                    botActionCountdownTimer[i] = (byte)(60 + rand.Next(10));

                    if (i != currentBot)
                    {
                        allSayWeObeyCounter[i] = 10;
                    }
                }
            }

            botActionMode[currentBot] = 18;
            botActionCountdownTimer[currentBot] = (byte)(70 + rand.Next(10));

            Audio.AudioEmitterPosition = Game1.robotPosition[currentBot];
            Audio.AudiovolumeRange = 1200;
            Audio.GetVolumeAndPan();

            Game1.coverMeIwillAttack.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
            robotSpeaking[currentBot] = true;
            robotSpeechTimer[currentBot] = 78;

            unisonMoveTimer = 100;
        }
    }

    /// <summary>
    /// Steps every operational robot's upper animation rotation toward its target by
    /// upperAnimationRotationSpeed degrees per call, in the direction of the gap; a swing from 40
    /// to -40 at speed 5 takes 16 calls. upperAniRotNotInPos stays true until the two values match
    /// exactly, and selectActionMode waits for that before choosing a new swing.
    /// </summary>
    private static void InterpolateAnimationRotation()
    {
        for (byte i = 1; i <= Game1.robots; i++)
        {
            if (robotOperational[i] == true)
            {
                short destMinCurrentRotation = (short)(Robot.robotDestUpperAnimationRotation[i] - Robot.robotUpperAnimationRotation[i]);
                if (Math.Abs(destMinCurrentRotation) > 0)
                {
                    upperAniRotNotInPos[i] = true;
                    Robot.robotUpperAnimationRotation[i] += (short)(Math.Sign(destMinCurrentRotation) * upperAnimationRotationSpeed[i]);
                }
                else
                {
                    upperAniRotNotInPos[i] = false;
                }
            }
        }
    }

    /// <summary>
    /// Applies currentBot's botActionMode. Most modes set walkRunMode, the upper and lower frames
    /// and their blend speeds, the look target that turns the upper body, the lower point that
    /// steers the legs, and the gun-arm height. The blocks are tested in rising mode order, so when
    /// a block moves the robot to a higher mode, such as 10 to 11 or 26 to 27, the new mode also
    /// runs in the same call.
    /// </summary>
    private static void implementActionMode()
    {
        // Saved so that a change of upper frame by any block below can be heard as a servo whirr
        // at the end.
        byte originalDestinationFrame = Robot.upperDestinationFrame[currentBot];

        // This check runs before the mode 26 block, which sets health to 0. That block hands over
        // to mode 27 in the same call, which adds 4, so a robot that has just started repairing is
        // above 0 by the next call.
        if ((botRepairing[currentBot] == true) && (robotHealth[currentBot] <= 0))
        {
            //dead robot cannot repair itself!
            botRepairing[currentBot] = false;
            botActionMode[currentBot] = 10;
        }

        if (robotOperational[currentBot] == true)
        {
            // An operational robot at 0 health or below is switched to mode 10 here, and the mode
            // 10 block below destroys it in this same call.
            if (robotHealth[currentBot] <= 0)
            {
                botActionMode[currentBot] = 10;
            }

            // Health regenerates by 1 per turn up to 100, and the chest part's emissive colour
            // shows it from red to green: health 60 gives (0.4, 0.6, 0).
            robotHealth[currentBot]++;
            if (robotHealth[currentBot] > 100) robotHealth[currentBot] = 100;

            Game1.botModelEmissiveColour[currentBot, 3] = new Vector3(1 - robotHealth[currentBot] * 0.01f, robotHealth[currentBot] * 0.01f, 0);
        }

        //on guard action mode
        if (botActionMode[currentBot] == 1)
        {
            walkRunMode[currentBot] = 0; //walkrun temporary

            Robot.upperDestinationFrame[currentBot] = 1; //start with random pose
            Robot.lowerDestinationFrame[currentBot] = 1; //start with random pose

            //interpolate frame over 2 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.08f;
            Robot.lowerInterpolateSpeed[currentBot] = 0.08f;

            destinationGunArmYadjustment[currentBot] = 0;
        }

        //walking action mode
        if (botActionMode[currentBot] == 2)
        {
            walkRunMode[currentBot] = 1; //walkrun temporary

            //interpolate frame over 0.6 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.15f;
            Robot.lowerInterpolateSpeed[currentBot] = 0.15f;

            // Steering and looking at the robot's position plus robotMoveVector makes a walking
            // robot face the way it moves.
            robotDestinationLowerPointVector[currentBot] = Game1.robotPosition[currentBot] + robotMoveVector[currentBot];
            robotDestinationLookVector[currentBot] = robotDestinationLowerPointVector[currentBot];

            destinationGunArmYadjustment[currentBot] = 0;
        }

        //firing action mode
        if (botActionMode[currentBot] == 4)
        {
            walkRunMode[currentBot] = 0; //walkrun temporary

            Robot.upperDestinationFrame[currentBot] = 3; //stand up to full height
                                                         //interpolate frame over 2 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.08f;
            Robot.lowerDestinationFrame[currentBot] = 3; //stand up to full height
                                                         //interpolate frame over 2 seconds
            Robot.lowerInterpolateSpeed[currentBot] = 0.08f;

            robotDestinationLookVector[currentBot] = Game1.cameraPosition;

            CalculateYaxisArmAdjustment();
        }

        //surrender action mode
        if (botActionMode[currentBot] == 6)
        {
            walkRunMode[currentBot] = 0; //walkrun temporary

            Robot.upperDestinationFrame[currentBot] = 7; //stand up to full height
            Robot.lowerDestinationFrame[currentBot] = 7; //stand up to full height
                                                         //interpolate frame over 2 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.06f;
            Robot.lowerInterpolateSpeed[currentBot] = 0.06f;

            robotDestinationLookVector[currentBot] = Game1.cameraPosition;

            robotDestinationLowerPointVector[currentBot] = Game1.cameraPosition;

            destinationGunArmYadjustment[currentBot] = 0;
        }

        //walk_run to gunpoint first phase action mode
        if (botActionMode[currentBot] == 7)
        {
            walkRunMode[currentBot] = 2; //walkrun temporary

            Robot.upperDestinationFrame[currentBot] = 2; //stand up to full height
            Robot.upperInterpolateSpeed[currentBot] = 0.08f;

            //interpolate frame over 2 seconds
            Robot.lowerInterpolateSpeed[currentBot] = 0.3f;

            // Modes 7, 18, 19, 20, 21 and 22 split the body: the upper body looks at the player,
            // or at the last seen position in mode 22, while the legs follow robotMoveVector. The
            // lower frame is left to WalkAnimation.
            robotDestinationLookVector[currentBot] = Game1.cameraPosition;

            robotDestinationLowerPointVector[currentBot] = Game1.robotPosition[currentBot] + robotMoveVector[currentBot];

            CalculateYaxisArmAdjustment();
        }

        //walk_run to gunpoint after 7-12 DC secs pause
        if (botActionMode[currentBot] == 8)
        {
            walkRunMode[currentBot] = 2; //walkrun temporary

            //interpolate frame over 0.6 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.3f;
            Robot.lowerInterpolateSpeed[currentBot] = 0.3f;

            robotDestinationLowerPointVector[currentBot] = Game1.robotPosition[currentBot] + robotMoveVector[currentBot];
            robotDestinationLookVector[currentBot] = robotDestinationLowerPointVector[currentBot];

            destinationGunArmYadjustment[currentBot] = 0;
        }

        //lookaround and mosey backup if shot by gun
        if (botActionMode[currentBot] == 9)
        {
            walkRunMode[currentBot] = 0; //walkrun temporary

            Robot.upperDestinationFrame[currentBot] = 1; //stand up to full height
            Robot.lowerDestinationFrame[currentBot] = 1; //stand up to full height

            //interpolate frame over 2 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.01f;
            // A blend speed of 0.01 makes the pose change very slowly; mode 28 puts a freshly
            // repaired robot into this mode.
            Robot.lowerInterpolateSpeed[currentBot] = 0.01f;


            destinationGunArmYadjustment[currentBot] = 0;
        }

        //destruct after being shot sequence
        if (botActionMode[currentBot] == 10)
        {
            // Runs once per death. It switches off the head lights, calls Robot.SphereConstraints
            // with robotCounter set to this robot, and moves straight on to mode 11, whose block
            // follows in the same call.
            walkRunMode[currentBot] = 0;

            //turn off led 1
            Game1.botModelEmissiveColour[currentBot, 0] = new Vector3(0, 0, 0);
            //turn led1 left off
            Game1.botModelEmissiveColour[currentBot, 1] = new Vector3(0, 0, 0);

            //convert model data to dead world
            robotCounter = currentBot;
            Robot.SphereConstraints();

            //random twitching
            if (rand.Next(5) == 0)
            {
                twitchingDeath[currentBot] = true; //random twitching means robot cannot be repaired
                twitchType[currentBot] = (byte)rand.Next(5);
                repairPossible[currentBot] = false;
            }

            // Called after the twitch roll, because TriggerRobotDeath reads twitchingDeath and
            // repairPossible to choose the stiffness.
            TriggerRobotDeath();

            robotOperational[currentBot] = false;
            botActionMode[currentBot] = 11;

            CollectableItems.ThrowItems(); //if robot has repairpacks or weapons etc throw them out of his chest
        }

        //robot dimming chest before final action mode
        if (botActionMode[currentBot] == 11)
        {
            // The chest dims on each of the robot's turns until DimChestHealthIndicator moves it
            // to mode 12. Meanwhile the robot fires stray shots: firing switches on one time in
            // 100 and off one time in 3.
            DimChestHealthIndicator();

            if (rand.Next(100) == 0) robotFiring[currentBot] = true;
            if (rand.Next(3) == 0) robotFiring[currentBot] = false;
        }

        //dead robot sinking action mode
        if (botActionMode[currentBot] == 12)
        {
            // Respawn2 sets botLifeCounter to 30 to 49, and it drops by one per turn of this
            // robot, so the body sinks for that many turns before mode 13 starts the shrink in
            // MainAILoop.
            botLifeCounter[currentBot]--;
            if (botLifeCounter[currentBot] < 1)
            {
                botActionMode[currentBot] = 13; //killed in the world and deactivated before respawning
            }

            robotFiring[currentBot] = false;
        }

        //respawning mode
        if (botActionMode[currentBot] == 14)
        {
            // Respawn2 rebuilds respawnBotNum but calls SearchForNewTargetWaypoint, which uses
            // currentBot, so the two must be the same slot, as they are here.
            respawnBotNum = currentBot;
            Respawn2();
        }

        //aggresive no_move no_fire mode - aka exchange fire A robot holds still and fires a gun at selected target
        if (botActionMode[currentBot] == 15)
        {
            walkRunMode[currentBot] = 0; //walkrun temporary
            Robot.upperDestinationFrame[currentBot] = 2; //aim gun
                                                         //interpolate frame over 2 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.08f;
            Robot.lowerDestinationFrame[currentBot] = 7; //surrender defensive pos
                                                         //interpolate frame over 2 seconds
            Robot.lowerInterpolateSpeed[currentBot] = 0.08f;

            robotDestinationLookVector[currentBot] = Game1.cameraPosition;

            CalculateYaxisArmAdjustment();
        }

        //aggresive no_move no_fire mode - aka exchange fire B robot holds still and fires a gun at selected target
        if (botActionMode[currentBot] == 16)
        {
            walkRunMode[currentBot] = 0; //walkrun temporary

            Robot.upperDestinationFrame[currentBot] = 2; //aim gun
                                                         //interpolate frame over 2 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.08f;
            Robot.lowerDestinationFrame[currentBot] = 2; //aim gun
                                                         //interpolate frame over 2 seconds
            Robot.lowerInterpolateSpeed[currentBot] = 0.08f;

            robotDestinationLookVector[currentBot] = Game1.cameraPosition;

            CalculateYaxisArmAdjustment();
        }

        //crouch kneel down while firing action mode
        if (botActionMode[currentBot] == 17)
        {
            walkRunMode[currentBot] = 0; //walkrun temporary

            //crouch down
            Robot.upperDestinationFrame[currentBot] = 6;
            //interpolate frame over 2 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.06f;

            //crouch down
            Robot.lowerDestinationFrame[currentBot] = 6;
            //interpolate frame over 2 seconds
            Robot.lowerInterpolateSpeed[currentBot] = 0.06f;

            // Pointing both the look target and the lower point at the camera turns the whole
            // kneeling body toward the player; mode 6 does the same.
            robotDestinationLookVector[currentBot] = Game1.cameraPosition;

            robotDestinationLowerPointVector[currentBot] = Game1.cameraPosition;

            CalculateYaxisArmAdjustment();
        }

        //walk to gunpoint fire angle on player second phase after 7-12 DC secs pause
        if (botActionMode[currentBot] == 18)
        {
            walkRunMode[currentBot] = 2;

            Robot.upperDestinationFrame[currentBot] = 2; //stand up to full height
                                                         //interpolate frame over 2 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.08f;

            Robot.lowerInterpolateSpeed[currentBot] = 0.3f;

            robotDestinationLookVector[currentBot] = Game1.cameraPosition;

            robotDestinationLowerPointVector[currentBot] = Game1.robotPosition[currentBot] + robotMoveVector[currentBot];

            CalculateYaxisArmAdjustment();
        }

        //walk to cover to fire aim
        if (botActionMode[currentBot] == 19)
        {
            walkRunMode[currentBot] = 1;

            Robot.upperDestinationFrame[currentBot] = 2; //stand up to full height
                                                         //interpolate frame over 2 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.08f;

            Robot.lowerInterpolateSpeed[currentBot] = 0.15f;

            robotDestinationLookVector[currentBot] = Game1.cameraPosition;

            robotDestinationLowerPointVector[currentBot] = Game1.robotPosition[currentBot] + robotMoveVector[currentBot];

            CalculateYaxisArmAdjustment();
        }

        // walk to cover to fire defensive
        if (botActionMode[currentBot] == 20)
        {
            walkRunMode[currentBot] = 1; //walkrun temporary

            Robot.upperDestinationFrame[currentBot] = 8; //stand up to full height
                                                         //interpolate frame over 0.8 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.08f;

            //crouch down
            Robot.lowerInterpolateSpeed[currentBot] = 0.15f;

            robotDestinationLookVector[currentBot] = Game1.cameraPosition;

            robotDestinationLowerPointVector[currentBot] = Game1.robotPosition[currentBot] + robotMoveVector[currentBot];

            CalculateYaxisArmAdjustment();
        }

        //careful walk to gunpoint fire angle on player third phase after 7-12 DC secs pause
        if (botActionMode[currentBot] == 21)
        {
            walkRunMode[currentBot] = 2; //walkrun temporary

            Robot.upperDestinationFrame[currentBot] = 8; //stand up to full height
                                                         //interpolate frame over 2 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.08f;

            Robot.lowerInterpolateSpeed[currentBot] = 0.3f;

            robotDestinationLookVector[currentBot] = Game1.cameraPosition;

            robotDestinationLowerPointVector[currentBot] = Game1.robotPosition[currentBot] + robotMoveVector[currentBot];

            CalculateYaxisArmAdjustment();
        }

        //careful walk to gunpoint fire angle last seen position phase after 7-12 DC secs pause
        if (botActionMode[currentBot] == 22)
        {
            walkRunMode[currentBot] = 2; //walkrun temporary

            Robot.upperDestinationFrame[currentBot] = 2; //stand up to full height
                                                         //interpolate frame over 2 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.08f;

            Robot.lowerInterpolateSpeed[currentBot] = 0.3f;

            robotDestinationLookVector[currentBot] = robotsLastSeenPlayerPosition[currentBot];

            robotDestinationLowerPointVector[currentBot] = Game1.robotPosition[currentBot] + robotMoveVector[currentBot];

            CalculateYaxisArmAdjustment();
        }

        //look at last seen player position (after exchange of fire)
        if (botActionMode[currentBot] == 23)
        {
            walkRunMode[currentBot] = 0; //walkrun temporary

            Robot.upperDestinationFrame[currentBot] = 2; //stand up to full height
                                                         //interpolate frame over 2 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.08f;

            Robot.lowerDestinationFrame[currentBot] = 7;
            Robot.lowerInterpolateSpeed[currentBot] = 0.08f;

            robotDestinationLookVector[currentBot] = robotsLastSeenPlayerPosition[currentBot];

            CalculateYaxisArmAdjustment();
        }

        //destroyed robot repairing and reviving
        if (botActionMode[currentBot] == 26)
        {
            // Starts a self-repair. The robot is marked repairing and rebooted, health resets to
            // 0, stiff mode is switched off, and a power-up sound plays at pitch -0.5. One time in
            // four it says the repairing line, and one time in four the reboot line. botRebooted
            // stays true until Respawn2, so a robot repairs itself at most once per life.
            botRepairing[currentBot] = true;
            robotFiring[currentBot] = false;
            robotSpeaking[currentBot] = false;
            botRebooted[currentBot] = true;

            robotHealth[currentBot] = 0;

            Robot.botStiffMode[currentBot] = false;

            Audio.AudioEmitterPosition = Game1.robotPosition[currentBot];
            Audio.AudiovolumeRange = 1200;
            Audio.GetVolumeAndPan();

            Game1.powerUp.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.4f, -0.5f, Audio.AudioEmitterPan);

            if (rand.Next(2) == 0)
            {
                if (rand.Next(2) == 0)
                {
                    Game1.repairing.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
                    robotSpeaking[currentBot] = true;
                    robotSpeechTimer[currentBot] = 40;
                }
                else
                {
                    Game1.reboot.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
                    robotSpeaking[currentBot] = true;
                    robotSpeechTimer[currentBot] = 40;
                }
            }

            botActionMode[currentBot] = 27;
        }

        //robot stands back up and lights up euis then reboots and reselcts and action mode after detecting successful repair action mode
        if (botActionMode[currentBot] == 27)
        {
            // Health climbs 4 per turn while below 100, lighting the chest green and the eyes
            // along with it; from 0 it takes 25 turns to reach 100. Each turn repairTarget is
            // recomputed as the midpoint of model points 17 and 21 raised by 71, and repairVector
            // as the unit direction to that point with Y halved. MainAILoop moves the robot along
            // it and sets mode 28 on arrival.
            if (robotHealth[currentBot] < 100)
            {
                robotHealth[currentBot] += 4;
            }

            Game1.botModelEmissiveColour[currentBot, 3] = new Vector3(0, robotHealth[currentBot] * 0.01f, 0);
            eyeScannerBrightness[currentBot] = (robotHealth[currentBot] * 0.02f);

            repairTarget[currentBot] = Game1.botModelPosition[currentBot, 21] - Game1.botModelPosition[currentBot, 17];
            repairTarget[currentBot] = Game1.botModelPosition[currentBot, 17] + repairTarget[currentBot] * 0.5f;
            repairTarget[currentBot].Y += 71f;

            repairVector[currentBot] = repairTarget[currentBot] - Game1.robotPosition[currentBot];
            repairVector[currentBot].Normalize();
            repairVector[currentBot].Y *= 0.5f;

            destinationGunArmYadjustment[currentBot] = 0;
        }

        //if repairing sequence has successfully finished action mode
        if (botActionMode[currentBot] == 28)
        {
            // Completes the repair. The Robot helpers get this robot through Robot.botInputNum and
            // Gun.robotHitNum, and the robot returns to operation in mode 9, alerted. Collision
            // sound flags and crash counters are reset for odd parts 1 to 21, and one time in two
            // it speaks the online line.
            Robot.botInputNum = currentBot;
            Robot.ControlBallpositions();

            Gun.robotHitNum = currentBot;
            Robot.MeasurePositionalStiffnessDistancesWhenHit();

            botActionMode[currentBot] = 9;
            botActionCountdownTimer[currentBot] = 10; //look this is necessary for now to stop his flipping out
            repairPossible[currentBot] = true;

            botRepairing[currentBot] = false;
            robotOperational[currentBot] = true;

            //if robot is 'type 1' he is now 'type 4' and will fight the player
            robotAlerted[currentBot] = true;

            if (robotType[currentBot] == 1) robotType[currentBot] = 4;

            destinationGunArmYadjustment[currentBot] = 0;

            eyeScannerBrightness[currentBot] = 2f;

            for (byte i = 1; i <= 21; i += 2)
            {
                Robot.botCollSoundPlayed[currentBot, i] = false;
                Robot.botCollCrashCounter[currentBot, i] = 0;
            }

            if (rand.Next(2) == 0)
            {
                Audio.AudioEmitterPosition = Game1.robotPosition[currentBot];
                Audio.AudiovolumeRange = 1200;
                Audio.GetVolumeAndPan();

                Game1.online.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[currentBot] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
                robotSpeaking[currentBot] = true;
                robotSpeechTimer[currentBot] = 60;
            }
        }

        // The relaxed guard mode sets no frames itself, so the pose is whatever selectActionMode
        // or an earlier mode left.
        if (botActionMode[currentBot] == 31) //different on guard mode with relaxed walking animations
        {
            walkRunMode[currentBot] = 0; //walkrun temporary

            //interpolate frame over 0.6 seconds
            Robot.upperInterpolateSpeed[currentBot] = 0.06f;
            Robot.lowerInterpolateSpeed[currentBot] = 0.06f;

            destinationGunArmYadjustment[currentBot] = 0;
        }


        //lastly if the upper destination frame has changed then make soft sound of servos changning arm pos
        if (robotOperational[currentBot] == true)
        {
            // Only an operational robot whirrs, and only on the call its upper destination frame
            // changes, not while it holds a frame.
            if (Robot.upperDestinationFrame[currentBot] != originalDestinationFrame)
            {
                PlayMotionSound();
            }
        }
    }

    /// <summary>
    /// Plays the servo whirr for currentBot with a range of 800, at 0.56 of the emitter volume
    /// times the robot's attenuation. Any exception from the audio calls is caught and dropped, so
    /// the AI call carries on without the sound.
    /// </summary>
    private static void PlayMotionSound()
    {
        try
        {
            Audio.AudioEmitterPosition = Game1.robotPosition[currentBot];
            Audio.AudiovolumeRange = 800;
            Audio.GetVolumeAndPan();

            Game1.motionWhirr.Play(Audio.AudioEmitterVolume * 0.56f * robotVolumeAttenuation[currentBot], 0, Audio.AudioEmitterPan);
        }
        catch
        { }
    }

    /// <summary>
    /// Decides whether currentBot sees the player. The player must be within fog range, with a
    /// clear line from model point 3 to the camera past walls and other robots, and, for an
    /// unalerted robot, inside its facing. A first sighting alerts the robot and spreads the alert
    /// to robots that can see it.
    /// </summary>
    private static void CheckPlayerRobotLOS()
    {
        robotPlayerLOS[currentBot] = false;

        // numberOfRobotsInSight is cleared on slot 1's turn and counts robots with a clear line to
        // the player over one round of turns. A robot is counted even when the facing test below
        // then rejects it.
        if (currentBot == 1)
        {
            numberOfRobotsInSight = 0;
        }

        if (robotOperational[currentBot] == true)
        {
            playerCurrentRobotDistance = Vector3.Distance(Game1.cameraPosition, Game1.botModelPosition[currentBot, 3]);
            if (playerCurrentRobotDistance < Game1.fogEnd)
            {
                LOSpos1 = Game1.botModelPosition[currentBot, 3];
                LOSpos2 = Game1.cameraPosition;

                PerformPlayerRobotLOScheck();
                if (LOS == true)
                {
                    robotPlayerLOS[currentBot] = true;

                    numberOfRobotsInSight++;

                    if (robotAlerted[currentBot] == false)
                    {
                        // Bearing and facing are compared by their sines and cosines separately,
                        // and either difference above 0.84 hides the player.
                        // Robot.robotUpperRotation is the atan2 angle in degrees plus 180 plus the
                        // upper animation rotation (see RotateTheBody), so adding another 180
                        // brings it back to an atan2 bearing, and a robot looking around sees
                        // further to the side. For a player along +Z, at bearing 0, the sine test
                        // hides them once the facing is more than about 57 degrees off; the
                        // allowed angle varies with the absolute bearing.
                        float bearingToPlayer = (float)(Math.Atan2(Game1.cameraPosition.X - Game1.robotPosition[currentBot].X, Game1.cameraPosition.Z - Game1.robotPosition[currentBot].Z));
                        float botUpperAngle = MathHelper.ToRadians(Robot.robotUpperRotation[currentBot] + 180);

                        double bearingSin = Math.Sin(bearingToPlayer);
                        double bearingCos = Math.Cos(bearingToPlayer);

                        double facingSin = Math.Sin(botUpperAngle);
                        double facingCos = Math.Cos(botUpperAngle);

                        if ((Math.Abs(bearingSin - facingSin) > 0.84) || (Math.Abs(bearingCos - facingCos) > 0.84))
                        {
                            robotPlayerLOS[currentBot] = false;
                        }
                        else
                        {
                            //starts alert mode actions here
                            robotAlertNum = currentBot;
                            AlertTheRobot();
                            CheckForOtherRobotAlert();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Alerts the robot in slot robotAlertNum, points its next hop at the waypoint nearest the
    /// player, and gives it a timer of 2, so selectActionMode makes its first choice when it takes
    /// the timer to 1. setRobotDestination acts on currentBot, so callers set robotAlertNum to
    /// currentBot first, as CheckPlayerRobotLOS does. One of three alert lines plays from that
    /// robot.
    /// </summary>
    public static void AlertTheRobot()
    {
        //starts alert mode actions here
        robotAlerted[robotAlertNum] = true;
        botTargetWaypoint[robotAlertNum] = waypointNearestToPlayer;
        setRobotDestination();
        botActionCountdownTimer[robotAlertNum] = 2;

        //robot speaks
        Audio.AudioEmitterPosition = Game1.robotPosition[robotAlertNum];
        Audio.AudiovolumeRange = 1200;
        Audio.GetVolumeAndPan();

        byte voiceLine = (byte)rand.Next(3);
        if (voiceLine == 0)
        {
            Game1.humanoid.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[robotAlertNum] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
            robotSpeaking[robotAlertNum] = true;
            robotSpeechTimer[robotAlertNum] = 78;
        }

        if (voiceLine == 1)
        {
            Game1.intruder.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[robotAlertNum] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
            robotSpeaking[robotAlertNum] = true;
            robotSpeechTimer[robotAlertNum] = 35;
        }

        if (voiceLine == 2)
        {
            Game1.target.Play(Audio.AudioEmitterVolume * robotVolumeAttenuation[robotAlertNum] * 0.8f, rand.Next(21) * 0.01f - 0.1f, Audio.AudioEmitterPan);
            robotSpeaking[robotAlertNum] = true;
            robotSpeechTimer[robotAlertNum] = 35;
        }
    }

    /// <summary>
    /// Alerts every other operational robot within Game1.fogEnd of robot robotAlertNum that has a
    /// clear true-vision line to it, and points its next hop at the waypoint nearest the player. It
    /// does not set their destinations, and it does not spread further from the robots it alerts.
    /// </summary>
    public static void CheckForOtherRobotAlert()
    {
        for (byte i = 0; i <= Game1.robots; i++)
        {
            if (robotOperational[i] == true)
            {
                if (i != robotAlertNum)
                {
                    float tempDist = Vector3.Distance(Game1.robotPosition[i], Game1.robotPosition[robotAlertNum]);
                    if (tempDist < Game1.fogEnd)
                    {
                        LOSpos1 = Game1.robotPosition[i];
                        LOSpos2 = Game1.robotPosition[robotAlertNum];
                        PerformTrueVisionLOScheck();

                        if (LOS == true)
                        {
                            robotAlerted[i] = true;
                            botTargetWaypoint[i] = waypointNearestToPlayer;
                            botActionCountdownTimer[i] = (byte)(8 + rand.Next(4)); //counts randomly so they dont all fire at same time
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each operational robot, eases the look point and the lower point toward their targets
    /// and turns them into the upper and lower body angles. Faster walk modes ease faster:
    /// SmoothStep amounts 0.15 and 0.1 cover about 6% and 3% of the gap per call when standing,
    /// 0.25 and 0.2 about 16% and 10% when walking, and 0.3 about 22% when running. The angle is
    /// the atan2 of the X and Z offsets in degrees plus 180, so a point straight along +Z gives 180
    /// and one along +X gives 270.
    /// </summary>
    public static void RotateTheBody()
    {
        for (byte i = 1; i <= Game1.robots; i++)
        {
            if (robotOperational[i] == true)
            {
                //set rotation speed of robot depending on his walk/run mode
                if (walkRunMode[i] == 0)
                {
                    upperRotationInterpolationSpeed = 0.15f;
                    lowerRotationInterpolationSpeed = 0.1f;
                }
                if (walkRunMode[i] == 1)
                {
                    upperRotationInterpolationSpeed = 0.25f;
                    lowerRotationInterpolationSpeed = 0.2f;
                }
                if (walkRunMode[i] == 2)
                {
                    upperRotationInterpolationSpeed = 0.3f;
                    lowerRotationInterpolationSpeed = 0.3f;
                }

                robotLookVector[i] = Vector3.SmoothStep(robotLookVector[i], robotDestinationLookVector[i], upperRotationInterpolationSpeed);

                Vector3 tempVector = robotLookVector[i] - Game1.robotPosition[i];
                float facing = (MathHelper.ToDegrees((float)(Math.Atan2(tempVector.X, tempVector.Z)))) + 180;
                Robot.robotUpperRotation[i] = facing + Robot.robotUpperAnimationRotation[i];

                robotLowerPointVector[i] = Vector3.SmoothStep(robotLowerPointVector[i], robotDestinationLowerPointVector[i], lowerRotationInterpolationSpeed);

                tempVector = robotLowerPointVector[i] - Game1.robotPosition[i];
                facing = (MathHelper.ToDegrees((float)(Math.Atan2(tempVector.X, tempVector.Z)))) + 180;
                Robot.robotLowerRotation[i] = facing;
            }
        }
    }

    /// <summary>
    /// Compares the flat X/Z distance from the camera clip origin to currentBot, cut to whole
    /// units, with Game1.clipDistance.
    /// </summary>
    static void CheckIfRobotInCameraRange()
    {
        short distance = (short)(Vector2.Distance(new Vector2(Camera.camClipOriginX, Camera.camClipOriginZ), new Vector2(Game1.robotPosition[currentBot].X, Game1.robotPosition[currentBot].Z)));

        if (distance > Game1.clipDistance)
        {
            robotInCameraRange[currentBot] = false;
        }
        else
        {
            robotInCameraRange[currentBot] = true;
        }
    }

    /// <summary>
    /// Walks a probe from currentBot's floor position toward its next waypoint in 10-unit steps, up
    /// to 100 steps, following the floor up or down one cell at a time. It starts from lost and
    /// clears that only if the march stops on a grid cell of 10; the march carries on through cells
    /// of 0 or -3 and stops at any other value.
    /// </summary>
    static void checkIfTargetWaypointIsLost()
    {
        targetWaypointLost = true;

        floorPositionTestRobot = currentBot;
        GetBotFloorPosition();
        Vector3 testPosition = botFloorPosition;

        Vector3 diff = waypointPosition[botTargetWaypoint[currentBot]] - testPosition;
        diff.Normalize();
        diff *= 10;

        sbyte cell = 0;
        sbyte floorCell;
        int gridX, gridZ;
        byte steps = 0;
        bool floorMissing = false;
        do
        {
            steps++;
            if (steps > 100) break;

            testPosition += diff;
            gridX = (int)testPosition.X / 10;
            gridZ = (int)testPosition.Z / 10;

            do //go up or down if appropriate
            {
                int yPos = (int)(testPosition.Y) / 10; //general y position loops until it reaches correct position and if jumps up or falls down

                cell = Game1.gameGrid[gridX, yPos, gridZ];
                floorCell = Game1.gameGrid[gridX, yPos - 2, gridZ];

                // A 0 two cells below the probe ends the march with the path lost.
                if (floorCell == 0)
                {
                    floorMissing = true;
                    break;
                }

                // A cell of -1 or -2 with a 0 above it lifts the probe 10 units; a 0 below with -1
                // or -2 two below drops it 10 units. Each shift re-aims the step at the waypoint
                // and re-tests the same column.
                if (cell == -1 | cell == -2)
                {
                    if (Game1.gameGrid[gridX, yPos + 1, gridZ] == 0) //step up
                    {
                        testPosition.Y += 10;
                        diff = waypointPosition[botTargetWaypoint[currentBot]] - testPosition;
                        diff.Normalize();
                        diff *= 10;
                        continue;
                    }
                }

                if (Game1.gameGrid[gridX, yPos - 1, gridZ] == 0)
                {
                    if ((Game1.gameGrid[gridX, yPos - 2, gridZ] == -1) | (Game1.gameGrid[gridX, yPos - 2, gridZ] == -2))//step dn
                    {
                        testPosition.Y -= 10;
                        diff = waypointPosition[botTargetWaypoint[currentBot]] - testPosition;
                        diff.Normalize();
                        diff *= 10;
                        continue;
                    }
                }

                break;
            } while (true);

            if (floorMissing) break;

        } while (cell == 0 | cell == -3);

        if (cell == 10)
        {
            targetWaypointLost = false;
        }
    }

    /// <summary>
    /// Flat version of the path test. It steps across X and Z from the floor position toward the
    /// next waypoint, raising or lowering the grid height gridY one cell at a time as above. It
    /// fails on a missing floor, or when a step still lands in a -1, -2 or below -9 cell because
    /// the probe could not climb. Steps run from 1 to below the number of whole 10-unit lengths, so
    /// a waypoint 95 units away is probed 8 times out to 80 units, and one under 20 units away
    /// always passes.
    /// </summary>
    static void checkIfTargetWaypointIsLost2()
    {
        targetWaypointLost = true;

        floorPositionTestRobot = currentBot;
        GetBotFloorPosition();

        Vector2 testPosition = new Vector2(botFloorPosition.X, botFloorPosition.Z);
        short gridY = (short)((botFloorPosition.Y) / 10);//general y position loops until it reaches correct position and if jumps up or falls down
        Vector2 waypointPos = new Vector2(waypointPosition[botTargetWaypoint[currentBot]].X, waypointPosition[botTargetWaypoint[currentBot]].Z);
        Vector2 diff2 = waypointPos - testPosition;
        float distance = diff2.Length();
        short wholeNumber = (short)(distance / 10);
        diff2.Normalize();
        diff2 *= 10;

        sbyte cell = 0;
        sbyte floorCell;
        short gridX, gridZ;
        bool pathBlocked = false;

        for (short v = 1; v < wholeNumber; v++)
        {
            testPosition += diff2;
            gridX = (short)(testPosition.X / 10f);
            gridZ = (short)(testPosition.Y / 10f);

            do
            {
                cell = Game1.gameGrid[gridX, gridY, gridZ];
                floorCell = Game1.gameGrid[gridX, gridY - 2, gridZ];

                if (floorCell == 0)
                {
                    pathBlocked = true;
                    break;
                }

                if (cell == -1 || cell == -2)
                {
                    if (Game1.gameGrid[gridX, gridY + 1, gridZ] == 0) //step up
                    {
                        gridY++;
                        continue;
                    }
                }

                if (Game1.gameGrid[gridX, gridY - 1, gridZ] == 0)
                {
                    if ((Game1.gameGrid[gridX, gridY - 2, gridZ] == -1) || (Game1.gameGrid[gridX, gridY - 2, gridZ] == -2))//step dn
                    {
                        gridY--;
                        continue;
                    }
                }

                break;

            } while (true);

            if (pathBlocked) break;

            if (cell == -1 || cell == -2 || cell < -9)
            {
                targetWaypointLost = true;
                pathBlocked = true;
                break; //speed
            }
        }

        if (pathBlocked == false)
        {
            targetWaypointLost = false;
        }
        Game1.loopExitBool = false;
    }

    /// <summary>
    /// Picks currentBot's next hop as the nearest waypoint with a clear flat line from its floor
    /// position, or failing that from its own position, then sets a fresh jittered destination.
    /// When the first search fails, walkRunMode is set to 0 even if the second succeeds. A floor
    /// cell index of 46, the cap GetBotFloorPosition applies, skips the search and leaves
    /// targetWaypointLost true.
    /// </summary>
    static void SearchForNewTargetWaypoint()
    {
        targetWaypointLost = true;
        floorPositionTestRobot = currentBot;
        GetBotFloorPosition();

        if (BFP < 46)
        {
            // A candidate is only line-tested when it is nearer than the best so far, starting
            // from 5000, so the result is the nearest visible waypoint within 5000 units.
            waypointNearestDistance = 5000;
            for (byte i = 1; i <= waypointMaxNum; i++)
            {
                float tempDistance = Vector3.Distance(waypointPosition[i], botFloorPosition);
                if (tempDistance < waypointNearestDistance)
                {
                    LOSpos1 = botFloorPosition;
                    LOSpos2 = waypointPosition[i];
                    PerformWaypointLOScheck();

                    if (LOS == true)
                    {
                        targetWaypointLost = false;
                        waypointNearestDistance = tempDistance;
                        botTargetWaypoint[currentBot] = i;
                    }
                }
            }//loop

            if (targetWaypointLost == true)
            {
                walkRunMode[currentBot] = 0;
            }

            waypointNearestDistance = 5000;
            if (targetWaypointLost == true)
            {
                for (byte i = 1; i <= waypointMaxNum; i++)
                {
                    float tempDistance = Vector3.Distance(waypointPosition[i], Game1.robotPosition[currentBot]);
                    if (tempDistance < waypointNearestDistance)
                    {
                        LOSpos1 = Game1.robotPosition[currentBot];
                        LOSpos2 = waypointPosition[i];
                        PerformWaypointLOScheck();

                        if (LOS == true)
                        {
                            targetWaypointLost = false;
                            waypointNearestDistance = tempDistance;
                            botTargetWaypoint[currentBot] = i;
                        }
                    }
                }//loop
            }

            // The destination is reset even when no waypoint was found, using whatever
            // botTargetWaypoint already held.
            setRobotDestination();
        }
        Game1.loopExitBool = false;
    }

    /// <summary>
    /// Brings slot respawnBotNum back as a fresh robot at the next respawn point the camera cannot
    /// see. Its physics state, health, modes, scale, colours and fire rate are reset, with type and
    /// rank taken from that point. Respawn points are used in order and never reused; if none are
    /// left, the method returns before resetting anything.
    /// </summary>
    public static void Respawn2()
    {
        if ((LevelEditor.loadLevelNum == 11) && (respawnPointCounter == 13)) //on level 11 the 13th respawn point places robots near set waypoints out of sight
        {
            byte waypointChoice;
            Vector3 tempVector;

            // Tries random picks among waypoints 7, 11, 14, 16 and 19, each shifted by up to 20
            // units in X and Z and raised by 70, until one is hidden from the camera.
            do
            {
                waypointChoice = (byte)rand.Next(5);
                tempVector = new Vector3(0); //This should not be required

                if (waypointChoice == 0)
                {
                    tempVector = waypointPosition[7] + new Vector3(rand.Next(41) - 20, 70, rand.Next(41) - 20);
                }

                if (waypointChoice == 1)
                {
                    tempVector = waypointPosition[11] + new Vector3(rand.Next(41) - 20, 70, rand.Next(41) - 20);
                }

                if (waypointChoice == 2)
                {
                    tempVector = waypointPosition[14] + new Vector3(rand.Next(41) - 20, 70, rand.Next(41) - 20);
                }

                if (waypointChoice == 3)
                {
                    tempVector = waypointPosition[16] + new Vector3(rand.Next(41) - 20, 70, rand.Next(41) - 20);
                }

                if (waypointChoice == 4)
                {
                    tempVector = waypointPosition[19] + new Vector3(rand.Next(41) - 20, 70, rand.Next(41) - 20);
                }

                //pick a random waypoint 'floating'

                LOSpos1 = Game1.cameraPosition;
                LOSpos2 = tempVector;
                PerformTrueVisionLOScheck();
            } while (LOS == true);

            Game1.robotPosition[respawnBotNum] = tempVector;

            for (byte t = 1; t <= 21; t++)
            {
                Game1.botModelPosition[respawnBotNum, t] = Game1.robotPosition[respawnBotNum];
            }

            // These robots are type 4 and rank 4, so further down they start alerted in mode 8.
            robotType[respawnBotNum] = 4;
            robotRank[respawnBotNum] = 4;
        }

        bool positionAlreadySet = false;
        // Each pass uses up one respawn point, so points in view of the camera are skipped for
        // good: from counter 3, with points 4 and 5 in view and 6 hidden, the robot goes to point
        // 6 and the counter ends at 6. On level 11 at counter 13 the counter is not advanced, and
        // the placement above is kept.
        do
        {
            if (respawnPointCounter >= LevelEditor.maxNumRespawnPoints)
            {
                return; //no respawn points left
            }

            if ((LevelEditor.loadLevelNum == 11) && (respawnPointCounter == 13))
            {
                positionAlreadySet = true;
                break;
            }

            respawnPointCounter++;

            LOSpos1 = Game1.cameraPosition;
            LOSpos2 = LevelEditor.respawnPosition[respawnPointCounter];

            PerformTrueVisionLOScheck();
        } while (LOS == true);

        if (positionAlreadySet == false)
        {
            Game1.robotPosition[respawnBotNum] = LevelEditor.respawnPosition[respawnPointCounter];

            for (byte t = 1; t <= 21; t++)
            {
                Game1.botModelPosition[respawnBotNum, t] = Game1.robotPosition[respawnBotNum];
            }

            robotType[respawnBotNum] = LevelEditor.respawnRobotType[respawnPointCounter];
            robotRank[respawnBotNum] = LevelEditor.respawnRobotRank[respawnPointCounter];
        }

        // Parts 0 to 21 lose their speed, have collision switched back on, and get their crash
        // sound state cleared.
        for (byte t = 0; t <= 21; t++)
        {
            Game1.botModelSpeed[respawnBotNum, t] = new Vector3(0);

            Robot.botCollSoundPlayed[respawnBotNum, t] = false;
            Robot.botCollCrashCounter[respawnBotNum, t] = 0;
            Robot.BotCollisionOn[respawnBotNum, t] = true;
        }

        botOverallScale[respawnBotNum] = 1.0f;

        robotHealth[respawnBotNum] = 100;
        // Sets how many turns the robot will sink in mode 12 after its next death.
        botLifeCounter[respawnBotNum] = (short)(30 + rand.Next(20));
        botRebooted[respawnBotNum] = false;
        robotShutdown[respawnBotNum] = false;
        botActionMode[respawnBotNum] = 31;

        // Three type 3 robots in four start out walking in mode 2 rather than guarding.
        if ((robotType[respawnBotNum] == 3) && (rand.Next(4) > 0))
        {
            botActionMode[respawnBotNum] = 2; //make type 3 randomised later they should also patrol the level
        }

        walkRunMode[respawnBotNum] = 0; //walkrun temporary

        robotAlerted[respawnBotNum] = false; //robot on guard (not alerted) later on make it a bit more randomised with whether its on guard or patrolling

        // These match PositionRobot's standing targets of 33 and 0, so the step easing starts from
        // rest.
        moveSubtraction[respawnBotNum] = 33;
        moveMultiplication[respawnBotNum] = 0;

        robotSpeaking[respawnBotNum] = false;
        robotsLastSeenPlayerPosition[respawnBotNum] = Game1.cameraPosition; //this prevents a problem with the robots always firing in empty space because this value from last level is set
        robotFiring[respawnBotNum] = false;

        twitchingDeath[respawnBotNum] = false;

        robotLostWaypointCounter[respawnBotNum] = 0;

        for (byte i = 0; i <= 21; i++)
        {
            Game1.botObjectUsed[respawnBotNum, i] = true;
        }

        for (byte i = 1; i <= 5; i++)
        {
            Grenade.limbCut[respawnBotNum, i] = false;
        }

        upperAniRotNotInPos[respawnBotNum] = false;

        Robot.robotUpperAnimationRotation[respawnBotNum] = 0;
        Robot.robotDestUpperAnimationRotation[respawnBotNum] = 0;
        Robot.upperInterpolateSpeed[respawnBotNum] = 0.3f; //interpolate frame over 3.3 seconds
        Robot.actualUpperInterpolateSpeed[respawnBotNum] = Robot.upperInterpolateSpeed[respawnBotNum];

        Robot.lowerInterpolateSpeed[respawnBotNum] = 0.3f; //interpolate frame over 3.3 seconds
        Robot.actualLowerInterpolateSpeed[respawnBotNum] = Robot.lowerInterpolateSpeed[respawnBotNum];

        // A timer of 2 makes selectActionMode choose on the robot's first turn.
        botActionCountdownTimer[respawnBotNum] = 2;

        //set scale of robots bodies and bones
        byte g = respawnBotNum;

        // Even-numbered parts 2 to 20 get a scale of 2 before the per-part scales below. Some
        // parts copy another part's value, but Vector3 is a value type, so each slot is still
        // scaled once by the rank multiplier.
        for (int b = 2; b < 21; b += 2)
        {
            Game1.botModelScale[g, b] = new Vector3(2);
        }

        Game1.botModelScale[g, 0] = new Vector3(5.04f, 1.2f, 5.04f);
        Game1.botModelScale[g, 1] = new Vector3(4.8f, 2.16f, 4.8f);

        Game1.botModelScale[g, 3] = new Vector3(1f, 0.75f, 0.2f);

        Game1.botModelScale[g, 5] = new Vector3(2.8f, 2.5f, 2.8f);
        Game1.botModelScale[g, 7] = new Vector3(2.3f, 2f, 2.3f);
        Game1.botModelScale[g, 11] = Game1.botModelScale[g, 7];
        Game1.botModelScale[g, 9] = new Vector3(1.5f);
        Game1.botModelScale[g, 13] = Game1.botModelScale[g, 9];

        Game1.botModelScale[g, 15] = new Vector3(2.3f, 2f, 2.3f);
        Game1.botModelScale[g, 19] = Game1.botModelScale[g, 15];
        Game1.botModelScale[g, 17] = new Vector3(2.5f, 1.5f, 2.5f);
        Game1.botModelScale[g, 21] = Game1.botModelScale[g, 17];

        //resize robots
        if (robotRank[g] == 0)
        {
            // Rank multipliers grow parts 2 to 21 but not parts 0 and 1: rank 0 by 1.2, ranks 1
            // and 4 by 1.3, rank 2 by 1.4 and rank 3 by 1.5. Part 9 of a rank 3 robot therefore
            // ends at 1.5 × 1.5 = 2.25.
            for (byte l = 2; l <= 21; l++)
            {
                Game1.botModelScale[g, l] *= 1.2f;
            }
        }

        if (robotRank[g] == 1)
        {
            for (byte l = 2; l <= 21; l++)
            {
                Game1.botModelScale[g, l] *= 1.3f;
            }
        }

        if (robotRank[g] == 2)
        {
            for (byte l = 2; l <= 21; l++)
            {
                Game1.botModelScale[g, l] *= 1.4f;
            }
        }

        if (robotRank[g] == 3)
        {
            for (byte l = 2; l <= 21; l++)
            {
                Game1.botModelScale[g, l] *= 1.5f;
            }
        }

        if (robotRank[g] == 4)
        {
            for (byte l = 2; l <= 21; l++)
            {
                Game1.botModelScale[g, l] *= 1.3f;
            }
        }

        // For each of 5 rows of Robot.botSeq, the 5 listed parts take the rank's colour. Ranks 2
        // and 3 alternate two colours along each row, and rank 4 is all black.
        for (byte l = 1; l <= 5; l++)
        {
            if (robotRank[g] == 0)
            {
                Vector3 temp = new Vector3(0.75f, 0.75f, 1);
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 1]] = temp;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 2]] = temp;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 3]] = temp;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 4]] = temp;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 5]] = temp;
            }

            if (robotRank[g] == 1)
            {
                Vector3 temp = new Vector3(1f, 1f, 0.2f);
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 1]] = temp;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 2]] = temp;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 3]] = temp;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 4]] = temp;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 5]] = temp;
            }

            if (robotRank[g] == 2)
            {
                Vector3 temp1 = new Vector3(0.75f, 0.75f, 1);
                Vector3 temp2 = new Vector3(0.4f, 0.4f, 1);
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 1]] = temp2;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 2]] = temp1;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 3]] = temp2;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 4]] = temp1;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 5]] = temp2;
            }

            if (robotRank[g] == 3)
            {
                Vector3 temp1 = new Vector3(0f, 0f, 0f);
                Vector3 temp2 = new Vector3(0.4f, 1f, 0.4f);
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 1]] = temp2;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 2]] = temp1;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 3]] = temp2;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 4]] = temp1;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 5]] = temp2;
            }

            if (robotRank[g] == 4)
            {
                Vector3 temp = new Vector3(0, 0, 0);
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 1]] = temp;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 2]] = temp;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 3]] = temp;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 4]] = temp;
                Game1.botModelDiffuseColour[g, Robot.botSeq[l, 5]] = temp;
            }
        }

        Game1.botModelEmissiveColour[g, 9] = new Vector3(0);//lights
        Game1.botModelEmissiveColour[g, 13] = new Vector3(0);//lights

        if (robotRank[respawnBotNum] == 0) Gun.robotFireRate[respawnBotNum] = 4;
        if (robotRank[respawnBotNum] == 1) Gun.robotFireRate[respawnBotNum] = 12; //fire at slow rate
        if (robotRank[respawnBotNum] == 2) Gun.robotFireRate[respawnBotNum] = 3;
        if (robotRank[respawnBotNum] == 3) Gun.robotFireRate[respawnBotNum] = 2;
        if (robotRank[respawnBotNum] == 4) Gun.robotFireRate[respawnBotNum] = 6;

        //deactivate led 1
        Game1.botModelEmissiveColour[g, 1] = new Vector3(0);
        Game1.botModelDiffuseColour[g, 0] = new Vector3(0.25f, 0, 0);
        Game1.botModelEmissiveColour[g, 0] = new Vector3(0);

        Game1.botModelDiffuseColour[g, 3] = new Vector3(0);
        Game1.botModelEmissiveColour[g, 3] = new Vector3(0, 1, 0);

        // Type 4 robots come back already alerted and charging in mode 8, and decide again on
        // their first turn.
        if (robotType[respawnBotNum] == 4)
        {
            robotAlerted[respawnBotNum] = true;
            botActionMode[respawnBotNum] = 8;
            botActionCountdownTimer[respawnBotNum] = 2;
        }

        robotOperational[respawnBotNum] = true;
        botRepairing[respawnBotNum] = false;
        repairPossible[respawnBotNum] = true;

        eyeScannerBrightness[respawnBotNum] = 2f;

        // SearchForNewTargetWaypoint acts on currentBot, which equals respawnBotNum when Respawn2
        // is reached from mode 14.
        SearchForNewTargetWaypoint();

        //set robot rotation towards respawnRotation
        float tempRotationX = (float)(Math.Sin(MathHelper.ToRadians(LevelEditor.respawnRotation[respawnPointCounter]))) * 300;
        float tempRotationZ = (float)(Math.Cos(MathHelper.ToRadians(LevelEditor.respawnRotation[respawnPointCounter]))) * 300;
        robotDestinationLookVector[respawnBotNum] = Game1.robotPosition[respawnBotNum] + new Vector3(tempRotationX, 0, tempRotationZ);
        robotDestinationLowerPointVector[respawnBotNum] = robotDestinationLookVector[respawnBotNum];
    }

    /// <summary>
    /// Fades a dying robot's chest, eyes and body glow each call; once the chest is nearly dark, it
    /// moves the robot to sinking mode 12 and may start a self-repair. The chest's red falls 0.04
    /// per call, or 0.02 for a twitching death, so from the 1.0 that TriggerRobotDeath sets it
    /// drops under 0.04 after 25 or 49 calls. Other parts lose 6% of their red and 8% of their
    /// green per call.
    /// </summary>
    static void DimChestHealthIndicator()
    {
        if (twitchingDeath[currentBot] == true)
        {
            Game1.botModelEmissiveColour[currentBot, 3].X -= 0.02f;
        }
        else
        {
            Game1.botModelEmissiveColour[currentBot, 3].X -= 0.040f;
        }

        eyeScannerBrightness[currentBot] = (Game1.botModelEmissiveColour[currentBot, 3].X) * 2f;


        //"smudge" the red body together as it dims
        for (byte i = 0; i < 22; i++)
        {
            if (i != 3)
            {
                Game1.botModelEmissiveColour[currentBot, i].X = Game1.botModelEmissiveColour[currentBot, i].X * 0.94f;
                Game1.botModelEmissiveColour[currentBot, i].Y = Game1.botModelEmissiveColour[currentBot, i].Y * 0.92f;
            }
        }

        if (Game1.botModelEmissiveColour[currentBot, 3].X < 0.04f)
        {
            botActionMode[currentBot] = 12;
            twitchingDeath[currentBot] = false;
            Game1.botModelEmissiveColour[currentBot, 3].X = 0;
            eyeScannerBrightness[currentBot] = 0;

            // The self-repair check below needs repair allowed, no reboot earlier this life, no
            // player shutdown, a coin flip and a waypoint found. When all of these hold, the robot
            // goes to mode 26 instead of sinking.
            if ((LevelEditor.loadLevelNum == 7) && (Game1.robotPosition[currentBot].Y < 90)) repairPossible[currentBot] = false;

            //robot digital chest indicator reads less than 1% - see if it restarts
            if (twitchingDeath[currentBot] == false && repairPossible[currentBot] == true && botRebooted[currentBot] == false
                && robotShutdown[currentBot] == false && rand.Next(2) == 0)
            {
                //look for a new waypoint on the map to run to
                SearchForNewTargetWaypoint();
                if (targetWaypointLost == false)
                {
                    botActionMode[currentBot] = 26;//run to a position on the map to repair itself!
                }
            }
        }
    }

    /// <summary>
    /// Tilts the head parts 0 and 1 of every in-range robot, spins its eye scanner, and places the
    /// scanner for drawing. A live robot's head angle eases 21.6% per call toward a random target
    /// from -30 to 9, picked one time in ten, plus 1.5 times the gun-arm offset. The angle is split
    /// between X and Z rotation by the upper body angle: at 0 degrees it is all X rotation, and at
    /// 90 degrees all negative Z rotation.
    /// </summary>
    static void HeadRotation()
    {
        for (byte i = 1; i <= Game1.robots; i++)
        {
            if ((robotOperational[i] == true) && (robotInCameraRange[i] == true))
            {
                if (rand.Next(10) == 1) destinationHeadAngle[i] = (rand.Next(40) - 30);
                HeadAngle[i] = MathHelper.SmoothStep(HeadAngle[i], destinationHeadAngle[i] + gunArmYAdjustment[i] * 1.5f, 0.3f);
                float horizontal = HeadAngle[i] * (float)(Math.Cos(MathHelper.ToRadians(-Robot.robotUpperRotation[i])));
                float vertical = HeadAngle[i] * (float)(Math.Sin(MathHelper.ToRadians(-Robot.robotUpperRotation[i])));

                Game1.botModelRotationX[i, 0] = (MathHelper.ToRadians(horizontal));
                Game1.botModelRotationX[i, 1] = Game1.botModelRotationX[i, 0];
                Game1.botModelRotationZ[i, 0] = MathHelper.ToRadians(vertical);
                Game1.botModelRotationZ[i, 1] = Game1.botModelRotationZ[i, 0];
            }

            if ((robotOperational[i] == false) && (robotInCameraRange[i] == true))
            {
                // A dead robot's head follows its body. The tilt of model point 0 from point 3 in
                // the X/Y plane, as a positive angle in degrees, sets how far the head leans, and
                // the X/Z direction between the two points sets which way.
                float angleY = Game1.botModelPosition[i, 0].Y - Game1.botModelPosition[i, 3].Y;
                float angleX = Game1.botModelPosition[i, 0].X - Game1.botModelPosition[i, 3].X;
                destinationHeadAngle[i] = (Math.Abs(MathHelper.ToDegrees((float)(Math.Atan2(angleX, angleY)))));
                HeadAngle[i] = MathHelper.SmoothStep(HeadAngle[i], destinationHeadAngle[i], 0.3f);

                angleY = Game1.botModelPosition[i, 0].Z - Game1.botModelPosition[i, 3].Z;
                angleX = Game1.botModelPosition[i, 0].X - Game1.botModelPosition[i, 3].X;
                float tempAngle = (float)(Math.Atan2(angleX, angleY));
                float horizontal = HeadAngle[i] * (float)(Math.Cos(-tempAngle));
                float vertical = HeadAngle[i] * (float)(Math.Sin(-tempAngle));

                Game1.botModelRotationX[i, 0] = (MathHelper.ToRadians(horizontal));
                Game1.botModelRotationX[i, 1] = Game1.botModelRotationX[i, 0];
                Game1.botModelRotationZ[i, 0] = MathHelper.ToRadians(vertical);
                Game1.botModelRotationZ[i, 1] = Game1.botModelRotationZ[i, 0];
            }

            if (robotOperational[i] == true)
            {
                // The eye scanner swings by eyeScannerDirection each call and reverses past ±60
                // degrees, playing the scanner sound when loud enough. Part 3's X rotation turns
                // by -0.2 radians per call and wraps by a full turn past -2π.
                eyeScannerRotation[i] = eyeScannerRotation[i] + eyeScannerDirection[i];
                if (eyeScannerRotation[i] > 60) //turn eyes from side to side 120 degree arc
                {
                    Audio.AudioEmitterPosition = Game1.robotPosition[i];
                    Audio.AudiovolumeRange = 600;
                    Audio.GetVolumeAndPan();

                    if (Audio.AudioEmitterVolume > 0.1f)
                    {
                        Game1.scanner.Play(Audio.AudioEmitterVolume * 0.48f * robotVolumeAttenuation[i], 0.0f, Audio.AudioEmitterPan);
                    }

                    eyeScannerDirection[i] = eyeScannerDirection[i] * -1.0f;
                }

                if (eyeScannerRotation[i] < -60)
                {
                    Audio.AudioEmitterPosition = Game1.robotPosition[i];
                    Audio.AudiovolumeRange = 600;
                    Audio.GetVolumeAndPan();

                    if (Audio.AudioEmitterVolume > 0.1f)
                    {
                        Game1.scanner.Play(Audio.AudioEmitterVolume * 0.48f * robotVolumeAttenuation[i], 0.0f, Audio.AudioEmitterPan);
                    }

                    eyeScannerDirection[i] = eyeScannerDirection[i] * -1.0f;
                }

                Game1.botModelRotationX[i, 3] -= 0.2f;
                if (Game1.botModelRotationX[i, 3] < 6.283185f * -1) Game1.botModelRotationX[i, 3] += 6.283185f;
            }

            // The scanner sits at model point 1 plus an offset of 8.5 units along -Z, rotated by
            // the scanner and upper body yaw and then the head's X and Z rotations. This runs for
            // every slot, in camera range or not.
            Matrix scannerRotation = Matrix.CreateRotationY((MathHelper.ToRadians(eyeScannerRotation[i])) + (MathHelper.ToRadians(Robot.robotUpperRotation[i]))) * Matrix.CreateRotationX(Game1.botModelRotationX[i, 0]) * Matrix.CreateRotationZ(Game1.botModelRotationZ[i, 0]);
            Vector3 scannerOffset = Vector3.Transform(new Vector3(0f, 0f, -8.5f), scannerRotation);

            Game1.eyeScannerPosition[i] = Game1.botModelPosition[i, 1] + scannerOffset;
        }
    }

    /// <summary>
    /// Pushes apart every pair of operational robots closer than 60 units. Each pair is visited
    /// twice, as (i, j) and (j, i), and each visit moves both robots half a unit apart along the
    /// flat direction between them, so robots 40 apart on X end the call 42 apart. The direction is
    /// normalised before Y is cleared, so robots at different heights are pushed less.
    /// </summary>
    static void RobotAvoidance()
    {
        for (byte i = 1; i <= Game1.robots; i++)
        {
            for (byte j = 1; j <= Game1.robots; j++)
            {
                if ((robotOperational[i] == true) && (robotOperational[j] == true) && (j != i))
                {
                    Vector3 testVector = Game1.robotPosition[j] - Game1.robotPosition[i];
                    if (testVector.Length() < 60)
                    {
                        testVector.Normalize();
                        testVector.Y = 0;
                        testVector *= 0.5f;
                        Game1.robotPosition[j] += testVector;
                        Game1.robotPosition[i] -= testVector;
                    }
                }
                Game1.loopExitBool = false;
            }
        }
    }

    /// <summary>
    /// Set when a shutdown is triggered and cleared only on a call where Kboard.X is false, so
    /// Kboard.X staying true shuts down at most one robot.
    /// </summary>
    static bool Xinterlock = false;
    /// <summary>
    /// Handles the player standing close to robots in camera range. It shows the shutdown prompt
    /// and carries out the shutdown, keeps the camera out of live robots, and lets the player shove
    /// dead ones.
    /// </summary>
    static void PlayerRobotAvoidance()
    {
        if (Kboard.X == false) Xinterlock = false;
        displayRobotShutdown = false;

        for (byte i = 1; i <= Game1.robots; i++)
        {
            if (robotInCameraRange[i] == true)
            {
                Vector3 testVector = Game1.botModelPosition[i, 4] - Game1.cameraPosition;
                float distance = testVector.Length();
                if ((distance < 80) && (robotOperational[i] == true) && (Game1.playerDeadOrDying == false) && (CollectableItems.displayWeaponSwapMessage == false)
                    && (Switches.displaySwitchMessage == false))
                {
                    // The prompt needs the robot's model point 4 within 80 units of the camera,
                    // the camera angle and the chest angle more than about 134 degrees apart,
                    // where the cosine of their difference falls under -0.7, and a clear absolute
                    // line from camera to robot.
                    float botAngleChest = MathHelper.ToRadians(Robot.robotUpperRotation[i]);

                    float dotProd = (float)Math.Cos(Camera.camAngle2Radians - botAngleChest);
                    if (dotProd < -0.7) //robot chest area indicator
                    {
                        LOSpos1 = Game1.cameraPosition;
                        LOSpos2 = Game1.robotPosition[i];
                        PerformAbsoluteLOScheck();
                        if (LOS == true)
                        {
                            displayRobotShutdown = true;

                            // A shutdown goes through mode 10 like any destruction, but with
                            // repair ruled out and robotShutdown marked.
                            if (Kboard.X == true && Xinterlock == false)
                            {
                                Xinterlock = true;
                                botActionMode[i] = 10;
                                repairPossible[i] = false;
                                robotShutdown[i] = true;
                                Game1.shutdown[1].Play(0.56f, 0, 0);
                            }
                        }
                    }
                }

                // Within 45 units, a live robot holds the camera 45 units from model point 4 along
                // the flat direction, or less when the heights differ, because Y is cleared after
                // normalising. A dead robot instead has each odd part, on a coin flip each, pushed
                // by the flat unit direction away from the camera.
                if (distance < 45)
                {
                    testVector.Normalize();
                    testVector.Y = 0;

                    if (robotOperational[i] == true) //only set the camera position if the robot is operational and on a collision course
                    {
                        if (Game1.playerDeadOrDying == false)
                        {
                            testVector *= 45;
                            Game1.camx = Game1.botModelPosition[i, 4].X - testVector.X;
                            Game1.camz = Game1.botModelPosition[i, 4].Z - testVector.Z;
                        }
                    }
                    else //if robot is not operational then player can push a bit
                    {
                        for (int j = 1; j <= 21; j += 2)
                        {
                            if (rand.Next(2) == 0)
                            {
                                {
                                    Game1.botModelSpeed[i, j].X += testVector.X;
                                    Game1.botModelSpeed[i, j].Y += testVector.Y;
                                    Game1.botModelSpeed[i, j].Z += testVector.Z;
                                }
                            }
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Sends every robot toward waypoint 2 as its next hop and waypoint 3 as its final target, with
    /// the destination jittered by -50 to 49 units in X and Z.
    /// </summary>
    public static void InitializeRobotWaypointDestinations()
    {
        for (byte i = 1; i <= Game1.robots; i++)
        {
            botTargetWaypoint[i] = 2;
            botFinalTargetWaypoint[i] = 3;
            robotDestination[i] = waypointPosition[botTargetWaypoint[i]];
            robotDestination[i].X += (rand.Next(100) - 50);
            robotDestination[i].Z += (rand.Next(100) - 50);
        }
    }

    /// <summary>
    /// Gives every robot its nearest visible waypoint as both next hop and final target, by running
    /// SearchForNewTargetWaypoint with each slot as currentBot; currentBot is left at the last
    /// slot.
    /// </summary>
    public static void InitializeRobotWaypointDestinations2()
    {
        for (byte i = 1; i <= Game1.robots; i++)
        {
            currentBot = i;
            SearchForNewTargetWaypoint();
            botFinalTargetWaypoint[i] = botTargetWaypoint[i];
        }
    }

    /// <summary>
    /// The destination is the next waypoint moved by -50 to 49 units in X and in Z, at the
    /// waypoint's height, so robots sharing a waypoint spread out.
    /// </summary>
    private static void setRobotDestination()
    {
        robotDestination[currentBot] = waypointPosition[botTargetWaypoint[currentBot]];
        robotDestination[currentBot].X += (rand.Next(100) - 50);
        robotDestination[currentBot].Z += (rand.Next(100) - 50);
    }

    /// <summary>
    /// The final waypoint counts as reached when currentBot's floor position is within 100 units of
    /// it in three dimensions.
    /// </summary>
    static void checkIfFinalDestinationIsReached()
    {
        finalDestinationReached = false;

        Vector3 wayPointPos = waypointPosition[botFinalTargetWaypoint[currentBot]];

        floorPositionTestRobot = currentBot;
        GetBotFloorPosition();
        Vector3 deltaVector = wayPointPos - botFloorPosition;
        float distToCentreOfRobot = deltaVector.Length();

        if (distToCentreOfRobot < 100)
        {
            finalDestinationReached = true;
        }

    }


    /// <summary>
    /// The destination counts as reached when the floor position is within 80 units of the jittered
    /// destination; MainAILoop then asks SetTargetWaypoint for the next hop.
    /// </summary>
    static void checkIfDestinationIsReached()
    {
        destinationReached = false;
        floorPositionTestRobot = currentBot;
        GetBotFloorPosition();
        Vector3 targetDistV = robotDestination[currentBot] - botFloorPosition;
        float dist = targetDistV.Length();

        if (dist < 80)
        {
            destinationReached = true;
        }
    }
    /// <summary>
    /// Finds the floor under robot floorPositionTestRobot. X and Z are clamped to 21–3970, Y starts
    /// 90 below the robot (a result below 16 becomes 15) and then rises 10 units at a time until
    /// the grid cell is neither -1 nor -2. For a robot at Y 200 the search starts at 110 and first
    /// tests 120, cell 12. Past cell 46 the robot is taken out of play and sent to respawn mode 14,
    /// with BFP left at 46.
    /// </summary>
    public static void GetBotFloorPosition()
    {
        botFloorPosition = Game1.robotPosition[floorPositionTestRobot];

        botFloorPosition.X = MathHelper.Clamp(botFloorPosition.X, 20 + 1, 3980 - 10);
        botFloorPosition.Z = MathHelper.Clamp(botFloorPosition.Z, 20 + 1, 3980 - 10);

        botFloorPosition.Y -= 90;

        if (botFloorPosition.Y < 15 + 1)
        {
            botFloorPosition.Y = 15;
        }
        int X = (int)botFloorPosition.X / 10;
        int Z = (int)botFloorPosition.Z / 10;

        sbyte cell;

        do
        {
            botFloorPosition.Y += 10;
            BFP = (int)botFloorPosition.Y / 10;
            if (BFP > 46)
            {
                BFP = 46;
                botActionMode[floorPositionTestRobot] = 14;
                robotOperational[floorPositionTestRobot] = false;
                break;
            }
            cell = Game1.gameGrid[X, BFP, Z];
        } while (cell == -1 | cell == -2);

        Game1.loopExitBool = false;
    }

    /// <summary>
    /// Advances currentBot's next hop to the absolute value of paperTrail for its current hop and
    /// final target; a result of 0 stops the robot walking. When the new hop is not the final one,
    /// a flat probe runs from the old hop toward the hop after it. It continues while the cell is 0
    /// with a negative cell two below, and if it stops on a cell of 10 the intermediate hop is
    /// skipped.
    /// </summary>
    public static void SetTargetWaypoint()
    {
        Vector3 oldWayPointPos = waypointPosition[botTargetWaypoint[currentBot]];

        botTargetWaypoint[currentBot] = (byte)(Math.Abs(paperTrail[botTargetWaypoint[currentBot], botFinalTargetWaypoint[currentBot]]));

        if (botTargetWaypoint[currentBot] == 0)
        {
            walkRunMode[currentBot] = 0;
        }

        if (botTargetWaypoint[currentBot] != botFinalTargetWaypoint[currentBot])
        {
            byte waypointAfterNext = (byte)(Math.Abs(paperTrail[botTargetWaypoint[currentBot], botFinalTargetWaypoint[currentBot]]));
            // The probe starts 20 units out from the old waypoint, at that waypoint's height, and
            // steps 10 units at a time in X and Z, up to 401 steps. Toward a waypoint along +X,
            // for example, it tests X + 20, X + 30 and so on.
            Vector3 tempDiffVector = waypointPosition[waypointAfterNext] - (oldWayPointPos);
            tempDiffVector.Y = 0;
            tempDiffVector.Normalize();
            tempDiffVector *= 10;
            oldWayPointPos += tempDiffVector;
            Vector3 testPosition;
            sbyte cell;
            sbyte floorCell;
            short loopCounter = 0;

            do //this is to make it skip forwards a couple of waypoints if there is no obstruction. Works like the robots own position test routine
            {
                oldWayPointPos += tempDiffVector;

                testPosition = (oldWayPointPos * 0.1f);

                //keep sbytes inside the level
                short gridX = (short)(testPosition.X);
                short gridY = (short)(testPosition.Y);
                short gridZ = (short)(testPosition.Z);

                gridX = (short)MathHelper.Clamp(gridX, 2, 397);
                gridY = (short)MathHelper.Clamp(gridY, 2, 47);
                gridZ = (short)MathHelper.Clamp(gridZ, 2, 397);

                cell = Game1.gameGrid[gridX, gridY, gridZ];
                floorCell = Game1.gameGrid[gridX, gridY - 2, gridZ];

                loopCounter++;
            } while ((loopCounter <= 400) && (cell == 0 && floorCell < 0));

            if (cell == 10)
            {
                botTargetWaypoint[currentBot] = waypointAfterNext;
            }

        }

        setRobotDestination();

    }

    /// <summary>
    /// Cycles currentBot through 1 to Game1.robots; slot 0 is never chosen.
    /// </summary>
    public static void setCurrentRobot()
    {
        currentBot++;
        if (currentBot > Game1.robots)
        {
            currentBot = 1;
        }
    }

    /// <summary>
    /// Prepares currentBot's body to fall. Robot.MeasureStiffnessDistances is called with
    /// robotCounter set to this robot, the chest turns full red for DimChestHealthIndicator to
    /// fade, and the robot's last per-call movement is added to the speed of every odd part. A
    /// normal death is stiff five times in six; a twitching death is stiff on a coin flip, but
    /// never when repair is ruled out.
    /// </summary>
    public static void TriggerRobotDeath()
    {
        robotCounter = currentBot;
        Robot.MeasureStiffnessDistances();

        if (twitchingDeath[currentBot] == true)
        {
            if (rand.Next(2) == 0)
            {
                Robot.botStiffMode[currentBot] = true;
            }
            else
            {
                Robot.botStiffMode[currentBot] = false;
            }

            if (repairPossible[currentBot] == false)
            {
                Robot.botStiffMode[currentBot] = false;
            }
        }
        else
        {
            if (rand.Next(6) == 0)
            {
                Robot.botStiffMode[currentBot] = false;
            }
            else
            {
                Robot.botStiffMode[currentBot] = true;
            }
        }

        Game1.botModelEmissiveColour[currentBot, 3] = new Vector3(1, 0, 0);

        for (int j = 1; j <= 21; j += 2)
        {
            Game1.botModelSpeed[currentBot, j] += robotOverallSpeed[currentBot];
        }

    }

    /// <summary>
    /// Moves every operational robot a step in X and Z toward its lower point, then nudges its
    /// height to follow the grid. robotMoveVector eases 2.8% per call toward the offset to the
    /// destination (SmoothStep 0.1). The step length is (projection − subtraction) ×
    /// multiplication, where projection is a leg length when lower frame 4 or 5 is the target, and
    /// the subtraction and multiplication ease about 4% per call toward the values for the walk
    /// mode.
    /// </summary>
    private static void PositionRobot()
    {
        robotCounter = 1;
        while (robotCounter <= Game1.robots) //this prevents it optimizing for speed and not doing as we expect
        {
            if (robotOperational[robotCounter])
            {
                //here is where we need to inject the robot DESTINATION position altering software for moving the robot

                Vector3 temp = robotDestination[robotCounter] - Game1.robotPosition[robotCounter];

                robotMoveVector[robotCounter] = Vector3.SmoothStep(robotMoveVector[robotCounter], temp, 0.1f);

                //here is where we do distances for projection calculations = DistBetweenVector3Points + translation grid size/2

                float targetCentreProjection = 0; //need to work out ents etc each time robot changes upper animation frame

                if (Robot.lowerDestinationFrame[robotCounter] == 4)
                {
                    targetCentreProjection = Vector3.Distance(Game1.botModelPosition[robotCounter, 27], Game1.botModelPosition[robotCounter, 17]);
                }

                if (Robot.lowerDestinationFrame[robotCounter] == 5)
                {
                    targetCentreProjection = Vector3.Distance(Game1.botModelPosition[robotCounter, 27], Game1.botModelPosition[robotCounter, 21]);
                }

                // Walk mode 0 forces a zero step below. Walking uses 33 and 0.4 and running 27 and
                // 0.48, so a running robot with a projection of 47 steps (47 − 27) × 0.48 = 9.6
                // units per call once the easing settles.
                if (walkRunMode[robotCounter] == 0)
                {
                    targetCentreProjection = 30;
                    moveDestSubtraction = 33;
                    moveDestMultiplication = 0;
                }

                if (walkRunMode[robotCounter] == 1)
                {
                    moveDestSubtraction = 33;
                    moveDestMultiplication = 0.4f;
                }

                if (walkRunMode[robotCounter] == 2)
                {
                    moveDestSubtraction = 27; //27 0.48f
                    moveDestMultiplication = 0.48f;
                }

                moveSubtraction[robotCounter] = MathHelper.SmoothStep(moveSubtraction[robotCounter], moveDestSubtraction, 0.12f);
                moveMultiplication[robotCounter] = MathHelper.SmoothStep(moveMultiplication[robotCounter], moveDestMultiplication, 0.12f);

                // The frame blend speeds that the modes set are eased the same way into the actual
                // speeds.
                Robot.actualUpperInterpolateSpeed[robotCounter] = MathHelper.SmoothStep(Robot.actualUpperInterpolateSpeed[robotCounter], Robot.upperInterpolateSpeed[robotCounter], 0.12f);
                Robot.actualLowerInterpolateSpeed[robotCounter] = MathHelper.SmoothStep(Robot.actualLowerInterpolateSpeed[robotCounter], Robot.lowerInterpolateSpeed[robotCounter], 0.12f);

                //position robots before working out collision projections so they dont bounce around!
                Vector3 dVec = robotLowerPointVector[robotCounter] - Game1.robotPosition[robotCounter];
                dVec.Normalize();

                if (walkRunMode[robotCounter] > 0)
                {
                    dVec = dVec * (targetCentreProjection - moveSubtraction[robotCounter]) * moveMultiplication[robotCounter];
                }

                if (walkRunMode[robotCounter] == 0)
                {
                    dVec = new Vector3(0);
                }

                Game1.robotPosition[robotCounter].X += dVec.X;
                Game1.robotPosition[robotCounter].Z += dVec.Z;

                //test new floor Y position update and get height above feet to the nearest 10th of a meter spot
                short testX = (short)(Game1.robotPosition[robotCounter].X / 10f);

                // Height follows two grid cells. If the cell 75 below the robot's Y is negative,
                // the robot rises 4 units and its head target becomes 20; if the cell 77 below is
                // zero or positive, it sinks 2 units and its head target becomes -45. For Y 200
                // both tests read cell 12; for Y 206 they read cells 13 and 12.
                byte testB = (byte)((Game1.robotPosition[robotCounter].Y - (75f)) / 10f); //below the robot feet
                byte testA = (byte)((Game1.robotPosition[robotCounter].Y - (77f)) / 10f); //original six meters above the robot feet

                short testZ = (short)(Game1.robotPosition[robotCounter].Z / 10f);

                //keep bytes inside the level
                testB = (byte)MathHelper.Clamp(testB, 1f, 47f);
                testA = (byte)MathHelper.Clamp(testA, 1, 47);

                if (Game1.gameGrid[testX, testB, testZ] < 0)
                {
                    Game1.robotPosition[robotCounter].Y += 4;
                    destinationHeadAngle[robotCounter] = 20;
                }

                if (Game1.gameGrid[testX, testA, testZ] >= 0)
                {
                    Game1.robotPosition[robotCounter].Y -= 2;
                    destinationHeadAngle[robotCounter] = -45;
                }

            }
            robotCounter++;
        }
    }

    /// <summary>
    /// Pushes operational robots out of walls by testing twelve directions, every 30 degrees, for
    /// each robot. A probe 20 units out at floor height is free when the cell two above is not
    /// negative and the cell two below is not 0; otherwise the robot moves 0.1 units away from that
    /// direction and tries again, up to 51 times or 5.1 units. If a robot is still blocked after
    /// that, the remaining robots skip that direction for this call.
    /// </summary>
    private static void WallAvoidance()
    {
        for (int l = 0; l < 360; l += 30)
        {
            float dirX = (float)(Math.Sin(MathHelper.ToRadians(l)));
            float dirZ = (float)(Math.Cos(MathHelper.ToRadians(l)));

            robotCounter = 1;
            while (robotCounter <= Game1.robots) //this prevents it optimizing for speed and not doing as we expect
            {
                if (robotOperational[robotCounter])
                {
                    floorPositionTestRobot = robotCounter;
                    GetBotFloorPosition();

                    // A running robot within 40 units of its lower point drops to walking; this
                    // runs once per direction, so up to twelve times per call.
                    if (walkRunMode[robotCounter] == 2)
                    {
                        float tempDist1 = Vector3.Distance(botFloorPosition, robotLowerPointVector[robotCounter]);
                        if (tempDist1 < 40)
                        {
                            walkRunMode[robotCounter] = 1;
                        }

                    }

                    bool freeSpaceFound = false;
                    byte tries = 0;
                    do //repeatedly push robot outside wall until its lower body is in a free space behind him - this stops wall climbing with his feet
                    {
                        short gridX = (short)((dirX * 20 + Game1.robotPosition[robotCounter].X) / 10); //random wallavoid point X pos +/- 2 meters from camera
                        short gridY = (short)(botFloorPosition.Y / 10);
                        short gridZ = (short)((dirZ * 20 + Game1.robotPosition[robotCounter].Z) / 10); //random wallavoid point Z pos +/- 2 meters from camera

                        //this is a contingency measure to avoid crash if robot totally screws it up
                        if (gridY == 2)
                        {
                            botActionMode[robotCounter] = 14; //set his ai mode go stealthy
                            robotOperational[robotCounter] = false; //immediately deactivate himo!
                        }

                        //keep sbytes inside the level
                        gridX = (short)MathHelper.Clamp(gridX, 2, 397);
                        gridY = (short)MathHelper.Clamp(gridY, 2, 47);
                        gridZ = (short)MathHelper.Clamp(gridZ, 2, 397);

                        if (Game1.gameGrid[gridX, gridY + 2, gridZ] >= 0 && Game1.gameGrid[gridX, gridY - 2, gridZ] != 0)
                        {
                            freeSpaceFound = true;
                            break;
                        }

                        Game1.robotPosition[robotCounter].X -= dirX * 0.1f;
                        Game1.robotPosition[robotCounter].Z -= dirZ * 0.1f;

                        tries++;
                    } while (tries <= 50);

                    if (freeSpaceFound == false)
                    {
                        break;
                    }

                }
                robotCounter++;
            }
        }
    }

    /// <summary>
    /// Steps the walk cycle of every walking or running robot whose legs have reached their target
    /// frame. The lower frame advances, and in modes 2 and 8 the upper frame too, while counters
    /// below 4 climb one frame at a time until they join the loop. The step whirr plays when loud
    /// enough, at pitch -0.1 on frame 4 and 0.05 lower per rank, so a rank 3 robot on frame 4 plays
    /// at -0.25.
    /// </summary>
    public static void WalkAnimation()
    {
        for (byte j = 1; j <= Game1.robots; j++)
        {
            if (walkRunMode[j] > 0)
            {
                robotLowerInPosCheckNumber = j;
                CheckLowerInPosition();

                if (lowerInPos[j] == true)
                {
                    Robot.walkFrameCounter[j]++;
                    if (Robot.walkFrameCounter[j] > 5) Robot.walkFrameCounter[j] = 4; //implement a walk loop

                    if ((botActionMode[j] == 2) || (botActionMode[j] == 8))
                    {
                        Robot.upperDestinationFrame[j] = Robot.walkFrameCounter[j]; //timed to keep pace with his legs - normally frame_4, so during walk_run he toggles between frame 4 and 5
                    }

                    Robot.lowerDestinationFrame[j] = Robot.walkFrameCounter[j]; //timed to keep pace with his legs - normally frame_4, so during walk_run he toggles between frame 4 and 5

                    Audio.AudioEmitterPosition = Game1.robotPosition[j];
                    Audio.AudiovolumeRange = 800;
                    Audio.GetVolumeAndPan();

                    if (Audio.AudioEmitterVolume > 0.05f)
                    {
                        float tempPitch = 0;
                        if (Robot.walkFrameCounter[j] == 4)
                        {
                            tempPitch = -0.1f;
                        }

                        tempPitch -= robotRank[j] * 0.05f;

                        Game1.walkWhirr.Play(Audio.AudioEmitterVolume * 0.4f * robotVolumeAttenuation[j], tempPitch, Audio.AudioEmitterPan);
                    }

                    lowerInPosition[j] = false;
                }
            }
        }
    }

    /// <summary>
    /// The legs count as in position when the distance between model points 21 and 27 is within 2
    /// units of the value Robot.posStiffnessDistance holds for the target lower frame in column 42.
    /// </summary>
    public static void CheckLowerInPosition()
    {
        lowerInPos[robotLowerInPosCheckNumber] = false;
        Vector3 tempVector = Game1.botModelPosition[robotLowerInPosCheckNumber, 21] - Game1.botModelPosition[robotLowerInPosCheckNumber, 27];

        if (Math.Abs(Robot.posStiffnessDistance[Robot.lowerDestinationFrame[robotLowerInPosCheckNumber], 42] - tempVector.Length()) < 2)
        {
            lowerInPos[robotLowerInPosCheckNumber] = true;
        }
    }

    /// <summary>
    /// Tests one waypoint per call, cycling WPNTPcounter from 1 to waypointMaxNum. It switches only
    /// to a waypoint nearer the camera than the current pick and with a clear line from the camera,
    /// so the pick is never replaced by a farther one, even as the player walks away.
    /// </summary>
    static void FindWaypointNearestToPlayer()
    {
        WPNTPcounter++;
        if (WPNTPcounter > waypointMaxNum)
        {
            WPNTPcounter = 1;
        }

        distanceToOldNearestWaypoint = Vector3.Distance(waypointPosition[waypointNearestToPlayer], Game1.cameraPosition);
        float tempWaypointDist = Vector3.Distance(waypointPosition[WPNTPcounter], Game1.cameraPosition);

        if (tempWaypointDist < distanceToOldNearestWaypoint)
        {
            LOSpos1 = Game1.cameraPosition;
            LOSpos2 = waypointPosition[WPNTPcounter];
            PerformTrueVisionLOScheck();

            if (LOS == true)
            {
                waypointNearestToPlayer = WPNTPcounter;
            }
        }
    }

    /// <summary>
    /// Scans every waypoint for the nearest one with a clear line from robot slot 1, within 5000
    /// units. It shares waypointNearestDistance with SearchForNewTargetWaypoint, and each resets it
    /// before use.
    /// </summary>
    static void FindWaypointNearestToRobot1()
    {
        //First find nearest waypoint to the bot
        waypointNearestDistance = 5000;
        for (byte i = 1; i <= waypointMaxNum; i++)
        {
            float tempDistance = Vector3.Distance(waypointPosition[i], Game1.robotPosition[1]);
            if (tempDistance < waypointNearestDistance)
            {
                LOSpos1 = Game1.robotPosition[1];
                LOSpos2 = waypointPosition[i];

                PerformTrueVisionLOScheck();

                if (LOS == true)
                {
                    waypointNearestDistance = tempDistance;
                    waypointNearestToRobot1 = i;
                }
            }
        }//end loop
    }

    /// <summary>
    /// Tests whether a robot could walk from LOSpos1 to LOSpos2. The ray is kept at LOSpos1's
    /// height and advances 10 units at a time; it fails on a -1, -2 or below -9 cell, or on a 0
    /// cell two below, and a flat length over Game1.drawDistance fails at once. A distance of 95
    /// gives 9 steps, so the last 5 units are not tested, and LOSpos1 is left moved along the ray.
    /// </summary>
    static void PerformWaypointLOScheck()
    {
        LOS = false;

        Vector3 incVector = LOSpos2 - LOSpos1;
        incVector.Y = 0;
        float totalDistance = incVector.Length();
        if (totalDistance > Game1.drawDistance)
        {
            Game1.loopExitBool = false;
            return;
        }

        short wholeNumber = (short)(totalDistance / 10);
        incVector.Normalize();
        incVector *= 10;

        bool blocked = false;

        for (short i = 0; i < wholeNumber; i++)
        {
            LOSpos1 += incVector;

            short tempX = (short)(LOSpos1.X / 10);
            short tempY = (short)(LOSpos1.Y / 10);
            short tempZ = (short)(LOSpos1.Z / 10);

            tempX = (short)MathHelper.Clamp(tempX, 1, 398);
            tempY = (short)MathHelper.Clamp(tempY, 1, 48);
            tempZ = (short)MathHelper.Clamp(tempZ, 1, 398);

            sbyte cell = Game1.gameGrid[tempX, tempY, tempZ];
            sbyte testFloor = Game1.gameGrid[tempX, tempY - 2, tempZ];

            if (cell == -1 || cell == -2 || cell < -9 || testFloor == 0)
            {
                blocked = true;
                break;
            }
        }

        if (blocked == false) LOS = true;

        Game1.loopExitBool = false;
    }

    /// <summary>
    /// Three-dimensional sight test from LOSpos1 to LOSpos2 in 10-unit steps. Only cells from -4 to
    /// -1 block, and a length over Game1.drawDistance counts as not visible. LOSpos1 is left moved
    /// along the ray.
    /// </summary>
    public static void PerformTrueVisionLOScheck()
    {
        LOS = false;

        Vector3 incVector = LOSpos2 - LOSpos1;
        float totalDistance = incVector.Length();
        if (totalDistance > Game1.drawDistance)
        {
            Game1.loopExitBool = false;
            return;
        }

        short wholeNumber = (short)(totalDistance / 10);
        incVector.Normalize();
        incVector *= 10;

        sbyte cell = 0;
        bool blocked = false;

        for (short i = 0; i < wholeNumber; i++)
        {
            LOSpos1 += incVector;

            short tempX = (short)(LOSpos1.X / 10);
            short tempY = (short)(LOSpos1.Y / 10);
            short tempZ = (short)(LOSpos1.Z / 10);

            tempX = (short)MathHelper.Clamp(tempX, 1, 398);
            tempY = (short)MathHelper.Clamp(tempY, 1, 48);
            tempZ = (short)MathHelper.Clamp(tempZ, 1, 398);

            cell = Game1.gameGrid[tempX, tempY, tempZ];

            if (cell < 0 && cell > -5)
            {
                blocked = true;
                break;
            }
        }

        if (blocked == false) LOS = true;

        Game1.loopExitBool = false;
    }

    /// <summary>
    /// Stricter sight test in which any negative cell blocks. It starts from visible, so a length
    /// over Game1.drawDistance returns visible without stepping, unlike the other tests.
    /// </summary>
    public static void PerformAbsoluteLOScheck()
    {
        LOS = true;

        Vector3 incVector = LOSpos2 - LOSpos1;
        float totalDistance = incVector.Length();
        if (totalDistance > Game1.drawDistance)
        {
            Game1.loopExitBool = false;
            return;
        }

        short wholeNumber = (short)(totalDistance / 10);
        incVector.Normalize();
        incVector *= 10;

        sbyte cell = 0;

        for (short i = 0; i < wholeNumber; i++)
        {
            LOSpos1 += incVector;

            short tempX = (short)(LOSpos1.X / 10);
            short tempY = (short)(LOSpos1.Y / 10);
            short tempZ = (short)(LOSpos1.Z / 10);

            tempX = (short)MathHelper.Clamp(tempX, 1, 398);
            tempY = (short)MathHelper.Clamp(tempY, 1, 48);
            tempZ = (short)MathHelper.Clamp(tempZ, 1, 398);

            cell = Game1.gameGrid[tempX, tempY, tempZ];

            if (cell < 0)
            {
                LOS = false;
                break;
            }
        }

        Game1.loopExitBool = false;
    }

    /// <summary>
    /// Sight test with no distance limit that also treats other robots as blockers. At each 10-unit
    /// step, any robot other than currentBot whose model point 3 lies within 40 units of the probe
    /// blocks the line and resets currentBot's countdown timer to a value from 2 to 12. Cells from
    /// -4 to -1 block as in PerformTrueVisionLOScheck, and callers limit the range first, as
    /// CheckPlayerRobotLOS does with Game1.fogEnd.
    /// </summary>
    public static void PerformPlayerRobotLOScheck()
    {
        LOS = false;

        Vector3 incVector = LOSpos2 - LOSpos1;
        float totalDistance = incVector.Length();

        short wholeNumber = (short)(totalDistance / 10);
        incVector.Normalize();
        incVector *= 10;

        sbyte cell = 0;
        bool blocked = false;

        for (short i = 0; i < wholeNumber; i++)
        {
            LOSpos1 += incVector;

            //leave this out if we are testing a shot from the robot to the player, if its from the player to the robot do this, else it wont be able to see the robot
            for (byte rs = 1; rs <= Game1.robots; rs++)
            {
                if (rs != currentBot)
                {
                    totalDistance = Vector3.Distance(LOSpos1, Game1.botModelPosition[rs, 3]);
                    if (totalDistance < 40)
                    {
                        LOS = false; //found a robot blocking LOS set this is the loop exit condition
                        botActionCountdownTimer[currentBot] = (byte)(rand.Next(11) + 2); //choose a random choice if we cant see the player so the robot rotates
                        blocked = true;
                        break;
                    }
                }
            }

            if (blocked) break;

            short tempX = (short)(LOSpos1.X / 10);
            short tempY = (short)(LOSpos1.Y / 10);
            short tempZ = (short)(LOSpos1.Z / 10);

            tempX = (short)MathHelper.Clamp(tempX, 1, 398);
            tempY = (short)MathHelper.Clamp(tempY, 1, 48);
            tempZ = (short)MathHelper.Clamp(tempZ, 1, 398);

            cell = Game1.gameGrid[tempX, tempY, tempZ];

            if (cell < 0 && cell > -5)
            {
                LOS = false; //found a wall blocking LOS set this is the loop exit condition
                blocked = true;
                break;
            }
        }

        if (blocked == false) LOS = true;

        Game1.loopExitBool = false;
    }

}
