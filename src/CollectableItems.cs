/*
 * Keeps a fixed pool of 40 collectable item slots, stored as parallel static arrays indexed by
 * slot, and runs each item's life on every update: pickup by the player, expiry of dropped items,
 * and movement with bouncing against the level grid. MainItemsLoop is the per-update entry point.
 * It visits four slots round-robin for timers and pickups, then moves and collides every live
 * slot. ThrowItems fills free slots with random drops at the current robot's position. Pickups
 * change state in Gun, Grenade, Game1's HUD arrays and OverlayDisplay, and collision works through
 * shared static fields that CheckCollision reads and updates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using Androids;

class CollectableItems
{
    /// <summary>
    /// Slot i across all the 40-entry arrays describes one item. itemUsed marks the slot as live,
    /// and a slot that is not live is free for ThrowItems unless itemPermanent is set.
    /// </summary>
    public static bool[] itemUsed = new bool[40];
    /// <summary>
    /// Type codes as handled below: 0, 11 and 12 are health (+10, +25, full), 1 SMG clip, 2
    /// grenade, 3 to 7 weapons 1 to 5 (type minus 2), 8 shotgun shells, 9 power cell, 10 cyclone
    /// ammo.
    /// </summary>
    public static byte[] itemType = new byte[40];
    public static byte[] itemInitialType = new byte[40];
    /// <summary>
    /// Permanent items never count down or expire, and ThrowItems never reuses their slots even
    /// when they are not live. On level 11 they are also the only items MoveItems pulls down with
    /// gravity.
    /// </summary>
    public static bool[] itemPermanent = new bool[40];
    public static Vector3[] itemPosition = new Vector3[40];
    public static Vector3[] itemOriginPosition = new Vector3[40];
    /// <summary>
    /// Per-update velocity that MoveItems adds to itemPosition. The wall checks damp and reflect
    /// it.
    /// </summary>
    public static Vector3[] itemMoveVector = new Vector3[40];
    public static Vector3[] itemColour = new Vector3[15];
    /// <summary>
    /// Draw scale. Thrown items start at 1, and the scale drops by 0.1 on each timer visit once the
    /// countdown is below 11.
    /// </summary>
    public static float[] itemScale = new float[40];
    /// <summary>
    /// Remaining timer visits before a non-permanent item is freed. Thrown items start at 50.
    /// </summary>
    public static byte[] itemCountdownTimer = new byte[40];

    /// <summary>
    /// Spin angle in radians shared by all items, kept within 0 to about 2π.
    /// </summary>
    public static float itemYrotation = 0f;

    private static Random rand = new Random();

    /// <summary>
    /// Round-robin cursor over slots 0 to 39 for timers and pickups. ItemCollection can step it
    /// back to stay on one slot.
    /// </summary>
    private static byte itemCounter = 0;

    /// <summary>
    /// Cleared at the start of every MainItemsLoop and set again only while a weapon swap is on
    /// offer. It is therefore true only in updates where the player is in reach of a swappable
    /// weapon.
    /// </summary>
    public static bool displayWeaponSwapMessage;

    public static string weaponSwapMessage = "";
    private static string currentWeapon = "";
    private static string weaponToPickUp = "";

    /// <summary>
    /// Latch for the X key. It is set when a swap starts and cleared only when X is seen up while a
    /// swap is on offer, so holding X down starts at most one swap.
    /// </summary>
    private static bool Xinterlock = false;

    /// <summary>
    /// Slot index recorded at the moment Gun.pickUpWeaponsMode is set to 1. It is not read in this
    /// class.
    /// </summary>
    public static byte swapItemSlot = 0;



    /// <summary>
    /// Called once per update. Each call gives four slots timer and pickup handling, so with no
    /// swap holding the cursor every slot is visited once per 10 calls. Movement and collision
    /// cover every live slot on every call.
    /// </summary>
    public static void MainItemsLoop()
    {
        // Reset here so the swap message disappears once no pass sets it again.
        displayWeaponSwapMessage = false;

        for (byte loop = 0; loop < 4; loop++)
        {
            // itemCounter is a byte: a step back from 0 in ItemCollection wraps it to 255, and
            // this increment wraps it back to 0.
            itemCounter++;
            if (itemCounter > 39)
            {
                itemCounter = 0;
            }

            ItemCountdownTimers();

            // Dead or dying players pick nothing up, but timers still run.
            if (Game1.playerDeadOrDying == false)
            {
                ItemCollection();
            }
        }

        // The edit variants leave the slot LevelEditor.collectableNum unmoved and skip the
        // level-11 gravity rule. EditWallCollision also does not check for the boundary.
        if (LevelEditor.editMode == false)
        {
            MoveItems();
            WallCollision();
        }
        else
        {
            EditMoveItems();
            EditWallCollision();
        }
    }

    /// <summary>
    /// Handles the slot under itemCounter. An item is in reach when it is within 70 units of a
    /// point 30 below the camera and RobotAI reports line of sight from the camera to it. Each type
    /// then applies only if the player can use it; otherwise the item stays in the world.
    /// </summary>
    private static void ItemCollection()
    {
        if (itemUsed[itemCounter])
        {
            // Reach is measured from 30 units below the camera, but the line-of-sight check below
            // starts at the camera itself.
            Vector3 reachPoint = Game1.cameraPosition;
            reachPoint.Y -= 30f;
            float distance = Vector3.Distance(reachPoint, itemPosition[itemCounter]);

            if (distance < 70f)
            {
                // The LOS check takes its endpoints through RobotAI's static fields and leaves its
                // answer in RobotAI.LOS, so both endpoints must be set right before the call.
                RobotAI.LOSpos1 = Game1.cameraPosition;
                RobotAI.LOSpos2 = itemPosition[itemCounter];
                RobotAI.PerformAbsoluteLOScheck();

                if (RobotAI.LOS == true)
                {
                    // Health items are only taken below 100 health; at full health they stay for
                    // later.
                    if ((itemType[itemCounter] == 0) || (itemType[itemCounter] >= 11))
                    {
                        if (Gun.playerHealth < 100)
                        {
                            itemUsed[itemCounter] = false;

                            if (itemType[itemCounter] == 0)
                            {
                                // Capped at 100: for example, 95 + 10 gives 105, which is clamped
                                // to 100.
                                Gun.playerHealth += 10;
                                if (Gun.playerHealth > 100)
                                {
                                    Gun.playerHealth = 100;
                                }
                                OverlayDisplay.stringOutput = "Health +10";
                            }

                            if (itemType[itemCounter] == 11)
                            {
                                Gun.playerHealth += 25;
                                if (Gun.playerHealth > 100)
                                {
                                    Gun.playerHealth = 100;
                                }
                                OverlayDisplay.stringOutput = "Health +25";
                            }

                            if (itemType[itemCounter] == 12)
                            {
                                Gun.playerHealth = 100;
                                OverlayDisplay.stringOutput = "Health +100 Full Health";
                            }

                            Gun.playerHealth = Math.Abs(Gun.playerHealth);
                            // HUD health bar. At 100 health, scale X is -0.3, colour Y is 0.77 and
                            // colour X is 0. At 40 health, scale X is -0.12, colour Y is 0.308 and
                            // colour X is 0.462.
                            Game1.infoModelScale[1].X = Gun.playerHealth * -0.003f;
                            Game1.infoModelColour[1].Y = Gun.playerHealth * 0.0077f;
                            Game1.infoModelColour[1].X = (100 - Gun.playerHealth) * 0.0077f;

                            OverlayDisplay.AddToOutputStack();
                        }
                    }



                    // At most two grenades are carried, so a third grenade item is left in place.
                    if ((itemType[itemCounter] == 2) && (Grenade.grenades < 2))
                    {
                        itemUsed[itemCounter] = false;

                        Grenade.grenades++;

                        // HUD entries 5 and 6 show the grenade count: one entry is lit for one
                        // grenade and both are lit for two.
                        if (Grenade.grenades == 1)
                        {
                            Game1.infoModelColour[5] = new Vector3(0.75f, 0.75f, 0f);
                            Game1.infoModelColour[6] = new Vector3(0.2f, 0.2f, 0f);

                        }

                        if (Grenade.grenades == 2)
                        {
                            Game1.infoModelColour[5] = new Vector3(0.75f, 0.75f, 0f);
                            Game1.infoModelColour[6] = new Vector3(0.75f, 0.75f, 0f);
                        }

                        OverlayDisplay.stringOutput = "Grenade";
                        OverlayDisplay.AddToOutputStack();
                    }




                    // The two weapon slots; 0 in slot 1 means it is empty. Ammo items are only
                    // taken if a held weapon uses them.
                    byte num1 = Gun.gunNumUsed[0];
                    byte num2 = Gun.gunNumUsed[1];


                    // Weapons 1 and 5 share SMG ammo, and both clip counts are kept equal. A clip
                    // therefore adds to clips[1] and copies that value into clips[5].
                    if (itemType[itemCounter] == 1)
                    {
                        if ((num1 == 1) || (num1 == 5) || (num2 == 1) || (num2 == 5))
                        {
                            // Stops the second slot's check from adding a second clip from the
                            // same item.
                            bool obtained = false;

                            if ((num1 == 1) || (num1 == 5))
                            {
                                // The held SMG's clip count must be under 9: for example, 8 clips
                                // becomes 9, and at 9 the item is left.
                                if (Gun.clips[Gun.gunNumUsed[0]] < 9)
                                {
                                    Gun.clips[1]++;
                                    Gun.clips[5] = Gun.clips[1];
                                    itemUsed[itemCounter] = false;
                                    OverlayDisplay.CalculateTheAmmoDigitsToBeDisplayed();
                                    OverlayDisplay.stringOutput = "SMG Clip";
                                    OverlayDisplay.AddToOutputStack();

                                    obtained = true;
                                }
                            }

                            if (!obtained)
                            {
                                if ((num2 == 1) || (num2 == 5))
                                {
                                    if (Gun.clips[Gun.gunNumUsed[1]] < 9)
                                    {
                                        Gun.clips[1]++;
                                        Gun.clips[5] = Gun.clips[1];
                                        itemUsed[itemCounter] = false;
                                        OverlayDisplay.CalculateTheAmmoDigitsToBeDisplayed();
                                        OverlayDisplay.stringOutput = "SMG Clip";
                                        OverlayDisplay.AddToOutputStack();
                                    }
                                }
                            }
                        }
                    }



                    // Shotgun shells (8) add a clip for weapon 3, power cells (9) for weapon 2 and
                    // cyclone ammo (10) for weapon 4, each only while that count is under 9.
                    if (itemType[itemCounter] == 8)
                    {
                        if ((num1 == 3) || (num2 == 3))
                        {
                            if ((num1 == 3) && (Gun.clips[Gun.gunNumUsed[0]] < 9))
                            {
                                Gun.clips[3] += 1;
                                itemUsed[itemCounter] = false;
                                OverlayDisplay.CalculateTheAmmoDigitsToBeDisplayed();
                                OverlayDisplay.stringOutput = "Shotgun Shells";
                                OverlayDisplay.AddToOutputStack();
                            }

                            // This check runs even if the first one succeeded, so each ammo item
                            // adds one clip only as long as the two slots never hold the same
                            // weapon.
                            if ((num2 == 3) && (Gun.clips[Gun.gunNumUsed[1]] < 9))
                            {
                                Gun.clips[3] += 1;
                                itemUsed[itemCounter] = false;
                                OverlayDisplay.CalculateTheAmmoDigitsToBeDisplayed();
                                OverlayDisplay.stringOutput = "Shotgun Shells";
                                OverlayDisplay.AddToOutputStack();
                            }
                        }
                    }

                    if (itemType[itemCounter] == 9)
                    {
                        if ((num1 == 2) || (num2 == 2))
                        {
                            if ((num1 == 2) && (Gun.clips[Gun.gunNumUsed[0]] < 9))
                            {
                                Gun.clips[2] += 1;
                                itemUsed[itemCounter] = false;
                                OverlayDisplay.CalculateTheAmmoDigitsToBeDisplayed();
                                OverlayDisplay.stringOutput = "PAW Power Cell";
                                OverlayDisplay.AddToOutputStack();
                            }

                            if ((num2 == 2) && (Gun.clips[Gun.gunNumUsed[1]] < 9))
                            {
                                Gun.clips[2] += 1;
                                itemUsed[itemCounter] = false;
                                OverlayDisplay.CalculateTheAmmoDigitsToBeDisplayed();
                                OverlayDisplay.stringOutput = "PAW Power Cell";
                                OverlayDisplay.AddToOutputStack();
                            }
                        }
                    }

                    if (itemType[itemCounter] == 10)
                    {
                        if ((num1 == 4) || (num2 == 4))
                        {
                            if ((num1 == 4) && (Gun.clips[Gun.gunNumUsed[0]] < 9))
                            {
                                Gun.clips[4] += 1;
                                itemUsed[itemCounter] = false;
                                OverlayDisplay.CalculateTheAmmoDigitsToBeDisplayed();
                                OverlayDisplay.stringOutput = "Cyclone Ammo";
                                OverlayDisplay.AddToOutputStack();
                            }

                            if ((num2 == 4) && (Gun.clips[Gun.gunNumUsed[1]] < 9))
                            {
                                Gun.clips[4] += 1;
                                itemUsed[itemCounter] = false;
                                OverlayDisplay.CalculateTheAmmoDigitsToBeDisplayed();
                                OverlayDisplay.stringOutput = "Cyclone Ammo";
                                OverlayDisplay.AddToOutputStack();
                            }
                        }
                    }




                    // Weapon pickups: item type 3 to 7 maps to weapon 1 to 5.
                    if ((itemType[itemCounter] >= 3) && (itemType[itemCounter] <= 7))
                    {
                        // If slot 1 is empty and slot 0 holds a different weapon, the new weapon
                        // goes straight into slot 1. For example, type 6 with slot 0 = 1 gives
                        // slot 1 = 4, the Cyclone.
                        if ((Gun.gunNumUsed[1] == 0) && (Gun.gunNumUsed[0] != (itemType[itemCounter] - 2)))
                        {
                            itemUsed[itemCounter] = false;
                            Gun.gunNumUsed[1] = (byte)(itemType[itemCounter] - 2);

                            if (Gun.gunNumUsed[1] == 1)
                            {
                                OverlayDisplay.stringOutput = "SMG9";
                                OverlayDisplay.AddToOutputStack();
                            }
                            if (Gun.gunNumUsed[1] == 2)
                            {
                                OverlayDisplay.stringOutput = "Photon Assault Weapon";
                                OverlayDisplay.AddToOutputStack();
                            }
                            if (Gun.gunNumUsed[1] == 3)
                            {
                                OverlayDisplay.stringOutput = "Auto Shotgun";
                                OverlayDisplay.AddToOutputStack();
                            }
                            if (Gun.gunNumUsed[1] == 4)
                            {
                                OverlayDisplay.stringOutput = "Cyclone Canon";
                                OverlayDisplay.AddToOutputStack();
                            }
                            if (Gun.gunNumUsed[1] == 5)
                            {
                                OverlayDisplay.stringOutput = "Hornet SMG";
                                OverlayDisplay.AddToOutputStack();

                                // A Hornet picked up beside an SMG9 copies its clip and ammo
                                // counts, keeping the shared SMG ammo in step.
                                if (Gun.gunNumUsed[0] == 1)
                                {
                                    Gun.clips[5] = Gun.clips[1];
                                    Gun.ammo[5] = Gun.ammo[1];
                                    OverlayDisplay.CalculateTheAmmoDigitsToBeDisplayed();
                                }
                            }

                        }
                        else
                        {
                            // Reached when both slots are used or slot 0 already holds this
                            // weapon. A swap is offered for the weapon in the slot indexed by
                            // Gun.gunYnum, but only if neither slot already holds the picked-up
                            // weapon.
                            byte usedWeaponNum = Gun.gunNumUsed[Gun.gunYnum];
                            byte otherWeaponNum;

                            if (Gun.gunYnum == 0)
                            {
                                otherWeaponNum = Gun.gunNumUsed[1];
                            }
                            else
                            {
                                otherWeaponNum = Gun.gunNumUsed[0];
                            }

                            byte pickedUpWeaponNum = (byte)(itemType[itemCounter] - 2);

                            if ((pickedUpWeaponNum != usedWeaponNum) && (pickedUpWeaponNum != otherWeaponNum))
                            {
                                if (usedWeaponNum == 1)
                                {
                                    currentWeapon = "SMG9";
                                }
                                if (usedWeaponNum == 2)
                                {
                                    currentWeapon = "Photon Assault Weapon";
                                }
                                if (usedWeaponNum == 3)
                                {
                                    currentWeapon = "Auto Shotgun";
                                }
                                if (usedWeaponNum == 4)
                                {
                                    currentWeapon = "Cyclone";
                                }
                                if (usedWeaponNum == 5)
                                {
                                    currentWeapon = "Hornet SMG";
                                }

                                if (pickedUpWeaponNum == 1)
                                {
                                    weaponToPickUp = "SMG9";
                                }
                                if (pickedUpWeaponNum == 2)
                                {
                                    weaponToPickUp = "Photon Assault Weapon";
                                }
                                if (pickedUpWeaponNum == 3)
                                {
                                    weaponToPickUp = "Auto Shotgun";
                                }
                                if (pickedUpWeaponNum == 4)
                                {
                                    weaponToPickUp = "Cyclone";
                                }
                                if (pickedUpWeaponNum == 5)
                                {
                                    weaponToPickUp = "Hornet SMG";
                                }

                                // For example, holding weapon 1 while over a type 6 item gives
                                // "SMG9   for   Cyclone".
                                weaponSwapMessage = currentWeapon + "   for   " + weaponToPickUp;

                                // The message stays hidden while a pickup is already running.
                                if (Gun.pickUpWeaponsMode == 0)
                                {
                                    displayWeaponSwapMessage = true;
                                }

                                if (Kboard.X == false)
                                {
                                    Xinterlock = false;
                                }

                                // A swap starts only on a fresh X press while no pickup, reload or
                                // swap is in progress. It also zeroes Gun.reloadXangle and
                                // Gun.reloadTimer.
                                if ((Kboard.X == true) && (Xinterlock == false) &&
                                     (Gun.pickUpWeaponsMode == 0) &&
                                     (Gun.reloadMode == 0) && (Gun.swapWeaponsMode == 0))
                                {
                                    Xinterlock = true;
                                    Gun.pickUpWeaponsMode = 1;
                                    Gun.reloadXangle = 0;
                                    Gun.reloadTimer = 0;
                                    swapItemSlot = itemCounter;
                                }

                                // Steps the cursor back, so the remaining passes of this call and
                                // the first pass of the next call return to this slot. While the
                                // swap stays on offer, no other slot gets timer or pickup
                                // handling, and a non-permanent item here counts down on every
                                // pass.
                                itemCounter--;
                            }

                        }




                    }


                }
            }
            else
            {
                // A live item out of reach also clears the swap flag.
                displayWeaponSwapMessage = false;
            }
        }
    }

    /// <summary>
    /// Ticks the slot under itemCounter once per visit. A timer of 50 lasts 50 visits. From the
    /// visit that brings it to 10, the scale drops by 0.1 each time, reaching about 0 at timer 1,
    /// and at 0 the slot is freed. The scale keeps falling on later visits until ThrowItems resets
    /// it.
    /// </summary>
    private static void ItemCountdownTimers()
    {
        if (itemPermanent[itemCounter] == false)
        {
            if (itemCountdownTimer[itemCounter] > 0)
            {
                itemCountdownTimer[itemCounter]--;
            }

            if (itemCountdownTimer[itemCounter] < 11)
            {
                itemScale[itemCounter] -= 0.1f;
            }

            if (itemCountdownTimer[itemCounter] == 0)
            {
                itemUsed[itemCounter] = false;
            }
        }
    }

    /// <summary>
    /// Drops 1 to 3 items, each in the lowest-numbered free non-permanent slot, at the position of
    /// the robot indexed by RobotAI.currentBot, thrown outward with a random velocity. If no slot
    /// is free, that drop is skipped.
    /// </summary>
    public static void ThrowItems()
    {
        // Next(3) gives 0 to 2, and the loop below runs extraDrops + 1 times.
        byte extraDrops = (byte)rand.Next(3);

        for (byte j = 0; j <= extraDrops; j++)
        {
            for (byte i = 0; i < 40; i++)
            {
                if ((itemUsed[i] == false) && (itemPermanent[i] == false))
                {
                    if (rand.Next(2) == 0) //0 = health, 1 = ammo
                    {
                        // Health split: 0 to 74 (75%) gives +10, 75 to 97 (23%) gives +25, and 98
                        // or 99 (2%) gives full health.
                        byte typeRand = (byte)rand.Next(100);

                        if (typeRand < 75)
                        {
                            itemType[i] = 0;
                        }

                        if ((typeRand >= 75) && (typeRand < 98))
                        {
                            itemType[i] = 11;
                        }

                        if (typeRand > 97)
                        {
                            itemType[i] = 12;
                        }


                    }
                    else
                    {
                        // Ammo starts at a random kind and scans upward, wrapping round, to the
                        // first kind a held weapon uses. A start of 4 wraps to 0, so SMG ammo is
                        // twice as likely as any other start. The loop ends only on a match, so at
                        // least one slot must hold a weapon numbered 1 to 5.
                        byte typeRand = (byte)rand.Next(5);

                        while (true)
                        {
                            if (typeRand > 3)
                            {
                                typeRand = 0;
                            }

                            if (typeRand == 0) //1 = smg cartridge
                            {
                                if ((Gun.gunNumUsed[0] == 1) || (Gun.gunNumUsed[0] == 5) ||
                                     (Gun.gunNumUsed[1] == 1) || (Gun.gunNumUsed[1] == 5))
                                {
                                    itemType[i] = 1;
                                    break;
                                }
                            }

                            if (typeRand == 1) //8 = shotgun shell
                            {
                                if ((Gun.gunNumUsed[0] == 3) || (Gun.gunNumUsed[1] == 3))
                                {
                                    itemType[i] = 8;
                                    break;
                                }
                            }

                            if (typeRand == 2) //9 = power cell
                            {
                                if ((Gun.gunNumUsed[0] == 2) || (Gun.gunNumUsed[1] == 2))
                                {
                                    itemType[i] = 9;
                                    break;
                                }
                            }

                            if (typeRand == 3) //10 = cyclone ammo
                            {
                                if ((Gun.gunNumUsed[0] == 4) || (Gun.gunNumUsed[1] == 4))
                                {
                                    itemType[i] = 10;
                                    break;
                                }
                            }

                            typeRand++;

                        }

                    }

                    // A 1-in-10 roll replaces whatever type was chosen with a grenade.
                    if (rand.Next(10) == 0) //grenade
                    {
                        itemType[i] = 2;
                    }


                    itemUsed[i] = true;
                    itemScale[i] = 1f;
                    // 50 countdown visits, which is about 500 MainItemsLoop calls when no swap
                    // holds the cursor.
                    itemCountdownTimer[i] = 50;
                    itemPosition[i] = Game1.robotPosition[RobotAI.currentBot];
                    // X and Z speeds are 2.0 to 6.0 and Y is 4.0 to 6.0, in steps of 0.1, before
                    // the random sign flips below.
                    itemMoveVector[i] = new Vector3((rand.Next(41) * 0.1f) + 2f,
                                                     (rand.Next(21) * 0.1f) + 4f,
                                                     (rand.Next(41) * 0.1f) + 2f);

                    // Drops on level 11 get no upward throw. MoveItems also gives them no gravity
                    // there, so they travel flat.
                    if (LevelEditor.loadLevelNum == 11)
                    {
                        itemMoveVector[i].Y = 0f;
                    }

                    if (rand.Next(2) == 0)
                    {
                        itemMoveVector[i].X = itemMoveVector[i].X * -1f;
                    }
                    if (rand.Next(2) == 0)
                    {
                        itemMoveVector[i].Z = itemMoveVector[i].Z * -1f;
                    }



                    itemPosition[i] += itemMoveVector[i];

                    // Fills only one slot per drop.
                    break;
                }
            }

            Game1.loopExitBool = false;
        }

    }

    /// <summary>
    /// Spins all items together by 0.05 radians per call and moves each live item. X and Z speeds
    /// keep 95% per call (4.0 becomes 3.8, then 3.61), and Y speed loses 0.3 per call to gravity.
    /// </summary>
    private static void MoveItems()
    {
        itemYrotation += 0.05f;

        if (itemYrotation > 6.283f)
        {
            itemYrotation -= 6.283f;
        }

        for (byte i = 0; i < 40; i++)
        {
            if (itemUsed[i] == true)
            {
                itemMoveVector[i].X = itemMoveVector[i].X * 0.95f;

                // On level 11 only permanent items fall; thrown ones keep the zero Y speed
                // ThrowItems gave them.
                if ((LevelEditor.loadLevelNum != 11) || (itemPermanent[i] == true))
                {
                    itemMoveVector[i].Y -= 0.3f;
                }

                itemMoveVector[i].Z = itemMoveVector[i].Z * 0.95f;
                itemPosition[i] += itemMoveVector[i];
            }
        }
    }


    /// <summary>
    /// Working state shared with CheckCollision. Callers set itemPos and probeVector, reset
    /// collision, call it, then read collision and boundaryHit and copy itemPos back to the slot.
    /// </summary>
    private static Vector3 probeVector = new Vector3();
    private static bool collision = false;
    private static Vector3 itemPos;
    private static bool boundaryHit;

    /// <summary>
    /// Pushes each live item out of solid grid cells and bounces its velocity. A floor probe 20
    /// units below comes first; if it reaches the -99 cell value, all other probes are skipped for
    /// that item. Otherwise a floor hit bounces Y upward at 60% and damps X and Z to 60%. Failing
    /// that, a ceiling probe 5 above turns Y downward, or else downward diagonal probes only push
    /// the position. Four horizontal probes of length 5 then reflect X or Z away from any wall at
    /// 60%.
    /// </summary>
    private static void WallCollision()
    {
        for (byte num = 0; num < 40; num++)
        {
            if (itemUsed[num] == true)
            {
                boundaryHit = false;
                itemPos = itemPosition[num];

                probeVector = new Vector3(0f, -20f, 0f); //down
                collision = false;
                CheckCollision();
                if (boundaryHit == false)
                {
                    if (collision == true)
                    {
                        // For example, falling at Y = -5 bounces up at 3.0.
                        itemMoveVector[num].Y = Math.Abs(itemMoveVector[num].Y) * 0.6f;
                        itemMoveVector[num].X = itemMoveVector[num].X * 0.6f;
                        itemMoveVector[num].Z = itemMoveVector[num].Z * 0.6f;
                    }
                    else //up+down
                    {
                        probeVector = new Vector3(0f, 5f, 0f); //up
                        collision = false;
                        CheckCollision();
                        if (collision == true)
                        {
                            itemMoveVector[num].Y = -Math.Abs(itemMoveVector[num].Y);
                        }
                        else
                        {

                            collision = false;
                            // 3.535 is 5 divided by √2, so these diagonals have length 5 like the
                            // axis probes. collision is not reset between them, so the second set
                            // runs only if none of the first four hit.
                            probeVector = new Vector3(0f, -3.535f, 3.535f); //pitch -45
                            CheckCollision();
                            probeVector = new Vector3(-3.535f, -3.535f, 0f); //roll +45
                            CheckCollision();
                            probeVector = new Vector3(3.535f, -3.535f, 0f); //roll -45
                            CheckCollision();
                            probeVector = new Vector3(0f, -3.535f, -3.535f); //pitch +45
                            CheckCollision();
                            if (collision == false)
                            {
                                probeVector = new Vector3(2.886f, -2.886f, 3.535f); //yaw -45 pitch -30
                                CheckCollision();
                                probeVector = new Vector3(2.886f, -2.886f, -2.886f); //yaw -45 pitch +30
                                CheckCollision();
                                probeVector = new Vector3(-2.886f, -2.886f, -2.886f); //yaw +45 pitch +30
                                CheckCollision();
                                probeVector = new Vector3(-2.886f, -2.886f, 2.886f); //yaw +45 pitch -30
                                CheckCollision();
                            }
                        }

                    }

                    probeVector = new Vector3(0f, 0f, 5f); //front
                    collision = false;
                    CheckCollision();
                    if (collision == true)
                    {
                        itemMoveVector[num].Z = -Math.Abs(itemMoveVector[num].Z) * 0.6f;
                    }

                    probeVector = new Vector3(5f, 0f, 0f); //right
                    collision = false;
                    CheckCollision();
                    if (collision == true)
                    {
                        itemMoveVector[num].X = -Math.Abs(itemMoveVector[num].X) * 0.6f;
                    }

                    probeVector = new Vector3(0f, 0f, -5f); //back
                    collision = false;
                    CheckCollision();
                    if (collision == true)
                    {
                        itemMoveVector[num].Z = Math.Abs(itemMoveVector[num].Z) * 0.6f;
                    }

                    probeVector = new Vector3(-5f, 0f, 0f); //left
                    collision = false;
                    CheckCollision();
                    if (collision == true)
                    {
                        itemMoveVector[num].X = Math.Abs(itemMoveVector[num].X) * 0.6f;
                    }


                    if (collision == false)
                    {
                        // These horizontal diagonals only push the item out; they do not change
                        // its velocity.
                        probeVector = new Vector3(-3.535f, 0f, -3.535f); //right+front
                        CheckCollision();
                        probeVector = new Vector3(3.535f, 0f, 3.535f); //left+back
                        CheckCollision();
                        probeVector = new Vector3(3.535f, 0f, -3.535f); //left+front
                        CheckCollision();
                        probeVector = new Vector3(-3.535f, 0f, 3.535f); //right+back
                        CheckCollision();
                    }
                }

                // The pushed position is written back even when the boundary was hit.
                itemPosition[num] = itemPos;
                Game1.loopExitBool = false;

            }
        }

    }

    /// <summary>
    /// Samples the grid cell at itemPos + probeVector, using cells of 10 units with Y clamped to
    /// cells 1 to 47. A negative cell is solid: collision is set, itemPos moves back by 1% of the
    /// probe, and the sample repeats. It stops when the cell is open, when the cell is -99 (which
    /// sets boundaryHit), or after 254 steps. For example, a down probe of 20 lifts the item 0.2
    /// per step, at most 50.8 units in one call.
    /// </summary>
    private static void CheckCollision()
    {
        byte exitCounter = 0;

        while (true)
        {
            exitCounter++;
            if (exitCounter > 254)
            {
                break;
            }

            Vector3 tempPos = itemPos + probeVector;

            // Casting truncates toward zero: X = 123.7 falls in cell 12, and every value from -9.9
            // to 9.9 maps to cell 0.
            short tempX = (short)(tempPos.X * 0.1f);
            short tempY = (short)(tempPos.Y * 0.1f);
            short tempZ = (short)(tempPos.Z * 0.1f);

            tempY = (short)MathHelper.Clamp(tempY, 1f, 47f);

            sbyte wallValue = Game1.gameGrid[tempX, tempY, tempZ];

            if (wallValue == -99)
            {
                boundaryHit = true;
                break;
            }

            if (wallValue < 0)
            {
                collision = true;
                itemPos -= probeVector * 0.01f;
            }
            else
            {
                break;
            }
        }

        Game1.loopExitBool = false;
    }


    /// <summary>
    /// Same as MoveItems, except that gravity always applies and the slot
    /// LevelEditor.collectableNum is not moved.
    /// </summary>
    private static void EditMoveItems()
    {
        itemYrotation += 0.05f;

        if (itemYrotation > 6.283f)
        {
            itemYrotation -= 6.283f;
        }

        for (byte i = 0; i < 40; i++)
        {
            if ((itemUsed[i] == true) && (i != LevelEditor.collectableNum))
            {
                itemMoveVector[i].X = itemMoveVector[i].X * 0.95f;

                itemMoveVector[i].Y -= 0.3f;
                itemMoveVector[i].Z = itemMoveVector[i].Z * 0.95f;
                itemPosition[i] += itemMoveVector[i];
            }
        }
    }

    /// <summary>
    /// Same probe sequence as WallCollision, without the boundary check, for every live slot except
    /// LevelEditor.collectableNum.
    /// </summary>
    private static void EditWallCollision()
    {
        for (byte num = 0; num < 40; num++)
        {
            if ((itemUsed[num] == true) && (num != LevelEditor.collectableNum))
            {
                itemPos = itemPosition[num];

                probeVector = new Vector3(0f, -20f, 0f); //down
                collision = false;
                CheckCollision();
                if (collision == true)
                {
                    itemMoveVector[num].Y = Math.Abs(itemMoveVector[num].Y) * 0.6f;
                    itemMoveVector[num].X = itemMoveVector[num].X * 0.6f;
                    itemMoveVector[num].Z = itemMoveVector[num].Z * 0.6f;
                }
                else //up+down
                {
                    probeVector = new Vector3(0f, 5f, 0f); //up
                    collision = false;
                    CheckCollision();
                    if (collision == true)
                    {
                        itemMoveVector[num].Y = -Math.Abs(itemMoveVector[num].Y);
                    }
                    else
                    {
                        collision = false;
                        probeVector = new Vector3(0f, -3.535f, 3.535f); //pitch -45
                        CheckCollision();
                        probeVector = new Vector3(-3.535f, -3.535f, 0f); //roll +45
                        CheckCollision();
                        probeVector = new Vector3(3.535f, -3.535f, 0f); //roll -45
                        CheckCollision();
                        probeVector = new Vector3(0f, -3.535f, -3.535f); //pitch +45
                        CheckCollision();
                        if (collision == false)
                        {
                            probeVector = new Vector3(2.886f, -2.886f, 3.535f); //yaw -45 pitch -30
                            CheckCollision();
                            probeVector = new Vector3(2.886f, -2.886f, -2.886f); //yaw -45 pitch +30
                            CheckCollision();
                            probeVector = new Vector3(-2.886f, -2.886f, -2.886f); //yaw +45 pitch +30
                            CheckCollision();
                            probeVector = new Vector3(-2.886f, -2.886f, 2.886f); //yaw +45 pitch -30
                            CheckCollision();
                        }
                    }
                }

                probeVector = new Vector3(0f, 0f, 5f); //front
                collision = false;
                CheckCollision();
                if (collision == true)
                {
                    itemMoveVector[num].Z = -Math.Abs(itemMoveVector[num].Z) * 0.6f;
                }

                probeVector = new Vector3(5f, 0f, 0f); //right
                collision = false;
                CheckCollision();
                if (collision == true)
                {
                    itemMoveVector[num].X = -Math.Abs(itemMoveVector[num].X) * 0.6f;
                }

                probeVector = new Vector3(0f, 0f, -5f); //back
                collision = false;
                CheckCollision();
                if (collision == true)
                {
                    itemMoveVector[num].Z = Math.Abs(itemMoveVector[num].Z) * 0.6f;
                }

                probeVector = new Vector3(-5f, 0f, 0f); //left
                collision = false;
                CheckCollision();
                if (collision == true)
                {
                    itemMoveVector[num].X = Math.Abs(itemMoveVector[num].X) * 0.6f;
                }


                if (collision == false)
                {
                    probeVector = new Vector3(-3.535f, 0f, -3.535f); //right+front
                    CheckCollision();
                    probeVector = new Vector3(3.535f, 0f, 3.535f); //left+back
                    CheckCollision();
                    probeVector = new Vector3(3.535f, 0f, -3.535f); //left+front
                    CheckCollision();
                    probeVector = new Vector3(-3.535f, 0f, 3.535f); //right+back
                    CheckCollision();
                }

                itemPosition[num] = itemPos;
                Game1.loopExitBool = false;
            }
        }
    }
}
