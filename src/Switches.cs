/*
 * Each call to MainSwitchLoop finds the switches within 70 units of the camera that pass a
 * line-of-sight test, toggles at most one of them when X is pressed, and then applies that level's
 * response to the toggle. Responses are chosen by LevelEditor.loadLevelNum and the 1-based switch
 * number. They lock or unlock doors, recolour lights, change robot types and set
 * LevelModifier.gameLogic flags. ResetAllSwitches must run first, because it numbers the switches
 * and fills switchObjectNum, which every other method reads. Slot 0 of both arrays is never used
 * as a switch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

using Androids;

class Switches
{
	/// <summary>
	/// Set when a switch toggles and cleared only when ThrowSwitch sees X released, so holding X
	/// down toggles one switch once rather than on every call.
	/// </summary>
	static bool Xinterlock;
	/// <summary>
	/// Number of the switch toggled during the current call, or 0 when none was toggled.
	/// </summary>
	static byte switchThrownNum=0;
	/// <summary>
	/// Count of switches found by ResetAllSwitches, which is also the highest valid switch number
	/// in the arrays below.
	/// </summary>
	public static byte maxSwitchNum = 0;
	/// <summary>
	/// Indexed by switch number 1..maxSwitchNum and already holding the new state by the time
	/// ActOnSwitchThrow reads it.
	/// </summary>
	public static bool[] switchON = new bool[21];
	/// <summary>
	/// True when at least one switch was in range and in sight during the latest ThrowSwitch.
	/// </summary>
	public static bool displaySwitchMessage;
	public static short[] switchObjectNum = new short[21];//maps the switches to the object number

	public static void MainSwitchLoop()
	{
		// Cleared first so a toggle from an earlier call cannot trigger ActOnSwitchThrow again.
		switchThrownNum = 0;
		ThrowSwitch();
		
		if(switchThrownNum>0)//stop loops if no switch is thrown
			ActOnSwitchThrow();
	}

	static void ThrowSwitch()
	{
		// Releasing X re-arms toggling for the next press.
		if (Kboard.X == false)
			Xinterlock = false;

		// Cleared on every call and set again only while a switch is visible.
		displaySwitchMessage = false;

		if (maxSwitchNum > 0)
		{
			float distance;

			// Starts at 1 to match the numbering assigned by ResetAllSwitches.
			for (byte i = 1; i <= maxSwitchNum; i++)
			{
				distance = Vector3.Distance(Game1.cameraPosition, Game1.sceneryObjectPosition[switchObjectNum[i]]);

				// The range check is strict, so a switch exactly 70 units away is ignored.
				if (distance < 70f)
				{
					// Aims the sight test at a point 10 units out from the switch toward the
					// camera, so the switch's own object doesn't block the ray. With the camera 50
					// units away along +X, sightTarget is the switch position plus (10, 0, 0).
					Vector3 sightTarget = Game1.cameraPosition - Game1.sceneryObjectPosition[switchObjectNum[i]];
					sightTarget.Normalize();
					sightTarget = sightTarget * 10f;
					sightTarget = Game1.sceneryObjectPosition[switchObjectNum[i]] + sightTarget;

					// The sight test reads its endpoints from these static fields and leaves its
					// result in RobotAI.LOS, so both fields must be set before the call.
					RobotAI.LOSpos1 = Game1.cameraPosition;
					RobotAI.LOSpos2 = sightTarget;
					RobotAI.PerformAbsoluteLOScheck();

					// On level 8 the sight result is overridden, so every switch within 70 units
					// counts as visible.
					if (LevelEditor.loadLevelNum == 8)
						RobotAI.LOS = true;//no LOS for click detection

					if (RobotAI.LOS == true)
					{
						displaySwitchMessage = true;
						//display message

						if (Kboard.X == true && Xinterlock == false && switchON[i] == false)
						{
							// On level 10, switch 10 cannot be turned on until gameLogic[0] is
							// true, which ActOnSwitchThrow sets once switches 1–8 are all on. The
							// return ends the whole scan, so switchThrownNum stays 0 and later
							// switches are not checked on this call.
							if (LevelEditor.loadLevelNum == 10 && i == 10 && LevelModifier.gameLogic[0] == false)
							{
								displaySwitchMessage = false;
								return;// winstation not active;
							}
							

							// Setting the interlock here makes the turn-off test below fail for
							// this switch, so it is not switched straight back off. It also stops
							// any later switch in the loop from toggling.
							Xinterlock = true;
							switchThrownNum = i;
							switchON[i] = true;
							// Recolours every switch, not only the one just toggled.
							UpdateSwitchIndicators();
							Game1.switchSound.Play(0.45f, 0f, 0f);
						}

						if (Kboard.X == true && Xinterlock == false && switchON[i] == true)
						{
							Xinterlock = true;
							switchThrownNum = i;
							switchON[i] = false;
							UpdateSwitchIndicators();
							Game1.switchSound.Play(0.45f, 0f, 0f);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Door changes go through a shared selector: Doors.door is set first, then UnlockDoor or
	/// LockDoor acts on it, so each pair of lines must stay in that order.
	/// </summary>
	static void ActOnSwitchThrow()
	{
		if (LevelEditor.loadLevelNum == 2)
		{
			if (switchThrownNum == 1)
			{
				if (switchON[1] == true)
				{
					Doors.door = 4;
					Doors.UnlockDoor();

					Doors.door = 2;
					Doors.UnlockDoor();
				}

				if (switchON[1] == false)
				{
					Doors.door = 4;
					Doors.LockDoor();

					Doors.door = 2;
					Doors.LockDoor();
				}
			}
		}//end of level 2 door actions

		// On level 2, switches 2 and 3 unlock several doors when turned on but relock only door 3
		// or door 6 respectively when turned off.
		if (LevelEditor.loadLevelNum == 2)
		{
			if (switchThrownNum == 2)
			{
				if (switchON[2] == true)
				{
					Doors.door = 3;
					Doors.UnlockDoor();

					Doors.door = 2;
					Doors.UnlockDoor();

					Doors.door = 4;
					Doors.UnlockDoor();
				}

				if (switchON[2] == false)
				{
					Doors.door = 3;
					Doors.LockDoor();
				}
			}
		}
		
	
		if (LevelEditor.loadLevelNum == 2)
		{
			if (switchThrownNum == 3)
			{
				if (switchON[3] == true)
				{
					Doors.door = 6;
					Doors.UnlockDoor();
					Doors.door = 3;
					Doors.UnlockDoor();
				}

				if (switchON[3] == false)
				{
					Doors.door = 6;
					Doors.LockDoor();
				}
			}
		}

		//level 4
		if (LevelEditor.loadLevelNum == 4)
		{
			// On level 4, door 1 unlocks only when switches 1 and 2 are both on, and it locks only
			// when both are off. With exactly one switch on, the door keeps its previous state.
			// For example, switch 1 on with switch 2 off sets robotType[2] to 4 and leaves door 1
			// alone.
			if (switchThrownNum == 1)
			{
				if (switchON[1] == true && switchON[2] == false)
					RobotAI.robotType[2] = 4;

				if (switchON[1] == true && switchON[2] == true)
				{
					Doors.door = 1;
					Doors.UnlockDoor();
					RobotAI.robotType[2] = 4;
					RobotAI.robotType[3] = 4;
				}

				if (switchON[1] == false && switchON[2] == false)
				{
					Doors.door = 1;
					Doors.LockDoor();
				}
			}

			if (switchThrownNum == 2)
			{
				if (switchON[1] == false && switchON[2] == true)
					RobotAI.robotType[3] = 4;

				if (switchON[1] == true && switchON[2] == true)
				{
					Doors.door = 1;
					Doors.UnlockDoor();
				}

				if (switchON[1] == false && switchON[2] == false)
				{
					Doors.door = 1;
					Doors.LockDoor();
				}
			}

			if (switchThrownNum == 3)
			{
				// Light 8 turns green when door 2 is unlocked and red when it is locked.
				if (switchON[3] == true)
				{
					Doors.door = 2;
					Doors.UnlockDoor();

					Lighting.lightColour[8] = new Vector3(0f, 1f, 0f);//light near door
				}

				if (switchON[3] == false)
				{
					Doors.door = 2;
					Doors.LockDoor();

					Lighting.lightColour[8] = new Vector3(1f, 0f, 0f);//light near door
				}
			}

			if (switchThrownNum == 4)
			{
				if (switchON[4] == true)
				{
					Doors.door = 3;
					Doors.UnlockDoor();

					Lighting.lightColour[10] = new Vector3(0f, 1f, 0f);//light near door
				}

				if (switchON[4] == false)
				{
					Doors.door = 3;
					Doors.LockDoor();

					Lighting.lightColour[10] = new Vector3(1f, 0f, 0f);//light near door
				}
			}
		}//end of level 4


		//level 5
		if (LevelEditor.loadLevelNum == 5)
		{
			if (switchThrownNum == 1)
			{
				if (switchON[1] == true)
				{
					Doors.door = 1;
					Doors.UnlockDoor();
				}

				if (switchON[1] == false)
				{
					Doors.door = 1;
					Doors.LockDoor();
				}
				
			}

			if (switchThrownNum == 2)
			{
				if (switchON[2] == true)
				{
					Doors.door = 2;
					Doors.UnlockDoor();
				}

				if (switchON[2] == false)
				{
					Doors.door = 2;
					Doors.LockDoor();
				}
			}

			if (switchThrownNum == 3)
			{
				if (switchON[3] == true)
				{
					Doors.door = 4;
					Doors.UnlockDoor();

				}

				if (switchON[3] == false)
				{
					Doors.door = 4;
					Doors.LockDoor();
				}
			}

			if (switchThrownNum == 4)
			{
				if (switchON[4] == true)
				{
					Doors.door = 5;
					Doors.UnlockDoor();
				}

				if (switchON[4] == false)
				{
					Doors.door = 5;
					Doors.LockDoor();
				}
			}

			if (switchThrownNum == 5)
			{
				if (switchON[5] == true)
				{
					Doors.door = 6;
					Doors.UnlockDoor();
				}

				if (switchON[5] == false)
				{
					Doors.door = 6;
					Doors.LockDoor();
				}
			}
		}//end of level 5

		if (LevelEditor.loadLevelNum == 6)
		{
			if (switchThrownNum == 1)
			{
				if (switchON[1] == true)
				{
					Doors.door = 2;
					Doors.UnlockDoor();

					// The counter is set only the first time gameLogic[1] becomes true, so later
					// toggles do not set it again.
					if (LevelModifier.gameLogic[1] == false)
						RobotAI.respawnPointCounter = 40;

					LevelModifier.gameLogic[1] = true;
				}

				if (switchON[1] == false)
				{
					Doors.door = 2;
					Doors.LockDoor();
				}

			}
			
		}

		//level 7
		if (LevelEditor.loadLevelNum == 7)
		{
			if (switchThrownNum == 1)
			{
				if (switchON[1] == true)
				{
					Doors.door = 1;
					Doors.UnlockDoor();
				}

				if (switchON[1] == false)
				{
					Doors.door = 1;
					Doors.LockDoor();
				}
			}

			if (switchThrownNum == 2)
			{
				if (switchON[2] == true)
				{
					Doors.door = 2;
					Doors.UnlockDoor();
					Doors.door = 3;
					Doors.UnlockDoor();
				}

				if (switchON[2] == false)
				{
					Doors.door = 2;
					Doors.LockDoor();
					Doors.door = 3;
					Doors.LockDoor();
				}
			}

			if (switchThrownNum == 3)
			{
				if (switchON[3] == true)
				{
					Doors.door = 4;
					Doors.UnlockDoor();
				}

				if (switchON[3] == false)
				{
					Doors.door = 4;
					Doors.LockDoor();
				}
			}
		}

		//level 8 changes
		if (LevelEditor.loadLevelNum == 8)
		{
			if (switchThrownNum == 1)
			{
				if (switchON[1] == true)
				{
					Doors.door = 1;
					Doors.UnlockDoor();
				}

				if (switchON[1] == false)
				{
					Doors.door = 1;
					Doors.LockDoor();
				}
			}

			if (switchThrownNum == 2)
			{
				if (switchON[2] == true)
				{
					Doors.door = 2;
					Doors.UnlockDoor();

					Doors.door = 4;
					Doors.UnlockDoor();
				}

				if (switchON[2] == false)
				{
					Doors.door = 2;
					Doors.LockDoor();

					Doors.door = 4;
					Doors.LockDoor();
				}
			}
		} //end of level 8 changes

		//level 9 changes
		if (LevelEditor.loadLevelNum == 9)
		{
			if (switchThrownNum == 1)
			{
				// Turning switch 1 on starts sparks at a fixed position, and turning it off does
				// nothing.
				if (switchON[1] == true)
				{
					Gun.sparkEmitterPosition = new Vector3(2765f, 110f, 1910f);
					Gun.robotSpark = false;

					Gun.InitializeSparkParticles();
				}

			}

			if (switchThrownNum == 2)
			{
				if (switchON[2] == true)
				{
					Doors.door = 6;
					Doors.UnlockDoor();
				}

				if (switchON[2] == false)
				{
					Doors.door = 6;
					Doors.LockDoor();
				}
			}

			if (switchThrownNum == 3)
			{
				if (switchON[3] == true)
				{
					Doors.door = 2;
					Doors.UnlockDoor();

					Doors.door = 3;
					Doors.UnlockDoor();

					Doors.door = 4;
					Doors.UnlockDoor();
				}

				if (switchON[3] == false)
				{
					Doors.door = 2;
					Doors.LockDoor();

					Doors.door = 3;
					Doors.LockDoor();

					Doors.door = 4;
					Doors.LockDoor();
				}
			}

			// Switches 4–8 form a combination that must equal gameLogic[0..4] exactly. For
			// example, the flags true, false, true, false, false require switches 4 and 6 on and
			// switches 5, 7 and 8 off. A match unlocks door 5, but breaking the match afterwards
			// does not relock it.
			if (switchThrownNum >= 4 && switchThrownNum <= 8)
			{
				if (switchON[4] == LevelModifier.gameLogic[0] && switchON[5] == LevelModifier.gameLogic[1] && 
					switchON[6] == LevelModifier.gameLogic[2] && switchON[7] == LevelModifier.gameLogic[3] && switchON[8] == LevelModifier.gameLogic[4])
				{
					Doors.door = 5;
					Doors.UnlockDoor();

					Lighting.lightColour[18] = new Vector3(0f, 1f, 0f);//light near door

					// The blank entry is pushed before the text, so the overlay gets two entries.
					OverlayDisplay.stringOutput = " ";
					OverlayDisplay.AddToOutputStack();
					OverlayDisplay.stringOutput = "GET TO THE TRANSMAT STATION";
					OverlayDisplay.AddToOutputStack();
				}
			}

		}//end of level 9 changes

		//level 10 changes
		if (LevelEditor.loadLevelNum == 10)
		{
			if (switchThrownNum == 9)
			{
				if (switchON[9] == true)
				{
					Doors.door = 4;
					Doors.UnlockDoor();
				}

				if (switchON[9] == false)
				{
					Doors.door = 4;
					Doors.LockDoor();
				}
			}

			// Switch 10 acts only on its first turn-on, because gameLogic[2] blocks any repeat.
			// The three speech-sequencer variables are reset here.
			if (switchThrownNum == 10 && switchON[10] == true && LevelModifier.gameLogic[2]  == false)
			{
				LevelModifier.gameLogic[2] = true;//mark as found
				LevelModifier.byteVar1 = 0;//reset speech sequencer
				LevelModifier.byteVar2 = 0;//reset speech sequencer
				LevelModifier.floatVar1 = 0f;//reset speech sequencer
			}

			if (switchThrownNum == 11)
			{
				if (switchON[11] == true)
				{
					Doors.door = 2;
					Doors.UnlockDoor();
				}

				if (switchON[11] == false)
				{
					Doors.door = 2;
					Doors.LockDoor();
				}
			}

			if (switchThrownNum == 12)
			{
				if (switchON[12] == true)
				{
					Doors.door = 3;
					Doors.UnlockDoor();
				}

				if (switchON[12] == false)
				{
					Doors.door = 3;
					Doors.LockDoor();
				}
			}

			// Switches 1–8 drive the level 10 power puzzle, and comp1 plays whenever one of them
			// is turned on. Turning any of them off clears gameLogic[0] in the else branch, which
			// blocks switch 10 again in ThrowSwitch.
			if (switchThrownNum < 9)
			{
				if (switchON[switchThrownNum] == true)
					Game1.comp1.Play(0.6f, 0f, 0f);

				if (switchON[1] == true && switchON[2] == true && switchON[3] == true && switchON[4] == true && 
					switchON[5] == true && switchON[6] == true && switchON[7] == true && switchON[8] == true)
				{
					Game1.sceneryObjectcolour[334] = new Vector3(0f, 1f, 0f);
					Lighting.objectEmissiveColour[334] = new Vector3(0f, 1f, 0f);
					LevelModifier.gameLogic[0] = true;

					// gameLogic[1] records the first completion, so the transmat sound and the
					// message play only once.
					if (LevelModifier.gameLogic[1] == false)
					{
						Game1.transmatOn.Play(1f, 0f, 0f);

						OverlayDisplay.stringOutput = " ";
						OverlayDisplay.AddToOutputStack();
						OverlayDisplay.stringOutput = "THROW THE ACTIVATE SWITCH";
						OverlayDisplay.AddToOutputStack();
					}
						

					LevelModifier.gameLogic[1] = true;

					Lighting.lightColour[3] = new Vector3(1f, 0f, 0f);//transmat off light red
					
					// Recolours lights 6 through 12 inclusive, seven lights in all.
					for (byte i = 6; i <= 12; i++)
					Lighting.lightColour[i] = new Vector3(1f, 0f, 0f);//red
				}
				else//not all on
				{
					Game1.sceneryObjectcolour[334] = new Vector3(1f, 0f, 0f);
					Lighting.objectEmissiveColour[334] = new Vector3(1f, 0f, 0f);
					LevelModifier.gameLogic[0] = false;
				}
			}
		}//end of level 10 changes

		if (LevelEditor.loadLevelNum == 11)
		{
			if (switchThrownNum == 1)//anti sam may be activated to unlock door
			{
				if (switchON[1] == true)
				{
					Doors.door = 6;
					Doors.UnlockDoor();
				}

				if (switchON[1] == false)
				{
					Doors.door = 6;
					Doors.LockDoor();
				}
			}
		}


	}//end of action

	/// <summary>
	/// An emissive of (0,10,0) marks a switch that is on and (10,0,0) one that is off.
	/// </summary>
	public static void UpdateSwitchIndicators()
	{
		for (byte i = 1; i <= maxSwitchNum; i++)
		{
			if (switchON[i] == true)
			{
				Lighting.objectEmissiveColour[switchObjectNum[i]] = new Vector3(0f, 10f, 0f);
			}
			else
			{
				Lighting.objectEmissiveColour[switchObjectNum[i]] = new Vector3(10f, 0f, 0f);
			}
		}
	}//end of update switch indicators

	/// <summary>
	/// Must run after the level's scenery is loaded, because it reads sceneryObjectType up to
	/// LevelEditor.maxObjectNum. Only objects from number 10 up are scanned, and every object of
	/// type 6 becomes a switch, numbered in object order. For example, type-6 objects at 15 and 40
	/// become switches 1 and 2.
	/// </summary>
	public static void ResetAllSwitches()
	{
		maxSwitchNum = 0;

		// All 21 slots are cleared, including slot 0.
		for (byte i = 0; i < 21; i++)
		{
			switchON[i] = false;
			switchObjectNum[i] = 0;
		}

		for (short i = 10; i <= LevelEditor.maxObjectNum; i++)
		{
			if (Game1.sceneryObjectType[i] == 6)
			{
				maxSwitchNum += 1;
				switchObjectNum[maxSwitchNum] = i;//map the switches to object numbers
				// Each switch starts with a grey base colour and a red emissive, matching the off
				// state that UpdateSwitchIndicators uses.
				Game1.sceneryObjectcolour[i] = new Vector3(.1f, .1f, .1f);
				Lighting.objectEmissiveColour[i] = new Vector3(10f, 0f, 0f);
			}
		}



	}//end of reset switches
}
