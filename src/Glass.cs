/*
 * Tracks up to twenty translucent glass panes in the level grid, breaks them when hit, and
 * animates the shards that fly off. WriteGlassObjNumArray gives each pane a slot and stamps that
 * slot into Game1.gameGrid. InitializeGlassSmash and InitializeRobotGlassSmash read
 * glassObjectNum, glassSceneryObjectNum, smashPoint and glassSmashForce, so those must be set
 * before either is called. Each of them clears the pane's grid cells, disables its bullet holes
 * and spawns shards into a shared pool of 200. AnimateTheGlassShards moves every live shard and
 * frees it after a fixed lifetime, and all state is static and shared through Game1, Gun and
 * Audio.
 */
using Microsoft.Xna.Framework;
using System;
using Microsoft.Xna.Framework.Audio;
using Androids;


/// <summary>
/// Static-only state holder; nothing here is per instance.
/// </summary>
class Glass
{
	/// <summary>
	/// Pane slot (0 to 19) of the pane being smashed; it indexes glassPaneObjectNum and
	/// glassHitCount and is compared with bullet-hole owners.
	/// </summary>
	public static byte glassObjectNum;
	/// <summary>
	/// Scenery index of the same pane, used for its position, scale, orientation and sound; it must
	/// match the pane held in slot glassObjectNum.
	/// </summary>
	public static short glassSceneryObjectNum;
	/// <summary>
	/// Scenery index of the pane in each of the 20 slots; 0 marks an empty or broken slot.
	/// </summary>
	public static short[] glassPaneObjectNum = new short[20];
	/// <summary>
	/// Hits taken per pane slot; the eighth hit breaks the pane.
	/// </summary>
	public static byte[] glassHitCount = new byte[20];
	/// <summary>
	/// Shard pool of 200: a slot is live while shardUsed is true, and the parallel arrays below
	/// hold its state under the same index.
	/// </summary>
	public static bool[] shardUsed = new bool[200];
	/// <summary>
	/// Counts animation steps; a shard is freed once this passes 150.
	/// </summary>
	public static byte[] shardTimer = new byte[200];
	/// <summary>
	/// Scenery index of the pane each shard came from.
	/// </summary>
	public static short[] shardLinkedToObjectNum = new short[200];
	public static Vector3[] shardPosition = new Vector3[200];
	public static Vector3[] shardSpeed = new Vector3[200];
	public static Vector3[] shardRotation = new Vector3[200];
	public static Vector3[] shardRotationSpeed = new Vector3[200];
	public static Vector3[] shardScale = new Vector3[200];
	
	/// <summary>
	/// Cursor of the last allocated shard slot; it persists across smashes, so each search starts
	/// just after the previous one and spreads reuse around the pool.
	/// </summary>
	static byte shardCounter = 0;
	public static bool glassSmashed = false;
	/// <summary>
	/// Direction of the hit; its sign along the pane's thin axis sets the shard spin direction, and
	/// its value scales the push.
	/// </summary>
	public static Vector3 glassSmashForce;
	/// <summary>
	/// World point of impact; shards are pushed away from it within the pane's plane.
	/// </summary>
	public static Vector3 smashPoint;
	static Random rand = new Random();
	
	
	/// <summary>
	/// Resets all 20 slots; WriteGlassObjNumArray writes only the slots it fills, so without this,
	/// stale pane numbers and hit counts survive.
	/// </summary>
	public static void EraseGlassObjNumArray()
	{
		for (byte i = 0; i < 20; i++)
		{
			glassPaneObjectNum[i] = 0;
			glassHitCount[i] = 0;
		}
	}
	/// <summary>
	/// Finds translucent panes and registers each one in a slot and in the grid.
	/// </summary>
	public static void WriteGlassObjNumArray()
	{
		byte num = 0;
		// Indices below 10 are skipped; type 8 with alpha up to 0.99 counts as glass, so an opaque
		// type-8 object is ignored.
		for (short i = 10; i <= LevelEditor.maxObjectNum; i++)
		{
			if (Game1.sceneryObjectType[i] == 8 && Game1.sceneryAlpha[i] <= 0.99F)
			{
				glassPaneObjectNum[num] = i;
				
				Game1.sceneryObjectUsed[i] = true;
				// sceneryAdditionalData gives the pane's thin axis: 0 is thin along Z, 1 along X,
				// 2 along Y. The rendered scale on that axis is zeroed, while the grid footprint
				// below uses a fixed thickness of 2 cells instead.
				if (Game1.sceneryAdditionalData[i] == 0)
					Game1.sceneryObjectScale[i].Z = 0;
				if (Game1.sceneryAdditionalData[i] == 1)
					Game1.sceneryObjectScale[i].X = 0;
				if (Game1.sceneryAdditionalData[i] == 2)
					Game1.sceneryObjectScale[i].Y = 0;
				float length = Game1.sceneryObjectScale[i].X;
				float width = Game1.sceneryObjectScale[i].Y;
				float height = Game1.sceneryObjectScale[i].Z;
				if (Game1.sceneryAdditionalData[i] == 0)
					height = 2;
				if (Game1.sceneryAdditionalData[i] == 1)
					length = 2;
				if (Game1.sceneryAdditionalData[i] == 2)
					width = 2;

				// World position to grid cell: adding 5 and dividing by 10 rounds to the nearest
				// cell for non-negative positions, e.g. X 1234 gives 123.9, truncated to 123.
				short thisObjectPointX = (short)((Game1.sceneryObjectPosition[i].X + 5) / 10);
				short thisObjectPointY = (short)((Game1.sceneryObjectPosition[i].Y + 5) / 10);
				short thisObjectPointZ = (short)((Game1.sceneryObjectPosition[i].Z + 5) / 10);
				// Box centred on that cell: with length 8, from_x is 123 - 4 = 119 and to_x is 119
				// + 8 - 1 = 126, eight cells.
				short from_x = (short)(thisObjectPointX - length / 2);
				short from_y = (short)(thisObjectPointY - width / 2);
				short from_z = (short)(thisObjectPointZ - height / 2);
				short to_x = (short)(from_x + length - 1);
				short to_y = (short)(from_y + width - 1);
				short to_z = (short)(from_z + height - 1);

				// Clamped to the grid bounds of 400 by 50 by 400 cells, so panes at the edge
				// cannot index outside gameGrid.
				from_x = (short)MathHelper.Clamp(from_x, 0, 399);
				from_y = (short)MathHelper.Clamp(from_y, 0, 49);
				from_z = (short)MathHelper.Clamp(from_z, 0, 399);
				to_x = (short)MathHelper.Clamp(to_x, 0, 399);
				to_y = (short)MathHelper.Clamp(to_y, 0, 49);
				to_z = (short)MathHelper.Clamp(to_z, 0, 399);
				
				for (short y = from_y; y <= to_y; y++)
				{
					for (short x = from_x; x <= to_x; x++)
					{
						for (short z = from_z; z <= to_z; z++)
						{
							// Negative codes mark glass cells: slot 0 writes -10 and slot 19
							// writes -29, so the slot is -10 minus the cell value.
							Game1.gameGrid[x, y, z] = (sbyte)(-10 - num);
						}
					}
				}
				
				// num stops at 19, so slot indices and grid codes never pass the 20-entry arrays.
				if (num < 20 - 1)
					num++;
			}
		}
	}
	/// <summary>
	/// Registers one hit on the current pane and breaks the pane on the eighth hit.
	/// </summary>
	public static void InitializeGlassSmash()
	{
		glassHitCount[glassObjectNum]++;

		// Hits one to seven only play a hit sound at the pane's position, with a random pitch from
		// 0.00 to 0.20.
		if (glassHitCount[glassObjectNum] < 8)
		{
			Audio.AudioEmitterPosition = Game1.sceneryObjectPosition[glassSceneryObjectNum];
			Audio.AudiovolumeRange = 1200;
			Audio.GetVolumeAndPan();

			Game1.glassHit.Play(Audio.AudioEmitterVolume * 0.56f, rand.Next(21) * 0.01F, Audio.AudioEmitterPan);
		}
		// From the eighth hit on, the pane breaks.
		if (glassHitCount[glassObjectNum] >= 8)
		{
			glassSmashed = true;

			// Normalizing makes the push depend only on direction; the robot smash skips this, so
			// there the force's length also matters.
			glassSmashForce.Normalize();

			Audio.AudioEmitterPosition = Game1.sceneryObjectPosition[glassSceneryObjectNum];
			Audio.AudiovolumeRange = 1200;
			Audio.GetVolumeAndPan();

			Game1.glassSmash.Play(Audio.AudioEmitterVolume * 0.8f, 0F, Audio.AudioEmitterPan);

			// Hiding the scenery object and zeroing its slot takes the pane out of rendering and
			// out of the slot table; its hit count stays in glassHitCount.
			Game1.sceneryObjectUsed[glassSceneryObjectNum] = false;
			glassPaneObjectNum[glassObjectNum] = 0;
			
			// Holes are matched against the pane slot glassObjectNum, not the scenery index; the
			// range includes bulletHoleNum itself.
			for (byte i = 0; i <= Game1.bulletHoleNum; i++)
			{
				if (Gun.bulletHoleEnabled[i] && Gun.bulletHoleSatOnObjectNum[i] == glassObjectNum)
				{
					Gun.bulletHoleEnabled[i] = false;
				}
			}

			// Same footprint calculation as WriteGlassObjNumArray, so exactly the cells stamped
			// for this pane are reset to 0.
			float length = Game1.sceneryObjectScale[glassSceneryObjectNum].X;
			float width = Game1.sceneryObjectScale[glassSceneryObjectNum].Y;
			float height = Game1.sceneryObjectScale[glassSceneryObjectNum].Z;
			if (Game1.sceneryAdditionalData[glassSceneryObjectNum] == 0)
				height = 2;
			if (Game1.sceneryAdditionalData[glassSceneryObjectNum] == 1)
				length = 2;
			if (Game1.sceneryAdditionalData[glassSceneryObjectNum] == 2)
				width = 2;

			short thisObjectPointX = (short)((Game1.sceneryObjectPosition[glassSceneryObjectNum].X + 5) / 10);
			short thisObjectPointY = (short)((Game1.sceneryObjectPosition[glassSceneryObjectNum].Y + 5) / 10);
			short thisObjectPointZ = (short)((Game1.sceneryObjectPosition[glassSceneryObjectNum].Z + 5) / 10);
			short from_x = (short)(thisObjectPointX - length / 2);
			short from_y = (short)(thisObjectPointY - width / 2);
			short from_z = (short)(thisObjectPointZ - height / 2);
			short to_x = (short)(from_x + length - 1);
			short to_y = (short)(from_y + width - 1);
			short to_z = (short)(from_z + height - 1);

			from_x = (short)MathHelper.Clamp(from_x, 0, 399);
			from_y = (short)MathHelper.Clamp(from_y, 0, 49);
			from_z = (short)MathHelper.Clamp(from_z, 0, 399);
			to_x = (short)MathHelper.Clamp(to_x, 0, 399);
			to_y = (short)MathHelper.Clamp(to_y, 0, 49);
			to_z = (short)MathHelper.Clamp(to_z, 0, 399);

			for (short y = from_y; y <= to_y; y++)
			{
				for (short x = from_x; x <= to_x; x++)
				{
					for (short z = from_z; z <= to_z; z++)
					{
						Game1.gameGrid[x, y, z] = 0;
					}
				}
			}

			

			// Probe budget shared by every shard of this smash: each step of the slot search costs
			// one, and once it passes 199 the goto drops the remaining shards.
			byte counter = 0;

			if (Game1.sceneryAdditionalData[glassSceneryObjectNum] == 0)
			{
				// Pane thin along Z: one shard per 2 by 2 cells of its XY face, e.g. an 8 by 6
				// pane gives x 119, 121, 123, 125 in three rows, 12 shards.
				for (short x = from_x; x <= to_x; x = (short)(x + 2))
				{
					for (short y = from_y; y <= to_y; y = (short)(y + 2))
					{
						// Advance the cursor circularly until a free slot turns up.
						do
						{
							shardCounter++;
							if (shardCounter > 199)
								shardCounter = 0;
							counter++;
							if (counter > 199)
								goto end;
						}
						while (shardUsed[shardCounter]);

						shardUsed[shardCounter] = true;
						shardLinkedToObjectNum[shardCounter] = glassSceneryObjectNum;
						
						// Grid cell back to world units as cell * 10 + 10; cell 119 gives 1200.
						shardPosition[shardCounter] = new Vector3(x * 10 + 10, y * 10 + 10, from_z * 10 + 10);
						// Random spin about the face normal from 0 to 6.2 radians, and random face
						// size from 1.0 to 2.5 with zero thickness.
						shardRotation[shardCounter].Z = rand.Next(63) * 0.1F;
						shardRotation[shardCounter].X = 0;
						shardRotation[shardCounter].Y = 0;
						shardScale[shardCounter] = new Vector3(rand.Next(16) * 0.1F + 1, rand.Next(16) * 0.1F + 1, 0);

						Vector2 shardPositionFlat = new Vector2(shardPosition[shardCounter].X, shardPosition[shardCounter].Y);
						Vector2 smashPointFlat = new Vector2(smashPoint.X, smashPoint.Y);
						// Distance from the impact within the pane's plane; adding 1 below avoids
						// dividing by zero for a shard right at the impact.
						float pushDivisor = Vector2.Distance(shardPositionFlat, smashPointFlat);
						// Each sign is -1, 0 or 1 on its own, so the outward push is diagonal
						// rather than a unit vector.
						sbyte signX = (sbyte)Math.Sign(shardPositionFlat.X - smashPointFlat.X);
						sbyte signY = (sbyte)Math.Sign(shardPositionFlat.Y - smashPointFlat.Y);

						pushDivisor += 1;
						// Shards near the impact fly hardest: at distance 30 the divisor is 31,
						// giving about 16 (500/31) along the force plus 25/31, about 0.8, outward
						// per axis.
						Vector3 forcePush = (glassSmashForce / pushDivisor);
						Vector3 outwardPush = new Vector3(signX, signY, 0) / pushDivisor;

						// The spin axis is perpendicular to the outward push within the plane, and
						// it flips with the side the pane was hit from.
						shardRotationSpeed[shardCounter] = new Vector3(-outwardPush.Y, outwardPush.X, 0) * 5 * Math.Sign(glassSmashForce.Z);
						shardSpeed[shardCounter] = forcePush * 500 + outwardPush * 25;
						// Random extra upward speed from 0 to 2.0.
						shardSpeed[shardCounter].Y += rand.Next(0, 21) * 0.1F;
					}
				}
			}
			// Pane thin along X: shards cover the ZY face at from_x, turned a quarter turn about
			// Y, with distances measured in Z and Y.
			if (Game1.sceneryAdditionalData[glassSceneryObjectNum] == 1)
			{
				for (short z = from_z; z <= to_z; z = (short)(z + 2))
				{
					for (short y = from_y; y <= to_y; y = (short)(y + 2))
					{
						do
						{
							shardCounter++;
							if (shardCounter > 198)
								shardCounter = 0;
							counter++;
							if (counter > 199)
								goto end;
						}
						while (shardUsed[shardCounter]);

						shardUsed[shardCounter] = true;
						shardLinkedToObjectNum[shardCounter] = glassSceneryObjectNum;

						shardPosition[shardCounter] = new Vector3(from_x * 10 + 10, y * 10 + 10, z * 10 + 10);
						shardRotation[shardCounter].Z = rand.Next(63) * 0.1F;
						shardRotation[shardCounter].X = 0;
						shardRotation[shardCounter].Y = MathHelper.PiOver2;
						shardScale[shardCounter] = new Vector3(rand.Next(16) * 0.1F + 1, rand.Next(16) * 0.1F + 1, 0);
						
						Vector2 shardPositionFlat = new Vector2(shardPosition[shardCounter].Z, shardPosition[shardCounter].Y);
						Vector2 smashPointFlat = new Vector2(smashPoint.Z, smashPoint.Y);
						float pushDivisor = Vector2.Distance(shardPositionFlat, smashPointFlat);
						pushDivisor += 1;
						sbyte signX = (sbyte)Math.Sign(shardPositionFlat.X - smashPointFlat.X);
						sbyte signY = (sbyte)Math.Sign(shardPositionFlat.Y - smashPointFlat.Y);

						Vector3 forcePush = (glassSmashForce / pushDivisor);
						Vector3 outwardPush = new Vector3(0, signY, signX) / pushDivisor;

						shardRotationSpeed[shardCounter] = new Vector3(-outwardPush.Y, -outwardPush.Z, 0) * 5 * Math.Sign(glassSmashForce.X);
						shardSpeed[shardCounter] = forcePush * 500 + outwardPush * 25;
						shardSpeed[shardCounter].Y += rand.Next(0, 21) * 0.1F;
					}
				}
			}
			// Pane thin along Y: shards cover the XZ face at from_y, turned a quarter turn about
			// X.
			if (Game1.sceneryAdditionalData[glassSceneryObjectNum] == 2)
			{
				for (short z = from_z; z <= to_z; z = (short)(z + 2))
				{
					for (short x = from_x; x <= to_x; x = (short)(x + 2))
					{
						do
						{
							shardCounter++;
							if (shardCounter > 198)
								shardCounter = 0;
							counter++;
							if (counter > 199)
								goto end;
						}
						while (shardUsed[shardCounter]);

						shardUsed[shardCounter] = true;
						shardLinkedToObjectNum[shardCounter] = glassSceneryObjectNum;

						shardPosition[shardCounter] = new Vector3(x * 10 + 10, from_y * 10 + 10, z * 10 + 10);
						shardRotation[shardCounter].Z = rand.Next(63) * 0.1F;
						shardRotation[shardCounter].X = MathHelper.PiOver2;
						shardRotation[shardCounter].Y = 0;
						shardScale[shardCounter] = new Vector3(rand.Next(16) * 0.1F + 1, rand.Next(16) * 0.1F + 1, 0);

						Vector2 shardPositionFlat = new Vector2(shardPosition[shardCounter].X, shardPosition[shardCounter].Z);
						Vector2 smashPointFlat = new Vector2(smashPoint.X, smashPoint.Z);
						float pushDivisor = Vector2.Distance(shardPositionFlat, smashPointFlat);
						pushDivisor += 1;
						sbyte signX = (sbyte)Math.Sign(shardPositionFlat.X - smashPointFlat.X);
						sbyte signY = (sbyte)Math.Sign(shardPositionFlat.Y - smashPointFlat.Y);

						Vector3 forcePush = (glassSmashForce / pushDivisor);
						Vector3 outwardPush = new Vector3(signX, 0, signY) / pushDivisor;

						shardRotationSpeed[shardCounter] = new Vector3(outwardPush.Z, outwardPush.X, 0) * 5 * Math.Sign(glassSmashForce.Y);
						shardSpeed[shardCounter] = forcePush * 500 + outwardPush * 25;
						shardSpeed[shardCounter].Y += rand.Next(0, 21) * 0.1F;
					}
				}
			}
		// Target of the goto, reached after all shards are placed or once the probe budget runs
		// out.
		end: ;
			
			// Cleared on both ways out of the shard loops.
			Game1.loopExitBool = false;
		}
	}
	/// <summary>
	/// Breaks the current pane at once, without counting hits, and uses a tenth of the force
	/// multiplier that InitializeGlassSmash uses.
	/// </summary>
	public static void InitializeRobotGlassSmash()
	{
		glassSmashed = true;

		Audio.AudioEmitterPosition = Game1.sceneryObjectPosition[glassSceneryObjectNum];
		Audio.AudiovolumeRange = 1200;
		Audio.GetVolumeAndPan();

		Game1.glassSmash.Play(Audio.AudioEmitterVolume * 0.8f, 0F, Audio.AudioEmitterPan);

		Game1.sceneryObjectUsed[glassSceneryObjectNum] = false;
		glassPaneObjectNum[glassObjectNum] = 0;
		
		for (byte i = 0; i <= Game1.bulletHoleNum; i++)
		{
			if (Gun.bulletHoleEnabled[i] && Gun.bulletHoleSatOnObjectNum[i] == glassObjectNum)
			{
				Gun.bulletHoleEnabled[i] = false;
			}
		}

		// Same footprint as in InitializeGlassSmash; these cells go back to 0.
		float length = Game1.sceneryObjectScale[glassSceneryObjectNum].X;
		float width = Game1.sceneryObjectScale[glassSceneryObjectNum].Y;
		float height = Game1.sceneryObjectScale[glassSceneryObjectNum].Z;
		if (Game1.sceneryAdditionalData[glassSceneryObjectNum] == 0)
			height = 2;
		if (Game1.sceneryAdditionalData[glassSceneryObjectNum] == 1)
			length = 2;
		if (Game1.sceneryAdditionalData[glassSceneryObjectNum] == 2)
			width = 2;

		short thisObjectPointX = (short)((Game1.sceneryObjectPosition[glassSceneryObjectNum].X + 5) / 10);
		short thisObjectPointY = (short)((Game1.sceneryObjectPosition[glassSceneryObjectNum].Y + 5) / 10);
		short thisObjectPointZ = (short)((Game1.sceneryObjectPosition[glassSceneryObjectNum].Z + 5) / 10);
		short from_x = (short)(thisObjectPointX - length / 2);
		short from_y = (short)(thisObjectPointY - width / 2);
		short from_z = (short)(thisObjectPointZ - height / 2);
		short to_x = (short)(from_x + length - 1);
		short to_y = (short)(from_y + width - 1);
		short to_z = (short)(from_z + height - 1);

		from_x = (short)MathHelper.Clamp(from_x, 0, 399);
		from_y = (short)MathHelper.Clamp(from_y, 0, 49);
		from_z = (short)MathHelper.Clamp(from_z, 0, 399);
		to_x = (short)MathHelper.Clamp(to_x, 0, 399);
		to_y = (short)MathHelper.Clamp(to_y, 0, 49);
		to_z = (short)MathHelper.Clamp(to_z, 0, 399);

		for (short y = from_y; y <= to_y; y++)
		{
			for (short x = from_x; x <= to_x; x++)
			{
				for (short z = from_z; z <= to_z; z++)
				{
					Game1.gameGrid[x, y, z] = 0;
				}
			}
		}



		// Same pooled shard allocation and face layouts as InitializeGlassSmash; only the
		// multiplier on forcePush differs below.
		byte counter = 0;

		if (Game1.sceneryAdditionalData[glassSceneryObjectNum] == 0)
		{
			for (short x = from_x; x <= to_x; x = (short)(x + 2))
			{
				for (short y = from_y; y <= to_y; y = (short)(y + 2))
				{
					do
					{
						shardCounter++;
						if (shardCounter > 199)
							shardCounter = 0;
						counter++;
						if (counter > 199)
							goto end;
					}
					while (shardUsed[shardCounter]);

					shardUsed[shardCounter] = true;
					shardLinkedToObjectNum[shardCounter] = glassSceneryObjectNum;
					
					shardPosition[shardCounter] = new Vector3(x * 10 + 10, y * 10 + 10, from_z * 10 + 10);
					shardRotation[shardCounter].Z = rand.Next(63) * 0.1F;
					shardRotation[shardCounter].X = 0;
					shardRotation[shardCounter].Y = 0;
					shardScale[shardCounter] = new Vector3(rand.Next(16) * 0.1F + 1, rand.Next(16) * 0.1F + 1, 0);

					Vector2 shardPositionFlat = new Vector2(shardPosition[shardCounter].X, shardPosition[shardCounter].Y);
					Vector2 smashPointFlat = new Vector2(smashPoint.X, smashPoint.Y);
					float pushDivisor = Vector2.Distance(shardPositionFlat, smashPointFlat);
					sbyte signX = (sbyte)Math.Sign(shardPositionFlat.X - smashPointFlat.X);
					sbyte signY = (sbyte)Math.Sign(shardPositionFlat.Y - smashPointFlat.Y);

					pushDivisor += 1;
					Vector3 forcePush = (glassSmashForce / pushDivisor);
					Vector3 outwardPush = new Vector3(signX, signY, 0) / pushDivisor;
					
					shardRotationSpeed[shardCounter] = new Vector3(-outwardPush.Y, outwardPush.X, 0) * 5 * Math.Sign(glassSmashForce.Z);
					// Multiplier 50 rather than 500: at distance 30 a unit force gives about 1.6
					// along the force, though glassSmashForce is not normalized here.
					shardSpeed[shardCounter] = forcePush * 50 + outwardPush * 25;
					shardSpeed[shardCounter].Y += rand.Next(0, 21) * 0.1F;
				}
			}
		}
		if (Game1.sceneryAdditionalData[glassSceneryObjectNum] == 1)
		{
			for (short z = from_z; z <= to_z; z = (short)(z + 2))
			{
				for (short y = from_y; y <= to_y; y = (short)(y + 2))
				{
					do
					{
						shardCounter++;
						if (shardCounter > 198)
							shardCounter = 0;
						counter++;
						if (counter > 199)
							goto end;
					}
					while (shardUsed[shardCounter]);

					shardUsed[shardCounter] = true;
					shardLinkedToObjectNum[shardCounter] = glassSceneryObjectNum;

					shardPosition[shardCounter] = new Vector3(from_x * 10 + 10, y * 10 + 10, z * 10 + 10);
					shardRotation[shardCounter].Z = rand.Next(63) * 0.1F;
					shardRotation[shardCounter].X = 0;
					shardRotation[shardCounter].Y = MathHelper.PiOver2;
					shardScale[shardCounter] = new Vector3(rand.Next(16) * 0.1F + 1, rand.Next(16) * 0.1F + 1, 0);

					Vector2 shardPositionFlat = new Vector2(shardPosition[shardCounter].Z, shardPosition[shardCounter].Y);
					Vector2 smashPointFlat = new Vector2(smashPoint.Z, smashPoint.Y);
					float pushDivisor = Vector2.Distance(shardPositionFlat, smashPointFlat);
					pushDivisor += 1;
					sbyte signX = (sbyte)Math.Sign(shardPositionFlat.X - smashPointFlat.X);
					sbyte signY = (sbyte)Math.Sign(shardPositionFlat.Y - smashPointFlat.Y);

					Vector3 forcePush = (glassSmashForce / pushDivisor);
					Vector3 outwardPush = new Vector3(0, signY, signX) / pushDivisor;
					
					shardRotationSpeed[shardCounter] = new Vector3(-outwardPush.Y, -outwardPush.Z, 0) * 5 * Math.Sign(glassSmashForce.X);
					shardSpeed[shardCounter] = forcePush * 50 + outwardPush * 25;
					shardSpeed[shardCounter].Y += rand.Next(0, 21) * 0.1F;
				}
			}
		}
		if (Game1.sceneryAdditionalData[glassSceneryObjectNum] == 2)
		{
			for (short z = from_z; z <= to_z; z = (short)(z + 2))
			{
				for (short x = from_x; x <= to_x; x = (short)(x + 2))
				{
					do
					{
						shardCounter++;
						if (shardCounter > 198)
							shardCounter = 0;
						counter++;
						if (counter > 199)
							goto end;
					}
					while (shardUsed[shardCounter]);

					shardUsed[shardCounter] = true;
					shardLinkedToObjectNum[shardCounter] = glassSceneryObjectNum;

					shardPosition[shardCounter] = new Vector3(x * 10 + 10, from_y * 10 + 10, z * 10 + 10);
					shardRotation[shardCounter].Z = rand.Next(63) * 0.1F;
					shardRotation[shardCounter].X = MathHelper.PiOver2;
					shardRotation[shardCounter].Y = 0;
					shardScale[shardCounter] = new Vector3(rand.Next(16) * 0.1F + 1, rand.Next(16) * 0.1F + 1, 0);

					Vector2 shardPositionFlat = new Vector2(shardPosition[shardCounter].X, shardPosition[shardCounter].Z);
					Vector2 smashPointFlat = new Vector2(smashPoint.X, smashPoint.Z);
					float pushDivisor = Vector2.Distance(shardPositionFlat, smashPointFlat);
					pushDivisor += 1;
					sbyte signX = (sbyte)Math.Sign(shardPositionFlat.X - smashPointFlat.X);
					sbyte signY = (sbyte)Math.Sign(shardPositionFlat.Y - smashPointFlat.Y);

					Vector3 forcePush = (glassSmashForce / pushDivisor);
					Vector3 outwardPush = new Vector3(signX, 0, signY) / pushDivisor;

					shardRotationSpeed[shardCounter] = new Vector3(outwardPush.Z, outwardPush.X, 0) * 5 * Math.Sign(glassSmashForce.Y);
					shardSpeed[shardCounter] = forcePush * 50 + outwardPush * 25;
					shardSpeed[shardCounter].Y += rand.Next(0, 21) * 0.1F;
				}
			}
		}
		// Reached when all shards are placed or the probe budget is spent.
		end: ;
		
		Game1.loopExitBool = false;
	}
	/// <summary>
	/// Advances every live shard by one step.
	/// </summary>
	public static void AnimateTheGlassShards()
	{
		for (byte i = 0; i < 200; i++)
		{
			if (shardUsed[i] == true)
			{
				// Horizontal speed decays 5% per step, e.g. 16 falls to about 9.6 after ten steps.
				shardSpeed[i].X = shardSpeed[i].X * 0.95F;
				// With gravity, vertical speed drops 0.25 per step; without it, vertical speed
				// decays like the other axes.
				if (Game1.gravityEnabled)
					shardSpeed[i].Y -= 0.25F;
				else
					shardSpeed[i].Y = shardSpeed[i].Y * 0.95F;
				shardSpeed[i].Z = shardSpeed[i].Z * 0.95F;

				// Position and rotation add their speeds once per call, so speeds are in units per
				// call.
				shardPosition[i] += shardSpeed[i];
				shardRotation[i] += shardRotationSpeed[i];

				// The timer is checked after the increment, so a shard lives 151 calls; resetting
				// it to 0 lets the slot start fresh when reused.
				shardTimer[i]++;
				if (shardTimer[i] > 150)
				{
					shardTimer[i] = 0;
					shardUsed[i] = false;
				}
			}
		}
	}
}
