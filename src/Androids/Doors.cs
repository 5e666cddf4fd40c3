/*
 * Runs the level's sliding doors. Scenery objects are registered into door slots 1 to 20, and slot
 * 0 is never used. Each call to OperateDoors opens or closes every door based on how close the
 * camera and the robots are to it, then moves the door toward its open or closed height. Whenever
 * a door opens or closes, a value is written into Game1.gameGrid: -3 where the door is closed and
 * 0 where it is open. The static fields door, doorNum and doorCollisionData work as hidden
 * parameters, so each must be set before the method that reads it is called. Indicator lights are
 * scenery objects of type 5 whose additional data holds a door slot. They are coloured red for
 * locked or closed and green for unlocked or opened.
 */
using System;
using Microsoft.Xna.Framework;


namespace Androids
{
    class Doors
    {
        /// <summary>
        /// Highest door slot in use. Doors occupy slots 1 to maxDoorNum, and the arrays below have
        /// 21 entries so that slot 20 is the last one.
        /// </summary>
        public static byte maxDoorNum = 0;
        /// <summary>
        /// Index into the Game1 scenery arrays of the object that is this slot's door.
        /// </summary>
        public static short[] doorObjectNumber = new short[21];
        public static bool[] doorOpen = new bool[21];
        public static bool[] doorLocked = new bool[21];
        private static bool[] characterNearDoorNum = new bool[21];
        /// <summary>
        /// Y of the door when it is closed. The door slides between this value and this value plus
        /// 120. Proximity checks and collision tiles also use this Y rather than the door's current
        /// height.
        /// </summary>
        public static short[] doorStartYposition = new short[21];
        /// <summary>
        /// Slot that LockDoor and UnlockDoor act on. The caller must set it before calling either
        /// one.
        /// </summary>
        public static byte door;
        /// <summary>
        /// Slot whose tiles WriteDoorCollisionData fills. Every caller sets it just before the
        /// call.
        /// </summary>
        private static byte doorNum;
        /// <summary>
        /// Cast to sbyte when written into the grid.
        /// </summary>
        private static short doorCollisionData; // -3 for blocked , 0 for not blocked
        public static bool DoorsEnabled = true;
        private static Random rand = new Random();

        /// <summary>
        /// Locks the slot in door. It turns that door's indicators red, posts an overlay message
        /// and plays the lock sound, but it does not close an open door itself. OperateDoors closes
        /// it on a later call.
        /// </summary>
        public static void LockDoor()
        {
            doorLocked[door] = true;

            //update indicator lights
            for (short i = 10; i <= LevelEditor.maxObjectNum; i++)
            {
                // The scan starts at object index 10, so objects 0 to 9 are never treated as
                // indicators. Only type 5 objects whose additional data equals this slot are
                // recoloured.
                if (Game1.sceneryObjectType[i] == 5 && Game1.sceneryAdditionalData[i] == door)
                {
                    Lighting.objectEmissiveColour[i] = new Vector3(10.0f, 0.0f, 0.0f);
                }
            }
            OverlayDisplay.stringOutput = "Door Locked";
            OverlayDisplay.AddToOutputStack();

            //play sound
            Audio.AudioEmitterPosition = Game1.sceneryObjectPosition[doorObjectNumber[door]];
            Audio.AudiovolumeRange = 800;
            // Fills Audio.AudioEmitterVolume and Audio.AudioEmitterPan from the emitter position
            // and the 800 range. The Play call below reads both values.
            Audio.GetVolumeAndPan();

            RobotAI.LOSpos1 = Game1.cameraPosition;
            RobotAI.LOSpos2 = Game1.sceneryObjectPosition[doorObjectNumber[door]];
            // Sets RobotAI.LOS, which tells whether the camera can see the door's current
            // position.
            RobotAI.PerformAbsoluteLOScheck();

            float LOSfactor;
            if (RobotAI.LOS == true)
            {
                LOSfactor = 0.8f;
            }
            else
            {
                // Without line of sight the sound is muffled to 0.24 of the emitter volume. For
                // example, an emitter volume of 0.5 plays at 0.4 when the door is visible and at
                // 0.12 when it is not.
                LOSfactor = 0.8f * 0.3f;
            }

            // Arguments are volume, pitch 0 and pan.
            Game1.doorLock.Play(Audio.AudioEmitterVolume * LOSfactor, 0, Audio.AudioEmitterPan);
        }

        /// <summary>
        /// Mirror of LockDoor. It clears the lock, turns the indicators green and plays the unlock
        /// sound with the same line-of-sight muffling. It does not open the door itself.
        /// </summary>
        public static void UnlockDoor()
        {
            doorLocked[door] = false;

            //update indicator lights
            for (short i = 10; i <= LevelEditor.maxObjectNum; i++)
            {
                if (Game1.sceneryObjectType[i] == 5 && Game1.sceneryAdditionalData[i] == door)
                {
                    Lighting.objectEmissiveColour[i] = new Vector3(0.0f, 10.0f, 0.0f);
                }
            }
            OverlayDisplay.stringOutput = "Door Unlocked";
            OverlayDisplay.AddToOutputStack();

            //play sound
            Audio.AudioEmitterPosition = Game1.sceneryObjectPosition[doorObjectNumber[door]];
            Audio.AudiovolumeRange = 800;
            Audio.GetVolumeAndPan();

            RobotAI.LOSpos1 = Game1.cameraPosition;
            RobotAI.LOSpos2 = Game1.sceneryObjectPosition[doorObjectNumber[door]];
            RobotAI.PerformAbsoluteLOScheck();

            float LOSfactor;
            if (RobotAI.LOS == true)
            {
                LOSfactor = 0.8f;
            }
            else
            {
                LOSfactor = 0.8f * 0.3f;
            }

            Game1.doorUnlock.Play(Audio.AudioEmitterVolume * LOSfactor, 0, Audio.AudioEmitterPan);
        }

        /// <summary>
        /// Recolours every type 5 indicator from the lock state of the slot stored in its
        /// additional data. That value is used directly as an array index, so it must be between 0
        /// and 20.
        /// </summary>
        public static void UpdateDoorLockIndicators()
        {
            for (short i = 10; i <= LevelEditor.maxObjectNum; i++)
            {
                if (Game1.sceneryObjectType[i] == 5)
                {
                    if (doorLocked[Game1.sceneryAdditionalData[i]])
                    {
                        Lighting.objectEmissiveColour[i] = new Vector3(10.0f, 0.0f, 0.0f);
                    }
                    else
                    {
                        Lighting.objectEmissiveColour[i] = new Vector3(0.0f, 10.0f, 0.0f);
                    }
                }
            }
        }

        /// <summary>
        /// Turns the object at LevelEditor.objectNum into the next door slot. Once 20 doors exist,
        /// the call does nothing at all.
        /// </summary>
        public static void RegisterObjectAsDoor()
        {
            if (maxDoorNum < 20)
            {
                // The increment comes first, so the first door registered gets slot 1.
                maxDoorNum++;  //zero should never be used here.  the previous max will become maxdoornum
                Game1.sceneryObjectType[LevelEditor.objectNum] = 3;  //set to door type automatically here
                doorObjectNumber[maxDoorNum] = (short)LevelEditor.objectNum;
                doorNum = maxDoorNum;
                // Fractional height is truncated, because start heights are stored as short.
                doorStartYposition[maxDoorNum] = (short)Game1.sceneryObjectPosition[LevelEditor.objectNum].Y;
                doorCollisionData = -3;
                // A new door counts as closed, so its tiles are marked blocked straight away.
                WriteDoorCollisionData();
                return;
            }
        }

        /// <summary>
        /// Each call decides per door whether to open or close, and only writes collision data and
        /// plays a sound when the state changes. It then moves the door 8 units toward its target
        /// height.
        /// </summary>
        public static void OperateDoors()
        {
            if (maxDoorNum > 0)
            {
                for (byte i = 1; i <= maxDoorNum; i++)
                {
                    //by default doors will open when near, so this applies to the door position
                    Vector3 doorPos = new Vector3(Game1.sceneryObjectPosition[doorObjectNumber[i]].X, doorStartYposition[i], Game1.sceneryObjectPosition[doorObjectNumber[i]].Z);
                    bool cameraNearDoor = false;
                    // Distance is measured to the closed position, so the door rising out of the
                    // way does not change who counts as near.
                    float distance = Vector3.Distance(Game1.cameraPosition, doorPos);
                    if (distance < 150)
                    {
                        cameraNearDoor = true;
                    }

                    //exception
                    if (LevelEditor.loadLevelNum == 4 && i == 1)
                    {
                        // Door 1 of level 4 reacts to the camera from twice the usual distance.
                        if (distance < 300)
                        {
                            cameraNearDoor = true;
                        }
                    }

                    bool robotNearDoor = false;
                    // Robots are numbered 1 to Game1.robots. A working robot triggers a door
                    // within 150 units. A non-working one only keeps it open within 70 units.
                    for (byte j = 1; j <= Game1.robots; j++)
                    {
                        distance = Vector3.Distance(Game1.robotPosition[j], doorPos);
                        if (RobotAI.robotOperational[j])
                        {
                            if (distance < 150)
                            {
                                robotNearDoor = true;
                            }
                        }
                        else
                        {
                            if (distance < 70)
                            {
                                robotNearDoor = true; // bodies can keep a door open
                            }
                        }
                    }

                    // Rules for an open door. A locked door closes when no robot is near or
                    // whenever the camera is near, so the player standing close forces it shut
                    // even with a robot beside it. An unlocked door closes only when nobody is
                    // near.
                    if (doorOpen[i] == true)  //door closing
                    {
                        if (doorLocked[i] == true)
                        {
                            if (robotNearDoor == false || cameraNearDoor == true)  // override any character near
                            {
                                //audio when closing will only occur when the close is initiated, though the audio should probably be stopped when they close
                                doorOpen[i] = false;
                                doorNum = i;
                                doorCollisionData = -3;
                                WriteDoorCollisionData();

                                //update indicator lights to red as door closed
                                for (short j = 10; j <= LevelEditor.maxObjectNum; j++)
                                {
                                    if (Game1.sceneryObjectType[j] == 5 && Game1.sceneryAdditionalData[j] == i)
                                    {
                                        // The lights turn red here even though the door stays
                                        // locked, because they show the door closing.
                                        Lighting.objectEmissiveColour[j] = new Vector3(10.0f, 0.0f, 0.0f);
                                    }
                                }

                                //play sound
                                Audio.AudioEmitterPosition = Game1.sceneryObjectPosition[doorObjectNumber[i]];
                                Audio.AudiovolumeRange = 800;
                                Audio.GetVolumeAndPan();
                                Game1.doorOpen.Play(Audio.AudioEmitterVolume * 0.8f, -1, Audio.AudioEmitterPan);
                            }
                        }
                        // This test requires the door to be unlocked, so a door the locked branch
                        // just closed cannot be closed twice in one call.
                        if ((doorLocked[i] == false) && (robotNearDoor == false) && (cameraNearDoor == false))
                        {
                            doorOpen[i] = false;
                            doorNum = i;
                            doorCollisionData = -3;
                            WriteDoorCollisionData();

                            //play sound
                            Audio.AudioEmitterPosition = Game1.sceneryObjectPosition[doorObjectNumber[i]];
                            Audio.AudiovolumeRange = 800;
                            Audio.GetVolumeAndPan();
                            Game1.doorOpen.Play(Audio.AudioEmitterVolume * 0.8f, -1, Audio.AudioEmitterPan);
                        }
                    }

                    // This block runs after the closing checks in the same pass. Its conditions
                    // are the exact opposite of the ones that close the door, so a door never
                    // closes and reopens within one call.
                    if (doorOpen[i] == false)
                    {
                        if (cameraNearDoor == true || robotNearDoor == true)
                        {
                            if (doorLocked[i] == true)
                            {
                                // A locked door opens only for a robot, and only while the camera
                                // is not near.
                                if (robotNearDoor == true && cameraNearDoor == false)  // can't be overriden by a character near
                                {
                                    doorOpen[i] = true;
                                    doorNum = i;
                                    doorCollisionData = 0;
                                    WriteDoorCollisionData();

                                    //update indicator lights to green as door opened
                                    for (short j = 10; j <= LevelEditor.maxObjectNum; j++)
                                    {
                                        if (Game1.sceneryObjectType[j] == 5 && Game1.sceneryAdditionalData[j] == i)
                                        {
                                            // Green here marks the door as open, not unlocked. The
                                            // lock flag stays set.
                                            Lighting.objectEmissiveColour[j] = new Vector3(0.0f, 10.0f, 0.0f); 
                                        }
                                    }

                                    //play sound
                                    Audio.AudioEmitterPosition = Game1.sceneryObjectPosition[doorObjectNumber[i]];
                                    Audio.AudiovolumeRange = 800;
                                    Audio.GetVolumeAndPan();
                                    Game1.doorOpen.Play(Audio.AudioEmitterVolume * 0.8f, -1, Audio.AudioEmitterPan);
                                }
                            }

                            if (doorLocked[i] == false)
                            {
                                if (robotNearDoor == true || cameraNearDoor == true)
                                {
                                    doorOpen[i] = true;
                                    doorNum = i;
                                    doorCollisionData = 0;
                                    WriteDoorCollisionData();

                                    //play sound
                                    Audio.AudioEmitterPosition = Game1.sceneryObjectPosition[doorObjectNumber[i]];
                                    Audio.AudiovolumeRange = 800;
                                    Audio.GetVolumeAndPan();
                                    Game1.doorOpen.Play(Audio.AudioEmitterVolume * 0.8f, -1, Audio.AudioEmitterPan);
                                }
                            }
                        }
                    }

                    // Moves the door toward its target height, then clamps it. For example, with a
                    // start Y of 100, an opening door goes 108, 116 and so on, and reaches 220 on
                    // the 15th call, where the clamp holds it.
                    if (doorOpen[i] == true)
                    {
                        Game1.sceneryObjectPosition[doorObjectNumber[i]].Y = Game1.sceneryObjectPosition[doorObjectNumber[i]].Y + 8.0f;
                    }
                    if (doorOpen[i] == false)
                    {
                        Game1.sceneryObjectPosition[doorObjectNumber[i]].Y = Game1.sceneryObjectPosition[doorObjectNumber[i]].Y - 8.0f;
                    }
                    Game1.sceneryObjectPosition[doorObjectNumber[i]].Y = MathHelper.Clamp(Game1.sceneryObjectPosition[doorObjectNumber[i]].Y, doorStartYposition[i], (doorStartYposition[i] + 120));
                }
            }
        }

        /// <summary>
        /// Snaps every door to its start height at once and marks its tiles blocked, with no sound
        /// and no lights.
        /// </summary>
        public static void ResetAllDoorsToClosed()
        {
            if (maxDoorNum > 0)
            {
                for (byte i = 1; i <= maxDoorNum; i++)
                {
                    doorOpen[i] = false;
                    doorNum = i;
                    doorCollisionData = -3;
                    WriteDoorCollisionData();
                    Game1.sceneryObjectPosition[doorObjectNumber[i]].Y = doorStartYposition[i];
                }
            }
        }

        /// <summary>
        /// Uses each door's current Y as its closed height. A door captured while partly raised
        /// keeps that offset as its new base, and collision tiles follow it.
        /// </summary>
        public static void ResetDoorStartPositions()
        {
            if (maxDoorNum > 0)
            {
                for (byte i = 1; i <= maxDoorNum; i++)
                {
                    doorStartYposition[i] = (short)Game1.sceneryObjectPosition[doorObjectNumber[i]].Y;
                }
            }
        }
        /// <summary>
        /// Clears every lock, then re-locks the slots listed for the current
        /// LevelEditor.loadLevelNum. The final call refreshes the indicators to match. The slot
        /// numbers are fixed per level and stay within the 21-entry arrays whether or not that many
        /// doors are registered.
        /// </summary>
        public static void ResetAllDoorLocks()
        {
            for (byte i = 1; i <= maxDoorNum; i++)
            {
                doorLocked[i] = false;
            }

            if (LevelEditor.loadLevelNum == 2)
            {
                doorLocked[4] = true;
                doorLocked[2] = true;
                doorLocked[3] = true;
                doorLocked[6] = true;
            }
            if (LevelEditor.loadLevelNum == 4)
            {
                doorLocked[1] = true;
                doorLocked[2] = true;
                doorLocked[3] = true;
                // Lighting.lightColour entries are set to red alongside the locks for this level.
                Lighting.lightColour[8] = new Vector3(1.0f, 0.0f, 0.0f);
                Lighting.lightColour[10] = new Vector3(1.0f, 0.0f, 0.0f);
            }
            if (LevelEditor.loadLevelNum == 5)
            {
                doorLocked[1] = true;
                doorLocked[2] = true;
                doorLocked[4] = true;
                doorLocked[5] = true;
                doorLocked[6] = true;
            }
            if (LevelEditor.loadLevelNum == 6)
            {
                doorLocked[2] = true;
            }
            if (LevelEditor.loadLevelNum == 7)
            {
                doorLocked[1] = true;
                doorLocked[2] = true;
                doorLocked[3] = true;
                doorLocked[4] = true;
            }
            if (LevelEditor.loadLevelNum == 8)
            {
                doorLocked[1] = true;
                doorLocked[2] = true;
                doorLocked[4] = true;
            }
            if (LevelEditor.loadLevelNum == 9)
            {
                doorLocked[2] = true;
                doorLocked[3] = true;
                doorLocked[4] = true;
                doorLocked[5] = true;
                doorLocked[6] = true;
                Lighting.lightColour[18] = new Vector3(1.0f, 0.0f, 0.0f); // door light
            }
            if (LevelEditor.loadLevelNum == 10)
            {
                doorLocked[1] = true;
                doorLocked[2] = true;
                doorLocked[3] = true;
                doorLocked[4] = true;
            }
            if (LevelEditor.loadLevelNum == 11)
            {
                doorLocked[1] = true;
                doorLocked[2] = true;
                doorLocked[3] = true;
                doorLocked[4] = true;
                doorLocked[6] = true;
            }
            UpdateDoorLockIndicators();
        }


        /// <summary>
        /// Fills the grid cells covered by the door with doorCollisionData. The box is centred on
        /// the door's X and Z and on its start Y, and its size in cells is the door's scale.
        /// </summary>
        private static void WriteDoorCollisionData()
        {

            int objectNum = doorObjectNumber[doorNum];
            
            // Adding 5 before the integer division rounds non-negative positions to the nearest
            // 10-unit cell. For example, X 253 gives (258)/10 = 25.
            int tileX = ((int)Game1.sceneryObjectPosition[objectNum].X + 5)/10;
            int tileY = (doorStartYposition[doorNum] + 5)/10;
            int tileZ = ((int)Game1.sceneryObjectPosition[objectNum].Z + 5)/10;

            // With a scale X of 4, the box runs from 25 - 2 = 23 to 23 + 4 - 1 = 26, which covers
            // four cells. The scale is truncated to an integer first.
            int minTileX = tileX - (int)Game1.sceneryObjectScale[objectNum].X / 2; ;
            int minTileY = tileY - (int)Game1.sceneryObjectScale[objectNum].Y / 2; ;
            int minTileZ = tileZ - (int)Game1.sceneryObjectScale[objectNum].Z / 2; ;

            int maxTileX = minTileX + (int)Game1.sceneryObjectScale[objectNum].X - 1;
            int maxTileY = minTileY + (int)Game1.sceneryObjectScale[objectNum].Y - 1;
            int maxTileZ = minTileZ + (int)Game1.sceneryObjectScale[objectNum].Z - 1;



            tileY = minTileY;
            for (; tileY <= maxTileY; tileY++)
            {
                tileX = minTileX;
                for (; tileX <= maxTileX; tileX++)
                {
                    tileZ = minTileZ;
                    for (; tileZ <= maxTileZ; tileZ++)
                    {
                        // Any cell outside the gameGrid bounds throws IndexOutOfRangeException.
                        Game1.gameGrid[tileX, tileY, tileZ] = (sbyte)doorCollisionData;
                    }
                }
            }
        }

        /// <summary>
        /// Clears every lock and refreshes the indicators, with no overlay message or sound, unlike
        /// UnlockDoor.
        /// </summary>
        public static void UnlockAllDoors()
        {
            for (byte i = 1; i <= maxDoorNum; i++)
            {
                doorLocked[i] = false;
            }
            UpdateDoorLockIndicators();
        }


    }
}
