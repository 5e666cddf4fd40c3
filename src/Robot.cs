/*
 * Simulates and poses each robot as a set of linked points in Game1.botModelPosition, using its
 * velocities in Game1.botModelSpeed. Odd indices 1–21 are moving balls, even indices 2–20 sit at
 * midpoints between them, and 22–29 are two rings of control points placed around robotPosition.
 * While a robot is alive, RobotAlivePhysics places the rings and pulls each ball toward its own
 * distance from each ring point. Those distances are interpolated toward one of nine recorded
 * frames. When a robot is dead, RobotDeadPhysics runs a position-based step: save positions, add
 * gravity and clamped speed, enforce distance constraints, resolve ball-to-ball and voxel-grid
 * collisions, then turn the net move back into speed. RobotAnimator drives robot 1 through
 * level-editor modes 40–47 to edit, record and replay those frames. Methods act on the robot in
 * RobotAI.robotCounter, Gun.robotHitNum or botInputNum, and pass results through shared static
 * scratch fields such as probeVector, botNum and collision.
 */
using Microsoft.Xna.Framework;
using System;
using Microsoft.Xna.Framework.Input;
using Androids;

/// <summary>
/// The per-robot arrays below are sized robots + 1, and the loops here index them from 1. The pair
/// and branch tables are likewise filled from index 1. Row 0 of posStiffnessDistance is the one
/// slot 0 that is used, as the editor's scratch frame.
/// </summary>
class Robot
{
 /// <summary>
 /// One generator is shared by twitching, sparks, malfunction jitter, gun kick and sound pitch and
 /// pan, so each of these draws from the same sequence.
 /// </summary>
 static Random rand = new Random();

 /// <summary>
 /// Holds each odd ball's position from the start of a dead or end-sequence step. GetBotSpeed and
 /// GetEndBotSpeed subtract it from the final position to get the next speed.
 /// </summary>
 static Vector3[,] oldBotPos = new Vector3 [Androids.Game1.botsPerRobot + 1, 22];

 /// <summary>
 /// While true, Stiffness runs in the dead step. checkCentreCollision sets it to false as soon as
 /// any ball's centre lies in a solid grid cell.
 /// </summary>
 public static bool[]botStiffMode = new bool [Androids.Game1.robots + 1];

 /// <summary>
 /// First ball that DoGravity accelerates; it steps by 2 from here. AddBotSpeedToBotPosition
 /// declares a local of the same name that hides this field.
 /// </summary>
 static byte start = 1;

 /// <summary>
 /// Edge latch for the A button: set on the call that acts and cleared once A is released, so a
 /// held A acts only once. The mode 42 swap and both fire-position modes share it.
 /// </summary>
 static bool Ainterlock = false;

 /// <summary>
 /// Five branches of five points, from botSeq[b,1] to botSeq[b,5]. Branch 1 runs through 1 to 5,
 /// branches 2 and 3 start at ball 3, and branches 4 and 5 start at ball 5. Positions 1, 3 and 5
 /// hold physics balls and positions 2 and 4 hold midpoints.
 /// </summary>
 public static byte[,]botSeq = new byte [6, 6];

 /// <summary>
 /// With stiffnessEnd, this lists the 12 ball pairs (slots 1–12) that Stiffness holds apart while a
 /// robot is dead.
 /// </summary>
 static byte[] stiffnessStart = new byte [13];

 static byte[] stiffnessEnd = new byte [13];

 /// <summary>
 /// Half of each pair's measured length, per robot, because Stiffness places each end this far from
 /// the pair's midpoint.
 /// </summary>
 static float[,] stiffnessDistance = new float [Androids.Game1.robots + 1, 13];

 static byte stiffnessNum = 12;

 /// <summary>
 /// With posStiffnessEnd, this lists 44 pairs from a ball to a ring point. Pairs 1–24 end on upper
 /// ring points 22–25 and pairs 25–44 end on lower ring points 26–29.
 /// </summary>
 static byte[] posStiffnessStart = new byte [45]; 

 static byte[] posStiffnessEnd = new byte [45];

 /// <summary>
 /// Per-robot distances that PositionalStiffness enforces. InterpolateToPlaybackFrame eases them
 /// toward a recorded frame, and the Measure methods overwrite them directly.
 /// </summary>
 public static float[,] actualPosStiffnessDistance = new float [Androids.Game1.robots + 1, 45];

 /// <summary>
 /// Distances indexed as [frame, pair]. Frames 1–9 are recorded poses and frame 0 is a scratch
 /// frame the animator edits. Frame 1 seeds every robot in InitializeRobot.
 /// </summary>
 public static float[,] posStiffnessDistance = new float [10, 45];

 static byte posStiffnessNum = 44;

 /// <summary>
 /// Yaw of the upper ring in degrees, since CalculateUpperBotXBotZ passes it through ToRadians.
 /// robotLowerRotation plays the same role for the lower ring.
 /// </summary>
 public static float[] robotUpperRotation = new float [Androids.Game1.robots + 1]; 

 public static float[] robotLowerRotation = new float [Androids.Game1.robots + 1];

 public static short[] robotUpperAnimationRotation = new short [Androids.Game1.robots + 1];

 public static short[] robotDestUpperAnimationRotation = new short [Androids.Game1.robots + 1];

 /// <summary>
 /// Maps pullJoint 1–11 to the odd balls 1–21 that PullJoints moves.
 /// </summary>
 static byte[] pullJointBotNum = new byte [12];

 public static byte pullJoint = 2;

 /// <summary>
 /// While true, RobotAnimator applies interpolation and positional stiffness to robot 1. While
 /// false, balls move only through the other constraints and manual pulling.
 /// </summary>
 public static bool jointLock = true;

 /// <summary>
 /// Starts true. Any stick movement in mode 42 clears it, and the first call with all sticks back
 /// near zero measures the pulled joint's distances once and sets it again.
 /// </summary>
 static bool measureDistanceInterlock = true;

 /// <summary>
 /// Frame that A loads in mode 44. It starts at 0 and the d-pad keeps it within 1–9 once it is
 /// stepped.
 /// </summary>
 public static byte playbackFrame = 0;

 public static byte recordFrame = 1;

 /// <summary>
 /// Recorded frame each robot eases toward. Pairs 1–28 follow upperDestinationFrame and pairs 29–44
 /// follow lowerDestinationFrame.
 /// </summary>
 public static byte [] upperDestinationFrame = new byte [Androids.Game1.robots + 1]; 

 public static byte [] lowerDestinationFrame = new byte [Androids.Game1.robots + 1];

 /// <summary>
 /// InitializeRobot sets these to 0.05. The interpolation itself reads actualUpperInterpolateSpeed
 /// and actualLowerInterpolateSpeed.
 /// </summary>
 public static float[] upperInterpolateSpeed = new float [Androids.Game1.robots + 1]; 

 public static float[] lowerInterpolateSpeed = new float [Androids.Game1.robots + 1];

 public static byte[] walkFrameCounter = new byte [Androids.Game1.robots + 1];

 /// <summary>
 /// Per-ball flag. The wall collision passes skip any ball whose flag is false, and CheckCollision
 /// clears it when a probe lands in a cell holding -99.
 /// </summary>
 public static bool[,] BotCollisionOn = new bool [Androids.Game1.robots + 1, 22];

 /// <summary>
 /// Lerp factor applied on each call. For example, 0.05 closes 5% of the remaining gap, so a gap of
 /// 10 becomes 9.5 after one call.
 /// </summary>
 public static float[] actualUpperInterpolateSpeed = new float [Androids.Game1.robots + 1];

 public static float[] actualLowerInterpolateSpeed = new float [Androids.Game1.robots + 1];

 /// <summary>
 /// Vertical offset added to the ring point that balls 9 and 13 measure from, taken from
 /// RobotAI.gunArmYAdjustment in PositionalStiffness.
 /// </summary>
 public static Vector3 gunHeightAdjustment = new Vector3();

 /// <summary>
 /// Robot whose control rings ControlBallpositions and the two Calculate methods use. Callers set
 /// it to RobotAI.robotCounter first.
 /// </summary>
 public static byte botInputNum = 1;

 /// <summary>
 /// Factor applied to the speed along a surface on floor and wall contacts, so 10 becomes 8.5 after
 /// one contact.
 /// </summary>
 static float friction = 0.85f;

 /// <summary>
 /// Probe offset from the ball for CheckCollision. For ball 1 that method doubles it in place, so
 /// it is reassigned before every probe.
 /// </summary>
 static Vector3 probeVector = new Vector3();

 static byte botNum = 1;

 /// <summary>
 /// Result of the last CheckCollision or checkCentreCollision call, which the wall collision passes
 /// read right after each call.
 /// </summary>
 static bool collision = false;

 /// <summary>
 /// Latch that stops a ball from replaying the crash sound until it has left contact.
 /// botCollCrashCounter caps crash sounds per ball at four, except while twitching.
 /// </summary>
 public static bool[,] botCollSoundPlayed = new bool [Androids.Game1.robots + 1, 22];

 public static byte [,] botCollCrashCounter = new byte [Androids.Game1.robots + 1, 22];

 /// <summary>
 /// Edit mode seen on the previous RobotAnimator call, used to spot the first call after entering
 /// mode 42, 46 or 47.
 /// </summary>
 static byte oldEditNum;

 /// <summary>
 /// Random offset drawn on frames when the robot shoots. gunKick is the copy applied to whichever
 /// gun ball matches Gun.robotGunLR and is zero otherwise.
 /// </summary>
 static Vector3 destGunKick;

 public static Vector3 gunKick;

 static bool doGunKick;

 /// <summary>
 /// Outputs of CalculateUpperBotXBotZ and CalculateLowerBotXBotZ. botInputAngle is their input in
 /// degrees.
 /// </summary>
 static float botX;

 static float botZ;

 static float botInputAngle;

 /// <summary>
 /// Sets per-robot start state and fills the constant tables. It reads posStiffnessDistance frame
 /// 1, so robots start in that frame's pose only if frame 1 already holds distances; otherwise
 /// every distance starts at 0.
 /// </summary>
 public static void InitializeRobot()
 {
  for (byte n = 1; n <= Androids.Game1.robots; n++)
  {
   upperDestinationFrame[n] = 1;
   upperInterpolateSpeed[n] = 0.05f;
   lowerDestinationFrame[n] = 1;
   lowerInterpolateSpeed[n] = 0.05f;
   Androids.Game1.botModelPosition[n, 1] = Androids.Game1.robotPosition[n];
   Androids.Game1.botModelRotationX[n, 3] = 0.785f;
   walkFrameCounter[n] = 3;
   // Gives each robot a slightly different starting scanner value, for example robot 1 gets 6.02
   // and robot 3 gets 6.06.
   RobotAI.eyeScannerDirection[n] = 6.0f + (n * 0.02f);

   for (byte a = 1; a <= posStiffnessNum; a++)
   {
    actualPosStiffnessDistance[n, a] = posStiffnessDistance[1, a];
   }
  } 

  // Row b lists branch b's five points, root first, so SphereConstraints and
  // PositionIntermediateBots can walk them in order.
  botSeq[1, 1] = 1;
  botSeq[1, 2] = 2;
  botSeq[1, 3] = 3;
  botSeq[1, 4] = 4;
  botSeq[1, 5] = 5;

  botSeq[2, 1] = 3;
  botSeq[2, 2] = 6;
  botSeq[2, 3] = 7;
  botSeq[2, 4] = 8;
  botSeq[2, 5] = 9;

  botSeq[3, 1] = 3;
  botSeq[3, 2] = 10;
  botSeq[3, 3] = 11;
  botSeq[3, 4] = 12;
  botSeq[3, 5] = 13;

  botSeq[4, 1] = 5;
  botSeq[4, 2] = 14;
  botSeq[4, 3] = 15;
  botSeq[4, 4] = 16;
  botSeq[4, 5] = 17;

  botSeq[5, 1] = 5;
  botSeq[5, 2] = 18;
  botSeq[5, 3] = 19;
  botSeq[5, 4] = 20;
  botSeq[5, 5] = 21;

  // Twelve ball pairs spanning the body, including crossing pairs such as 9–13 and 17–21.
  // Stiffness keeps these pairs at their measured lengths so a dead robot holds its shape.
  stiffnessStart[1] = 1;
  stiffnessEnd[1] = 5;

  stiffnessStart[2] = 3;
  stiffnessEnd[2] = 9;

  stiffnessStart[3] = 3;
  stiffnessEnd[3] = 13;

  stiffnessStart[4] = 9;
  stiffnessEnd[4] = 13;

  stiffnessStart[5] = 9;
  stiffnessEnd[5] = 5;

  stiffnessStart[6] = 13;
  stiffnessEnd[6] = 5;

  stiffnessStart[7] = 5;
  stiffnessEnd[7] = 17;

  stiffnessStart[8] = 5;
  stiffnessEnd[8] = 21;

  stiffnessStart[9] = 17;
  stiffnessEnd[9] = 21;

  stiffnessStart[10] = 17;
  stiffnessEnd[10] = 3;

  stiffnessStart[11] = 21;
  stiffnessEnd[11] = 3;

  stiffnessStart[12] = 11;
  stiffnessEnd[12] = 15;

  // Each of balls 1, 3, 7, 9, 11 and 13 is tied to all four upper ring points, and each of balls
  // 5, 15, 17, 19 and 21 to all four lower ring points. That gives 6×4 + 5×4 = 44 pairs.
  posStiffnessStart[1] = 1;
  posStiffnessEnd[1] = 22;

  posStiffnessStart[2] = 1;
  posStiffnessEnd[2] = 23;

  posStiffnessStart[3] = 1;
  posStiffnessEnd[3] = 24;

  posStiffnessStart[4] = 1;
  posStiffnessEnd[4] = 25;

  posStiffnessStart[5] = 3;
  posStiffnessEnd[5] = 22;

  posStiffnessStart[6] = 3;
  posStiffnessEnd[6] = 23;

  posStiffnessStart[7] = 3;
  posStiffnessEnd[7] = 24;

  posStiffnessStart[8] = 3;
  posStiffnessEnd[8] = 25;

  posStiffnessStart[9] = 7;
  posStiffnessEnd[9] = 22;

  posStiffnessStart[10] = 7;
  posStiffnessEnd[10] = 23;

  posStiffnessStart[11] = 7;
  posStiffnessEnd[11] = 24;

  posStiffnessStart[12] = 7;
  posStiffnessEnd[12] = 25;

  posStiffnessStart[13] = 9;
  posStiffnessEnd[13] = 22;

  posStiffnessStart[14] = 9;
  posStiffnessEnd[14] = 23;

  posStiffnessStart[15] = 9;
  posStiffnessEnd[15] = 24;

  posStiffnessStart[16] = 9;
  posStiffnessEnd[16] = 25;

  posStiffnessStart[17] = 11;
  posStiffnessEnd[17] = 22;

  posStiffnessStart[18] = 11;
  posStiffnessEnd[18] = 23;

  posStiffnessStart[19] = 11;
  posStiffnessEnd[19] = 24;

  posStiffnessStart[20] = 11;
  posStiffnessEnd[20] = 25;

  posStiffnessStart[21] = 13;
  posStiffnessEnd[21] = 22;

  posStiffnessStart[22] = 13;
  posStiffnessEnd[22] = 23;

  posStiffnessStart[23] = 13;
  posStiffnessEnd[23] = 24;

  posStiffnessStart[24] = 13;
  posStiffnessEnd[24] = 25;

  posStiffnessStart[25] = 5;
  posStiffnessEnd[25] = 26;

  posStiffnessStart[26] = 5;
  posStiffnessEnd[26] = 27;

  posStiffnessStart[27] = 5;
  posStiffnessEnd[27] = 28;

  posStiffnessStart[28] = 5;
  posStiffnessEnd[28] = 29;

  posStiffnessStart[29] = 15;
  posStiffnessEnd[29] = 26;

  posStiffnessStart[30] = 15;
  posStiffnessEnd[30] = 27;

  posStiffnessStart[31] = 15;
  posStiffnessEnd[31] = 28;

  posStiffnessStart[32] = 15;
  posStiffnessEnd[32] = 29;

  posStiffnessStart[33] = 17;
  posStiffnessEnd[33] = 26;

  posStiffnessStart[34] = 17;
  posStiffnessEnd[34] = 27;

  posStiffnessStart[35] = 17;
  posStiffnessEnd[35] = 28;

  posStiffnessStart[36] = 17;
  posStiffnessEnd[36] = 29;

  posStiffnessStart[37] = 19;
  posStiffnessEnd[37] = 26;

  posStiffnessStart[38] = 19;
  posStiffnessEnd[38] = 27;

  posStiffnessStart[39] = 19;
  posStiffnessEnd[39] = 28;

  posStiffnessStart[40] = 19;
  posStiffnessEnd[40] = 29;

  posStiffnessStart[41] = 21;
  posStiffnessEnd[41] = 26;

  posStiffnessStart[42] = 21;
  posStiffnessEnd[42] = 27;

  posStiffnessStart[43] = 21;
  posStiffnessEnd[43] = 28;

  posStiffnessStart[44] = 21;
  posStiffnessEnd[44] = 29;

  // Only odd balls are pullable, because even indices are recomputed as midpoints on every call.
  pullJointBotNum[1] = 1;
  pullJointBotNum[2] = 3;
  pullJointBotNum[3] = 5;
  pullJointBotNum[4] = 7;
  pullJointBotNum[5] = 9;
  pullJointBotNum[6] = 11;
  pullJointBotNum[7] = 13;
  pullJointBotNum[8] = 15;
  pullJointBotNum[9] = 17;
  pullJointBotNum[10] = 19;
  pullJointBotNum[11] = 21;

  // Marks all 22 entries (0–21) of every robot as in use.
  for (byte bot = 1; bot <= Androids.Game1.robots; bot++)
  {
   for (byte n = 0; n <= 21; n++)
   {
    Androids.Game1.botObjectUsed[bot, n] = true;
   }
  }
 }

 /// <summary>
 /// Order matters: rings are placed first, then distances are eased, then balls are pulled to those
 /// distances, and finally jitter is added. The jitter stays in the positions this call leaves, and
 /// the next call's PositionalStiffness pulls the balls back.
 /// </summary>
 public static void RobotAlivePhysics()
 {
  botInputNum = RobotAI.robotCounter;

  ControlBallpositions();

  InterpolateToPlaybackFrame();

  PositionalStiffness();

  RobotMalfunction();
 }

 public static void RobotDeadPhysics()
 {
  // Saved before any change so that GetBotSpeed, at the end, measures the whole frame's move,
  // including constraint and collision corrections, as the next frame's speed.
  GetOldBotPositions();

  // When not repairing, the robot's position follows ball 1.
  if (!RobotAI.botRepairing[RobotAI.robotCounter])
  {
   if (Androids.Game1.gravityEnabled) DoGravity();

   Androids.Game1.robotPosition[RobotAI.robotCounter] = Androids.Game1.botModelPosition[RobotAI.robotCounter, 1];
  }
 
  else 
  {
   // When repairing, ball 1 is pinned to robotPosition, and gravity acts only on balls 17 and 21.
   if (Androids.Game1.gravityEnabled) DoRepairGravity();
   else DoRepairNoGravity();

   Androids.Game1.botModelPosition[RobotAI.robotCounter, 1] = Androids.Game1.robotPosition[RobotAI.robotCounter];
  }  

  if (RobotAI.twitchingDeath[RobotAI.robotCounter]) TwitchingDeath();

  // Speed is added before the constraints, so the constraints correct the moved positions.
  AddBotSpeedToBotPosition();
 
  SphereConstraints();

  // Stiffness runs only while botStiffMode is set, and that flag drops once a ball's centre enters
  // a solid cell.
  if (botStiffMode[RobotAI.robotCounter]) Stiffness();

  // Ball collision and sparks are limited to robots within camera range.
  if (RobotAI.robotInCameraRange[RobotAI.robotCounter])
  {
   BallCollision();

   // A spark fires with odds of 1 in 100 per call, or 1 in 10 while twitching.
   byte sparkRange = 100;

   if (RobotAI.twitchingDeath[RobotAI.robotCounter]) sparkRange = 10;

   if (rand.Next(sparkRange) == 0)
   {
    Gun.robotSpark = true; Gun.InitializeSparkParticles();
   }
  }

  // Speed is taken before the wall collision pass, so the bounce speeds that pass writes are kept
  // and added on the next AddBotSpeedToBotPosition.
  GetBotSpeed();
  NewWallCollision3();

  // If the robot falls below minus the draw distance, for example Y under -3000 with a draw
  // distance of 3000, it switches to action mode 14 and stops being operational.
  if (Androids.Game1.robotPosition[RobotAI.robotCounter].Y < -Androids.Game1.drawDistance) // if it's fallen down a level
  {
   RobotAI.botActionMode[RobotAI.robotCounter] = 14; // warp them to another level
   RobotAI.robotOperational[RobotAI.robotCounter] = false;
  }
 }

 /// <summary>
 /// Robot 1 only. Runs the dead step without gravity, ball collision or wall collision, damps speed
 /// by 0.9967 instead of 0.99 or 0.999, and places midpoints here instead of running Stiffness.
 /// </summary>
 public static void RobotEndSequencePhysics()
 {
  RobotAI.robotCounter = 1;

  GetOldBotPositions();

  Androids.Game1.robotPosition[RobotAI.robotCounter] = Androids.Game1.botModelPosition[RobotAI.robotCounter, 1];

  AddBotSpeedToBotPosition();
 
  SphereConstraints();

  if (rand.Next(100) == 0)
  {
   Gun.robotSpark = true; Gun.InitializeSparkParticles();
  }
 
   // Midpoints are set after the constraints so they sit halfway between the corrected balls.
   PositionIntermediateBots();

  GetEndBotSpeed();
 }

 /// <summary>
 /// Runs robot 1 in the level editor. Modes 42, 46 and 47 edit scratch frame 0, 43 records, 44
 /// plays back, and 41 and 45 add stick rotation. In modes above 40, the joint lock decides whether
 /// the recorded distances are applied.
 /// </summary>
 public static void RobotAnimator()
 {
  RobotAI.robotCounter = 1;

  // Outside mode 42 the lock is set again on every call, so X unlocks only while held there.
  // Inside mode 42, one X press unlocks until B is pressed.
  if (Kboard.B | LevelEditor.editModeNum != 42) jointLock = true;
  if (Kboard.X) jointLock = false;
  
  if (LevelEditor.editModeNum == 40)
  {
   // In mode 40, scenery object 2 is kept 40 units below robot 1.
   Androids.Game1.sceneryObjectPosition[2] = Androids.Game1.robotPosition[1] + new Vector3(0, -40, 0);  
  }

  // Entry 0 is kept as a copy of ball 1.
  Androids.Game1.botModelPosition[1, 0] = Androids.Game1.botModelPosition[1, 1];

  // Rotations are cleared on every call, so robot 1's rings start unrotated each frame.
  robotLowerRotation[1] = 0;
  robotUpperRotation[1] = 0;

  // On the first call in mode 42, the current upper frame's distances are copied into frame 0 and
  // both halves are pointed at frame 0, so edits start from the pose being shown. Modes 46 and 47
  // do the same.
  if (LevelEditor.editModeNum == 42 && oldEditNum != 42) // entering right-arm model rotation mode
  {
   for (byte n = 1; n <= posStiffnessNum; n++)
   {
    posStiffnessDistance[0, n] = posStiffnessDistance[upperDestinationFrame[1], n];
   }

   upperDestinationFrame[1] = 0;
   lowerDestinationFrame[1] = 0;
  }
 
  if (LevelEditor.editModeNum == 46 && oldEditNum != 46) // entering simultaneous-arm mode
  {
   for (byte n = 1; n <= posStiffnessNum; n++)
   {
    posStiffnessDistance[0, n] = posStiffnessDistance[upperDestinationFrame[1], n];
   }

   upperDestinationFrame[1] = 0;
   lowerDestinationFrame[1] = 0;
  }

  if (LevelEditor.editModeNum == 47 && oldEditNum != 47) // entering fire model positions
  {
   for (byte n = 1; n <= posStiffnessNum; n++)
   {
    posStiffnessDistance[0, n] = posStiffnessDistance[upperDestinationFrame[1], n];
   }

   upperDestinationFrame[1] = 0;
   lowerDestinationFrame[1] = 0;
  }

  // Recorded after the three entry checks so that each check fires only once per entry.
  oldEditNum = LevelEditor.editModeNum;

  if (LevelEditor.editModeNum == 43) RecordFrame(); // record model rotations and positions

  if (LevelEditor.editModeNum == 44) 
  {
    PlaybackFrame(); // play back model rotations and positions
  }

  if (LevelEditor.editModeNum == 46) RightArmToFirePos();
  if (LevelEditor.editModeNum == 47) BothArmsToFirePos();

  // The A swap and the measurement on stick release both act only in mode 42 with the pad in robot
  // mode.
  if (LevelEditor.editModeNum == 42 && Kboard.padMode == "robot") // posStiffnessDistance[0, n] holds random untrusteds only in animator mode
  {
   robotUpperRotation[1] = 0;
   robotLowerRotation[1] = 0;

   if (!Kboard.A) Ainterlock = false;
   if (Kboard.A && !Ainterlock)
   {
    Ainterlock = true;
    SwapLR(); // swap right arm to left arm so I only have to animate right arm

    MeasurePositionalStiffnessDistances();
   }

   // Any stick beyond 0.01 marks a joint as being moved. The matching release test uses the same
   // 0.01 limit, so measuring happens once, on the first call after all three sticks return inside
   // it.
   if (Math.Abs(Kboard.LjoyX) > 0.01f | Math.Abs(Kboard.LjoyY) > 0.01f | 
       Math.Abs(Kboard.RjoyY) > 0.01f) measureDistanceInterlock = false; // as long as there's joint manipulation, we can't measure distance for an untrusted joint
   if (!measureDistanceInterlock && Math.Abs(Kboard.LjoyX) < 0.01f && Math.Abs(Kboard.LjoyY) < 0.01f &&
       Math.Abs(Kboard.RjoyY) < 0.01f)
   {
    measureDistanceInterlock = true;

    MeasureIndividualPositionalStiffnessDistances(); // when stick is released, measure only that untrusted distance, then revert to checking only when 'A' mode is pressed
   }
  }

  botInputNum = RobotAI.robotCounter;

  // The rings are placed before the mode 41 and 45 rotation below is added.
  ControlBallpositions();

  if (Kboard.padMode == "robot")
  {
   if (LevelEditor.editModeNum == 41 | LevelEditor.editModeNum == 45) // RjoyX is upper body, LjoyX is lower body
   {
    // These additions come after the rings are placed and are reset to 0 at the top of the next
    // call, so they last only until then.
    robotUpperRotation[1] += Kboard.RjoyX;
    robotLowerRotation[1] += Kboard.LjoyX;
   }
  }

  // Mode 40 pins ball 1 at (1995, 95, 1995). Mode 40 and below let robotPosition follow ball 1;
  // higher modes fix robotPosition at that same point, which is also the X that SwapLR mirrors
  // about.
  if (LevelEditor.editModeNum == 40) Androids.Game1.botModelPosition[1, 1] = new Vector3(1995, 95, 1995);

  if (LevelEditor.editModeNum < 41) Androids.Game1.robotPosition[1] = Androids.Game1.botModelPosition[1, 1];
  else Androids.Game1.robotPosition[1] = new Vector3(1995, 95, 1995);

  // Branch lengths are enforced only below mode 43, so recording and later modes keep the pose
  // exactly as the distances leave it.
  if (LevelEditor.editModeNum < 43) SphereConstraints();


  // With the lock on, the frame distances win, so balls snap back toward the recorded pose. With
  // it off, a pulled joint stays where it is dragged.
  if (LevelEditor.editModeNum > 40 && jointLock)
  {
   InterpolateToPlaybackFrame();

   PositionalStiffness();
  }

  PositionIntermediateBots();

  // Pulling runs last, so the stick move made here is the one the next call's constraints see.
  if (LevelEditor.editModeNum == 42) PullJoints();
 }

 #region robot stuff

 /// <summary>
 /// Picks one of four limbs per call and kicks its end ball according to RobotAI.twitchType, with
 /// random whirr and squeal sounds.
 /// </summary>
 static void TwitchingDeath()
 {
  // Values 0–3 map to balls 9, 13, 17 and 21 only if that limb is not cut. A cut limb leaves the
  // value below 7, so no twitch, sound or type change happens on that call.
  byte twitchLimbNum = (byte)(rand.Next(4));

  if (twitchLimbNum == 0 && !Grenade.limbCut[RobotAI.robotCounter, 2]) twitchLimbNum = 9; // right-lower-leg
  if (twitchLimbNum == 1 && !Grenade.limbCut[RobotAI.robotCounter, 3]) twitchLimbNum = 13; // left-lower-leg
  if (twitchLimbNum == 2 && !Grenade.limbCut[RobotAI.robotCounter, 4]) twitchLimbNum = 17; // right-arm
  if (twitchLimbNum == 3 && !Grenade.limbCut[RobotAI.robotCounter, 5]) twitchLimbNum = 21; // left-arm

  bool twitchNoise = false;
  bool squealNoise = false;

  if (twitchLimbNum >= 7)
  {
   // Type 0 kicks on every call with X and Z in -10..10 and Y in -10..9. Type 1 gives the same
   // kick but only on 1 call in 6, and plays the whirr more often.
   if (RobotAI.twitchType[RobotAI.robotCounter] == 0)
   {
    Androids.Game1.botModelSpeed[RobotAI.robotCounter, twitchLimbNum] += new Vector3(rand.Next(21) - 10, rand.Next(20) - 10, rand.Next(21) - 10);
    if (rand.Next(5) == 0) twitchNoise = true;
    if (rand.Next(10) == 0) squealNoise = true;
   }
   if (RobotAI.twitchType[RobotAI.robotCounter] == 1 && rand.Next(6) == 0)
   {
    Androids.Game1.botModelSpeed[RobotAI.robotCounter, twitchLimbNum] += new Vector3(rand.Next(21) - 10, rand.Next(20) - 10, rand.Next(21) - 10);
    if (rand.Next(2) == 0) twitchNoise = true;
    if (rand.Next(10) == 0) squealNoise = true;
   }
   // Type 2 kicks vertically only, with Y in -5..4.
   if (RobotAI.twitchType[RobotAI.robotCounter] == 2)
   {
    Androids.Game1.botModelSpeed[RobotAI.robotCounter, twitchLimbNum] += new Vector3(0, rand.Next(10) - 5, 0);
    if (rand.Next(10) == 0) twitchNoise = true;
   } 
   // Type 3 ignores the chosen limb and gives each odd ball 1–21 a 50% chance of a Y kick in
   // -3..2. It still runs only when a limb was chosen.
   if (RobotAI.twitchType[RobotAI.robotCounter] == 3)
   {
    twitchLimbNum = 1;
    while (twitchLimbNum <= 21)
    {
     if (rand.Next(2) == 1) Androids.Game1.botModelSpeed[RobotAI.robotCounter, twitchLimbNum] += new Vector3(0, rand.Next(6) - 3, 0);
     twitchLimbNum = (byte)(twitchLimbNum + 2);
    }
    if (rand.Next(5) == 0) twitchNoise = true;
   }
   // Types 4 and 5 alternate: type 4 twitches like type 0 and turns into 5 with odds of 1 in 15;
   // type 5 is still and returns to 4 with odds of 1 in 30. Both checks can run on the same call.
   if (RobotAI.twitchType[RobotAI.robotCounter] == 4)
   {
    Androids.Game1.botModelSpeed[RobotAI.robotCounter, twitchLimbNum] += new Vector3(rand.Next(21) - 10, rand.Next(20) - 10, rand.Next(21) - 10);
    if (rand.Next(5) == 0) twitchNoise = true;
    if (rand.Next(10) == 0) squealNoise = true;
    if (rand.Next(15) == 0) RobotAI.twitchType[RobotAI.robotCounter] = 5;
   }
   if (RobotAI.twitchType[RobotAI.robotCounter] == 5 && rand.Next(30) == 0) RobotAI.twitchType[RobotAI.robotCounter] = 4;

   // The sound plays only above 0.05 emitter volume. Pan is shifted by up to ±0.2 and clamped to
   // ±0.99, and pitch lies in 0.7–1.0, for example 0.7 + 5×0.03 = 0.85.
   if (twitchNoise)
   {
    Audio.AudioEmitterPosition = Androids.Game1.robotPosition[RobotAI.robotCounter];
    Audio.AudiovolumeRange = 800;
    Audio.GetVolumeAndPan();
    // The attenuation here is indexed by RobotAI.currentBot, while the position comes from
    // robotCounter.
    float twitchVolume = Audio.AudioEmitterVolume * RobotAI.robotVolumeAttenuation[RobotAI.currentBot] * 0.8f;

    if (Audio.AudioEmitterVolume > 0.05f) 
    {
     Audio.AudioEmitterPan += ((rand.Next(21) - 10) * 0.02f); float whirrPan = MathHelper.Clamp(Audio.AudioEmitterPan, -0.99f, 0.99f);

     float whirrPitch = (rand.Next(11) * 0.03f) + 0.7f;

     Androids.Game1.motionWhirr.Play(twitchVolume, whirrPitch, whirrPan);
    }
   }

   if (squealNoise)
   {
    Audio.AudioEmitterPosition = Androids.Game1.robotPosition[RobotAI.robotCounter];
    Audio.AudiovolumeRange = 800;
    Audio.GetVolumeAndPan();
    float twitchVolume = Audio.AudioEmitterVolume * RobotAI.robotVolumeAttenuation[RobotAI.currentBot] * 0.8f;

    if (Audio.AudioEmitterVolume > 0.05f)
    {
     Audio.AudioEmitterPan += ((rand.Next(21) - 10) * 0.02f); float squealPan = MathHelper.Clamp(Audio.AudioEmitterPan, -0.99f, 0.99f);

     // Squeal pitch lies in 0–0.5, and one of five squeal sounds is chosen at random.
     float squealPitch = (rand.Next(11) * 0.05f);

     Androids.Game1.roboSqueal[rand.Next(5)].Play(twitchVolume, squealPitch, squealPan);
    } 
   }
  }


  Androids.Game1.loopExitBool = false;
 }

 #endregion


 #region robot malfunction

 /// <summary>
 /// Jitters every odd ball by -1, 0 or 1 per axis when health is below 26, and adds a second jitter
 /// below 13, so the offset can reach ±2. Each tier also adds a 1 in 10 spark chance.
 /// </summary>
 static void RobotMalfunction()
 {
  if (RobotAI.robotHealth[RobotAI.robotCounter] < 26)
  {
   for (byte balls = 1; balls <= 21; balls+=2)
   {
    Androids.Game1.botModelPosition[RobotAI.robotCounter, balls].X += rand.Next(3) - 1;
    Androids.Game1.botModelPosition[RobotAI.robotCounter, balls].Y += rand.Next(3) - 1;
    Androids.Game1.botModelPosition[RobotAI.robotCounter, balls].Z += rand.Next(3) - 1;
   }

   if (rand.Next(10) == 0) {Gun.robotSpark = true; Gun.InitializeSparkParticles();}
  }

  if (RobotAI.robotHealth[RobotAI.robotCounter] < 13)
  {
   for (byte balls = 1; balls <= 21; balls+=2)
   {
    Androids.Game1.botModelPosition[RobotAI.robotCounter, balls].X += rand.Next(3) - 1;
    Androids.Game1.botModelPosition[RobotAI.robotCounter, balls].Y += rand.Next(3) - 1;
    Androids.Game1.botModelPosition[RobotAI.robotCounter, balls].Z += rand.Next(3) - 1;
   }

   if (rand.Next(10) == 0) {Gun.robotSpark = true; Gun.InitializeSparkParticles();}
  }
 }

 #endregion


 #region model animation functions

 #region fire model positions

 /// <summary>
 /// On each new A press, places ball 9 18 units toward -Z from ball 7, then stores all 44 current
 /// distances into the current upper destination frame, which is frame 0 after entering mode 46.
 /// </summary>
 static void RightArmToFirePos()
 {
  if (!Kboard.A) Ainterlock = false;
  if (Kboard.A && !Ainterlock)
  {
   Ainterlock = true;

   Androids.Game1.botModelPosition[1, 9] = Androids.Game1.botModelPosition[1, 7] + 
                                          new Vector3(0, 0, -18);

   for (byte n = 1; n <= posStiffnessNum; n++) 
   {
    Vector3 tempPos = Androids.Game1.botModelPosition[1, posStiffnessStart[n]] -
                      Androids.Game1.botModelPosition[1, posStiffnessEnd[n]];

    posStiffnessDistance[upperDestinationFrame[1], n] = tempPos.Length();
   }
  }
 }

 /// <summary>
 /// Like RightArmToFirePos, but moves ball 9 from ball 7 and ball 13 from ball 11.
 /// </summary>
 static void BothArmsToFirePos()
 {
  if (!Kboard.A) Ainterlock = false;
  if (Kboard.A && !Ainterlock)
  {
   Ainterlock = true;

   Androids.Game1.botModelPosition[1, 9] = Androids.Game1.botModelPosition[1, 7] + 
                                          new Vector3(0, 0, -18);

   Androids.Game1.botModelPosition[1, 13] = Androids.Game1.botModelPosition[1, 11] + 
                                          new Vector3(0, 0, -18);

   for (byte n = 1; n <= posStiffnessNum; n++) 
   {
    Vector3 tempPos = Androids.Game1.botModelPosition[1, posStiffnessStart[n]] -
                      Androids.Game1.botModelPosition[1, posStiffnessEnd[n]];

    posStiffnessDistance[upperDestinationFrame[1], n] = tempPos.Length();
   }
  }
 }

 #endregion


 /// <summary>
 /// Mirrors robot 1's pose across the plane X = 1995 and swaps branch 2 with branch 3 and branch 4
 /// with branch 5. So x becomes 3990 − x, for example 2000 becomes 1990.
 /// </summary>
 static void SwapLR()
 {
  byte n;

  // Balls 1–5 lie on branch 1, which has no partner, so they are mirrored in place.
  for (n = 1; n <= 5; n++) Androids.Game1.botModelPosition[1, n] = new Vector3 (((Androids.Game1.botModelPosition[1, n].X - 1995) * -1) + 1995,
                                                                  Androids.Game1.botModelPosition[1, n].Y,
                                                                  Androids.Game1.botModelPosition[1, n].Z);

  // Balls 6–9 and 14–17 are copied before the first side is overwritten from the second, so the
  // second side can be written from the original values.
  Vector3 p6 = Androids.Game1.botModelPosition[1, 6];
  Vector3 p7 = Androids.Game1.botModelPosition[1, 7];
  Vector3 p8 = Androids.Game1.botModelPosition[1, 8];
  Vector3 p9 = Androids.Game1.botModelPosition[1, 9];
  Vector3 p14 = Androids.Game1.botModelPosition[1, 14];
  Vector3 p15 = Androids.Game1.botModelPosition[1, 15];
  Vector3 p16 = Androids.Game1.botModelPosition[1, 16];
  Vector3 p17 = Androids.Game1.botModelPosition[1, 17];

  Androids.Game1.botModelPosition[1, 6] = new Vector3 (((Androids.Game1.botModelPosition[1, 10].X - 1995) * -1) + 1995,
                                                         Androids.Game1.botModelPosition[1, 10].Y,
                                                         Androids.Game1.botModelPosition[1, 10].Z);

  Androids.Game1.botModelPosition[1, 7] = new Vector3 (((Androids.Game1.botModelPosition[1, 11].X - 1995) * -1) + 1995,
                                                         Androids.Game1.botModelPosition[1, 11].Y,
                                                         Androids.Game1.botModelPosition[1, 11].Z);

  Androids.Game1.botModelPosition[1, 8] = new Vector3 (((Androids.Game1.botModelPosition[1, 12].X - 1995) * -1) + 1995,
                                                         Androids.Game1.botModelPosition[1, 12].Y,
                                                         Androids.Game1.botModelPosition[1, 12].Z);

  Androids.Game1.botModelPosition[1, 9] = new Vector3 (((Androids.Game1.botModelPosition[1, 13].X - 1995) * -1) + 1995,
                                                         Androids.Game1.botModelPosition[1, 13].Y,
                                                         Androids.Game1.botModelPosition[1, 13].Z);



  Androids.Game1.botModelPosition[1, 14] = new Vector3 (((Androids.Game1.botModelPosition[1, 18].X - 1995) * -1) + 1995,
                                                         Androids.Game1.botModelPosition[1, 18].Y,
                                                         Androids.Game1.botModelPosition[1, 18].Z);

  Androids.Game1.botModelPosition[1, 15] = new Vector3 (((Androids.Game1.botModelPosition[1, 19].X - 1995) * -1) + 1995,
                                                         Androids.Game1.botModelPosition[1, 19].Y,
                                                         Androids.Game1.botModelPosition[1, 19].Z);

  Androids.Game1.botModelPosition[1, 16] = new Vector3 (((Androids.Game1.botModelPosition[1, 20].X - 1995) * -1) + 1995,
                                                         Androids.Game1.botModelPosition[1, 20].Y,
                                                         Androids.Game1.botModelPosition[1, 20].Z);

  Androids.Game1.botModelPosition[1, 17] = new Vector3 (((Androids.Game1.botModelPosition[1, 21].X - 1995) * -1) + 1995,
                                                         Androids.Game1.botModelPosition[1, 21].Y,
                                                         Androids.Game1.botModelPosition[1, 21].Z);



  Androids.Game1.botModelPosition[1, 10] = new Vector3 (((p6.X - 1995) * -1) + 1995,
                                                        p6.Y,
                                                        p6.Z);

  Androids.Game1.botModelPosition[1, 11] = new Vector3 (((p7.X - 1995) * -1) + 1995,
                                                        p7.Y,
                                                        p7.Z);

  Androids.Game1.botModelPosition[1, 12] = new Vector3 (((p8.X - 1995) * -1) + 1995,
                                                        p8.Y,
                                                        p8.Z);

  Androids.Game1.botModelPosition[1, 13] = new Vector3 (((p9.X - 1995) * -1) + 1995,
                                                        p9.Y,
                                                        p9.Z);



  Androids.Game1.botModelPosition[1, 18] = new Vector3 (((p14.X - 1995) * -1) + 1995,
                                                        p14.Y,
                                                        p14.Z);

  Androids.Game1.botModelPosition[1, 19] = new Vector3 (((p15.X - 1995) * -1) + 1995,
                                                        p15.Y,
                                                        p15.Z);

  Androids.Game1.botModelPosition[1, 20] = new Vector3 (((p16.X - 1995) * -1) + 1995,
                                                        p16.Y,
                                                        p16.Z);

  Androids.Game1.botModelPosition[1, 21] = new Vector3 (((p17.X - 1995) * -1) + 1995,
                                                        p17.Y,
                                                        p17.Z);
 }

 /// <summary>
 /// Left and right step recordFrame up or down, from 1 to 9, the frames a level file keeps. A held
 /// A plus right trigger writes the current distances into that frame every call, not just once.
 /// </summary>
 static void RecordFrame()
 {
  // Frames 1–9 are the recordable ones; frame 0 stays reserved for editing.
  if (Androids.Game1.udlr == 3 && recordFrame < 9) recordFrame++;
  if (Androids.Game1.udlr == 4 && recordFrame > 1) recordFrame--;

  if (Kboard.A && Kboard.Rtrigger)
  {
   // Each stored distance is measured on robot 1's current pose.
   for (byte n = 1; n <= posStiffnessNum; n++) 
   {
    Vector3 tempPos = Androids.Game1.botModelPosition[1, posStiffnessStart[n]] -
                      Androids.Game1.botModelPosition[1, posStiffnessEnd[n]];

    posStiffnessDistance[recordFrame, n] = tempPos.Length();
   }
  }
 }

 /// <summary>
 /// Left and right step the frame in 1–9. A loads it only if its pair 1 distance is above 0.01, so
 /// frames that were never recorded, and still hold 0, are not loaded.
 /// </summary>
 static void PlaybackFrame()
 {
  if (Androids.Game1.udlr == 3 && playbackFrame < 9) playbackFrame++;
  if (Androids.Game1.udlr == 4 && playbackFrame > 1) playbackFrame--;

  if (Kboard.A && Math.Abs(posStiffnessDistance[playbackFrame, 1]) > 0.01f)
  {
   upperDestinationFrame[1] = playbackFrame;
   lowerDestinationFrame[1] = playbackFrame;
  }
 }

 /// <summary>
 /// Eases the current robot's 44 distances toward its destination frames. Pairs 1–28 use the upper
 /// frame and speed, and pairs 29–44 use the lower frame and speed.
 /// </summary>
 static void InterpolateToPlaybackFrame()
 {
  // Pair 22 serves as the test: once it is within 0.1 of its target, pairs 1–28 are no longer
  // eased.
  if (Math.Abs(actualPosStiffnessDistance[RobotAI.robotCounter, 22] - 
      posStiffnessDistance[upperDestinationFrame[RobotAI.robotCounter], 22]) > 0.1f)
  {
   for (byte n = 1; n <= 28; n++)
   {
    actualPosStiffnessDistance[RobotAI.robotCounter, n] = MathHelper.Lerp(actualPosStiffnessDistance[RobotAI.robotCounter, n],
                                           posStiffnessDistance[upperDestinationFrame[RobotAI.robotCounter], n], 
                                           actualUpperInterpolateSpeed[RobotAI.robotCounter]);
   }
  }

  // Pairs 29–44 are eased on every call with no stop test.
  for (byte n = 29; n <= posStiffnessNum; n++)
  {
   actualPosStiffnessDistance[RobotAI.robotCounter, n] = MathHelper.Lerp(actualPosStiffnessDistance[RobotAI.robotCounter, n],
                                          posStiffnessDistance[lowerDestinationFrame[RobotAI.robotCounter], n], 
                                          actualLowerInterpolateSpeed[RobotAI.robotCounter]);
  }
 }

 /// <summary>
 /// Up and down select which of the 11 pullable balls to move. Sticks move it along X (LjoyX), Y
 /// (RjoyY) and Z (LjoyY), in world units per call.
 /// </summary>
 static void PullJoints()
 {
  if (Androids.Game1.udlr == 3 && pullJoint < 11) pullJoint++;
  if (Androids.Game1.udlr == 4 && pullJoint > 1) pullJoint--;

  if (Kboard.padMode == "robot") Androids.Game1.botModelPosition[1, pullJointBotNum[pullJoint]] += 
                                     new Vector3(Kboard.LjoyX, Kboard.RjoyY, Kboard.LjoyY);
 }

 /// <summary>
 /// Stores the current robot's present distances as its actual distances, so PositionalStiffness
 /// holds the present pose until interpolation changes them.
 /// </summary>
 public static void MeasurePositionalStiffnessDistances() // controlled by 'A' mode
 {
  for (byte n = 1; n <= posStiffnessNum; n++) 
  {
   Vector3 tempPos = Androids.Game1.botModelPosition[RobotAI.robotCounter, posStiffnessStart[n]] -
                     Androids.Game1.botModelPosition[RobotAI.robotCounter, posStiffnessEnd[n]];

   actualPosStiffnessDistance[RobotAI.robotCounter, n] = tempPos.Length();
  }
 }

 /// <summary>
 /// Same as MeasurePositionalStiffnessDistances, but for Gun.robotHitNum instead of the robot in
 /// robotCounter.
 /// </summary>
 public static void MeasurePositionalStiffnessDistancesWhenHit()
 {
  for (byte n = 1; n <= posStiffnessNum; n++) 
  {
   Vector3 tempPos = Androids.Game1.botModelPosition[Gun.robotHitNum, posStiffnessStart[n]] -
                     Androids.Game1.botModelPosition[Gun.robotHitNum, posStiffnessEnd[n]];

   actualPosStiffnessDistance[Gun.robotHitNum, n] = tempPos.Length();
  }
 }

 /// <summary>
 /// After a joint is released in mode 42, re-measures only the pairs that start at the pulled ball
 /// and writes them to both frame 0 and robot 1's actual distances.
 /// </summary>
 static void MeasureIndividualPositionalStiffnessDistances()
 {
  for (byte n = 1; n <= posStiffnessNum; n++) 
  {
   if (posStiffnessStart[n] == pullJointBotNum[pullJoint])
   {
    Vector3 tempPos = Androids.Game1.botModelPosition[1, posStiffnessStart[n]] -
                      Androids.Game1.botModelPosition[1, posStiffnessEnd[n]];

    posStiffnessDistance[0, n] = tempPos.Length();
    actualPosStiffnessDistance[1, n] = tempPos.Length();
   }
  }
 }

 /// <summary>
 /// Moves each pair's start ball along the line to its ring point until it sits at the actual
 /// distance, leaving the ring point fixed. A ball in four pairs is moved four times, so the last
 /// pair is met exactly and the earlier ones only roughly.
 /// </summary>
 static void PositionalStiffness()
 {
  gunHeightAdjustment = new Vector3(0, RobotAI.gunArmYAdjustment[RobotAI.robotCounter], 0);

  if (Gun.robotShoot[RobotAI.robotCounter])
  {
   doGunKick = true;
   // Each axis of the kick lies in -0.5..0.5 in steps of 0.05, and a new kick is drawn on every
   // frame the robot shoots.
   destGunKick = new Vector3((rand.Next(21)*0.05f)-0.5f, (rand.Next(21)*0.05f)-0.5f,(rand.Next(21)*0.05f)-0.5f);
  }
  else doGunKick = false;
 
  for (byte n = 1; n <= posStiffnessNum; n++) 
  {
   // In mode 42 the pulled ball is skipped here, so the stick can move it.
   if (LevelEditor.editModeNum != 42 || posStiffnessStart[n] != pullJointBotNum[pullJoint])
   {
    // Pairs starting at 9 or 13 measure from a ring point raised by gunHeightAdjustment and, on
    // the side given by Gun.robotGunLR (0 for ball 9, 1 for ball 13), shifted by the kick.
    if (posStiffnessStart[n] == 9 | posStiffnessStart[n] == 13)
    {
     gunKick = new Vector3(0);

     if (doGunKick)
     {
      #region gun kick part1

      if (posStiffnessStart[n] == 9 && Gun.robotGunLR[RobotAI.robotCounter] == 0) gunKick = destGunKick;
      if (posStiffnessStart[n] == 13 && Gun.robotGunLR[RobotAI.robotCounter] == 1) gunKick = destGunKick;
      #endregion

     }

     Vector3 adjustedPosition = Androids.Game1.botModelPosition[RobotAI.robotCounter, posStiffnessEnd[n]] + gunHeightAdjustment + gunKick;

     Vector3 trustedPosition = Androids.Game1.botModelPosition[RobotAI.robotCounter, posStiffnessStart[n]] - adjustedPosition;
     trustedPosition.Normalize();

     // For example, with the ring point at the origin, the ball at (0, 30, 0) and an actual
     // distance of 20, the ball moves to (0, 20, 0).
     trustedPosition *= actualPosStiffnessDistance[RobotAI.robotCounter, n];
     Androids.Game1.botModelPosition[RobotAI.robotCounter, posStiffnessStart[n]] = adjustedPosition + trustedPosition;
    }
    else
    {
     Vector3 trustedPosition = Androids.Game1.botModelPosition[RobotAI.robotCounter, posStiffnessStart[n]] -
                               Androids.Game1.botModelPosition[RobotAI.robotCounter, posStiffnessEnd[n]];

     trustedPosition.Normalize();

     trustedPosition *= actualPosStiffnessDistance[RobotAI.robotCounter, n];

     Androids.Game1.botModelPosition[RobotAI.robotCounter, posStiffnessStart[n]] = Androids.Game1.botModelPosition[RobotAI.robotCounter, posStiffnessEnd[n]] + trustedPosition;
    }
   }

   // While the pulled ball is idle, its pairs are enforced again, without gun adjustment, so it
   // settles to the frame's distances.
   if (LevelEditor.editModeNum == 42 && posStiffnessStart[n] == pullJointBotNum[pullJoint] && 
       Math.Abs(Kboard.LjoyX) < 0.001f && Math.Abs(Kboard.LjoyY) < 0.001f && Math.Abs(Kboard.RjoyY) < 0.001f) // if animating and joint isn't being moved
   {
    Vector3 trustedPosition = Androids.Game1.botModelPosition[RobotAI.robotCounter, posStiffnessStart[n]] -
                              Androids.Game1.botModelPosition[RobotAI.robotCounter, posStiffnessEnd[n]];

    trustedPosition.Normalize();

    trustedPosition *= actualPosStiffnessDistance[RobotAI.robotCounter, n];

    Androids.Game1.botModelPosition[RobotAI.robotCounter, posStiffnessStart[n]] = Androids.Game1.botModelPosition[RobotAI.robotCounter, posStiffnessEnd[n]] + trustedPosition;
   }
  }
 }

 /// <summary>
 /// Places the eight ring points of robot botInputNum around its robotPosition. The upper ring has
 /// its centre 20 above and three points 40 out at 20 below; the lower ring has its centre 20 below
 /// and three points 40 out at 60 below. Each ring's points are 120 degrees apart and turned by
 /// that ring's rotation.
 /// </summary>
 public static void ControlBallpositions()
 {
  Androids.Game1.botModelPosition[botInputNum, 22] = Androids.Game1.robotPosition[botInputNum] + new Vector3(0, 20, 0);

  botInputAngle = 000;
  CalculateUpperBotXBotZ();
  // For example, at rotation 0, angle 0 gives an offset of (0, -20, 40) and angle 120 gives (34.6,
  // -20, -20).
  Androids.Game1.botModelPosition[botInputNum, 23] = Androids.Game1.robotPosition[botInputNum] + new Vector3(botX, -20, botZ);

  botInputAngle = 120;
  CalculateUpperBotXBotZ();
  Androids.Game1.botModelPosition[botInputNum, 24] = Androids.Game1.robotPosition[botInputNum] + new Vector3(botX, -20, botZ);

  botInputAngle = 240;
  CalculateUpperBotXBotZ();
  Androids.Game1.botModelPosition[botInputNum, 25] = Androids.Game1.robotPosition[botInputNum] + new Vector3(botX, -20, botZ);





  Androids.Game1.botModelPosition[botInputNum, 26] = Androids.Game1.robotPosition[botInputNum] + new Vector3(0, -20, 0);

  botInputAngle = 000;
  CalculateLowerBotXBotZ();
  Androids.Game1.botModelPosition[botInputNum, 27] = Androids.Game1.robotPosition[botInputNum] + new Vector3(botX, -60, botZ);

  botInputAngle = 120;
  CalculateLowerBotXBotZ();
  Androids.Game1.botModelPosition[botInputNum, 28] = Androids.Game1.robotPosition[botInputNum] + new Vector3(botX, -60, botZ);

  botInputAngle = 240;
  CalculateLowerBotXBotZ();
  Androids.Game1.botModelPosition[botInputNum, 29] = Androids.Game1.robotPosition[botInputNum] + new Vector3(botX, -60, botZ);
 }

 /// <summary>
 /// Computes a point 40 units from centre at the given angle in degrees, with sin used for X and
 /// cos for Z.
 /// </summary>
 static void CalculateUpperBotXBotZ()
 {
  botX = (float)(Math.Sin(MathHelper.ToRadians(robotUpperRotation[botInputNum] + botInputAngle)) * (40.0f));
  botZ = (float)(Math.Cos(MathHelper.ToRadians(robotUpperRotation[botInputNum] + botInputAngle)) * (40.0f));
 }

 static void CalculateLowerBotXBotZ()
 {
  botX = (float)(Math.Sin(MathHelper.ToRadians(robotLowerRotation[botInputNum] + botInputAngle)) * (40.0f));
  botZ = (float)(Math.Cos(MathHelper.ToRadians(robotLowerRotation[botInputNum] + botInputAngle)) * (40.0f));
 }

 /// <summary>
 /// Stores half of each pair's length. A pair 20 apart stores 10, and Stiffness places each end 10
 /// from the midpoint, which rebuilds the 20.
 /// </summary>
 public static void MeasureStiffnessDistances()
 {
  for (byte n = 1; n <= stiffnessNum; n++) 
  {
   Vector3 tempPos = Androids.Game1.botModelPosition[RobotAI.robotCounter, stiffnessStart[n]] -
                     Androids.Game1.botModelPosition[RobotAI.robotCounter, stiffnessEnd[n]];

   stiffnessDistance[RobotAI.robotCounter, n] = tempPos.Length() * 0.5f;
  }
 }

 /// <summary>
 /// Restores each of the 12 ball pairs to its stored length about the pair's midpoint, moving both
 /// ends equally.
 /// </summary>
 static void Stiffness()
 {
  for (byte n = 1; n <= stiffnessNum; n++) 
  {
   bool limbMissing = false;

   // Each cut limb index turns off a fixed set of pairs, so a severed part is not pulled back
   // toward the body.
   if (Grenade.limbCut[RobotAI.robotCounter, 1] && (n == 1 || n == 5 || n == 6 || n == 10 || n == 11 || n == 12)) limbMissing = true;

   if (Grenade.limbCut[RobotAI.robotCounter, 2] && (n == 2 || n == 4 || n == 5)) limbMissing = true;

   if (Grenade.limbCut[RobotAI.robotCounter, 3] && (n == 3 || n == 4 || n == 6 || n == 12)) limbMissing = true;

   if (Grenade.limbCut[RobotAI.robotCounter, 4] && (n == 7 || n == 9 || n == 10 || n == 12)) limbMissing = true;

   if (Grenade.limbCut[RobotAI.robotCounter, 5] && (n == 8 || n == 9 || n == 11)) limbMissing = true;

   if (!limbMissing)
   {
    Vector3 tempVector = Androids.Game1.botModelPosition[RobotAI.robotCounter, stiffnessStart[n]] -
                         Androids.Game1.botModelPosition[RobotAI.robotCounter, stiffnessEnd[n]];

    // The midpoint is taken before tempVector is normalized, while it still holds the full offset.
    Vector3 stiffnessCenter = Androids.Game1.botModelPosition[RobotAI.robotCounter, stiffnessEnd[n]] + (tempVector * 0.5f);

    tempVector.Normalize();
    tempVector *= stiffnessDistance[RobotAI.robotCounter, n];

    Androids.Game1.botModelPosition[RobotAI.robotCounter, stiffnessEnd[n]] = stiffnessCenter - tempVector;
    Androids.Game1.botModelPosition[RobotAI.robotCounter, stiffnessStart[n]] = stiffnessCenter + tempVector;
   }

   Androids.Game1.loopExitBool = false;
  }
 }

 public static void GetOldBotPositions()
 {
  for (byte n = 1; n <= 21; n += 2) 
  {
   oldBotPos[RobotAI.robotCounter, n] = Androids.Game1.botModelPosition[RobotAI.robotCounter, n];
  }
 }

 /// <summary>
 /// Adds -0.4 to the Y speed of each odd ball from start. Speed is clamped to ±10 later, so from
 /// rest Y speed reaches the cap after 25 calls, ignoring friction.
 /// </summary>
 public static void DoGravity()
 {
  for (byte n = start; n <= 21; n += 2) 
  {
   Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y += -0.4f;
  }    
 }

 /// <summary>
 /// With gravity on, repair adds -2 per call to balls 17 and 21. With gravity off,
 /// DoRepairNoGravity sets their Y speed to exactly -1.
 /// </summary>
 public static void DoRepairGravity()
 {
  Androids.Game1.botModelSpeed[RobotAI.robotCounter, 17].Y += -2;
  Androids.Game1.botModelSpeed[RobotAI.robotCounter, 21].Y += -2;
 }

 public static void DoRepairNoGravity()
 {
  Androids.Game1.botModelSpeed[RobotAI.robotCounter, 17].Y = -1;
  Androids.Game1.botModelSpeed[RobotAI.robotCounter, 21].Y = -1;
 }

 /// <summary>
 /// Holds consecutive balls along each branch 16 apart by moving each end 8 from their midpoint.
 /// For example, balls 20 apart end up at midpoint ±8.
 /// </summary>
 public static void SphereConstraints()
 {
  for (byte branch = 1; branch <=5; branch++)
  {
   byte limit;

   if (branch == 1)
   {
    // Branch 1 with limb 1 cut constrains only the segment from ball 1 to ball 3. Otherwise the
    // segment from ball 3 to ball 5 follows, using ball 3 as already corrected.
    if (Grenade.limbCut[RobotAI.robotCounter, 1]) limit = 3;
    else limit = 5;

    for (byte n = 3; n <= limit; n += 2)
    {
     Vector3 branchVector = Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n]] -
                            Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n - 2]];

     Vector3 sphereCenter = Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n - 2]] + (branchVector * 0.5f);

     branchVector.Normalize();
     branchVector *= 8.0f;

     // While repairing, ball 1 is never moved here, so it stays pinned to robotPosition; only ball
     // 3 moves onto the 16 spacing.
     if (!RobotAI.botRepairing[RobotAI.robotCounter]) 
      Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n - 2]] = sphereCenter - branchVector;
     else if (n > 3)
      Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n - 2]] = sphereCenter - branchVector;
    
     Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n]] = sphereCenter + branchVector;
    }
   }

   if (branch > 1) 
   {
    // On branches 2–5, a cut limb skips the segment from the root to the middle ball, which leaves
    // the limb free of the body.
    if (Grenade.limbCut[RobotAI.robotCounter, branch]) limit = 5;
    else limit = 3;
    
    for (byte n = limit; n <= 5; n += 2)
    {
     Vector3 branchVector = Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n]] -
                            Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n - 2]];

     Vector3 sphereCenter = Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n - 2]] + (branchVector * 0.5f);

     branchVector.Normalize();
     branchVector *= 8.0f;

     Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n - 2]] = sphereCenter - branchVector;
     Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n]] = sphereCenter + branchVector;
    }
   }
  }
 }

 /// <summary>
 /// Applies the same 16 spacing to all five branches of the robot in Gun.robotHitNum, ignoring cut
 /// limbs and repair.
 /// </summary>
 public static void ForwardMovementWhenHit()
 {
  for (byte branch = 1; branch <=5; branch++)
  {
   for (byte n = 3; n <= 5; n += 2)
   {
    Vector3 branchVector = Androids.Game1.botModelPosition[Gun.robotHitNum, botSeq[branch, n]] -
                           Androids.Game1.botModelPosition[Gun.robotHitNum, botSeq[branch, n - 2]];

    Vector3 sphereCenter = Androids.Game1.botModelPosition[Gun.robotHitNum, botSeq[branch, n - 2]] + (branchVector * 0.5f);

    branchVector.Normalize();
    branchVector *= 8.0f;

    Androids.Game1.botModelPosition[Gun.robotHitNum, botSeq[branch, n - 2]] = sphereCenter - branchVector;
    Androids.Game1.botModelPosition[Gun.robotHitNum, botSeq[branch, n]] = sphereCenter + branchVector;
   }
  }
 }

 /// <summary>
 /// Sets positions 2 and 4 of each branch to the midpoints of positions 1–3 and 3–5, for example
 /// ball 6 halfway between balls 3 and 7.
 /// </summary>
 public static void PositionIntermediateBots()
 {
  for (byte branch = 1; branch <=5; branch++)
  {
   for (byte n = 2; n <= 4; n += 2)
   {
    Vector3 branchVector = Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n + 1]] -
                           Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n - 1]];

    Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n]] = Androids.Game1.botModelPosition[RobotAI.robotCounter, botSeq[branch, n - 1]] + (branchVector * 0.5f);
   }
  }
 }

 public static void PositionIntermediateBotsWhenHit()
 {
  for (byte branch = 1; branch <=5; branch++)
  {
   for (byte n = 2; n <= 4; n += 2)
   {
    Vector3 branchVector = Androids.Game1.botModelPosition[Gun.robotHitNum, botSeq[branch, n + 1]] -
                           Androids.Game1.botModelPosition[Gun.robotHitNum, botSeq[branch, n - 1]];

    Androids.Game1.botModelPosition[Gun.robotHitNum, botSeq[branch, n]] = Androids.Game1.botModelPosition[Gun.robotHitNum, botSeq[branch, n - 1]] + (branchVector * 0.5f);
   }
  }
 }

 /// <summary>
 /// Pushes apart balls closer than 14.95, between the current robot and every robot whose checked
 /// flag was not already set from the other side, including the robot itself.
 /// </summary>
 public static void BallCollision()
 {
  byte bot1 = RobotAI.robotCounter;
 
  for (byte bot2 = 1; bot2 <= Androids.Game1.robots; bot2++)
  {
   // The flag is read as [bot2, bot1] but written as [bot1, bot2], so a pair already handled from
   // the other robot's turn is skipped.
   if (!RobotAI.botCollisionChecked[bot2, bot1]) // don't check bots with themselves, or ones you've already checked
   {
    RobotAI.botCollisionChecked[bot1, bot2] = true;

    float tempDistance = Vector3.Distance(Androids.Game1.robotPosition[bot1], Androids.Game1.robotPosition[bot2]);

    // Robots more than 100 apart are skipped; the robot itself is always checked.
    if (tempDistance < 100.0f || bot1 == bot2)
    {
     for (byte ball1 = 1; ball1 <= 21; ball1 += 2)
     {
      for (byte ball2 = 1; ball2 <= 21; ball2+=2)
      { 
       // Within one robot, a ball is not tested against itself.
       if (bot1 != bot2 || ball2 != ball1)
       {
        Vector3 tempVector = Androids.Game1.botModelPosition[bot1, ball1] - Androids.Game1.botModelPosition[bot2, ball2];

        if (tempVector.Length() < 14.95f)
        {
         // Overlapping balls are moved to 7.5 on either side of their midpoint, which leaves them
         // 15 apart.
         Vector3 newCenter = Androids.Game1.botModelPosition[bot2, ball2] + (tempVector * 0.5f);

         tempVector.Normalize();
         tempVector *= 7.50f; 

         // Only non-operational robots' balls are moved. When both are down, both move; when one
         // is up, only the other one moves; when both are up, neither moves.
         if (!RobotAI.robotOperational[bot2]) // only the live one gets the live wire, so when the robot shorts out it runs into the... remains
         {
          Androids.Game1.botModelPosition[bot2, ball2] = newCenter - tempVector;

          if (!RobotAI.robotOperational[bot1])
          {
           Androids.Game1.botModelPosition[bot1, ball1] = newCenter + tempVector;
          }
         }

         if (RobotAI.robotOperational[bot2] && !RobotAI.robotOperational[bot1])
         {
          Androids.Game1.botModelPosition[bot1, ball1] = newCenter + tempVector;
         }
        }
       }
       Androids.Game1.loopExitBool = false;
      }
     }
    }
   }
  }
 }

 /// <summary>
 /// Turns this step's move into next step's speed, keeping 99% with gravity on and 99.9% with it
 /// off. For example, a move of 2 gives a speed of 1.98 with gravity.
 /// </summary>
 static void GetBotSpeed()
 {
  float tempFriction;
  if (Androids.Game1.gravityEnabled) tempFriction = 0.99f; else tempFriction = 0.999f;

  for (byte n = 1; n <= 21; n += 2)
  {
   Androids.Game1.botModelSpeed[RobotAI.robotCounter, n] = (Androids.Game1.botModelPosition[RobotAI.robotCounter, n] - oldBotPos[RobotAI.robotCounter, n]) * tempFriction;
  }
 }

 static void GetEndBotSpeed()
 {
  for (byte n = 1; n <= 21; n += 2)
  {
   Androids.Game1.botModelSpeed[RobotAI.robotCounter, n] = (Androids.Game1.botModelPosition[RobotAI.robotCounter, n] - oldBotPos[RobotAI.robotCounter, n]) * 0.9967f;
  }
 }

 /// <summary>
 /// Clamps each speed axis to ±10, then moves the ball. While repairing, the loop starts at ball 3,
 /// so ball 1 does not move.
 /// </summary>
 static void AddBotSpeedToBotPosition()
 {   
  byte start = 1;
  if (RobotAI.botRepairing[RobotAI.robotCounter]) start = 3;

  for (byte n = start; n <= 21; n += 2)
  {
   Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X = MathHelper.Clamp(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X, -10, 10);

   Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y = MathHelper.Clamp(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y, -10, 10);

   Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z = MathHelper.Clamp(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z, -10, 10);

   Androids.Game1.botModelPosition[RobotAI.robotCounter, n] += Androids.Game1.botModelSpeed[RobotAI.robotCounter, n]; // add the bot's speed to it's end position (collision may subtract, etc)
  }
 }

 /// <summary>
 /// A variant of NewWallCollision3 that checks the ball's centre between probes. If the centre is
 /// solid after the down probe, it lifts the ball 10 units instead of reversing its speed.
 /// </summary>
 public static void NewWallCollision2()
 {
  Audio.AudioEmitterPosition = Androids.Game1.robotPosition[RobotAI.robotCounter];
  Audio.AudiovolumeRange = 1000;
  Audio.GetVolumeAndPan();
  Audio.AudioEmitterVolume *= 0.5f;

  float upSpeed, lowSpeed;

  // When repair is not possible, wall hits rebound at 2× and floor bounces keep 99%. When it is
  // possible, the rebound is 1× and the bounce keeps 95%.
  if (!RobotAI.repairPossible[RobotAI.robotCounter])
  {
   upSpeed = 2.0f;
   lowSpeed = 0.99f;
  }
  else
  {
   upSpeed = 1.0f;
   lowSpeed = 0.95f;
  }

  bool crashSound = false;

  for (byte n = 1; n <= 21; n += 2)
  {
   if (BotCollisionOn[RobotAI.robotCounter, n]) 
   {
    bool probeCollide = false;
    botNum = n;
    probeVector = new Vector3(0, -5, 0);

    bool bottom = false;
    CheckCollision();
    if (collision) {probeCollide = true;}
    bottom = collision;

    checkCentreCollision();
    if (collision) Androids.Game1.botModelPosition[RobotAI.robotCounter, n].Y += 10; // pull it out from under the floor
    else
    {
     probeVector = new Vector3(0, 5, 0);

     bool top = false;
     CheckCollision();
     if (collision) {probeCollide = true;}
     top = collision;
     
     checkCentreCollision();
     if (!collision)
     {
      bool buried = false;

      // Balls 17 and 21 stop sliding on a floor bounce, because their friction factor is 0.
      if (bottom && !top) // bounce up if only the bottom line hit the floor
      {
       Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y = Math.Abs(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y) * lowSpeed; // lowSpeed removes energy from bounce

       float tempFric;
       if (n == 17 || n == 21) tempFric = 0; else tempFric = friction;

       Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X *= tempFric; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z *= tempFric;
      }
      else if (top && !bottom) // knock it down fast if it's just the top line in the floor!
      {
       // A hit only above the ball sends it down at its current speed plus 5.
       Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y = -Math.Abs(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y);
       Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y -= 5;
       Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X *= friction; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z *= friction;
      }
      else
      {
       checkCentreCollision();
       if (collision) buried = true;
       else
       {
        #region edges

        // The diagonal probes measure 2.886×√3 ≈ 5, the same length as the axis probes.
        probeVector = new Vector3(2.886f, -2.886f, 2.886f); CheckCollision(); if (collision) probeCollide = true;
        if (!collision) {probeVector = new Vector3(-2.886f, -2.886f, -2.886f); CheckCollision(); if (collision) probeCollide = true;}

        checkCentreCollision();
        if (collision) buried = true;
        else
        {
         probeVector = new Vector3(2.886f, -2.886f, -2.886f); CheckCollision(); if (collision) probeCollide = true;
         if (!collision) {probeVector = new Vector3(-2.886f, -2.886f, 2.886f); CheckCollision(); if (collision) probeCollide = true;}
        }

        #endregion
       }
      }

      if (!buried)
      {
       checkCentreCollision();
       if (!collision)
       {
        probeVector = new Vector3(0, 0, 5); CheckCollision(); if (collision) probeCollide = true;
        if (collision) {Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z = Math.Abs(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z) * -upSpeed; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y *= friction; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X *= friction;}
        else
        {
         probeVector = new Vector3(0, 0, -5); CheckCollision(); if (collision) probeCollide = true;
         if (collision) {Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z = Math.Abs(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z) * upSpeed; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y *= friction; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X *= friction;}
        }

        probeVector = new Vector3(5, 0, 0); CheckCollision(); if (collision) probeCollide = true;
        if (collision) {Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X = Math.Abs(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X) * -upSpeed; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y *= friction; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z *= friction;}
        else
        {
         probeVector = new Vector3(-5, 0, 0); CheckCollision(); if (collision) probeCollide = true;
         if (collision) {Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X = Math.Abs(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X) * upSpeed; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y *= friction; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z *= friction;}
        }
       }
      }
     }
    }

    // Crash sounds play only while a ball has fewer than four. Only one plays per robot per call,
    // and a latched ball stays silent.
    if (botCollCrashCounter[RobotAI.robotCounter, n] < 4)
    {
     if (!crashSound && !botCollSoundPlayed[RobotAI.robotCounter, n])
     {
      if (probeCollide)
      {
       if (!RobotAI.twitchingDeath[RobotAI.robotCounter]) botCollCrashCounter[RobotAI.robotCounter, n]++;
       crashSound = true;
       botCollSoundPlayed[RobotAI.robotCounter, n] = true;
       Audio.AudioEmitterPosition = Androids.Game1.botModelPosition[RobotAI.robotCounter, n];
       Audio.AudiovolumeRange = 800;
       Audio.GetVolumeAndPan();
       Audio.AudioEmitterVolume *= 0.32f;

       Androids.Game1.robCrash.Play(Audio.AudioEmitterVolume * RobotAI.robotVolumeAttenuation[RobotAI.robotCounter], rand.Next(51)*0.01f + 0.5f, Audio.AudioEmitterPan);
      }
     }

     // The latch clears once the probes miss and the cell 15 units below the ball is empty. For
     // example, Y 95 checks grid layer (95−15)×0.1 = 8.
     if (botCollSoundPlayed[RobotAI.robotCounter, n] && !probeCollide)
     {    
      short x = (short)(Androids.Game1.botModelPosition[RobotAI.robotCounter, n].X * 0.1f);
      short y = (short)((Androids.Game1.botModelPosition[RobotAI.robotCounter, n].Y - 15) * 0.1f);
      y = (short)MathHelper.Clamp(y, 1, 48);
      short z = (short)(Androids.Game1.botModelPosition[RobotAI.robotCounter, n].Z * 0.1f);
     
      if (Androids.Game1.gameGrid[x, y, z] < 0) {botCollSoundPlayed[RobotAI.robotCounter, n] = true;}
      else botCollSoundPlayed[RobotAI.robotCounter, n] = false;
     }
    }
    Androids.Game1.loopExitBool = false;
   }
  }
 }

 /// <summary>
 /// Probes around each ball in the 10-unit voxel grid. Floor contact sets Y speed, a ball inside
 /// solid is stepped back, and side contact on X or Z reflects that speed axis away from the wall.
 /// </summary>
 public static void NewWallCollision3()
 {
  float upSpeed, lowSpeed;

  if (!RobotAI.repairPossible[RobotAI.robotCounter])
  {
   upSpeed = 2.0f;
   lowSpeed = 0.99f;
  }
  else
  {
   upSpeed = 1.0f;
   lowSpeed = 0.95f;
  }

  bool crashSound = false;

  for (byte n = 1; n <= 21; n += 2)
  {
   if (BotCollisionOn[RobotAI.robotCounter, n])
   {
    bool probeCollide = false;
    bool insideFloor = false;
    botNum = n;
    // The down and up probes are each 5 long, or 10 for ball 1. CheckCollision also pushes the
    // ball out of any solid cell it probes into.
    probeVector = new Vector3(0, -5, 0);

    bool bottom = false;
    CheckCollision();
    if (collision) {probeCollide = true;}
    bottom = collision;

    probeVector = new Vector3(0, 5, 0);

    bool top = false;
    CheckCollision();
    if (collision) {probeCollide = true;}
    top = collision;
    
    if (bottom && !top) // bounce up if only the bottom line hit the floor
    {
     Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y = Math.Abs(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y) * lowSpeed; // lowSpeed removes energy from bounce

     float tempFric;
     // Balls 17 and 21 stop sliding on a floor bounce, because their friction factor is 0.
     if (n == 17 || n == 21) tempFric = 0; else tempFric = friction;

     Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X *= tempFric; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z *= tempFric;
    }
    else if (top && !bottom) // knock it down fast if it's just the top line in the floor!
    {
     Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y = -Math.Abs(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y);
     Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y -= 5;
     Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X *= friction; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z *= friction;
    }
    else // see if it's inside the floor...
    {
     // Both or neither vertical probe hit, so the ball's own cell decides whether it is buried.
     checkCentreCollision();

     if (collision) // if it's inside the floor
     {
      Androids.Game1.botModelSpeed[RobotAI.robotCounter, n] *= -1; // reverse direction
      Androids.Game1.botModelPosition[RobotAI.robotCounter, n] += Androids.Game1.botModelSpeed[RobotAI.robotCounter, n]; // put it back where it came from (one step backwards)
      insideFloor = true;
     }
     else
     {
      // if it's flat at 5,5 and -5,-5, and -0, it's rolling off an edge. I need to see below
      // when other probes are inside the wall as "collision". Here this is done
      // by probing to see if the ones at -0 are in the wall, so they're never
      // tested when they're buried!

      #region edges

      probeVector = new Vector3(2.886f, -2.886f, 2.886f); CheckCollision(); if (collision) probeCollide = true;
      if (!collision) {probeVector = new Vector3(-2.886f, -2.886f, -2.886f); CheckCollision(); if (collision) probeCollide = true;}

      probeVector = new Vector3(2.886f, -2.886f, -2.886f); CheckCollision(); if (collision) probeCollide = true;
      if (!collision) {probeVector = new Vector3(-2.886f, -2.886f, 2.886f); CheckCollision(); if (collision) probeCollide = true;}

      #endregion

     }
    }

    // A ball that was just stepped back out of the floor skips the side probes on this call.
    if (!insideFloor)
    {
     // Only one Z probe and one X probe can hit per call. A hit on +Z sets the Z speed to
     // −|Z|×upSpeed, and a hit on −Z sets it to +|Z|×upSpeed.
     probeVector = new Vector3(0, 0, 5); CheckCollision();
     if (collision) {probeCollide = true; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z = Math.Abs(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z) * -upSpeed; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y *= friction; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X *= friction;}
     else
     {
      probeVector = new Vector3(0, 0, -5); CheckCollision();
      if (collision) {probeCollide = true; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z = Math.Abs(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z) * upSpeed; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y *= friction; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X *= friction;}
     }

     probeVector = new Vector3(5, 0, 0); CheckCollision();
     if (collision) {probeCollide = true; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X = Math.Abs(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X) * -upSpeed; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y *= friction; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z *= friction;}
     else
     {
      probeVector = new Vector3(-5, 0, 0); CheckCollision();
      if (collision) {probeCollide = true; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X = Math.Abs(Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].X) * upSpeed; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Y *= friction; Androids.Game1.botModelSpeed[RobotAI.robotCounter, n].Z *= friction;}
     }
    }


    if (botCollCrashCounter[RobotAI.robotCounter, n] < 4)
    {
     if (!crashSound && !botCollSoundPlayed[RobotAI.robotCounter, n])
     {
      if (probeCollide)
      {
       // While twitching, the crash count does not grow, so crash sounds can keep playing.
       if (!RobotAI.twitchingDeath[RobotAI.robotCounter])
       botCollCrashCounter[RobotAI.robotCounter, n]++;
       crashSound = true;
       botCollSoundPlayed[RobotAI.robotCounter, n] = true;
       Audio.AudioEmitterPosition = Androids.Game1.botModelPosition[RobotAI.robotCounter, n];
       Audio.AudiovolumeRange = 800;
       Audio.GetVolumeAndPan();
       Audio.AudioEmitterVolume *= 0.32f;

       Androids.Game1.robCrash.Play(Audio.AudioEmitterVolume * RobotAI.robotVolumeAttenuation[RobotAI.robotCounter], rand.Next(51)*0.01f + 0.5f, Audio.AudioEmitterPan);
      }
     }

     if (botCollSoundPlayed[RobotAI.robotCounter, n] && !probeCollide)
     {    
      short x = (short)(Androids.Game1.botModelPosition[RobotAI.robotCounter, n].X * 0.1f);
      short y = (short)((Androids.Game1.botModelPosition[RobotAI.robotCounter, n].Y - 15) * 0.1f);
      y = (short)MathHelper.Clamp(y, 1, 48);
      short z = (short)(Androids.Game1.botModelPosition[RobotAI.robotCounter, n].Z * 0.1f);
     
      if (Androids.Game1.gameGrid[x, y, z] < 0) {botCollSoundPlayed[RobotAI.robotCounter, n] = true;}
      else botCollSoundPlayed[RobotAI.robotCounter, n] = false;
     }
    }
    Androids.Game1.loopExitBool = false;
   }
  }
 }

 /// <summary>
 /// Tests whether the ball's own grid cell is solid, meaning negative. If so, it sets collision and
 /// also turns off Stiffness for the whole robot.
 /// </summary>
 static void checkCentreCollision()
 {
  collision = false;

  // Cells are 10 units; the cast truncates toward zero, so X 1995 falls in column 199.
  short x = (short)(Androids.Game1.botModelPosition[RobotAI.robotCounter, botNum].X * 0.1f);
  short y = (short)(Androids.Game1.botModelPosition[RobotAI.robotCounter, botNum].Y * 0.1f);
  short z = (short)(Androids.Game1.botModelPosition[RobotAI.robotCounter, botNum].Z * 0.1f);
     
  // Indices are clamped to 1–398 on X and Z and 1–48 on Y, so positions outside the grid read its
  // border cells.
  x = (short)MathHelper.Clamp(x, 1, 398); y = (short)MathHelper.Clamp(y, 1, 48); z = (short)MathHelper.Clamp(z, 1, 398);
     
  if (Androids.Game1.gameGrid[x, y, z] < 0)
  {
   collision = true;
   botStiffMode[RobotAI.robotCounter] = false;
  }
 }

 /// <summary>
 /// Steps the ball back against the probe direction by 0.2 at a time until the probe tip is in a
 /// non-negative cell. Any step sets collision. For example, with a probe of (0,-5,0), ball Y 103
 /// and cell layer 9 solid, 10 steps lift the ball to 105.
 /// </summary>
 static void CheckCollision()
 {
  collision = false;
  Vector3 normalVector = probeVector;
  normalVector.Normalize();

  // Ball 1 probes twice as far as the other balls.
  if (botNum == 1) probeVector *= 2.0f;

  byte j = 0;
  do
  {
   j++;
   // After 50 steps, or 10 units, the search gives up: it reverses the speed of all 22 entries,
   // steps them back one speed, and reports whatever collision was already set.
   if (j > 50) // if completely bogged down in terrain, don't collide
   {
    for (byte n = 0; n <= 21; n++) 
    {
     Androids.Game1.botModelSpeed[RobotAI.robotCounter, n] *= -1;
     Androids.Game1.botModelPosition[RobotAI.robotCounter, n] += Androids.Game1.botModelSpeed[RobotAI.robotCounter, n];
    }

    break;
   }

   Vector3 tempPos = Androids.Game1.botModelPosition[RobotAI.robotCounter, botNum] + probeVector;

   short x = (short)(tempPos.X * 0.1f);
   short y = (short)(tempPos.Y * 0.1f);
   short z = (short)(tempPos.Z * 0.1f);
     
   x = (short)MathHelper.Clamp(x, 1, 398); y = (short)MathHelper.Clamp(y, 1, 48); z = (short)MathHelper.Clamp(z, 1, 398);
     
   sbyte value = Androids.Game1.gameGrid[x, y, z];

   // A cell holding -99 turns off wall collision for this ball and stops the probe without a hit.
   if (value == -99) {BotCollisionOn[RobotAI.robotCounter, botNum] = false; break;}

   if (value < -9)
   {
    // Other values below -9 carry a glass index, -(value+10), for example -15 gives 5. An index in
    // 0–19 smashes that pane using the ball's position and speed, then the cell is treated as
    // empty.
    Glass.glassObjectNum = (byte)(-(value + 10));

    if (Glass.glassObjectNum >= 0 && Glass.glassObjectNum < 20)
    {
     Glass.glassSceneryObjectNum = Glass.glassPaneObjectNum[Glass.glassObjectNum];
     Glass.smashPoint = Androids.Game1.botModelPosition[RobotAI.robotCounter, botNum];
     Glass.glassSmashForce = Androids.Game1.botModelSpeed[RobotAI.robotCounter, botNum];

     Glass.InitializeRobotGlassSmash();

     value = 0;
    }
   }

   // Non-negative cells are open, so probing stops. Negative values that reach here count as
   // solid.
   if (value >= 0) break;

   collision = true;

   Androids.Game1.botModelPosition[RobotAI.robotCounter, botNum] -= normalVector * 0.2f;
  }
  while (true);

  Androids.Game1.loopExitBool = false;
 }

 #endregion

}
