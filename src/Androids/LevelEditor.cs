/*
 * Runs a gamepad-driven level editor whose state is all static and shared with Game1, RobotAI and
 * other classes. Each Editor call first lets ChangeMode step editModeNum; then only that mode's
 * handlers act, mostly on the selected object objectNum or on the pointer held in scenery slot 2.
 * Presses are edge-detected by shared latches that clear on release, and in some modes the right
 * trigger adds auto-repeat. Solid, door, data and waypoint codes go into Game1.gameGrid, a 400 by
 * 50 by 400 cell grid at world position divided by 10. The paper-trail routines walk that grid to
 * fill RobotAI.paperTrail, and ResetLevel rebuilds derived data before setting Game1.mode.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.Linq;
namespace Androids
{
    /// <summary>
    /// All members are static, so there is a single editor state. Handlers pass information only
    /// through these fields and the public arrays of other classes, and several flags are read and
    /// written by more than one mode.
    /// </summary>
    class LevelEditor
    {


        /* LEVEL EDITOR
        * Operation available on the level editor:
        * There are multiple operations the level editor can perform.
        * These are the major ones:
        * Add rooms to the level
        * Populate the level with models
        * Change position of models
        * Repeatedly copy any room or model through 3 dimensions
        * Change colours of models
        * Switch models off / on usng the alpha transparency feature
        * Adding lights to the level
        * Write collision data of each room / model to the games grid system
        * The game grid is the positional information which records the position, size, type and number of every object in the level
        * Write the paper trail data for the robot AI to pursue the player
        * Write the waypoint network for the robot AI
        */



        public static bool editMode = false;
        /// <summary>
        /// Current mode, starting at 37, where A switches to player pad mode and resets the level.
        /// Values below 40 are editing modes handled by Editor; 40 and up only get HUD text here.
        /// ChangeMode keeps the value at 1 or more.
        /// </summary>
        public static byte editModeNum = 37;
        /// <summary>
        /// Last model slot allocated in Game1.sceneryModel. CreateAnObject increments it before
        /// use, so the first new model lands in slot 10, and the HUD shows modelCounter - 9 as the
        /// number of models in the library.
        /// </summary>
        public static short modelCounter = 9;// counts the number of models loaded in
        /// <summary>
        /// Last texture library slot allocated by ApplyTexture, which keeps it in 2 to 50; slot 1
        /// is the preview slot.
        /// </summary>
        public static byte textureCounter = 0;// counts the number of textures loaded in
        /// <summary>
        /// Selected scenery object. Editable objects run from 10 up to maxObjectNum. SelectObject
        /// keeps the selection between 11 and maxObjectNum, and the create, copy and light routines
        /// append at maxObjectNum + 1 and select the new object.
        /// </summary>
        public static int objectNum = 10;
        /// <summary>
        /// Highest object index in use. Objects are only ever appended: DeleteObject hides an
        /// object but never lowers this count, and every loop over objects runs up to it.
        /// </summary>
        public static int maxObjectNum = 10;
        /// <summary>
        /// Model number for new objects, kept in 11 to 347 by IncDecModelNum and matched against
        /// Game1.loadModelnum.
        /// </summary>
        public static int modelNum = 11;
        /// <summary>
        /// Value of modelNum at the start of IncDecModelNum. Editor compares the two, so
        /// modelChange is raised only in the call where the number changed.
        /// </summary>
        public static int oldmodelnum = 11;
        /// <summary>
        /// Only ever set to true in this class.
        /// </summary>
        public static bool modelChange = true;
        /// <summary>
        /// Texture number chosen with SelectTexture, kept in 1 to 860 and matched against
        /// Game1.textureLoadNum.
        /// </summary>
        public static int textureNum = 1;
        public static bool textureChange = false;
        /// <summary>
        /// Integer pointer position, snapped to multiples of 10 when gridlock is on. Copy places
        /// new objects here, and DisplayEditMode shows it while the newest object is selected.
        /// </summary>
        private static int pointx = 2000;// the scale and placement of the trianglular pointer for editing the level e.g.scale, rotate and move
        private static int pointy = 60;
        private static int pointz = 2000;
        /// <summary>
        /// Unsnapped pointer position. Stick movement accumulates here, so steps smaller than a
        /// grid cell are not lost to snapping.
        /// </summary>
        private static float pointxf = 2000;
        private static float pointyf = 60;
        private static float pointzf = 2000;
        /// <summary>
        /// Grid snapping flag held as the text "On" or "Off", which is also what the HUD prints.
        /// MoveThePointer and MoveObject compare it against "On".
        /// </summary>
        private static string gridlock = "On";
        /// <summary>
        /// Latch for the gridlock and scalelock toggles. It clears only when Game1.udlr returns to
        /// 0, so holding the direction flips the setting once.
        /// </summary>
        private static bool gridlockinterlock = false;
        private static string scalelock = "On";
        private static bool scaleinterlock = false;
        /// <summary>
        /// Per-button press latches. Each is set when a press is acted on and cleared when the
        /// button reads up. All modes share them, so a button still held after a mode change stays
        /// latched until it is released.
        /// </summary>
        private static bool Ainterlock = false;
        private static bool Binterlock = false;
        public static bool Xinterlock = false;
        private static bool Yinterlock = false;
        private static bool flyInterlock = false;
        /// <summary>
        /// Fly flag, toggled by clicking the right stick in any edit mode.
        /// </summary>
        public static bool fly = false;
        private static Vector2 FontOrigin;
        /// <summary>
        /// Last light slot allocated. MakeLight and Copy increment it before use, so lights start
        /// at slot 1, and a light object's additional data holds its slot.
        /// </summary>
        public static byte numOfLights = 0;
        /// <summary>
        /// Respawn point tables. Points occupy 1 to maxNumRespawnPoints, at most 99. Index 0 is a
        /// marker copied from the selected point and placed 15 units lower.
        /// </summary>
        public static Vector3[] respawnPosition = new Vector3[100];
        public static int[] respawnRotation = new int[100];
        public static byte[] respawnRobotType = new byte[100];
        public static byte[] respawnRobotRank = new byte[100];
        /// <summary>
        /// Selected respawn point; RB and LB keep it between 1 and maxNumRespawnPoints.
        /// </summary>
        private static byte respawnCounter = 0;
        /// <summary>
        /// Level number for save and load, kept in 0 to 255. ResetLevel also reads it for
        /// level-specific setup such as draw distance, sky and robot respawns.
        /// </summary>
        public static byte loadLevelNum = 0;
        private static Random rand = new Random();
        /// <summary>
        /// Position of the load-model preview, set on each mode 1 call by PositionLoadModel.
        /// </summary>
        private static float model3X;
        private static float model3Z;
        /// <summary>
        /// Type given to the preview collectable, kept in 0 to 11.
        /// </summary>
        private static byte collectableType = 0;
        /// <summary>
        /// Where ResetLevel puts the camera; set by SetPlayerStartPosition.
        /// </summary>
        public static Vector3 playerStartPosition;
        public static float playerStartRotation;
        /// <summary>
        /// Chooses how ResetLevel finishes: false sets mode 104 and shows the continue prompt, true
        /// sets mode 107.
        /// </summary>
        public static bool levelRestart;
        /// <summary>
        /// Slot of the collectable preview, the first slot from 0 that is not marked permanent.
        /// </summary>
        public static byte collectableNum = 0;
        /// <summary>
        /// Collectable slot that Y clears, kept in 0 to 39.
        /// </summary>
        public static byte deleteCollectableNum = 0;
        public static byte maxNumRespawnPoints = 0;
        /// <summary>
        /// Cycles through 0 to 3 on each call, so keyboard nudges of the waypoint cursor apply on
        /// one call in four.
        /// </summary>
        private static int waypointTimer = 0;

        /// <summary>
        /// Paper trail state kept between calls. reverse and the loop fields set the order in which
        /// waypoints are scanned, trailCount is the target column being built, and
        /// checkDirectionMode picks the order of the four scan directions.
        /// </summary>
        private static bool reverse = false;
        private static byte trailCount = 0;
        private static sbyte loopStart = 0;
        private static sbyte loopFinish = 0;
        private static sbyte loopDirection = 0;
        /// <summary>
        /// Call counter for WriteOnFlyPaperTrailData. Starting above 15 makes the first call start
        /// a new column at once.
        /// </summary>
        private static byte PTcycles = 50;
        private static byte checkDirectionMode = 0;
        /// <summary>
        /// Direction of the last texture step: 1 for B, -1 for X.
        /// </summary>
        public static sbyte textureDirection = 0;
        /// <summary>
        /// Previous selection. Copy reads the source object from here after moving objectNum to the
        /// new slot.
        /// </summary>
        public static int oldObjectNum = 0;
        /// <summary>
        /// Move accumulators for MoveObject. While the left trigger is held they keep the unsnapped
        /// position, so small stick steps add up across calls.
        /// </summary>
        private static float x;
        private static float y;
        private static float z;
        /// <summary>
        /// RotateObject state: rotationAngle is in whole degrees, and rotationCounter paces the
        /// steps.
        /// </summary>
        private static int rotationCounter = 0;
        private static int rotationAngle = 0;
        /// <summary>
        /// Paces scalelock steps in ScaleAnObject.
        /// </summary>
        private static int scaleCounter = 0;
        /// <summary>
        /// Drives the blink of the selected object through a 30-call cycle.
        /// </summary>
        private static int flashCounter = 0;
        /// <summary>
        /// Clipboard for CopyColour, filled while A and the right trigger are held.
        /// </summary>
        private static float specularPower;
        private static Vector3 objectColour;
        private static Vector3 emissiveColour;
        private static float alpha;
        /// <summary>
        /// Latch for the RB and LB step buttons, shared by object, waypoint, respawn and
        /// collectable selection.
        /// </summary>
        private static bool RBLBPress = false;
        /// <summary>
        /// Auto-repeat counter. While the right trigger is held it counts up and wraps, and a
        /// bumper step is allowed only when it is 0.
        /// </summary>
        private static byte repeatCounter2 = 0;
        /// <summary>
        /// Paces RepeatCopy at one copy per 26 calls.
        /// </summary>
        private static byte repeatCounter = 0;
        /// <summary>
        /// Spacing in world units between RepeatCopy copies, kept at 10 or more.
        /// </summary>
        private static int repeatDistance = 100;
        /// <summary>
        /// Number of entries written to Game1.renderListTrans, which is filled from index 1.
        /// </summary>
        public static short maxNumTransObjects = 0;

        /// <summary>
        /// Per-call entry point. The mode is updated before anything else, and fly toggling and
        /// object selection run in most modes. Then only the current mode's handlers run; some of
        /// them act on every call while a button is held rather than once per press.
        /// </summary>
        public static void Editor()
        {
            // Runs first so that every handler in this call sees the new mode.
            ChangeMode();
            // Modes 18, 23, 24, 25 and 29 use the bumpers for waypoints, respawn points and
            // collectables, so object selection is turned off there.
            if (editModeNum < 40 && editModeNum != 18 && editModeNum != 23 && editModeNum != 24 && editModeNum != 25 && editModeNum != 29)
            { SelectObject(); }

            // Available in every mode.
            FlyMode();

            // Mode 1 is split in two. Creating, copying and changing the model come before the
            // modelChange check, so a new model number is noticed in the same call; movement and
            // the preview follow.
            if (editModeNum == 1)
            {
                CreateAnObject();
                CopyAnObject();
                IncDecModelNum();
            }

            if (modelNum != oldmodelnum) { modelChange = true; }

            // The pointer and the load-model preview are only active in mode 1, where the preview
            // is placed in front of the camera on each call.
            if (editModeNum == 1)
            {
                MoveObject();
                MoveThePointer();
                PositionLoadModel();
                Game1.sceneryObjectUsed[3] = true; // used to display the load model
                GridLockScaleLock();
            }

            if (editModeNum > 1) { Game1.sceneryObjectUsed[3] = false; } // turns off the load model

            if (editModeNum == 2)
            {
                // Scale, rotate and move share the left trigger for moving, while the right
                // trigger drives the scale or rotation.
                ScaleAnObject();
                MoveObject();
                GridLockScaleLock();
            }

            if (editModeNum == 3)
            {
                RotateObject();
                MoveObject();
                GridLockScaleLock();
            }

            if (editModeNum == 4)
            {
                ColourObject();
                SelectTexture();
                ApplyTexture();
            }

            // The transparent render list is rebuilt on every call in this mode, so an object
            // joins or leaves it as its alpha crosses 0.99.
            if (editModeNum == 5)
            {
                Alpha();
                CreateTransRenderOrderList2();
            }

            // Lights are made at the pointer, so the pointer moves here as it does in mode 1.
            if (editModeNum == 6)
            {
                MoveObject();
                MoveThePointer();
                MakeLight();
            }

            if (editModeNum == 7) { LightRange(); }

            if (editModeNum == 8)
            {
                // The repeat distance is adjusted before RepeatCopy reads it in the same call.
                AdjustRepeatDistance();
                RepeatCopy();
            }

            if (editModeNum == 9)
            {
                EmissiveColourObject();
            }

            // No latch: collision is fully cleared and rewritten on every call while A is held.
            if (editModeNum == 10 && Kboard.A)
            {
                WriteCollision();
            }

            if (editModeNum == 11) { SpecularPower(); }

            if (editModeNum == 12) { CopyColour(); }

            if (editModeNum == 13) { RemoveTexture(); }

            if (editModeNum == 14) { DeleteObject(); }

            if (editModeNum == 15)
            {
                ColourObject();
                SelectTexture();
                GlobalTextureChange();
            }

            if (editModeNum == 16 && Kboard.A) { Doors.UnlockAllDoors(); }

            // Waypoint modes use the bumpers to choose a waypoint, which is why object selection
            // is skipped for them.
            if (editModeNum == 18)
            {
                SelectAWaypoint();
                PlaceAWaypoint();
            }

            if (editModeNum == 19) { MakeObjectIntoADoor(); }

            if (editModeNum == 20) { CreateADataBlock(); }

            if (editModeNum == 21) { SetDataBlockData(); }

            if (editModeNum == 22)
            {
                // Both checks run, so holding A and B together leaves doors disabled.
                if (Kboard.A) { Doors.DoorsEnabled = true; }
                if (Kboard.B) { Doors.DoorsEnabled = false; }
            }

            if (editModeNum == 23) { RespawnPoints(); }
            if (editModeNum == 24) { InsertRespawnPoint(); }

            if (editModeNum == 25)
            {
                SelectAWaypoint();
                MoveAWaypoint();
            }

            if (editModeNum == 26) { MakeObjectIntoADoorLockIndicator(); }

            if (editModeNum == 27) { MakeObjectIntoASwitch(); }

            if (editModeNum == 28) { MakeASheetOfGlass(); }

            // The pointer positions the collectable preview.
            if (editModeNum == 29)
            {
                MoveThePointer();
                CreateANewCollectable();
            }

            if (editModeNum == 30) { MakeASteelObject(); }

            if (editModeNum == 34) { AmbientLight(); }

            if (editModeNum == 35) { FogColour(); }

            if (editModeNum == 36) { SetPlayerStartPosition(); }

            if (editModeNum == 31) { SaveLevel(); }

            if (editModeNum == 32) { LoadLevel(); }

            // Switches Kboard.padMode to "player" before ResetLevel, which clears editMode and
            // sets the next game mode.
            if (editModeNum == 37 && Kboard.A)
            {
                Kboard.padMode = "player";
                ResetLevel();
            }

            if (editModeNum == 38 && Kboard.A) { Game1.playMode = false; }


            // The selected object blinks only in editing modes; mode 40 and up leave it alone.
            if (editModeNum < 40) { FlashTheSelectedObject(); }

        }
        /// <summary>
        /// With the right trigger held, left stick Y, left stick X and right stick Y change the
        /// red, green and blue of the fog by up to 0.01 per call, clamped to 0 to 1. At full
        /// deflection a channel goes from 0 to 1 in 100 calls.
        /// </summary>
        private static void FogColour()
        {
            if (Kboard.Rtrigger)
            {
                Game1.fogOriginColour.X += Kboard.LjoyY * 0.01f;
                Game1.fogOriginColour.X = MathHelper.Clamp(Game1.fogOriginColour.X, 0, 1); ;
                Game1.fogOriginColour.Y += Kboard.LjoyX * 0.01f;
                Game1.fogOriginColour.Y = MathHelper.Clamp(Game1.fogOriginColour.Y, 0, 1); ;
                Game1.fogOriginColour.Z += Kboard.RjoyY * 0.01f;
                Game1.fogOriginColour.Z = MathHelper.Clamp(Game1.fogOriginColour.Z, 0, 1); ;
                // All three fog colour fields are set to the same value, so they agree after every
                // adjustment.
                Game1.fogColour = Game1.fogDestColour = Game1.fogOriginColour;
            }
        }
        /// <summary>
        /// Same stick mapping and 0 to 1 clamp as FogColour, applied to Lighting.ambientLight.
        /// </summary>
        private static void AmbientLight()
        {
            if (Kboard.Rtrigger)
            {
                Lighting.ambientLight.X += Kboard.LjoyY * 0.01f;
                Lighting.ambientLight.X = MathHelper.Clamp(Lighting.ambientLight.X, 0, 1);
                Lighting.ambientLight.Y += Kboard.LjoyX * 0.01f;
                Lighting.ambientLight.Y = MathHelper.Clamp(Lighting.ambientLight.Y, 0, 1);
                Lighting.ambientLight.Z += Kboard.RjoyY * 0.01f;
                Lighting.ambientLight.Z = MathHelper.Clamp(Lighting.ambientLight.Z, 0, 1);
            }

        }
        /// <summary>
        /// Keeps a live preview collectable at the pointer in the first non-permanent slot. A
        /// commits it as permanent, which moves the preview to the next free slot on the following
        /// call. Y clears the slot picked with the bumpers.
        /// </summary>
        private static void CreateANewCollectable()
        {

            // places a collectable item on the map
            // insert a new collectable item

            // find an unused collectable item
            collectableNum = 0;
            // Scans from slot 0 and stops at the first slot not marked permanent, so committed
            // items are never overwritten by the preview.
            do
            { if (CollectableItems.itemPermanent[collectableNum] == false) { break; } collectableNum++; }
            while (collectableNum < 40);

            // change collectable type
            if (Kboard.B == false) { Binterlock = false; }
            // B and X step the type within 0 to 11, once per press.
            if (Kboard.B && collectableType < 11 && Binterlock == false) { Binterlock = true; collectableType++; }
            if (Kboard.X == false) { Xinterlock = false; }
            if (Kboard.X && collectableType > 0 && Xinterlock == false) { Xinterlock = true; collectableType--; }

            // Rewritten on every call so the preview follows the pointer and shows the chosen
            // type.
            CollectableItems.itemUsed[collectableNum] = true;
            CollectableItems.itemPosition[collectableNum] = Game1.sceneryObjectPosition[2];
            CollectableItems.itemType[collectableNum] = collectableType;
            CollectableItems.itemScale[collectableNum] = 1;
            CollectableItems.itemCountdownTimer[collectableNum] = 12;
            if (Kboard.A == false) { Ainterlock = false; }
            // Commit: the item is made permanent and its origin and initial type are recorded;
            // ResetLevel uses these to restore it on every reset.
            if (Kboard.A && Ainterlock == false)
            {
                Ainterlock = true;
                CollectableItems.itemPermanent[collectableNum] = true;
                CollectableItems.itemMoveVector[collectableNum] = new Vector3(0);
                CollectableItems.itemOriginPosition[collectableNum] = Game1.sceneryObjectPosition[2];
                CollectableItems.itemInitialType[collectableNum] = CollectableItems.itemType[collectableNum];

            }

            // delete a previously placed collectable item
            if (Kboard.RB == false && Kboard.LB == false) { RBLBPress = false; }
            // The bumpers pick which slot Y deletes, independently of the preview slot.
            if (Kboard.RB && RBLBPress == false && deleteCollectableNum < 39) { RBLBPress = true; deleteCollectableNum++; }
            if (Kboard.LB && RBLBPress == false && deleteCollectableNum > 0) { RBLBPress = true; deleteCollectableNum--; }

            if (Kboard.Y == false) { Yinterlock = false; }
            // Clearing the permanent and used flags frees the slot for the preview search again.
            if (Kboard.Y && Yinterlock == false)
            {
                Yinterlock = true;
                CollectableItems.itemPermanent[deleteCollectableNum] = false;
                CollectableItems.itemUsed[deleteCollectableNum] = false;
            }

            // Runs the collectable update from here while this mode is active.
            CollectableItems.MainItemsLoop();
        }
        /// <summary>
        /// Copies the camera position and angle on every call while A is held; ResetLevel restores
        /// the camera from these.
        /// </summary>
        private static void SetPlayerStartPosition()
        {
            if (Kboard.A)
            {
                playerStartPosition = Game1.cameraPosition;
                playerStartRotation = Camera.camAngle;
            }

        }
        /// <summary>
        /// A appends a respawn point at the camera and selects it. In robot pad mode the sticks
        /// then move and turn the selected point, B and X set its robot type, Y cycles its rank,
        /// and the bumpers step through the points.
        /// </summary>
        private static void RespawnPoints()
        {
            if (Kboard.A == false) { Ainterlock = false; }
            if (Kboard.A && Ainterlock == false && maxNumRespawnPoints < 99)
            {
                Ainterlock = true;
                maxNumRespawnPoints++;
                respawnCounter = maxNumRespawnPoints;
                // Placed 10 units above the camera with type 2 and the camera's camAngle2 as
                // rotation; the rank keeps whatever value the slot already holds.
                respawnPosition[maxNumRespawnPoints] = Game1.cameraPosition + new Vector3(0, 10, 0);
                respawnRotation[maxNumRespawnPoints] = (int)Camera.camAngle2;
                respawnRobotType[maxNumRespawnPoints] = 2;

            }

            if (Kboard.padMode == "robot")
            {
                // The three axes are added before the test, so opposite deflections can cancel.
                // LjoyX 0.6 with LjoyY -0.6 sums to 0, and nothing moves.
                if (Math.Abs(Kboard.LjoyX + Kboard.LjoyY + Kboard.RjoyY) > 0.5f)
                {
                    respawnPosition[respawnCounter].X += Kboard.LjoyX * 5;
                    respawnPosition[respawnCounter].Y += Kboard.RjoyY * 2;
                    respawnPosition[respawnCounter].Z += Kboard.LjoyY * 5;
                    // The index 0 marker follows 15 units below the moved point.
                    respawnPosition[0] = respawnPosition[respawnCounter] - new Vector3(0, 15, 0);
                }
                if (Math.Abs(Kboard.RjoyX) > 0.5f)
                {

                    // Truncation to int means only deflections of about 0.67 or more turn the
                    // point. For example, 0.8 gives 1.2, stored as 1 per call, while 0.6 gives
                    // 0.9, stored as 0.
                    respawnRotation[respawnCounter] += (int)(Kboard.RjoyX * 1.5f);
                    respawnRotation[0] = respawnRotation[respawnCounter];
                }
            }

            // change robot type
            if (Kboard.B == false) { Binterlock = false; }
            if (Kboard.X == false) { Xinterlock = false; }

            // Robot type stays within 1 to 4.
            if (Kboard.B && Binterlock == false && respawnRobotType[respawnCounter] < 4) { Binterlock = true; respawnRobotType[respawnCounter]++; }
            if (Kboard.X && Xinterlock == false && respawnRobotType[respawnCounter] > 1) { Xinterlock = true; respawnRobotType[respawnCounter]--; }

            // change robot rank
            if (Kboard.Y == false) { Yinterlock = false; }
            if (Kboard.A == false) { Ainterlock = false; }
            // Rank cycles 0, 1, 2, 3, 4 and back to 0, one step per press.
            if (Kboard.Y == true && Yinterlock == false) { Yinterlock = true; respawnRobotRank[respawnCounter]++; if (respawnRobotRank[respawnCounter] > 4) { respawnRobotRank[respawnCounter] = 0; } }

            // Releasing both bumpers clears the latch and restarts the repeat counter.
            if (Kboard.RB == false && Kboard.LB == false) { RBLBPress = false;  repeatCounter2 = 0; }
            // Holding the right trigger clears the latch on every call and counts 1 to 10, then 0.
            // A held bumper therefore steps once every 11 calls instead of once per press.
            if (Kboard.Rtrigger) { RBLBPress = false; repeatCounter2++; if (repeatCounter2 > 10){repeatCounter2 = 0;}}
            if (Kboard.RB && RBLBPress == false && repeatCounter2 == 0)
            {
                RBLBPress = true;
                if (respawnCounter < maxNumRespawnPoints) { respawnCounter++; }
                // Selecting a point refreshes the marker at index 0 from it.
                respawnPosition[0] = respawnPosition[respawnCounter] - new Vector3(0, 15, 0);
                respawnRotation[0] = respawnRotation[respawnCounter];
                respawnRobotType[0] = respawnRobotType[respawnCounter];
            }
            if (Kboard.LB && RBLBPress == false && repeatCounter2 == 0)
            {
                RBLBPress = true;
                if (respawnCounter > 1) { respawnCounter--; }
                respawnPosition[0] = respawnPosition[respawnCounter] - new Vector3(0, 15, 0);
                respawnRotation[0] = respawnRotation[respawnCounter];
                respawnRobotType[0] = respawnRobotType[respawnCounter];
            }
        }
        /// <summary>
        /// A inserts a new point just after the selected one instead of appending, shifting later
        /// points up one place. The bumpers step through points as in RespawnPoints.
        /// </summary>
        private static void InsertRespawnPoint()
        {
            if (Kboard.A == false) { Ainterlock = false; }
            if (Kboard.A && Ainterlock == false && maxNumRespawnPoints < 99)
            {
                Ainterlock = true;
                maxNumRespawnPoints++;
                respawnCounter++;
                // Shifts from the top down, so no entry is overwritten before it is copied.
                // Example: with 3 points and point 1 selected, the count becomes 4 and the
                // selection 2; entries 3 and 2 move to 4 and 3, and the new point is written at 2.
                for (byte i = maxNumRespawnPoints; i > respawnCounter; i--)
                {
                    respawnPosition[i] = respawnPosition[i - 1];
                    respawnRotation[i] = respawnRotation[i - 1];
                    respawnRobotType[i] = respawnRobotType[i - 1];
                    respawnRobotRank[i] = respawnRobotRank[i - 1];
                }
                respawnPosition[respawnCounter] = Game1.cameraPosition + new Vector3(0, 10, 0);

                respawnRotation[respawnCounter] = (int)Camera.camAngle2;

                respawnRobotType[respawnCounter] = 2;
                respawnRobotRank[respawnCounter] = 0;

            }

            // step through the numbers
            if (Kboard.RB == false && Kboard.LB == false) { RBLBPress = false; repeatCounter2 = 0; }
            if (Kboard.Rtrigger) { RBLBPress = false; repeatCounter2++; if (repeatCounter2 > 10) { repeatCounter2 = 0; } }
            if (Kboard.RB && RBLBPress == false && repeatCounter2 == 0)
            {
                RBLBPress = true;
                if (respawnCounter < maxNumRespawnPoints) { respawnCounter++; }
                respawnPosition[0] = respawnPosition[respawnCounter] - new Vector3(0, 15, 0);
                respawnRotation[0] = respawnRotation[respawnCounter];
                respawnRobotType[0] = respawnRobotType[respawnCounter];
            }
            if (Kboard.LB && RBLBPress == false && repeatCounter2 == 0)
            {
                RBLBPress = true;
                if (respawnCounter > 1) { respawnCounter--; }
                respawnPosition[0] = respawnPosition[respawnCounter] - new Vector3(0, 15, 0);
                respawnRotation[0] = respawnRotation[respawnCounter];
                respawnRobotType[0] = respawnRobotType[respawnCounter];
            }
        }
        /// <summary>
        /// Only acts on data blocks (type 4). B and X step the value between 101 and 127 and
        /// rewrite the block's grid cells straight away.
        /// </summary>
        private static void SetDataBlockData()
        {
            if (Game1.sceneryObjectType[objectNum] == 4)
            {
                if (Kboard.B == false) { Binterlock = false; }
                if (Kboard.X == false) { Xinterlock = false; }

                if (Kboard.B && Binterlock == false && Game1.sceneryAdditionalData[objectNum] < 127)
                {
                    Game1.sceneryAdditionalData[objectNum]++;
                    WriteDataBlockData();
                    Binterlock = true;
                }
                if (Kboard.X && Xinterlock == false && Game1.sceneryAdditionalData[objectNum] > 101)
                {
                    Game1.sceneryAdditionalData[objectNum]--;
                    WriteDataBlockData();
                    Xinterlock = true;
                }

            }
        }
        /// <summary>
        /// Fills the block's box in Game1.gameGrid with its data value. The centre cell is position
        /// plus 5, divided by 10, and the scale counts cells: X 1000 with scale 4 gives centre 100
        /// and cells 98 to 101. The locals pointx, pointy and pointz shadow the pointer fields and
        /// leave the pointer unchanged.
        /// </summary>
        private static void WriteDataBlockData()
        {
            // write new data
            int pointx = ((int)Game1.sceneryObjectPosition[objectNum].X + 5) / 10;
            int pointy = ((int)Game1.sceneryObjectPosition[objectNum].Y + 5) / 10;
            int pointz = ((int)Game1.sceneryObjectPosition[objectNum].Z + 5) / 10;
            int x1 = pointx - (int)Game1.sceneryObjectScale[objectNum].X / 2;
            int y1 = pointy - (int)Game1.sceneryObjectScale[objectNum].Y / 2;
            int z1 = pointz - (int)Game1.sceneryObjectScale[objectNum].Z / 2;
            int x2 = x1 + (int)Game1.sceneryObjectScale[objectNum].X - 1;
            int y2 = y1 + (int)Game1.sceneryObjectScale[objectNum].Y - 1;
            int z2 = z1 + (int)Game1.sceneryObjectScale[objectNum].Z - 1;
            for (pointy = y1; pointy <= y2; pointy++)
            {
                for (pointx = x1; pointx <= x2; pointx++)
                {
                    for (pointz = z1; pointz <= z2; pointz++)
                    {
                        // Values 101 to 127 fit an sbyte and stay apart from the negative solid
                        // codes, 0 for empty and 10 for waypoints.
                        Game1.gameGrid[pointx, pointy, pointz] = (sbyte)Game1.sceneryAdditionalData[objectNum];// stores the data value in the grid for reading
                    }
                }
            }
        }
        /// <summary>
        /// A turns a normal object (type 1) into a door through Doors.RegisterObjectAsDoor, once
        /// per press.
        /// </summary>
        private static void MakeObjectIntoADoor()
        {
            if (Kboard.A == false) { Ainterlock = false; }
            if (Kboard.A && Ainterlock == false && Game1.sceneryObjectType[objectNum] == 1)
            {
                Ainterlock = true;
                Doors.RegisterObjectAsDoor();
            }
        }
        /// <summary>
        /// A turns a normal object into a lock indicator (type 5) linked through its additional
        /// data to door 1, and B and X step the link between 1 and Doors.maxDoorNum. After each
        /// change it glows red, with emissive (10, 0, 0), if the linked door is locked, and green
        /// otherwise. Conversion needs at least one door.
        /// </summary>
        private static void MakeObjectIntoADoorLockIndicator()
        {
            if (Kboard.A == false) { Ainterlock = false; }
            if (Kboard.A && Ainterlock == false && Game1.sceneryObjectType[objectNum] == 1 && Doors.maxDoorNum > 0)
            {
                Ainterlock = true;
                Game1.sceneryObjectType[objectNum] = 5;
                Game1.sceneryObjectcolour[objectNum] = new Vector3(0.1f);
                Game1.sceneryAdditionalData[objectNum] = 1;
                if (Doors.doorLocked[Game1.sceneryAdditionalData[objectNum]])
                { Lighting.objectEmissiveColour[objectNum] = new Vector3(10, 0, 0); }
                else
                { Lighting.objectEmissiveColour[objectNum] = new Vector3(0, 10, 0); }

            }
            if (Kboard.B == false) { Binterlock = false; }
            if (Kboard.X == false) { Xinterlock = false; }
            if (Kboard.B && Binterlock == false && Game1.sceneryAdditionalData[objectNum] < Doors.maxDoorNum)
            {
                Game1.sceneryAdditionalData[objectNum]++;
                Binterlock = true;
                if (Doors.doorLocked[Game1.sceneryAdditionalData[objectNum]])
                { Lighting.objectEmissiveColour[objectNum] = new Vector3(10, 0, 0); }
                else
                { Lighting.objectEmissiveColour[objectNum] = new Vector3(0, 10, 0); }

            }
            if (Kboard.X && Xinterlock == false && Game1.sceneryAdditionalData[objectNum] > 1)
            {
                Game1.sceneryAdditionalData[objectNum]--;
                Xinterlock = true;
                if (Doors.doorLocked[Game1.sceneryAdditionalData[objectNum]])
                { Lighting.objectEmissiveColour[objectNum] = new Vector3(10, 0, 0); }
                else
                { Lighting.objectEmissiveColour[objectNum] = new Vector3(0, 10, 0); }

            }
        }
        /// <summary>
        /// A converts a normal object into a switch (type 6). A new switch slot records the object,
        /// the object's additional data holds the switch number, and the object starts dark with a
        /// red glow.
        /// </summary>
        private static void MakeObjectIntoASwitch()
        {
            if (Kboard.A == false) { Ainterlock = false; }
            if (Kboard.A && Ainterlock == false && Game1.sceneryObjectType[objectNum] == 1)
            {
                Ainterlock = true;
                Switches.maxSwitchNum++;
                Switches.switchObjectNum[Switches.maxSwitchNum] = (short)objectNum;
                Game1.sceneryObjectType[objectNum] = 6;
                Game1.sceneryObjectcolour[objectNum] = new Vector3(0.1f);
                Game1.sceneryAdditionalData[objectNum] = Switches.maxSwitchNum;
                Lighting.objectEmissiveColour[objectNum] = new Vector3(10, 0, 0);

            }
        }
        /// <summary>
        /// A toggles a pane object (model 11 or 12) between normal (type 1) and steel (type 7). Its
        /// cells in the grid are rewritten at once, -2 for steel and -1 for normal, without a full
        /// WriteCollision.
        /// </summary>
        private static void MakeASteelObject()
        {
            if (Kboard.A == false) { Ainterlock = false; }
            if (Kboard.A && Ainterlock == false && Game1.sceneryObjectType[objectNum] == 1)
            {
                if (Game1.loadModelnum[Game1.sceneryModelNum[objectNum]] == 11 || Game1.loadModelnum[Game1.sceneryModelNum[objectNum]] == 12)
                {
                    Ainterlock = true;
                    Game1.sceneryObjectType[objectNum] = 7;// type 7 is steel
                                                             // write collision
                    int pointx = ((int)Game1.sceneryObjectPosition[objectNum].X + 5) / 10;
                    int pointy = ((int)Game1.sceneryObjectPosition[objectNum].Y + 5) / 10;
                    int pointz = ((int)Game1.sceneryObjectPosition[objectNum].Z + 5) / 10;
                    int x1 = pointx - (int)Game1.sceneryObjectScale[objectNum].X / 2;
                    int y1 = pointy - (int)Game1.sceneryObjectScale[objectNum].Y / 2;
                    int z1 = pointz - (int)Game1.sceneryObjectScale[objectNum].Z / 2;
                    int x2 = x1 + (int)Game1.sceneryObjectScale[objectNum].X - 1;
                    int y2 = y1 + (int)Game1.sceneryObjectScale[objectNum].Y - 1;
                    int z2 = z1 + (int)Game1.sceneryObjectScale[objectNum].Z - 1;
                    // Clamped to the grid, 0 to 399 across and 0 to 49 in height, so a box that
                    // hangs over an edge is cut off there.
                    x1 = MathHelper.Clamp(x1, 0, 399);
                    y1 = MathHelper.Clamp(y1, 0, 49);
                    z1 = MathHelper.Clamp(z1, 0, 399);
                    x2 = MathHelper.Clamp(x2, 0, 399);
                    y2 = MathHelper.Clamp(y2, 0, 49);
                    z2 = MathHelper.Clamp(z2, 0, 399);
                    for (pointy = y1; pointy <= y2; pointy++)
                    {
                        for (pointx = x1; pointx <= x2; pointx++)
                        {
                            for (pointz = z1; pointz <= z2; pointz++)
                            {
                                Game1.gameGrid[pointx, pointy, pointz] = -2;

                            }
                        }
                    }
                }
            }

            // Runs after the conversion above in the same call. The latch set there stops this
            // branch from turning a freshly steeled object straight back to normal.
            if (Kboard.A && Ainterlock == false && Game1.sceneryObjectType[objectNum] == 7)
            {
                if (Game1.loadModelnum[Game1.sceneryModelNum[objectNum]] == 11 || Game1.loadModelnum[Game1.sceneryModelNum[objectNum]] == 12)
                {
                    Ainterlock = true;
                    Game1.sceneryObjectType[objectNum] = 1;// change back to normal object
                                                             // erase collision
                    int pointx = ((int)Game1.sceneryObjectPosition[objectNum].X + 5) / 10;
                    int pointy = ((int)Game1.sceneryObjectPosition[objectNum].Y + 5) / 10;
                    int pointz = ((int)Game1.sceneryObjectPosition[objectNum].Z + 5) / 10;
                    int x1 = pointx - (int)Game1.sceneryObjectScale[objectNum].X / 2;
                    int y1 = pointy - (int)Game1.sceneryObjectScale[objectNum].Y / 2;
                    int z1 = pointz - (int)Game1.sceneryObjectScale[objectNum].Z / 2;
                    int x2 = x1 + (int)Game1.sceneryObjectScale[objectNum].X - 1;
                    int y2 = y1 + (int)Game1.sceneryObjectScale[objectNum].Y - 1;
                    int z2 = z1 + (int)Game1.sceneryObjectScale[objectNum].Z - 1;
                    x1 = MathHelper.Clamp(x1, 0, 399);
                    y1 = MathHelper.Clamp(y1, 0, 49);
                    z1 = MathHelper.Clamp(z1, 0, 399);
                    x2 = MathHelper.Clamp(x2, 0, 399);
                    y2 = MathHelper.Clamp(y2, 0, 49);
                    z2 = MathHelper.Clamp(z2, 0, 399);
                    for (pointy = y1; pointy <= y2; pointy++)
                    {
                        for (pointx = x1; pointx <= x2; pointx++)
                        {
                            for (pointz = z1; pointz <= z2; pointz++)
                            {
                                Game1.gameGrid[pointx, pointy, pointz] = -1;

                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// The waypoint cursor is waypointPosition[0], and until the first waypoint exists it
        /// follows the pointer. A then drops the cursor to the floor and adds a waypoint 10 units
        /// below it if the cell under the cursor is empty. The arrow keys walk the cursor over the
        /// floor.
        /// </summary>
        private static void PlaceAWaypoint()
        {

            waypointTimer++;
            if (waypointTimer > 3) { waypointTimer = 0; }
            if (RobotAI.waypointMaxNum == 0) { RobotAI.waypointPosition[0] = Game1.sceneryObjectPosition[2]; }
            if (Kboard.A == false) { Ainterlock = false; }
            if (Kboard.A && Ainterlock == false && RobotAI.waypointMaxNum < 100)
            {
                Ainterlock = true;
                if (RobotAI.waypointMaxNum == 0)
                {
                    RobotAI.waypointPosition[0].Y = (RobotAI.waypointPosition[0].Y / 10) * 10 + 5;
                    sbyte block;
                    // Lowers the cursor 10 units at a time until the cell two below it is solid
                    // (negative); the first step always happens.
                    do
                    { RobotAI.waypointPosition[0].Y -= 10; block = Game1.gameGrid[(short)(RobotAI.waypointPosition[0].X / 10), (short)(RobotAI.waypointPosition[0].Y / 10) - 2, (short)(RobotAI.waypointPosition[0].Z / 10)]; }
                    while (block >= 0);

                }
                // A waypoint is added only if the cell below the cursor is empty, so it sits in
                // open space above the floor. The whole waypoint marking in the grid is rewritten
                // afterwards.
                if (Game1.gameGrid[(short)(RobotAI.waypointPosition[0].X / 10), (short)(RobotAI.waypointPosition[0].Y / 10) - 1, (short)(RobotAI.waypointPosition[0].Z / 10)] == 0)
                {
                    RobotAI.waypointMaxNum++;
                    RobotAI.waypointCounter = RobotAI.waypointMaxNum;
                    RobotAI.waypointPosition[RobotAI.waypointCounter] = RobotAI.waypointPosition[0];
                    RobotAI.waypointPosition[RobotAI.waypointCounter].Y += -10;
                    WriteWaypointGameGridData();
                }

            }
            // Arrow keys move the cursor on one call in four, and only while the cursor is above
            // height 20.
            if (waypointTimer == 1)
            {
                if (RobotAI.waypointPosition[0].Y > 20)
                {

                    if (Kboard.kbstate.IsKeyDown(Keys.Down)) { RobotAI.waypointPosition[0].Z += -10; }
                    if (Kboard.kbstate.IsKeyDown(Keys.Up)) { RobotAI.waypointPosition[0].Z += 10; }
                    if (Kboard.kbstate.IsKeyDown(Keys.Left)) { RobotAI.waypointPosition[0].X += -10; }
                    if (Kboard.kbstate.IsKeyDown(Keys.Right)) { RobotAI.waypointPosition[0].X += 10; }
                    // Climbs one cell if the cell below is solid and drops one if the cell two
                    // below is empty, so the cursor follows steps in the floor. For example,
                    // walking into a cell whose lower neighbour is -1 raises Y by 10.
                    if (Game1.gameGrid[(short)(RobotAI.waypointPosition[0].X / 10), (short)(RobotAI.waypointPosition[0].Y / 10) - 1, (short)(RobotAI.waypointPosition[0].Z / 10)] < 0) { RobotAI.waypointPosition[0].Y += 10; }
                    if (Game1.gameGrid[(short)(RobotAI.waypointPosition[0].X / 10), (short)(RobotAI.waypointPosition[0].Y / 10) - 2, (short)(RobotAI.waypointPosition[0].Z / 10)] == 0) { RobotAI.waypointPosition[0].Y -= 10; }

                }


            }
        }
        /// <summary>
        /// Moves the selected waypoint one cell per four calls with the arrow keys. Its two grid
        /// cells are cleared and it moves; it drops if the cell below is empty or rises if its own
        /// cell is normal wall (-1). The marker and number are then written back at the new place.
        /// </summary>
        private static void MoveAWaypoint()
        {
            // a waypoint once it has been placed can be moved on level editing mode

            waypointTimer++;
            if (waypointTimer > 3) { waypointTimer = 0; }

            if (waypointTimer == 1)
            {
                byte dir = 0;
                // Later checks win, so with several arrows held the priority is Right, Left, Up,
                // Down.
                if (Kboard.kbstate.IsKeyDown(Keys.Down)) { dir = 1; }
                if (Kboard.kbstate.IsKeyDown(Keys.Up)) { dir = 2; }
                if (Kboard.kbstate.IsKeyDown(Keys.Left)) { dir = 3; }
                if (Kboard.kbstate.IsKeyDown(Keys.Right)) { dir = 4; }
                if (dir > 0)
                {
                    Game1.gameGrid[(short)(RobotAI.waypointPosition[RobotAI.waypointCounter].X / 10), (short)(RobotAI.waypointPosition[RobotAI.waypointCounter].Y / 10), (short)(RobotAI.waypointPosition[RobotAI.waypointCounter].Z / 10)] = 0;
                    Game1.gameGrid[(short)(RobotAI.waypointPosition[RobotAI.waypointCounter].X / 10), (short)(RobotAI.waypointPosition[RobotAI.waypointCounter].Y / 10) + 1, (short)(RobotAI.waypointPosition[RobotAI.waypointCounter].Z / 10)] = 0;
                    if (dir == 1) { RobotAI.waypointPosition[RobotAI.waypointCounter].Z += -10; }
                    if (dir == 2) { RobotAI.waypointPosition[RobotAI.waypointCounter].Z += 10; }
                    if (dir == 3) { RobotAI.waypointPosition[RobotAI.waypointCounter].X += -10; }
                    if (dir == 4) { RobotAI.waypointPosition[RobotAI.waypointCounter].X += 10; }
                    if (Game1.gameGrid[(short)(RobotAI.waypointPosition[RobotAI.waypointCounter].X / 10), (short)(RobotAI.waypointPosition[RobotAI.waypointCounter].Y / 10) - 1, (short)(RobotAI.waypointPosition[RobotAI.waypointCounter].Z / 10)] == 0) { RobotAI.waypointPosition[RobotAI.waypointCounter].Y -= 10; }
                    if (Game1.gameGrid[(short)(RobotAI.waypointPosition[RobotAI.waypointCounter].X / 10), (short)(RobotAI.waypointPosition[RobotAI.waypointCounter].Y / 10), (short)(RobotAI.waypointPosition[RobotAI.waypointCounter].Z / 10)] == -1) { RobotAI.waypointPosition[RobotAI.waypointCounter].Y += 10; }
                    Game1.gameGrid[(short)(RobotAI.waypointPosition[RobotAI.waypointCounter].X / 10), (short)(RobotAI.waypointPosition[RobotAI.waypointCounter].Y / 10), (short)(RobotAI.waypointPosition[RobotAI.waypointCounter].Z / 10)] = 10;
                    Game1.gameGrid[(short)(RobotAI.waypointPosition[RobotAI.waypointCounter].X / 10), (short)(RobotAI.waypointPosition[RobotAI.waypointCounter].Y / 10) + 1, (short)(RobotAI.waypointPosition[RobotAI.waypointCounter].Z / 10)] = (sbyte)RobotAI.waypointCounter;

                }
            }



        }
        /// <summary>
        /// Marks each waypoint with 10 in its own cell and its number in the cell above. The paper
        /// trail scans recognise a waypoint by the 10 and read its number from above it. Numbers up
        /// to 100 fit the sbyte grid.
        /// </summary>
        public static void WriteWaypointGameGridData()
        {
            for (byte i = 1; i <= RobotAI.waypointMaxNum; i++)
            {
                Game1.gameGrid[(short)(RobotAI.waypointPosition[i].X / 10), (short)(RobotAI.waypointPosition[i].Y / 10), (short)(RobotAI.waypointPosition[i].Z / 10)] = 10;// waypoint
                Game1.gameGrid[(short)(RobotAI.waypointPosition[i].X / 10), (short)(RobotAI.waypointPosition[i].Y / 10) + 1, (short)(RobotAI.waypointPosition[i].Z / 10)] = (sbyte)i;// waypoint number
            }

        }
        /// <summary>
        /// Clears the paperTrail table for waypoints 1 to waypointMaxNum and puts -j at each [j,
        /// j]. In a column t, a nonzero entry marks a waypoint already linked towards t, and the -t
        /// on the diagonal seeds t itself.
        /// </summary>
        public static void InitializePaperTrailData()
        {

            for (byte j = 1; j <= RobotAI.waypointMaxNum; j++)
            {
                for (byte i = 1; i <= RobotAI.waypointMaxNum; i++)
                {
                    RobotAI.paperTrail[j, i] = 0;
                }
                RobotAI.paperTrail[j, j] = (sbyte)-j; // start to end
            }


        }
        /// <summary>
        /// Builds one target column, trailCount, per call and moves on one column each call,
        /// wrapping to 1 after waypointMaxNum. Starting from the target, each linked waypoint scans
        /// outward in four directions. Any waypoint it finds that is not yet linked gets the
        /// scanning waypoint's number, so following entries from any reached waypoint leads back to
        /// the target.
        /// </summary>
        public static void WritePaperTrailData2()
        {

            trailCount++;
            if (trailCount > RobotAI.waypointMaxNum) { Glass.glassSmashed = false; trailCount = 1; }
            // A random scan order, forward or backward through the waypoints, changes which
            // neighbour claims a waypoint first when two neighbours can reach it.
            if (rand.Next(2) == 0) { reverse = true; } else reverse = false;

            if (!reverse)
            {
                loopStart = 1;
                loopFinish = (sbyte)RobotAI.waypointMaxNum;
                loopDirection = 1;
            }
            else
            {
                loopStart = (sbyte)RobotAI.waypointMaxNum;
                loopFinish = 1;
                loopDirection = -1;
            }

            // Clears column trailCount. Writing the diagonal for every j also keeps the target's
            // own -t seed in this column.
            for (byte j = 1; j <= RobotAI.waypointMaxNum; j++)
            {

                RobotAI.paperTrail[j, trailCount] = 0;
                RobotAI.paperTrail[j, j] = (sbyte)-j; // start to end
            }


            // process 10 points down from the end waypoint until we find the closest waypoint
            sbyte dirX = 0, dirZ = 0;
            // Ten passes, each covering four directions over all waypoints. Links made earlier in
            // a pass can be scanned later in the same pass, so one pass can spread more than one
            // hop. Example: waypoint 1 at cell x 10 and waypoint 2 at x 15 in the same row on open
            // floor. Building column 1, the seed -1 at [1, 1] makes waypoint 1 scan; stepping +X
            // reaches the 10 marker at x 15, the cell above holds 2, and [2, 1] becomes 1.
            for (byte p = 1; p <= 10; p++)
            {
                for (byte d = 1; d <= 4; d++)
                {
                    //change coordinates according to direction
                    if (d == 1) { dirX = 0; dirZ = 1; }
                    if (d == 2) { dirX = 1; dirZ = 0; }
                    if (d == 3) { dirX = 0; dirZ = -1; }
                    if (d == 4) { dirX = -1; dirZ = 0; }



                    // Inclusive loop from loopStart to loopFinish. With no waypoints the end value
                    // equals the start, and the body never runs.
                    for (sbyte i = loopStart; i != loopFinish + loopDirection; i += loopDirection)
                    {

                        if (RobotAI.paperTrail[i, trailCount] != 0)
                        {
                            // starting position
                            short x = (short)((RobotAI.waypointPosition[i].X + 4) / 10);
                            short y = (short)((RobotAI.waypointPosition[i].Y + 4) / 10);
                            short z = (short)((RobotAI.waypointPosition[i].Z + 4) / 10);

                            // step outwards until a wall solid block is struck or we don't find the floor below


                            sbyte block = 0;
                            sbyte block2 = 0;

                            // Steps one cell at a time. Stepping stops on any cell that is neither
                            // empty (0) nor a door (-3), such as a wall or a waypoint marker, and
                            // also where the cell under the current one is not solid, so scans end
                            // at drops. Only a hit on a 10 marker links the waypoint named in the
                            // cell above it.
                            do
                            {

                                x += dirX;
                                z += dirZ;

                                // Adjusts the height at the new column, repeating until neither
                                // case applies: up one cell onto a solid step that has space above
                                // it, or down one cell where the floor drops by one cell.
                                do
                                {
                                    block = Game1.gameGrid[x, y, z];
                                    block2 = Game1.gameGrid[x, y - 1, z];

                                    if ((block == -1 || block == -2) && Game1.gameGrid[x, y + 1, z] == 0) { y++; }// if the block is higher than current - crawl higher
                                    else if (Game1.gameGrid[x, y - 1, z] == 0 && (Game1.gameGrid[x, y - 2, z] == -1 || Game1.gameGrid[x, y - 2, z] == -2)) { y--; }// if block lower than current - crawl lower
                                    else break;// if neither of the above happened, exit
                                }
                                while (true);

                                // stop at anything that is neither a space nor a door
                                if (block != 0 && block != -3) { break; }

                            }
                            while (block2 < 0);

                            // if a waypoint has been struck then we have found a trail point - store it
                            if (block == 10 && RobotAI.paperTrail[Game1.gameGrid[x, y + 1, z], trailCount] == 0) { RobotAI.paperTrail[Game1.gameGrid[x, y + 1, z], trailCount] = i; }
                        }

                    }
                }

            }
        }
        /// <summary>
        /// Spreads the same column-building search over calls. Each column is kept for 15 calls,
        /// and each call does a single pass over the four directions, so during those calls the
        /// column is only partly filled. When every column has been built, the waypoint order and
        /// direction order are chosen at random again.
        /// </summary>
        public static void WriteOnFlyPaperTrailData()
        {


            PTcycles++;

            if (PTcycles > 15)
            {
                PTcycles = 1;
                trailCount++;
                // The scan order and direction order change only when trailCount wraps, so one set
                // is used for a whole round of columns.
                if (trailCount > RobotAI.waypointMaxNum) { Glass.glassSmashed = false; trailCount = 1; if (rand.Next(2) == 0) { reverse = true; } else reverse = false; checkDirectionMode = (byte)rand.Next(4); }
                if (!reverse)
                {
                    loopStart = 1;
                    loopFinish = (sbyte)RobotAI.waypointMaxNum;
                    loopDirection = 1;
                }
                else
                {
                    loopStart = (sbyte)RobotAI.waypointMaxNum;
                    loopFinish = 1;
                    loopDirection = -1;
                }

                for (byte j = 1; j <= RobotAI.waypointMaxNum; j++)
                {

                    RobotAI.paperTrail[j, trailCount] = 0;
                    RobotAI.paperTrail[j, j] = (sbyte)-j; ;
                }


            }


            // process 10 points down from the end waypoint until we find the closest waypoint
            sbyte dirX = 0, dirZ = 0;

            // checkDirectionMode rotates the starting direction: mode 0 starts +Z, mode 1 starts
            // +X, mode 2 starts -Z and mode 3 starts -X, and each goes around in the same
            // sequence.
            for (byte d = 1; d <= 4; d++)
            {
                //change coordinates according to direction
                if (checkDirectionMode == 0)
                {
                    if (d == 1) { dirX = 0; dirZ = 1; }
                    if (d == 2) { dirX = 1; dirZ = 0; }
                    if (d == 3) { dirX = 0; dirZ = -1; }
                    if (d == 4) { dirX = -1; dirZ = 0; }
                }
                if (checkDirectionMode == 1)
                {
                    if (d == 1) { dirX = 1; dirZ = 0; }
                    if (d == 2) { dirX = 0; dirZ = -1; }
                    if (d == 3) { dirX = -1; dirZ = 0; }
                    if (d == 4) { dirX = 0; dirZ = 1; }
                }
                if (checkDirectionMode == 2)
                {
                    if (d == 1) { dirX = 0; dirZ = -1; }
                    if (d == 2) { dirX = -1; dirZ = 0; }
                    if (d == 3) { dirX = 0; dirZ = 1; }
                    if (d == 4) { dirX = 1; dirZ = 0; }
                }
                if (checkDirectionMode == 3)
                {
                    if (d == 1) { dirX = -1; dirZ = 0; }
                    if (d == 2) { dirX = 0; dirZ = 1; }
                    if (d == 3) { dirX = 1; dirZ = 0; }
                    if (d == 4) { dirX = 0; dirZ = -1; }
                }


                for (sbyte i = loopStart; i != loopFinish + loopDirection; i += loopDirection)
                {

                    if (RobotAI.paperTrail[i, trailCount] != 0)
                    {
                        // starting position
                        short x = (short)((RobotAI.waypointPosition[i].X + 4) / 10);
                        short y = (short)((RobotAI.waypointPosition[i].Y + 4) / 10);
                        short z = (short)((RobotAI.waypointPosition[i].Z + 4) / 10);

                        // step outwards until a wall solid block is struck or we don't find the floor below


                        sbyte block = 0;
                        sbyte block2 = 0;

                        do
                        {

                            x += dirX;
                            z += dirZ;

                            do
                            {
                                block = Game1.gameGrid[x, y, z];
                                block2 = Game1.gameGrid[x, y - 1, z];

                                if ((block == -1 || block == -2) && Game1.gameGrid[x, y + 1, z] == 0) { y++; }// if the block is higher than current - crawl higher
                                else if (Game1.gameGrid[x, y - 1, z] == 0 && (Game1.gameGrid[x, y - 2, z] == -1 || Game1.gameGrid[x, y - 2, z] == -2)) { y--; }// if block lower than current - crawl lower
                                else break;// if neither of the above happened, exit
                            }
                            while (true);

                            // stop at anything that is neither a space nor a door
                            if (block != 0 && block != -3) { break; }

                        }
                        while (block2 < 0);

                        // if a waypoint has been struck then we have found a trail point - store it
                        if (block == 10 && RobotAI.paperTrail[Game1.gameGrid[x, y + 1, z], trailCount] == 0) { RobotAI.paperTrail[Game1.gameGrid[x, y + 1, z], trailCount] = i; }
                    }
                }
            }
        }
        /// <summary>
        /// RB and LB step the selected waypoint within 1 to waypointMaxNum and put the cursor 10
        /// units above it. With the right trigger held, a held bumper repeats every 11 calls.
        /// </summary>
        public static void SelectAWaypoint()
        {
            if (Kboard.RB == false && Kboard.LB == false) { RBLBPress = false; repeatCounter2 = 0; }
            if (Kboard.Rtrigger) { RBLBPress = false; repeatCounter2++; if (repeatCounter2 > 10) { repeatCounter2 = 0; } }

            if (Kboard.RB && RBLBPress == false && repeatCounter2 == 0)
            {
                RBLBPress = true;
                if (RobotAI.waypointCounter < RobotAI.waypointMaxNum) { RobotAI.waypointCounter++; }
                RobotAI.waypointPosition[0] = RobotAI.waypointPosition[RobotAI.waypointCounter] + new Vector3(0, 10, 0);
            }
            if (Kboard.LB && RBLBPress == false && repeatCounter2 == 0)
            {
                RBLBPress = true;
                if (RobotAI.waypointCounter > 1) { RobotAI.waypointCounter--; }
                RobotAI.waypointPosition[0] = RobotAI.waypointPosition[RobotAI.waypointCounter] + new Vector3(0, 10, 0);
            }

        }
        /// <summary>
        /// Y shows the preview texture in the selected object's library slot, so every object
        /// sharing that slot shows it too. A either points every object using that slot at an
        /// existing slot that already holds textureNum, or, if none does, records textureNum for
        /// the slot itself and copies the preview texture into it. Both ways change all objects
        /// that shared the slot.
        /// </summary>
        private static void GlobalTextureChange()
        {
            if (Kboard.Y == false) { Yinterlock = false; }
            if (Kboard.Y && Yinterlock == false)
            {
                Yinterlock = true;
                Game1.textureLibrary[Game1.sceneryTextureNum[objectNum]] = Game1.tempTexture;
            }

            if (Kboard.A == false) { Ainterlock = false; }
            if (Kboard.A && Ainterlock == false)
            {
                Ainterlock = true;
                bool found = false;
                for (int i = 2; i < 51; i++)
                {
                    if (Game1.textureLoadNum[i] == textureNum)
                    {
                        found = true;
                        byte oldNum = Game1.sceneryTextureNum[objectNum];
                        // Only objects 10 to maxObjectNum are retargeted. The search limits slots
                        // to 2 to 50, which fit a byte.
                        for (short j = 10; j <= maxObjectNum; j++) { if (Game1.sceneryTextureNum[j] == oldNum) { Game1.sceneryTextureNum[j] = (byte)i; } }
                        break;
                    }
                }
                if (found == false)
                {
                    Game1.textureLoadNum[Game1.sceneryTextureNum[objectNum]] = textureNum;
                    Game1.textureLibrary[Game1.sceneryTextureNum[objectNum]] = Game1.tempTexture;
                }
                Game1.loopExitBool = false;
            }
        }
        /// <summary>
        /// Needs A with the right trigger held; B and X choose the level number first.
        /// </summary>
        public static void SaveLevel()
        {
            if (Kboard.A == false) { Ainterlock = false; }
            IncDecLevel();
            if (Kboard.A && Ainterlock == false && Kboard.Rtrigger)
            {
                Ainterlock = true;
                ResetLevel();// need to reset the level to save it
                // Set after ResetLevel, which also writes Game1.mode, so this value is the one
                // that remains.
                Game1.mode = 102;

            }

        }
        public static void LoadLevel()
        {
            if (Kboard.A == false) { Ainterlock = false; }
            IncDecLevel();
            if (Kboard.A && Ainterlock == false && Kboard.Rtrigger)
            {
                Ainterlock = true;
                // Only requests the load, by setting mode 105.
                Game1.mode = 105;
            }

        }
        /// <summary>
        /// B and X step loadLevelNum within 0 to 255, once per press.
        /// </summary>
        public static void IncDecLevel()
        {
            if (Kboard.X == false && Kboard.B == false) { Binterlock = false; Xinterlock = false; }
            if (Kboard.B == false) { Binterlock = false; }
            if (Kboard.B && Binterlock == false) { if (loadLevelNum < 255) { loadLevelNum++; } Binterlock = true; }
            if (Kboard.X == false) { Xinterlock = false; }
            if (Kboard.X && Xinterlock == false) { if (loadLevelNum > 0) { loadLevelNum--; } Xinterlock = true; }
        }
        /// <summary>
        /// RB and LB step the selection, and with the right trigger held they repeat every 3 calls.
        /// Before leaving an object, a used object above ground is shown again so the blink cannot
        /// leave it hidden, and an object still showing the preview texture in slot 1 has it
        /// committed by AutoWrite. The pointer then jumps to the newly selected object.
        /// </summary>
        public static void SelectObject()
        {
            if (Kboard.RB == false && Kboard.LB == false) { RBLBPress = false; repeatCounter2 = 0; }
            if (Kboard.Rtrigger) { RBLBPress = false; repeatCounter2++; if (repeatCounter2 > 2) { repeatCounter2 = 0; } }
            if (Kboard.RB && RBLBPress == false && repeatCounter2 == 0)
            {
                RBLBPress = true;
                if (Game1.sceneryObjectUsed[objectNum])
                {
                    if (Game1.sceneryObjectPosition[objectNum].Y > 0) { Camera.camClipping[objectNum] = false; }
                    if (Game1.sceneryTextureNum[objectNum] == 1) { AutoWrite(); }
                }
                oldObjectNum = objectNum;
                objectNum++;
                // In the light range mode the search skips to the next light (type 2). If no light
                // lies above, the index runs past maxObjectNum and is clamped back to it, which
                // may select an object that is not a light.
                if (editModeNum == 7) { do { if (Game1.sceneryObjectType[objectNum] == 2) { break; } objectNum++; } while (objectNum <= maxObjectNum); }
                if (objectNum > maxObjectNum) { objectNum = maxObjectNum; }
                pointxf = Game1.sceneryObjectPosition[objectNum].X;
                pointyf = Game1.sceneryObjectPosition[objectNum].Y;
                pointzf = Game1.sceneryObjectPosition[objectNum].Z;
                Game1.sceneryObjectPosition[2] = new Vector3(pointxf, pointyf, pointzf);
            }
            if (Kboard.LB && RBLBPress == false && repeatCounter2 == 0)
            {
                RBLBPress = true;
                if (Game1.sceneryObjectUsed[objectNum])
                {
                    if (Game1.sceneryObjectPosition[objectNum].Y > 0) { Camera.camClipping[objectNum] = false; }
                    if (Game1.sceneryTextureNum[objectNum] == 1) { AutoWrite(); }
                }
                oldObjectNum = objectNum;
                objectNum--;
                // Downwards, the search stops at 11, and the clamp keeps that lower bound.
                if (editModeNum == 7) { do { if (Game1.sceneryObjectType[objectNum] == 2) { break; } objectNum--; } while (objectNum >= 11); }
                if (objectNum < 11) { objectNum = 11; }
                pointxf = Game1.sceneryObjectPosition[objectNum].X;
                pointyf = Game1.sceneryObjectPosition[objectNum].Y;
                pointzf = Game1.sceneryObjectPosition[objectNum].Z;
                Game1.sceneryObjectPosition[2] = new Vector3(pointxf, pointyf, pointzf);
            }
        }
        /// <summary>
        /// Forces A down for one call to ApplyTexture so its load-or-reuse branch runs, then leaves
        /// A reading up for the rest of the call even if the button is held. It acts only while the
        /// A latch is clear.
        /// </summary>
        public static void AutoWrite()
        {
            Kboard.A = true;
            ApplyTexture();
            Kboard.A = false;
        }
        /// <summary>
        /// Steps the mode on each call where Game1.udlr is 2 (increase) or 1 (decrease), with a
        /// floor of 1.
        /// </summary>
        public static void ChangeMode()
        {
            if (Game1.udlr == 2) { editModeNum++; }
            if (Game1.udlr == 1) { editModeNum--; }
            if (editModeNum < 1) { editModeNum = 1; }
        }
        /// <summary>
        /// udlr 4 toggles gridlock and udlr 3 toggles scalelock, each once until udlr returns to 0.
        /// </summary>
        public static void GridLockScaleLock()
        {
            if (Game1.udlr == 0) { gridlockinterlock = false; scaleinterlock = false; }
            // Each toggle is two checks. The first one sets the latch, so the second cannot undo
            // it in the same call.
            if (Game1.udlr == 4 && gridlock == "Off" && gridlockinterlock == false) { gridlock = "On"; gridlockinterlock = true; }
            if (Game1.udlr == 4 && gridlock == "On" && gridlockinterlock == false) { gridlock = "Off"; gridlockinterlock = true; }

            if (Game1.udlr == 3 && scalelock == "Off" && scaleinterlock == false) { scalelock = "On"; scaleinterlock = true; }
            if (Game1.udlr == 3 && scalelock == "On" && scaleinterlock == false) { scalelock = "Off"; scaleinterlock = true; }
        }
        /// <summary>
        /// Clicking the right stick toggles fly mode, and turning it on also sets Game1.camy to
        /// 460. The latch makes the second check skip in the same call.
        /// </summary>
        public static void FlyMode()
        {
            if (Kboard.Rstick == false) { flyInterlock = false; }
            if (Kboard.Rstick && (fly == false) && flyInterlock == false) { flyInterlock = true; fly = true; Game1.camy = 460; }
            if (Kboard.Rstick && fly && flyInterlock == false) { flyInterlock = true; fly = false; }
        }
        /// <summary>
        /// B and X change the model number by 1, or by 50 with the right trigger held, within 11 to
        /// 347. The load-model preview is scaled to 0.5.
        /// </summary>
        public static void IncDecModelNum()
        {
            short steps = 1;
            // Recorded before any change, so Editor can detect a change in this call.
            oldmodelnum = modelNum;
            if (Kboard.Rtrigger) { steps = 50; }
            if (Kboard.B == false) { Binterlock = false; }
            if (Kboard.B && Binterlock == false) { modelNum += steps; if (modelNum > 347) { modelNum = 347; } Binterlock = true; }
            if (Kboard.X == false) { Xinterlock = false; }
            if (Kboard.X && Xinterlock == false) { modelNum -= steps; if (modelNum < 11) { modelNum = 11; } Xinterlock = true; }
            if (modelNum > 347) { Game1.sceneryObjectScale[3] = new Vector3(20); }
            else { Game1.sceneryObjectScale[3] = new Vector3(0.5f); }
            if (Kboard.Rtrigger) { Game1.sceneryObjectScale[3] = new Vector3(0.5f); }

        }
        /// <summary>
        /// B and X change textureNum by 1, or by 50 with the right trigger held, within 1 to 860.
        /// Each step raises textureChange and records the direction.
        /// </summary>
        public static void SelectTexture()
        {
            int steps = 1;
            if (Kboard.Rtrigger) { steps = 50; }
            if (Kboard.B == false) { Binterlock = false; }
            if (Kboard.B && Binterlock == false) { textureDirection = 1; textureNum += steps; if (textureNum > 860) { textureNum = 860; } Binterlock = true; textureChange = true; }
            if (Kboard.X == false) { Xinterlock = false; }
            if (Kboard.X && Xinterlock == false) { textureDirection = -1; textureNum -= steps; if (textureNum < 1) { textureNum = 1; } Xinterlock = true; textureChange = true; }
        }
        /// <summary>
        /// Y puts the preview texture on the selected object through library slot 1. A commits
        /// textureNum to the object: an existing slot from 2 to 50 holding that number is reused,
        /// otherwise the next slot is taken and the preview texture is copied into it.
        /// </summary>
        public static void ApplyTexture()
        {
            if (Kboard.Y == false) { Yinterlock = false; }
            if (Kboard.Y && Yinterlock == false)
            {
                Yinterlock = true;
                Game1.sceneryTextureNum[objectNum] = 1;
                Game1.textureLibrary[1] = Game1.tempTexture;
            }

            if (Kboard.A == false) { Ainterlock = false; }
            if (Kboard.A && Ainterlock == false)
            {
                Ainterlock = true;
                bool found = false;
                for (int i = 2; i < 51; i++)
                {
                    if (Game1.textureLoadNum[i] == textureNum)
                    {
                        found = true;
                        Game1.sceneryTextureNum[objectNum] = (byte)i;
                        break;
                    }
                }
                if (found == false)
                {
                    textureCounter++;
                    // textureCounter stops at 50, so once the library is full each new texture
                    // goes into slot 50 and replaces what was there. Slot 1 is the preview slot,
                    // so the first new texture goes into slot 2.
                    if (textureCounter > 50) { textureCounter = 50; }
                    if (textureCounter < 2) { textureCounter = 2; }
                    Game1.sceneryTextureNum[objectNum] = textureCounter;
                    Game1.textureLoadNum[textureCounter] = textureNum;
                    Game1.textureLibrary[textureCounter] = Game1.tempTexture;
                }
                Game1.loopExitBool = false;
            }
        }
        /// <summary>
        /// A commits the current object, marking it used and committing a previewed texture. It
        /// then appends a new type 1 object at the pointer with the chosen model. Only the used
        /// flag, model, position and type are set here; the other per-object arrays keep what that
        /// index already held.
        /// </summary>
        public static void CreateAnObject()
        {
            if (Kboard.A == false) { Ainterlock = false; }
            if (Kboard.A && Ainterlock == false)
            {
                Game1.sceneryObjectUsed[objectNum] = true;
                if (Game1.sceneryTextureNum[objectNum] == 1) { AutoWrite(); }
                maxObjectNum++;
                objectNum = maxObjectNum;
                Game1.sceneryObjectUsed[objectNum] = true;
                Ainterlock = true;
                bool found = false;
                // Reuses the model slot of any object from 10 to 59 that already shows modelNum.
                // Otherwise a new slot takes the model of the load-model preview in slot 3.
                for (int i = 10; i < 60; i++)
                {
                    if (Game1.loadModelnum[Game1.sceneryModelNum[i]] == modelNum)
                    {
                        found = true;
                        Game1.sceneryModelNum[objectNum] = Game1.sceneryModelNum[i];
                        break;
                    }
                }
                if (found == false)
                {
                    modelCounter++;
                    Game1.sceneryModel[modelCounter] = Game1.sceneryModel[3];
                    Game1.sceneryModelNum[objectNum] = (byte)modelCounter;
                    Game1.loadModelnum[modelCounter] = modelNum;
                }

                Game1.sceneryObjectUsed[objectNum] = true;
                Game1.sceneryObjectPosition[objectNum] = Game1.sceneryObjectPosition[2];
                Game1.sceneryObjectType[objectNum] = 1; //normal object
            }
        }
        /// <summary>
        /// A appends a data block at the pointer: plain cube model slot 5, type 4, half transparent
        /// with a green glow. It starts at data value 101, the lowest value SetDataBlockData
        /// allows. Its grid cells are written by WriteCollision, or when its value is stepped.
        /// </summary>
        public static void CreateADataBlock()
        {
            if (Kboard.A == false) { Ainterlock = false; }
            if (Kboard.A && Ainterlock == false)
            {
                Game1.sceneryObjectUsed[objectNum] = true;
                if (Game1.sceneryTextureNum[objectNum] == 1) { AutoWrite(); }
                maxObjectNum++;
                objectNum = maxObjectNum;
                Game1.sceneryObjectUsed[objectNum] = true;
                Ainterlock = true;


                Game1.sceneryModelNum[objectNum] = 5;// plain cube

                Game1.sceneryObjectUsed[objectNum] = true;
                Game1.sceneryObjectPosition[objectNum] = Game1.sceneryObjectPosition[2];
                Game1.sceneryObjectType[objectNum] = 4; //data block type = 4
                Game1.sceneryAlpha[objectNum] = 0.5f;
                Game1.sceneryObjectcolour[objectNum] = new Vector3(1);
                Lighting.objectEmissiveColour[objectNum] = new Vector3(0, 1, 0);
                Game1.sceneryAdditionalData[objectNum] = 101;// data value
                // Rebuilt because the alpha of 0.5 puts the block in the transparent list.
                CreateTransRenderOrderList2();

            }
        }
        /// <summary>
        /// A turns a pane (model 11 or 12) into glass, type 8, nearly clear and green. Its
        /// additional data records the thin axis: 0 if scale Z is 2, 1 for X, 2 for Y. The last
        /// match wins, and the old value stays if no axis is 2. The glass lookup arrays are then
        /// rebuilt.
        /// </summary>
        public static void MakeASheetOfGlass()
        {
            if (Kboard.A == false) { Ainterlock = false; }
            if (Kboard.A && Ainterlock == false)
            {
                if (Game1.loadModelnum[Game1.sceneryModelNum[objectNum]] == 11 || Game1.loadModelnum[Game1.sceneryModelNum[objectNum]] == 12)// if the object is a pane shape then convert it to glass
                {
                    Ainterlock = true;
                    Game1.sceneryAlpha[objectNum] = 0.15f;
                    Game1.sceneryObjectcolour[objectNum] = new Vector3(0, 1, 0);
                    Lighting.objectEmissiveColour[objectNum] = new Vector3(0);
                    Game1.sceneryObjectType[objectNum] = 8;// glass shape
                    if (Game1.sceneryObjectScale[objectNum].Z == 2) { Game1.sceneryAdditionalData[objectNum] = 0; }
                    if (Game1.sceneryObjectScale[objectNum].X == 2) { Game1.sceneryAdditionalData[objectNum] = 1; }
                    if (Game1.sceneryObjectScale[objectNum].Y == 2) { Game1.sceneryAdditionalData[objectNum] = 2; }
                    Glass.EraseGlassObjNumArray();
                    Glass.WriteGlassObjNumArray();
                }
            }
        }
        /// <summary>
        /// Y duplicates the selected object at the pointer. The glass arrays and transparent list
        /// are rebuilt because the copy may be glass or see-through.
        /// </summary>
        public static void CopyAnObject()
        {
            if (Kboard.Y == false) { Yinterlock = false; }
            if (Kboard.Y && Yinterlock == false)
            {
                Yinterlock = true;
                Copy();
                Glass.EraseGlassObjNumArray();
                Glass.WriteGlassObjNumArray();
                CreateTransRenderOrderList2();
            }
        }
        /// <summary>
        /// Appends a duplicate of the selected object at the integer pointer position and selects
        /// it. Doors are copied as normal objects, a light gets its own new light slot, and a
        /// switch raises the switch count. RepeatCopy also calls this after moving the pointer.
        /// </summary>
        public static void Copy()
        {
            Game1.sceneryObjectUsed[objectNum] = true;  // make the object being copied to be visable

            oldObjectNum = objectNum;
            maxObjectNum++;
            objectNum = maxObjectNum;
            Game1.sceneryObjectUsed[objectNum] = true;
            Game1.sceneryObjectPosition[objectNum] = new Vector3(pointx, pointy, pointz);

            Game1.sceneryModelNum[objectNum] = Game1.sceneryModelNum[oldObjectNum];
            Game1.sceneryObjectRotationY[objectNum] = Game1.sceneryObjectRotationY[oldObjectNum];
            Game1.sceneryObjectScale[objectNum] = Game1.sceneryObjectScale[oldObjectNum];
            Game1.sceneryObjectcolour[objectNum] = Game1.sceneryObjectcolour[oldObjectNum];
            Game1.sceneryAlpha[objectNum] = Game1.sceneryAlpha[oldObjectNum];
            Game1.sceneryObjectType[objectNum] = Game1.sceneryObjectType[oldObjectNum];
            if (Game1.sceneryObjectType[objectNum] == 3) { Game1.sceneryObjectType[objectNum] = 1; }// change to a normal model from the copied door model
            Lighting.objectEmissiveColour[objectNum] = Lighting.objectEmissiveColour[oldObjectNum];
            Game1.sceneryAdditionalData[objectNum] = Game1.sceneryAdditionalData[oldObjectNum];
            Game1.sceneryTextureNum[objectNum] = Game1.sceneryTextureNum[oldObjectNum];
            Game1.scenerySpecularPower[objectNum] = Game1.scenerySpecularPower[oldObjectNum];
            if (Game1.sceneryObjectType[oldObjectNum] == 2)
            {
                numOfLights++;
                // The copied light keeps the source's height but takes the pointer's X and Z.
                Lighting.lightingPosition[numOfLights] = new Vector3(pointx, Game1.sceneryObjectPosition[oldObjectNum].Y, pointz);
                // For lights, the additional data holds the light slot, so the source range is
                // read through it.
                Lighting.lightingRange[numOfLights] = Lighting.lightingRange[Game1.sceneryAdditionalData[oldObjectNum]];
                Game1.sceneryAdditionalData[objectNum] = numOfLights;
                Lighting.lightColour[numOfLights] = Lighting.objectEmissiveColour[oldObjectNum];
            }
            if (Game1.sceneryObjectType[oldObjectNum] == 6)
            {
                Switches.maxSwitchNum++;
                Switches.UpdateSwitchIndicators();
            }
        }
        /// <summary>
        /// With the right trigger held, A hides the selected object instead of removing it: it is
        /// marked unused and moved to Y -1000, and maxObjectNum is left as it is. A light object
        /// goes back to type 1, and its light gets range 10 and a black colour, which makes
        /// ResetLevel mark that light slot unused.
        /// </summary>
        public static void DeleteObject()
        {
            {
                if (Kboard.Rtrigger)
                {
                    if (Kboard.A == false) { Ainterlock = false; }
                    if (Kboard.A && Ainterlock == false)
                    {
                        Ainterlock = true;
                        Game1.sceneryObjectUsed[objectNum] = false; Game1.sceneryObjectPosition[objectNum].Y = -1000;
                        if (Game1.sceneryObjectType[objectNum] == 2)
                        {
                            Game1.sceneryObjectType[objectNum] = 1;
                            int lightNum = Game1.sceneryAdditionalData[objectNum];
                            Lighting.lightingRange[lightNum] = 10; Lighting.lightColour[lightNum] = new Vector3(0);
                        }
                    }

                }
            }
        }
        /// <summary>
        /// With the right trigger held, the sticks move the pointer 4 units per call at full
        /// deflection, past a 0.25 dead zone. With gridlock on, each axis is truncated and then cut
        /// to a multiple of 10: 1237.8 becomes 1230, and -7.5 becomes 0 because integer division
        /// rounds toward zero.
        /// </summary>
        public static void MoveThePointer()
        {
            if (Kboard.Rtrigger)
            {
                if (Math.Abs(Kboard.LjoyX) > 0.25f) { pointxf += Kboard.LjoyX * 4; }
                if (Math.Abs(Kboard.RjoyY) > 0.25f) { pointyf += Kboard.RjoyY * 4; }
                if (Math.Abs(Kboard.LjoyY) > 0.25f) { pointzf += Kboard.LjoyY * 4; }
            }
            pointx = (int)pointxf;
            pointy = (int)pointyf;
            pointz = (int)pointzf;
            if (gridlock == "On") { pointx = (int)pointxf / 10 * 10; pointy = (int)pointyf / 10 * 10; pointz = (int)pointzf / 10 * 10; }

            // Slot 2 holds the pointer, and the creation routines read it as the placement
            // position.
            Game1.sceneryObjectPosition[2] = new Vector3(pointx, pointy, pointz);
        }
        /// <summary>
        /// With the left trigger released, the accumulators track the object's current position in
        /// whole units. Holding the trigger moves them 1.5 per call, or 4 with gridlock on, and
        /// writes the result to the object, snapped to 10 if gridlock is on. Example with gridlock:
        /// X 1000 at full right gives 1004, 1008, 1012, so the object stays at 1000 for two calls
        /// and then jumps to 1010.
        /// </summary>
        public static void MoveObject()
        {

            if (Kboard.Ltrigger == false) { x = (int)Game1.sceneryObjectPosition[objectNum].X; y = (int)Game1.sceneryObjectPosition[objectNum].Y; z = (int)Game1.sceneryObjectPosition[objectNum].Z; }
            if (Kboard.Ltrigger == true)
            {
                if (gridlock == "Off")
                {
                    if (Math.Abs(Kboard.LjoyX) > 0.25) { x += Kboard.LjoyX * 1.5f; }
                    if (Math.Abs(Kboard.RjoyY) > 0.25) { y += Kboard.RjoyY * 1.5f; }
                    if (Math.Abs(Kboard.LjoyY) > 0.25) { z += Kboard.LjoyY * 1.5f; }
                }
                else
                {
                    if (Math.Abs(Kboard.LjoyX) > 0.25) { x += Kboard.LjoyX * 4; }
                    if (Math.Abs(Kboard.RjoyY) > 0.25) { y += Kboard.RjoyY * 4; }
                    if (Math.Abs(Kboard.LjoyY) > 0.25) { z += Kboard.LjoyY * 4; }
                }

                float xx = x;
                float yy = y;
                float zz = z;
                if (gridlock == "On") { xx = (int)x / 10 * 10; yy = (int)y / 10 * 10; zz = (int)z / 10 * 10; }
                Game1.sceneryObjectPosition[objectNum] = new Vector3(xx, yy, zz);  //moves the current object
                // A light carries its light slot along with it, and a door's start height is
                // updated for every door entry that refers to it.
                if (Game1.sceneryObjectType[objectNum] == 2)
                {
                    Lighting.lightingPosition[Game1.sceneryAdditionalData[objectNum]] = Game1.sceneryObjectPosition[objectNum];
                }

                if (Game1.sceneryObjectType[objectNum] == 3 && Doors.maxDoorNum > 0)
                {
                    for (byte i = 1; i <= Doors.maxDoorNum; i++) { if (Doors.doorObjectNumber[i] == objectNum) { Doors.doorStartYposition[i] = (short)Game1.sceneryObjectPosition[objectNum].Y; } }
                }
            }

        }
        /// <summary>
        /// With the right trigger released, the angle is read back from the object in whole
        /// degrees. While the trigger is held, one degree is added or removed once per cycle of 12
        /// - 10 × deflection calls: full deflection steps every 2 calls, 0.5 every 7 calls.
        /// </summary>
        public static void RotateObject()
        {
            {
                if (Kboard.Rtrigger == false) { rotationAngle = (int)MathHelper.ToDegrees(Game1.sceneryObjectRotationY[objectNum]); rotationCounter = 0; }
                if (Kboard.Rtrigger == true)
                {
                    if (Kboard.LjoyX > 0.1f) { rotationCounter++; if (rotationCounter > (11 - Math.Abs(Kboard.LjoyX) * 10)) { rotationCounter = 0; } if (rotationCounter == 1) { rotationAngle += 1; } }
                    if (Kboard.LjoyX < -0.1f) { rotationCounter++; if (rotationCounter > (11 - Math.Abs(Kboard.LjoyX) * 10)) { rotationCounter = 0; } if (rotationCounter == 1) { rotationAngle -= 1; } }
                    Game1.sceneryObjectRotationY[objectNum] = MathHelper.ToRadians(rotationAngle);
                }
            }
        }
        /// <summary>
        /// With the right trigger held and scalelock off, each axis changes by up to 0.005 per
        /// call. With scalelock on, the axis is truncated and 2 whole units are added or removed
        /// once per 21 calls while a stick is past 0.5; a fresh push acts at once. Example: X 3.7
        /// pushed right becomes 5.
        /// </summary>
        public static void ScaleAnObject()
        {
            {
                if (Kboard.Rtrigger == true)
                {
                    if (scalelock == "Off")
                    {
                        Game1.sceneryObjectScale[objectNum].X += Kboard.LjoyX * 0.005f;
                        Game1.sceneryObjectScale[objectNum].Y += Kboard.RjoyY * 0.005f;
                        Game1.sceneryObjectScale[objectNum].Z += Kboard.LjoyY * 0.005f;
                    }
                    if (scalelock == "On")
                    {
                        if ((Math.Abs(Kboard.LjoyX) > 0.5) || (Math.Abs(Kboard.LjoyY) > 0.5) || (Math.Abs(Kboard.RjoyY) > 0.5))
                        {
                            scaleCounter++;
                            if (scaleCounter > 20) { scaleCounter = 0; }
                            if (scaleCounter == 1)
                            {
                                if (Kboard.LjoyX > 0.5) { Game1.sceneryObjectScale[objectNum].X = (int)Game1.sceneryObjectScale[objectNum].X + 2; }
                                if (Kboard.LjoyX < -0.5) { Game1.sceneryObjectScale[objectNum].X = (int)Game1.sceneryObjectScale[objectNum].X - 2; }
                                if (Kboard.LjoyY > 0.5) { Game1.sceneryObjectScale[objectNum].Z = (int)Game1.sceneryObjectScale[objectNum].Z + 2; }
                                if (Kboard.LjoyY < -0.5) { Game1.sceneryObjectScale[objectNum].Z = (int)Game1.sceneryObjectScale[objectNum].Z - 2; }
                                if (Kboard.RjoyY > 0.5) { Game1.sceneryObjectScale[objectNum].Y = (int)Game1.sceneryObjectScale[objectNum].Y + 2; }
                                if (Kboard.RjoyY < -0.5) { Game1.sceneryObjectScale[objectNum].Y = (int)Game1.sceneryObjectScale[objectNum].Y - 2; }
                            }
                        }
                        else { scaleCounter = 0; }
                    }
                }
            }
        }
        /// <summary>
        /// Places the load-model preview 100 units from the camera, at camAngle2 minus 20 degrees
        /// and 30 units below the camera height.
        /// </summary>
        public static void PositionLoadModel()
        {

            model3X = ((float)Math.Sin(MathHelper.ToRadians(Camera.camAngle2 - 20)) * 100) + Game1.camx;
            model3Z = ((float)Math.Cos(MathHelper.ToRadians(Camera.camAngle2 - 20)) * 100) + Game1.camz;
            Game1.sceneryObjectPosition[3] = new Vector3(model3X, Camera.camy2 - 30, model3Z);

        }
        /// <summary>
        /// Over each 30-call cycle the selected object is hidden at call 25 and shown again at 30,
        /// so it blinks off for 5 calls. It is shown again only if it is used and above ground.
        /// </summary>
        public static void FlashTheSelectedObject()
        {
            flashCounter++;
            if (flashCounter == 30) { if ((Game1.sceneryObjectPosition[objectNum].Y > 0) && Game1.sceneryObjectUsed[objectNum]) { Camera.camClipping[objectNum] = false; } flashCounter = 0; }// switch on the current selected object on
            if (flashCounter == 25) { Camera.camClipping[objectNum] = true; } // switch off the current selected object
        }
        /// <summary>
        /// With the right trigger held, left stick Y, left stick X and right stick Y add up to 0.01
        /// per call to red, green and blue. Values stop at 0 but have no upper limit.
        /// </summary>
        public static void ColourObject()
        {
            if (Kboard.Rtrigger == true)
            {
                Game1.sceneryObjectcolour[objectNum].X += Kboard.LjoyY * 0.01f;
                if (Game1.sceneryObjectcolour[objectNum].X < 0) { Game1.sceneryObjectcolour[objectNum].X = 0; }
                Game1.sceneryObjectcolour[objectNum].Y += Kboard.LjoyX * 0.01f;
                if (Game1.sceneryObjectcolour[objectNum].Y < 0) { Game1.sceneryObjectcolour[objectNum].Y = 0; }
                Game1.sceneryObjectcolour[objectNum].Z += Kboard.RjoyY * 0.01f;
                if (Game1.sceneryObjectcolour[objectNum].Z < 0) { Game1.sceneryObjectcolour[objectNum].Z = 0; }
            }
        }
        /// <summary>
        /// Same mapping as ColourObject, applied to the glow colour; for a light object, its light
        /// colour and diffuse colour follow the glow.
        /// </summary>
        public static void EmissiveColourObject()
        {
            if (Kboard.Rtrigger == true)
            {
                Lighting.objectEmissiveColour[objectNum].X += Kboard.LjoyY * 0.01f;
                if (Lighting.objectEmissiveColour[objectNum].X < 0) { Lighting.objectEmissiveColour[objectNum].X = 0; }
                Lighting.objectEmissiveColour[objectNum].Y += Kboard.LjoyX * 0.01f;
                if (Lighting.objectEmissiveColour[objectNum].Y < 0) { Lighting.objectEmissiveColour[objectNum].Y = 0; }
                Lighting.objectEmissiveColour[objectNum].Z += Kboard.RjoyY * 0.01f;
                if (Lighting.objectEmissiveColour[objectNum].Z < 0) { Lighting.objectEmissiveColour[objectNum].Z = 0; }
                if (Game1.sceneryObjectType[objectNum] == 2)
                {
                    Lighting.lightColour[Game1.sceneryAdditionalData[objectNum]] = Lighting.objectEmissiveColour[objectNum];
                    Game1.sceneryObjectcolour[objectNum] = Lighting.objectEmissiveColour[objectNum];
                }
            }
        }
        /// <summary>
        /// Left stick Y changes alpha by up to 0.01 per call within 0.01 to 1, so alpha never
        /// reaches 0.
        /// </summary>
        public static void Alpha()
        {
            if (Kboard.Rtrigger == true)
            {
                Game1.sceneryAlpha[objectNum] += Kboard.LjoyY * 0.01f;
                if (Game1.sceneryAlpha[objectNum] > 1) { Game1.sceneryAlpha[objectNum] = 1; }
                if (Game1.sceneryAlpha[objectNum] < 0.01f) { Game1.sceneryAlpha[objectNum] = 0.01f; }
            }
        }
        /// <summary>
        /// Left stick Y changes the specular value by up to 0.01 per call within 0 to 1.
        /// </summary>
        public static void SpecularPower()
        {
            if (Kboard.Rtrigger == true)
            {
                Game1.scenerySpecularPower[objectNum] += Kboard.LjoyY * 0.01f;
                if (Game1.scenerySpecularPower[objectNum] > 1) { Game1.scenerySpecularPower[objectNum] = 1; }
                if (Game1.scenerySpecularPower[objectNum] < 0) { Game1.scenerySpecularPower[objectNum] = 0; }
            }
        }
        /// <summary>
        /// Only for lights. Past 0.5 on left stick Y, the range moves 2 units per call, with a
        /// floor of 10 and no ceiling.
        /// </summary>
        public static void LightRange()
        {
            if (Game1.sceneryObjectType[objectNum] == 2 && Kboard.Rtrigger)
            {
                if (Kboard.LjoyY > 0.5f) { Lighting.lightingRange[Game1.sceneryAdditionalData[objectNum]] += 2; }
                if (Kboard.LjoyY < -0.5f) { Lighting.lightingRange[Game1.sceneryAdditionalData[objectNum]] -= 2; }
                if (Lighting.lightingRange[Game1.sceneryAdditionalData[objectNum]] < 10) { Lighting.lightingRange[Game1.sceneryAdditionalData[objectNum]] = 10; }
            }
        }
        /// <summary>
        /// A appends a light at the pointer: a new light slot with range 200, and a cube object
        /// (model slot 4, type 2) whose additional data holds the slot. The last assignment sets
        /// the light's colour from the object's white glow, so a new light starts white whatever
        /// was set before.
        /// </summary>
        public static void MakeLight()
        {

            if (Kboard.A == false) { Ainterlock = false; }

            if (Kboard.A && Ainterlock == false)
            {
                Ainterlock = true;
                numOfLights++;

                Game1.sceneryObjectUsed[objectNum] = true;
                maxObjectNum++;
                objectNum = maxObjectNum;
                Game1.sceneryObjectUsed[objectNum] = true;
                Game1.sceneryModelNum[objectNum] = 4;// cube model
                Game1.sceneryObjectPosition[objectNum] = Game1.sceneryObjectPosition[2];
                Game1.sceneryObjectType[objectNum] = 2; //light type
                Game1.sceneryAdditionalData[objectNum] = numOfLights;
                Lighting.lightingRange[numOfLights] = 200;
                Lighting.lightUsed[numOfLights] = true;
                Lighting.lightColour[numOfLights] = Game1.sceneryObjectcolour[objectNum];
                Lighting.lightingPosition[numOfLights] = Game1.sceneryObjectPosition[2];
                Game1.sceneryObjectScale[objectNum] = new Vector3(1);
                Game1.sceneryObjectcolour[objectNum] = new Vector3(1);
                Lighting.objectEmissiveColour[objectNum] = new Vector3(1);
                Lighting.lightColour[Game1.sceneryAdditionalData[objectNum]] = Lighting.objectEmissiveColour[objectNum];

            }
        }
        /// <summary>
        /// With the right trigger held, B and X change the repeat distance by 10 per press, with a
        /// floor of 10. The latches clear whether or not the trigger is held.
        /// </summary>
        public static void AdjustRepeatDistance()
        {
            if (Kboard.B == false) { Binterlock = false; }
            if (Kboard.X == false) { Xinterlock = false; }
            if ((Kboard.Rtrigger))
            {

                if (Kboard.B && Binterlock == false) { Binterlock = true; repeatDistance += 10; }
                if (Kboard.X && Xinterlock == false) { Xinterlock = true; repeatDistance -= 10; if (repeatDistance < 10) { repeatDistance = 10; } }
            }
        }
        /// <summary>
        /// With Y released, the pointer moves as usual. With Y and the right trigger held, every 26
        /// calls the pointer jumps repeatDistance along each stick axis pushed past 0.5, snapped to
        /// 10, and the selected object is copied there. Example: distance 100, pointer X 2000,
        /// stick right gives copies at 2100, 2200 and so on.
        /// </summary>
        public static void RepeatCopy()
        {
            if (Kboard.Y == false) { MoveThePointer(); }
            if (Kboard.Y && Kboard.Rtrigger)
            {
                repeatCounter++;
                if (repeatCounter > 25)
                {
                    repeatCounter = 0;
                    pointx = (int)pointxf;
                    pointy = (int)pointyf;
                    pointz = (int)pointzf;
                    pointx = (int)pointxf / 10 * 10; pointy = (int)pointyf / 10 * 10; pointz = (int)pointzf / 10 * 10;
                    if (Kboard.LjoyX > 0.5f) { pointxf += repeatDistance; }
                    if (Kboard.LjoyX < -0.5f) { pointxf -= repeatDistance; }
                    if (Kboard.LjoyY > 0.5f) { pointzf += repeatDistance; }
                    if (Kboard.LjoyY < -0.5f) { pointzf -= repeatDistance; }
                    if (Kboard.RjoyY > 0.5f) { pointyf += repeatDistance; }
                    if (Kboard.RjoyY < -0.5f) { pointyf -= repeatDistance; }
                    // Copy reads these integer fields, so they must be updated before it runs.
                    pointx = (int)pointxf / 10 * 10; pointy = (int)pointyf / 10 * 10; pointz = (int)pointzf / 10 * 10;
                    Game1.sceneryObjectPosition[2] = new Vector3(pointx, pointy, pointz);
                    // Each copy becomes the selected object, so the next copy duplicates it.
                    if ((Math.Abs(Kboard.LjoyX) > 0.5f) || (Math.Abs(Kboard.RjoyY) > 0.5f) || (Math.Abs(Kboard.LjoyY) > 0.5f)) { Copy(); }
                }
            }
        }
        /// <summary>
        /// Rebuilds the whole grid. It clears the grid, then writes every used object or data block
        /// whose model is 11 or 12, renumbering doors in object order. Cell codes are -1 normal, -2
        /// steel, -3 door, and the data value for data blocks; other types with those models leave
        /// their cells empty. Waypoint marks are cleared too and come back through
        /// WriteWaypointGameGridData, which ResetLevel calls.
        /// </summary>
        public static void WriteCollision()
        {

            EraseCollisionData();
            // Door numbers are rebuilt from scratch, so they follow object order.
            Doors.maxDoorNum = 0;
            for (short i = 10; i <= maxObjectNum; i++)
            {
                if (Game1.sceneryObjectUsed[i] || Game1.sceneryObjectType[i] == 4)
                {

                    if (Game1.loadModelnum[Game1.sceneryModelNum[i]] == 11 || Game1.loadModelnum[Game1.sceneryModelNum[i]] == 12)
                    {
                        if (Game1.sceneryObjectType[i] == 3)
                        {
                            Doors.maxDoorNum++;
                            Doors.doorObjectNumber[Doors.maxDoorNum] = i;
                            Doors.doorStartYposition[Doors.maxDoorNum] = (short)Game1.sceneryObjectPosition[i].Y;
                        }

                        // write collision

                        short pointx = (short)((Game1.sceneryObjectPosition[i].X + 5) / 10);
                        short pointy = (short)((Game1.sceneryObjectPosition[i].Y + 5) / 10);
                        short pointz = (short)((Game1.sceneryObjectPosition[i].Z + 5) / 10);
                        short x1 = (short)(pointx - Game1.sceneryObjectScale[i].X / 2);
                        short y1 = (short)(pointy - Game1.sceneryObjectScale[i].Y / 2);
                        short z1 = (short)(pointz - Game1.sceneryObjectScale[i].Z / 2);
                        short x2 = (short)(x1 + Game1.sceneryObjectScale[i].X - 1);
                        short y2 = (short)(y1 + Game1.sceneryObjectScale[i].Y - 1);
                        short z2 = (short)(z1 + Game1.sceneryObjectScale[i].Z - 1);
                        x1 = (short)MathHelper.Clamp((float)x1, 0, 399);
                        y1 = (short)MathHelper.Clamp((float)y1, 0, 49);
                        z1 = (short)MathHelper.Clamp((float)z1, 0, 399);
                        x2 = (short)MathHelper.Clamp((float)x2, 0, 399);
                        y2 = (short)MathHelper.Clamp((float)y2, 0, 49);
                        z2 = (short)MathHelper.Clamp((float)z2, 0, 399);
                        for (pointy = y1; pointy <= y2; pointy++)
                        {
                            for (pointx = x1; pointx <= x2; pointx++)
                            {
                                for (pointz = z1; pointz <= z2; pointz++)
                                {

                                    if (Game1.sceneryObjectType[i] == 1) { Game1.gameGrid[pointx, pointy, pointz] = -1; }
                                    if (Game1.sceneryObjectType[i] == 7) { Game1.gameGrid[pointx, pointy, pointz] = -2; }// steel wall
                                    if (Game1.sceneryObjectType[i] == 3) { Game1.gameGrid[pointx, pointy, pointz] = -3; }
                                    if (Game1.sceneryObjectType[i] == 4) { Game1.gameGrid[pointx, pointy, pointz] = (sbyte)Game1.sceneryAdditionalData[i]; }
                                }
                            }
                        }

                    }

                }


            }

        }
        /// <summary>
        /// Zeroes all 400 by 50 by 400 cells, eight million writes, then rebuilds the boundary
        /// shell.
        /// </summary>
        public static void EraseCollisionData()
        {
            for (int i = 0; i < 50; i++)
            {
                for (int j = 0; j < 400; j++)
                {
                    for (int k = 0; k < 400; k++)
                    {
                        Game1.gameGrid[j, i, k] = 0;
                    }
                }
            }

            InitializeWallsFloorCeiling();
        }
        /// <summary>
        /// Writes -99 into a shell two cells thick: heights 0, 1, 48 and 49, and the two outermost
        /// cells on each side in X and Z. The paper trail scans stop on any nonzero cell other than
        /// a door and only climb onto -1 or -2, so a scan that reaches the shell stops there.
        /// </summary>
        public static void InitializeWallsFloorCeiling()
        {
            // red ceiling

            for (int i = 0; i < 400; i++)
            {
                for (int j = 0; j < 400; j++)
                {
                    Game1.gameGrid[i, 0, j] = -99;
                    Game1.gameGrid[i, 1, j] = -99;
                    Game1.gameGrid[i, 48, j] = -99;
                    Game1.gameGrid[i, 49, j] = -99;
                }
            }



            // purple walls
            for (int i = 0; i < 400; i++)
            {
                for (int k = 0; k < 50; k++)
                {
                    Game1.gameGrid[i, k, 0] = -99;
                    Game1.gameGrid[i, k, 1] = -99;
                    Game1.gameGrid[i, k, 398] = -99;
                    Game1.gameGrid[i, k, 399] = -99;
                    Game1.gameGrid[0, k, i] = -99;
                    Game1.gameGrid[1, k, i] = -99;
                    Game1.gameGrid[398, k, i] = -99;
                    Game1.gameGrid[399, k, i] = -99;
                }
            }

        }

        /// <summary>
        /// Flags object i when the next object, i + 1, is used and draws identically: same model,
        /// alpha, colours, texture, scale and rotation. Types 5, 6 and 8 are never flagged, and
        /// maxObjectNum itself is not visited. Example: objects 20 to 22 identical and 23 different
        /// gives 20 and 21 true, 22 false.
        /// </summary>
        public static void WriteObjectRepeatDrawArray()
        {
            for (short i = 10; i < maxObjectNum; i++)
            {
                short j = (short)(i + 1);
                if (Game1.sceneryObjectType[i] != 5 && Game1.sceneryObjectType[i] != 6 && Game1.sceneryObjectType[i] != 8) // Do not allow repeat for trigger zones , switch indicators and glass
                {
                    if (Game1.sceneryModelNum[j] == Game1.sceneryModelNum[i] &&
                    Game1.sceneryObjectUsed[j] &&
                    Game1.sceneryObjectUsed[i] &&
                    Game1.sceneryAlpha[j] == Game1.sceneryAlpha[i] &&
                    Game1.sceneryObjectcolour[j] == Game1.sceneryObjectcolour[i] &&
                    Lighting.objectEmissiveColour[j] == Lighting.objectEmissiveColour[i] &&
                    Game1.sceneryTextureNum[j] == Game1.sceneryTextureNum[i] &&
                    Game1.sceneryObjectScale[j] == Game1.sceneryObjectScale[i] &&
                    Game1.sceneryObjectRotationY[j] == Game1.sceneryObjectRotationY[i])
                    { Game1.objectRepeatDraw[i] = true; }
                    else
                    { Game1.objectRepeatDraw[i] = false; }
                }
                else { Game1.objectRepeatDraw[i] = false; }
            }
        }
        /// <summary>
        /// Clears the same range the writer covers, 10 to maxObjectNum - 1.
        /// </summary>
        public static void EraseObjectRepeatDrawArray()
        {
            for (short i = 10; i < maxObjectNum; i++)
            {
                Game1.objectRepeatDraw[i] = false;
            }
        }
        /// <summary>
        /// Works only while A is held on an object that is not a light. Adding the right trigger
        /// copies the object's specular, colour, glow and alpha into the clipboard, and on every
        /// call the clipboard is written back to the object, so A alone pastes. Holding A while
        /// moving through objects pastes onto each object selected.
        /// </summary>
        public static void CopyColour()
        {
            if (Kboard.A && Game1.sceneryObjectType[objectNum] != 2)
            {
                if (Kboard.Rtrigger)
                {
                    specularPower = Game1.scenerySpecularPower[objectNum];
                    objectColour = Game1.sceneryObjectcolour[objectNum];
                    emissiveColour = Lighting.objectEmissiveColour[objectNum];
                    alpha = Game1.sceneryAlpha[objectNum];
                }
                Game1.scenerySpecularPower[objectNum] = specularPower;
                Game1.sceneryObjectcolour[objectNum] = objectColour;
                Lighting.objectEmissiveColour[objectNum] = emissiveColour;
                Game1.sceneryAlpha[objectNum] = alpha;
            }
        }
        /// <summary>
        /// Sets the object's texture slot to 0 on every call while A is held.
        /// </summary>
        public static void RemoveTexture()
        {
            if (Kboard.A)
            {
                Game1.sceneryTextureNum[objectNum] = 0;
            }

        }
        /// <summary>
        /// Fills the transparent render list with objects whose alpha is 0.99 or less, excluding
        /// glass. Entries are grouped by model slot 1 to 30, skipping slots with no loaded model,
        /// and data blocks are listed only in edit mode.
        /// </summary>
        public static void CreateTransRenderOrderList()
        {
            maxNumTransObjects = 0;
            for (byte j = 1; j < 31; j++)
            {
                if (Game1.loadModelnum[j] > 0)
                {
                    for (short i = 10; i <= maxObjectNum; i++)
                    {
                        if (Game1.sceneryModelNum[i] == j && Game1.sceneryAlpha[i] <= 0.99f && Game1.sceneryObjectType[i] != 8)
                        {
                            if (editMode) { maxNumTransObjects++; Game1.renderListTrans[maxNumTransObjects] = i; }
                            else { if (Game1.sceneryObjectType[i] != 4) { maxNumTransObjects++; Game1.renderListTrans[maxNumTransObjects] = i; } }//data blocks are not included in gameplay mode trans render list
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same selection as CreateTransRenderOrderList but without the model grouping or the
        /// loaded-model check, so objects appear in index order.
        /// </summary>
        public static void CreateTransRenderOrderList2()
        {
            maxNumTransObjects = 0;
            for (short i = 10; i <= maxObjectNum; i++)
            {
                if (Game1.sceneryAlpha[i] <= 0.99f && Game1.sceneryObjectType[i] != 8)
                {
                    if (editMode) { maxNumTransObjects++; Game1.renderListTrans[maxNumTransObjects] = i; }
                    else { if (Game1.sceneryObjectType[i] != 4) { maxNumTransObjects++; Game1.renderListTrans[maxNumTransObjects] = i; } }//data blocks are not included in gameplay mode trans render list
                }
            }
        }
        /// <summary>
        /// Hides lights and data blocks (types 2 and 4) and objects 1, 2 and 3, among them the
        /// pointer (2) and the load-model preview (3). ShowEditorObjects undoes this for the same
        /// objects.
        /// </summary>
        public static void HideEditorObjects()
        {
            for (short i = 10; i <= maxObjectNum; i++)
            {
                if (Game1.sceneryObjectType[i] == 2 || Game1.sceneryObjectType[i] == 4)
                { Game1.sceneryObjectUsed[i] = false; }
            }
            Game1.sceneryObjectUsed[1] = false; Game1.sceneryObjectUsed[2] = false; Game1.sceneryObjectUsed[3] = false;
        }
        public static void ShowEditorObjects()
        {
            for (short i = 10; i <= maxObjectNum; i++)
            {
                if (Game1.sceneryObjectType[i] == 2 || Game1.sceneryObjectType[i] == 4)
                { Game1.sceneryObjectUsed[i] = true; }
            }
            Game1.sceneryObjectUsed[1] = true; Game1.sceneryObjectUsed[2] = true; Game1.sceneryObjectUsed[3] = true;
        }

        /// <summary>
        /// Restores a level to its start, in order: view distances and fog, derived grid and render
        /// data, paper trails, camera, collectables, effects, doors, robots and per-level tweaks,
        /// player health and ammo, lights and matrices; it then sets Game1.mode. Clearing editMode
        /// first makes the transparent list rebuilt below leave out data blocks.
        /// </summary>
        public static void ResetLevel()
        {

            editMode = false;
            Game1.endSequence = false;
            Game1.drawDistance = 1500;
            // Level 11 uses a draw distance of 3100 and has no gravity; other levels use 1500 with
            // gravity.
            if (loadLevelNum == 11) { Game1.drawDistance = 3100; Game1.gravityEnabled = false; } // test level has long sight lines so needs a long draw distance
            else { Game1.gravityEnabled = true; }
            if (loadLevelNum == 7 || loadLevelNum == 8)
            {
                Game1.projectionDrawDistance = (short)(Game1.drawDistance + 1000); // the projection needs to be slightly larger than the draw distance otherwise clipping errors occur
                Game1.clipDistance = (short)(Game1.drawDistance * 0.75f);
                ;// clipping distances start ramping up to maximum draw distance
            }
            else
            {
                Game1.projectionDrawDistance = Game1.drawDistance; // the projection needs to be slightly larger than the draw distance otherwise clipping errors occur
                Game1.clipDistance = (short)(Game1.drawDistance * 0.75f); ;// clipping distances start ramping up to maximum draw distance
            }
            // Projection far plane from the draw distance, with Camera.zoom as the field of view
            // in degrees.
            Game1.projectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(Camera.zoom), Game1.aspectRatio, 1.0f, Game1.projectionDrawDistance);
            // Fog starts 400 and ends 200 inside the draw distance, so 1100 and 1300 at 1500;
            // level 9 starts its fog at 100.
            Game1.fogStartOrigin = (short)(Game1.drawDistance - 400);

            Game1.fogEnd = (short)(Game1.drawDistance - 200);
            if (loadLevelNum == 9) { Game1.fogStartOrigin = 100; }

            Glass.EraseGlassObjNumArray();
            Glass.WriteGlassObjNumArray();
            CreateTransRenderOrderList2();
            // Waypoint marks go back into the grid before the paper trail scans, which look for
            // them.
            WriteWaypointGameGridData();
            // Sets a forward scan order; WritePaperTrailData2 picks its own order on each call.
            loopStart = 1;
            loopFinish = (sbyte)RobotAI.waypointMaxNum;
            loopDirection = 1;
            if (loadLevelNum > 1)
            {
                InitializePaperTrailData();
                // 100 calls advance trailCount through 100 consecutive columns, so with at most
                // 100 waypoints every target column is built at least once.
                for (byte i = 0; i < 100; i++) { WritePaperTrailData2(); }
            }



            // Camera position, heights and angles come from the saved player start.
            Game1.cameraPosition = playerStartPosition;
            Game1.camx = playerStartPosition.X; Game1.camy = playerStartPosition.Y; Camera.camy2 = Game1.camy; Game1.camz = playerStartPosition.Z;

            Camera.camAngle = playerStartRotation; Camera.camAngle2 = Camera.camAngle; Camera.camAngle3 = 0; Camera.camAngle4 = 0;
            Camera.Position();

            // Bullet holes and debris are cleared only for levels above 1, as are paper trails and
            // robots.
            if (loadLevelNum > 1) { Gun.ResetAllBulletHolesAndDebris(); }

            Switches.ResetAllSwitches();

            // Restores all 40 collectable slots: permanent items return to their origin with their
            // initial type, and the rest are switched off.
            for (byte i = 0; i < 40; i++)
            {

                CollectableItems.itemType[i] = CollectableItems.itemInitialType[i];
                CollectableItems.itemScale[i] = 1;
                CollectableItems.itemCountdownTimer[i] = 0;
                if (CollectableItems.itemPermanent[i]) { CollectableItems.itemUsed[i] = true; CollectableItems.itemPosition[i] = CollectableItems.itemOriginPosition[i]; } else { CollectableItems.itemUsed[i] = false; }
            }

            for (byte i = 0; i < 3; i++) { Smoke.smokeOriginActive[i] = false; }
            for (byte i = 0; i < 60; i++) { Smoke.smokeActive[i] = false; }
            for (byte i = 0; i < 10; i++) { Gun.bulletSmokeUsed[i] = false; }

            Doors.ResetAllDoorsToClosed(); Doors.ResetAllDoorLocks();

            if (loadLevelNum > 1)
            {
                RobotAI.respawnPointCounter = 0;
                // Robot i uses light slot 60 + i, which is turned off before the robot respawns.
                for (byte i = 1; i <= Game1.robots; i++)
                {
                    Lighting.lightUsed[i + 60] = false; Lighting.lightInScene[i + 60] = false;
                    RobotAI.respawnBotNum = i;
                    RobotAI.Respawn2();

                }

                RobotAI.InitializeRobotWaypointDestinations2();
            }
            for (byte i = 0; i < 8; i++) { LevelModifier.gameLogic[i] = false; }
            LevelModifier.byteVar1 = 0; LevelModifier.byteVar2 = 0; LevelModifier.floatVar1 = 0; LevelModifier.timer = 0; LevelModifier.seconds = 60;
            LevelModifier.spaceCam = false;
            if (loadLevelNum == 9) // shuffle texture arrangement on level 9
            {
                // Picks three different numbers from 282 to 286, retrying on a clash. Each choice
                // turns on gameLogic entry (number minus 282) and gives object 287, 288 or 289 the
                // texture of the object with that number. Example: choices 284, 282 and 286 set
                // gameLogic 2, 0 and 4.
                short[] order = new short[3];
                for (byte j = 0; j < 3; j++)
                {
                    bool duplicate;
                    do
                    {
                        order[j] = (short)(rand.Next(5) + 282);
                        duplicate = false;
                        for (byte k = 0; k < 3; k++)
                        {
                            if (k != j) { if (order[j] == order[k]) { duplicate = true; break; } }
                        }
                    }
                    while (duplicate);
                    LevelModifier.gameLogic[order[j] - 282] = true;
                    Game1.sceneryTextureNum[j + 287] = Game1.sceneryTextureNum[order[j]];
                }
            }

            if (loadLevelNum == 10)
            {
                Lighting.lightUsed[3] = false; Lighting.lightUsed[6] = false; Lighting.lightUsed[7] = false; Lighting.lightUsed[8] = false; Lighting.lightUsed[9] = false; Lighting.lightUsed[10] = false; Lighting.lightUsed[11] = false; Lighting.lightUsed[12] = false;// engine room lights
                Lighting.lightColour[3] = new Vector3(1);
                for (byte i = 6; i <= 12; i++) { Lighting.lightColour[i] = new Vector3(1); }
                Game1.sceneryObjectcolour[334] = new Vector3(1, 0, 0);
                Lighting.objectEmissiveColour[334] = new Vector3(1, 0, 0);
                Game1.sceneryObjectScale[125] = new Vector3(0);
                Lighting.lightingPosition[4] = new Vector3(1900, 150, 3350);
                Lighting.lightColour[4] = new Vector3(1);
            }
            if (loadLevelNum == 11)
            {

                LevelModifier.byteVar1 = Game1.numLaraBots;

                Game1.sceneryObjectUsed[316] = false;

                for (short i = 312; i < 316; i++)
                { Lighting.objectEmissiveColour[i] = new Vector3(0, 1, 0); }

                Lighting.lightColour[2] = new Vector3(0.34f, 0.5f, 0.3f);
                Lighting.lightColour[3] = new Vector3(0.5f, 0.17f, 0.17f);
                Lighting.lightColour[4] = new Vector3(0.5f);
                Lighting.lightColour[5] = new Vector3(1);
                Lighting.lightColour[6] = new Vector3(0.127f, 0.5f, 0.5f);
                Lighting.lightColour[7] = new Vector3(1);
                Lighting.lightColour[8] = new Vector3(1);
                Lighting.lightColour[9] = new Vector3(1);
                Lighting.lightColour[10] = new Vector3(1);
                Lighting.lightColour[11] = new Vector3(1);
                Lighting.lightColour[12] = new Vector3(0.5f);
                Lighting.lightColour[12] = new Vector3(1);
            }
            Doors.DoorsEnabled = true;
            // Player state goes back to full: health 100, fixed ammo with four clips per gun, and
            // no grenades.
            Gun.playerHealth = 100; Audio.health = 100f; Game1.playerDeadOrDying = false; Game1.playerDying = false; Game1.playerDead = false;

            Gun.ammo[1] = 40; Gun.ammo[2] = 50; Gun.ammo[3] = 12; Gun.ammo[4] = 99; Gun.ammo[5] = 40;
            Gun.clips[1] = 4; Gun.clips[2] = 4; Gun.clips[3] = 4; Gun.clips[4] = 4; Gun.clips[5] = 4;
            Gun.gunNumUsed[0] = 1; Gun.gunNumUsed[1] = 0; Gun.gunYnum = 0; Gun.SetGunParameters();
            Grenade.grenades = 0;

            Game1.infoModelColour[5] = new Vector3(0.2f, 0.2f, 0);// red health bar
            Game1.infoModelColour[6] = new Vector3(0.2f, 0.2f, 0);// red health bar
            Game1.sceneryObjectUsed[9] = true;
            OverlayDisplay.CalculateTheAmmoDigitsToBeDisplayed();
            Game1.infoModelScale[1].X = -0.3f;
            Game1.infoModelColour[1].Y = 1;
            Game1.infoModelColour[1].X = 0;

            // Light slots 0 to 60 are on when any colour channel exceeds 0.01, so lights deleted
            // with a black colour stay off; slots 61 to 99 start off.
            for (byte i = 0; i < 61; i++)
            {
                if (Lighting.lightColour[i].X > 0.01f || Lighting.lightColour[i].Y > 0.01f || Lighting.lightColour[i].Z > 0.01f) { Lighting.lightUsed[i] = true; }
                else { Lighting.lightUsed[i] = false; }
            }
            for (byte i = 61; i < 100; i++) { Lighting.lightUsed[i] = false; }  // slots 61 to 99 are reserved for temp lights
            // Slots 97 to 99 get range 600 and are marked as in the scene while their used flags
            // stay off. Slots 97 and 98 are orange, and 99 keeps its colour.
            Lighting.lightInScene[97] = true;
            Lighting.lightingRange[97] = 600;
            Lighting.lightColour[97] = new Vector3(1, 0.5f, 0);
            Lighting.lightInScene[98] = true;
            Lighting.lightingRange[98] = 600;
            Lighting.lightColour[98] = new Vector3(1, 0.5f, 0);
            Lighting.lightInScene[99] = true;
            Lighting.lightingRange[99] = 600;

            // Recounted after all the light flags above are final.
            Lighting.lightsInScene = 0;
            Lighting.GetNumberOfLightsInScene();
            // Level 11 turns off a set of lights after the count, marks every slot as in the scene
            // and lowers the ambient light to 0.15.
            if (loadLevelNum == 11)
            {
                //switch off lights
                Lighting.lightUsed[2] = false; Lighting.lightUsed[3] = false; Lighting.lightUsed[4] = false; Lighting.lightUsed[13] = false; Lighting.lightUsed[8] = false; Lighting.lightUsed[9] = false; Lighting.lightUsed[10] = false; Lighting.lightUsed[11] = false; Lighting.lightUsed[12] = false;
                // switch all lights used on
                for (byte i = 0; i < 100; i++) { Lighting.lightInScene[i] = true; }
                Lighting.ambientLight = new Vector3(0.15f);
            }

            // Repeat-draw flags are built only for levels above 1.
            if (loadLevelNum > 1) { WriteObjectRepeatDrawArray(); }
            // Camera, gun and lighting matrices are recalculated after the camera has been moved
            // to the start.
            Camera.CameraClipping1();
            Camera.CameraClipping2();
            Camera.CalculateCameraRotationMatrix();
            Gun.CalculateTheGunRotationMatrix();
            Gun.PositionTheGun();
            Lighting.CalculateSceneryLighting();
            Lighting.CalculateRobotlighting();
            Lighting.CalculateGunLighting();
            // The sky shows on level 4 and on levels 10 and up.
            if (loadLevelNum == 4 || loadLevelNum > 9) { Game1.skyEnabled = true; }
            else { Game1.skyEnabled = false; }
            if (loadLevelNum == 11) { LARA.InitializeLARA(); }
            // Clears A so later checks in this call do not read the press that triggered the
            // reset.
            Kboard.A = false;
            Game1.displayLoading = false;
            Game1.displayYouAreDead = false;
            // A fresh start goes to mode 104 with the continue prompt; a restart goes to mode 107.
            if (levelRestart == false)
            {
                Game1.displayAtoContinue = true;
                Game1.mode = 104;
            }
            else
            {
                Game1.mode = 107;

            }

        }
        /// <summary>
        /// Draws the editor HUD in one sprite batch: a title with a drop shadow, then object and
        /// level details in editing modes other than 18, and extra lines for waypoints, ambient
        /// light, fog colour and the robot animation modes.
        /// </summary>
        public static void DisplayEditMode()
        {
            Game1.spriteBatch.Begin();
            string ems = Convert.ToString(editModeNum);
            string ons = Convert.ToString(objectNum);
            string mds = Convert.ToString(modelNum);
            string pxs = Convert.ToString(pointx);
            string pys = Convert.ToString(pointy);
            string pzs = Convert.ToString(pointz);
            // Shows the pointer position while the newest object is selected, and the object's own
            // position otherwise.
            if (objectNum != maxObjectNum) { pxs = Convert.ToString(Game1.sceneryObjectPosition[objectNum].X); pys = Convert.ToString(Game1.sceneryObjectPosition[objectNum].Y); pzs = Convert.ToString(Game1.sceneryObjectPosition[objectNum].Z); }
            string description = "";
            if (editModeNum == 1) { description = "Move / Make / Copy"; }
            if (editModeNum == 2) { description = "Scale"; }
            if (editModeNum == 3) { description = "Rotate"; }
            if (editModeNum == 4) { description = "Colour / Texture"; }
            if (editModeNum == 5) { description = "Alpha Transparency"; }
            if (editModeNum == 6) { description = "Make Light"; }
            if (editModeNum == 7) { description = "Light Range"; }
            if (editModeNum == 8) { description = "Repeat Copy"; }
            if (editModeNum == 9) { description = "Emmisive Colour"; }
            if (editModeNum == 10) { description = "Write Collision"; }
            if (editModeNum == 11) { description = "Specular Power"; }
            if (editModeNum == 12) { description = "Copy Colours A+Rtrig then A"; }
            if (editModeNum == 13) { description = "Remove Texture"; }
            if (editModeNum == 14) { description = "Delete Object"; }
            if (editModeNum == 15) { description = "Global Texture"; }
            if (editModeNum == 16) { description = "Unlock All Doors"; }
            if (editModeNum == 17) { description = "Jump Enabled"; }
            if (editModeNum == 18) { description = "Place a Waypoint"; }
            if (editModeNum == 19) { description = "Make Object a Door"; }
            if (editModeNum == 20) { description = "Make a Data Object"; }
            if (editModeNum == 21) { description = "Set Data Object Data"; }
            if (editModeNum == 22) { description = "A enable   B disable  X resetY  Doors"; }
            if (editModeNum == 23) { description = "Respawn Points"; }
            if (editModeNum == 24) { description = "Insert a Respawn Point"; }
            if (editModeNum == 25) { description = "Move a Waypoint"; }
            if (editModeNum == 26) { description = "Make a Door Lock Light"; }
            if (editModeNum == 27) { description = "Make a Switch"; }
            if (editModeNum == 28) { description = "Make Object a Glass Sheet"; }
            if (editModeNum == 29) { description = "Make a Collectable"; }
            if (editModeNum == 30) { description = "Make Object Steel"; }
            string ls = Convert.ToString(loadLevelNum);
            if (editModeNum == 31) { description = "Save Level " + ls; }
            if (editModeNum == 32) { description = "Load Level " + ls; }
            if (editModeNum == 34) { description = "Ambient Light"; }
            if (editModeNum == 35) { description = "Fog Colour"; }
            if (editModeNum == 36) { description = "Set Player Start Position"; }
            if (editModeNum == 37) { description = "Play Mode On"; }
            if (editModeNum == 38) { description = "Play Mode Off"; }
            if (editModeNum == 40) { description = "Animate Robot"; }
            if (editModeNum == 41) { description = "Lock Positions"; }
            if (editModeNum == 42) { description = "Pull Joints"; }
            if (editModeNum == 43) { description = "Record Frame"; }
            if (editModeNum == 44) { description = "Playback Frame"; }
            if (editModeNum == 45) { description = "Walking"; }
            if (editModeNum == 46) { description = "Left Arm to Fire Pos"; }
            if (editModeNum == 47) { description = "Both Arms to Fire Pos"; }

            Vector2 pos = new Vector2(Game1.xCentre - 502, Game1.yCentre - 342);
            // The black copy is drawn first, 2 pixels up and to the left, so the green title drawn
            // next sits on top of its shadow.
            Game1.spriteBatch.DrawString(Game1.fontB, "EDIT MODE", pos, Color.Black, 0, FontOrigin, 0.2f, SpriteEffects.None, 0.5f); // shadow
            pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 340);
            Game1.spriteBatch.DrawString(Game1.fontB, "EDIT MODE  " + ems + "  "  + description, pos, Color.LawnGreen, 0, FontOrigin, 0.2f, SpriteEffects.None, 0.5f);
            // In mode 18 only the title and the waypoint lines are shown.
            if (editModeNum < 40 && editModeNum != 18)
            {

                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 320);
                Game1.spriteBatch.DrawString(Game1.fontB, "Level  " + ls, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 300);
                Game1.spriteBatch.DrawString(Game1.fontB, "Object  " + ons, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 280);
                Game1.spriteBatch.DrawString(Game1.fontB, "Model  " + mds, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 240);
                Game1.spriteBatch.DrawString(Game1.fontB, "Gridlock  " + gridlock, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 220);
                Game1.spriteBatch.DrawString(Game1.fontB, "Scalelock  " + scalelock, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                // Position, scale and the placed texture number appear only in modes below 9.
                if (editModeNum < 9)
                {


                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 200);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Position X  " + pxs, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 180);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Position Y  " + pys, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 160);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Position Z  " + pzs, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                    string xss = Convert.ToString(Game1.sceneryObjectScale[objectNum].X);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 140);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Scale X  " + xss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                    xss = Convert.ToString(Game1.sceneryObjectScale[objectNum].Y);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 120);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Scale Y  " + xss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                    xss = Convert.ToString(Game1.sceneryObjectScale[objectNum].Z);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 100);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Scale Z  " + xss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);

                    // Looks up the object's library slot in textureLoadNum to show the texture
                    // number that slot holds.
                    xss = Convert.ToString(Game1.textureLoadNum[Game1.sceneryTextureNum[objectNum]]);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 260);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Texture Number  " + xss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                }
                // modelCounter starts at 9, so this is the number of model slots allocated.
                string hss = Convert.ToString((modelCounter - 9));
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 260);
                Game1.spriteBatch.DrawString(Game1.fontB, "Models in Library  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);




                hss = Convert.ToString((int)MathHelper.ToDegrees(Game1.sceneryObjectRotationY[objectNum]));
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 80);
                Game1.spriteBatch.DrawString(Game1.fontB, "Rotation Y  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                hss = Convert.ToString(Game1.sceneryObjectcolour[objectNum]);
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 60);
                Game1.spriteBatch.DrawString(Game1.fontB, "Diffuse Colour  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                hss = Convert.ToString(Game1.sceneryAlpha[objectNum]);
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 40);
                Game1.spriteBatch.DrawString(Game1.fontB, "Alpha  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                hss = Convert.ToString(Game1.sceneryObjectType[objectNum]);
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre - 20);
                Game1.spriteBatch.DrawString(Game1.fontB, "Object Type  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);

                if (Game1.sceneryObjectType[objectNum] == 2)
                {
                    hss = Convert.ToString(Game1.sceneryAdditionalData[objectNum]);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 220);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Light Number  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                    hss = Convert.ToString(Lighting.lightingRange[Game1.sceneryAdditionalData[objectNum]]);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 240);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Light Range  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                }

                if (Game1.sceneryObjectType[objectNum] == 3)
                {
                    if (Doors.maxDoorNum > 0)
                    {
                        // Finds which door entry refers to this object; door numbers change
                        // whenever WriteCollision rebuilds them.
                        for (byte i = 1; i <= Doors.maxDoorNum; i++)
                        {
                            if (Doors.doorObjectNumber[i] == objectNum)
                            {
                                hss = Convert.ToString(i);
                                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 220);
                                Game1.spriteBatch.DrawString(Game1.fontB, "Door Number  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                            }
                        }
                    }
                }
                if (Game1.sceneryObjectType[objectNum] == 4)
                {
                    hss = Convert.ToString(Game1.sceneryAdditionalData[objectNum]);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 240);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Data Value  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                }
                if (Game1.sceneryObjectType[objectNum] == 5)
                {
                    hss = Convert.ToString(Game1.sceneryAdditionalData[objectNum]);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 240);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Link to Door  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                }
                if (Game1.sceneryObjectType[objectNum] == 6)
                {
                    if (Doors.maxDoorNum > 0)
                    {
                        for (byte i = 1; i <= Switches.maxSwitchNum; i++)
                        {
                            if (Switches.switchObjectNum[i] == objectNum)
                            {
                                hss = Convert.ToString(i);
                                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 220);
                                Game1.spriteBatch.DrawString(Game1.fontB, "Switch Number  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                            }
                        }
                    }
                }
                if (Game1.sceneryObjectType[objectNum] == 7)
                {
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 300);
                    Game1.spriteBatch.DrawString(Game1.fontB, "STEEL OBJECT !", pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                }

                hss = Convert.ToString(Lighting.objectEmissiveColour[objectNum]);
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 20);
                Game1.spriteBatch.DrawString(Game1.fontB, "Emmisive Colour  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                hss = Convert.ToString(repeatDistance);
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 40);
                Game1.spriteBatch.DrawString(Game1.fontB, "Repeat Distance  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                hss = Convert.ToString(textureNum);
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 60);
                Game1.spriteBatch.DrawString(Game1.fontB, "Texture Number  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                hss = Convert.ToString(textureCounter);
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 80);
                Game1.spriteBatch.DrawString(Game1.fontB, "Textures in Library  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);

                hss = Convert.ToString(Game1.scenerySpecularPower[objectNum]);
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 100);
                Game1.spriteBatch.DrawString(Game1.fontB, "Specular Power  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                hss = Convert.ToString(Camera.numOfObjectsDrawn);
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 120);
                Game1.spriteBatch.DrawString(Game1.fontB, "Objects Drawn  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                hss = Convert.ToString(Lighting.lightsInScene);
                pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 140);
                Game1.spriteBatch.DrawString(Game1.fontB, "Lights in Scene  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                if (editModeNum == 19)
                {
                    hss = Convert.ToString(Doors.maxDoorNum);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 160);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Doors  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                }
                if (editModeNum == 21)
                {
                    hss = Convert.ToString(Game1.sceneryAdditionalData[objectNum]);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 160);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Data Block Data  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                }
                if (editModeNum == 23 || editModeNum == 24)
                {
                    hss = Convert.ToString(maxNumRespawnPoints);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 160);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Respawn Points  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                    hss = Convert.ToString(respawnCounter);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 180);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Respawn Num  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                    hss = Convert.ToString(respawnRobotType[respawnCounter]);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 200);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Robot Type  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                    hss = Convert.ToString(respawnRobotRank[respawnCounter]);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 220);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Robot Rank  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                    hss = Convert.ToString(respawnRotation[respawnCounter]);
                    pos = new Vector2(Game1.xCentre - 500, Game1.yCentre + 240);
                    Game1.spriteBatch.DrawString(Game1.fontB, "Respawn Rotation  " + hss, pos, Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                }
                // Texture modes show the preview texture and the texture number loaded in each
                // library slot from 0 to 50.
                if (editModeNum == 4 || editModeNum == 15)
                {
                    Game1.spriteBatch.Draw(Game1.tempTexture, new Rectangle(886, 10, 128, 128), Color.White);
                    for (byte i = 0; i < 51; i++)
                    {
                        hss = Convert.ToString(Game1.textureLoadNum[i]);
                        Game1.spriteBatch.DrawString(Game1.fontB, hss, new Vector2(1100, i * 13 + 30), Color.LawnGreen, 0, FontOrigin, 0.10f, SpriteEffects.None, 0.5f);
                    }
                }
            }

            // For the selected waypoint, lists each target number with its paperTrail entry: the
            // waypoint it links to towards that target, 0 if not reached, or minus its own number
            // for itself.
            if (editModeNum == 18 || editModeNum == 25)
            {
                Game1.spriteBatch.DrawString(Game1.fontB, "Waypoint  " + Convert.ToString(RobotAI.waypointCounter), new Vector2(Game1.xCentre - 500, Game1.yCentre + 220), Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                Game1.spriteBatch.DrawString(Game1.fontB, "Total Waypoints  " + Convert.ToString(RobotAI.waypointMaxNum), new Vector2(Game1.xCentre - 500, Game1.yCentre + 240), Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                for (byte i = 1; i <= RobotAI.waypointMaxNum; i++)
                {

                    Game1.spriteBatch.DrawString(Game1.fontB, Convert.ToString(i), new Vector2(Game1.xCentre + 400, Game1.yCentre + 220 - (i * 20)), Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                    Game1.spriteBatch.DrawString(Game1.fontB, Convert.ToString(RobotAI.paperTrail[RobotAI.waypointCounter, i]), new Vector2(Game1.xCentre + 450, Game1.yCentre + 220 - (i * 20)), Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
                }
            }
            if (editModeNum == 34)
            {
                Game1.spriteBatch.DrawString(Game1.fontB, "Ambient Light  " + Convert.ToString(Lighting.ambientLight), new Vector2(Game1.xCentre - 500, Game1.yCentre + 160), Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
            }

            if (editModeNum == 35)
            {
                Game1.spriteBatch.DrawString(Game1.fontB, "Fog Colour  " + Convert.ToString(Game1.fogOriginColour), new Vector2(Game1.xCentre - 500, Game1.yCentre + 160), Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
            }
            if (editModeNum == 42)
            {
                Game1.spriteBatch.DrawString(Game1.fontB, "Joint  " + Convert.ToString(Robot.pullJoint), new Vector2(Game1.xCentre - 500, Game1.yCentre - 320), Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
            }
            if (editModeNum == 43)
            {
                Game1.spriteBatch.DrawString(Game1.fontB, "Record Frame " + Convert.ToString(Robot.recordFrame), new Vector2(Game1.xCentre - 500, Game1.yCentre - 320), Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
            }
            if (editModeNum == 44)
            {
                Game1.spriteBatch.DrawString(Game1.fontB, "Playback Frame " + Convert.ToString(Robot.playbackFrame), new Vector2(Game1.xCentre - 500, Game1.yCentre - 320), Color.LawnGreen, 0, FontOrigin, 0.15f, SpriteEffects.None, 0.5f);
            }
            Game1.spriteBatch.End();

        }

    }

}
