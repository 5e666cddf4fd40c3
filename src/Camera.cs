/*
 * Moves the first-person camera each frame and decides which scenery objects are near enough to
 * draw. Position reads stick and button state, smooths look angles and speeds, probes the voxel
 * grid for walls, floors and ceilings, then writes the camera position and look-at point. It also
 * drives footstep sounds, crouch, jump, lean and the death spin. The clipping methods test each
 * used scenery object against a point half the draw distance ahead of the camera, so
 * CameraClipping1 must run before CameraClipping2 because only the first resets the drawn count.
 * CalculateCameraRotationMatrix builds the aim rotation from the angles that Position last
 * smoothed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Androids;

/// <summary>
/// LARA's camera
/// </summary>
class Camera
{
    #region Fields

	/// <summary>
	/// Target side and forward speeds that Position smooths toward after scaling them for crouch,
	/// aiming and walls.
	/// </summary>
	public static float camDestXmove = 0;
    public static float camDestZmove = 0;

    /// <summary>
    /// Scaled copies of the target speeds, rebuilt on every call to Position.
    /// </summary>
    private static float camDestXmove2 = 0;
    private static float camDestZmove2 = 0;
    public static float camXmove = 0;
    public static float camZmove = 0;
    private static float camLookX;
    private static float camLookY;
    private static float camLookZ;
    public static float camClipOriginX;
    public static float camClipOriginZ;
    public static float camRotationX;
    public static float camRotationZ;
    /// <summary>
    /// Walk-cycle phase in radians, kept in 0 to 2 pi, that drives sway, bob and footsteps.
    /// </summary>
    private static float camRunAngle = 0;
    public static float camy2 = 0;
    /// <summary>
    /// camAngle and camAngle3 are the target yaw and pitch in degrees; camAngle2 and camAngle4 are
    /// the smoothed values actually used.
    /// </summary>
    public static float camAngle = 0;
    public static float camAngle2 = 0;
    public static float camAngle3 = 0;
    public static float camAngle4 = 0;
    public static float lookVectorX;
    public static float lookVectorZ;
    private static float camLean = 0;
    private static float camDestLean = 0;
    private static float camLeanX;
    private static float camLeanZ;
    public static float camFinalPosX;
    public static float camFinalPosZ;
    private static short camGridX;
    private static short camGridY;
    private static short camGridZ;
    public static Matrix cameraRotationMatrix;
    public static float camAngle4Radians;
    public static float camAngle2Radians;
    private static bool footstepPlaying = false;
    public static bool wallDetected = false;
    public static bool crouch = false;
    private static bool crouchInterlock = false;
    /// <summary>
    /// Indexed by scenery object number; true means the object is farther than the clip distance
    /// and is skipped.
    /// </summary>
    public static bool[] camClipping = new bool[Game1.numSceneryObjects + 1];
    public static float camYspeed = 0;
    public static bool Ainterlock = false;
    public static bool airborne = false;
    /// <summary>
    /// Field of view in degrees; Position eases it toward destZoom and rebuilds the projection
    /// while they differ.
    /// </summary>
    public static float zoom = 45;
    public static float destZoom = zoom;
    private static Random rand = new Random();
    public static float camLookDamping = 0.5f;

    #endregion

    #region Method(s)

    /// <summary>
    /// Calculates a position for LARA inside the game grid thus the camera position is calculated.
    /// it also calculates were LARA is looking
    /// </summary>
    public static void Position()
    {
        #region Death Look Movement

        // While dying, yaw and pitch spin with speeds that decay each frame, pitch faster (0.9)
        // than yaw (0.98), for 49 frames before the player is marked dead.
        if (Game1.playerDying)
        {
            camAngle += camYaxisDeathSpeed;
            camAngle3 += camXaxisDeathSpeed;
            camXaxisDeathSpeed *= 0.9f;
            camYaxisDeathSpeed *= 0.98f;
            Game1.deathCounter++;

            if (Game1.deathCounter < 50)
            {
                // Lowers the eye a little more each dying frame, since YaxisLookOver is reset only
                // while the player is alive.
                YaxisLookOver--;

                if (!Game1.endSequence && Game1.fogDestStart >= 12)
                { Game1.fogDestStart -= (short)(Game1.fogStartOrigin * (1f / 50f)); }

                Game1.fogDestColour = new Vector3(1, 0, 0);

                // About one frame in ten picks a random lean target from -50 to 50, giving a slow
                // stagger.
                if (Camera.rand.Next(10) == 0)
                { camDestLean = Camera.rand.Next(101) - 50; }

            }
            else
            {
                Game1.playerDying = false;
                Game1.playerDead = true;
                Game1.displayYouAreDead = true;
                Doors.DoorsEnabled = false;

                //turn off motors
                Kboard.leftBigMotorSpeed = 0;
                Kboard.rightSmallMotorSpeed = 0;

            }

        }
        #endregion

        #region Camera Position Calculations

        // SmoothStep with amount 0.5 moves the view halfway, eased, toward the target angle each
        // frame, so higher damping gives a faster response.
        camAngle2 = MathHelper.SmoothStep(camAngle2, camAngle, camLookDamping);
        camAngle4 = MathHelper.SmoothStep(camAngle4, camAngle3, camLookDamping);

        camAngle4Radians = MathHelper.ToRadians(camAngle4);
        camAngle2Radians = MathHelper.ToRadians(camAngle2);

        float sin = (float)Math.Sin(camAngle2Radians);
        float cos = (float)Math.Cos(camAngle2Radians);

        float wallX;
        float wallZ;

        wallDetected = false;
        bool wallMiddle = false;
        bool wallBottom = false;

        sbyte scanHeight;

        if (crouch)
        { scanHeight = 1; }
        else
        { scanHeight = 2; }

        // Grid cells are 10 world units per side; scanHeight places the probe one cell lower when
        // standing than when crouched.
        camGridY = (short)((Game1.cameraPosition.Y) * 0.1f - scanHeight);

        //test for walls
        for (sbyte r = -5; r <= 5; r += 5)
        {
            // r of -5, 0 and 5 gives probe directions of -0.275, 0 and 0.275 radians, a narrow fan
            // around the view direction.
            float direction = r * 0.055f;

            wallX = (float)Math.Sin(camAngle2Radians + direction) * 50 + Game1.camx;
            wallZ = (float)Math.Cos(camAngle2Radians + direction) * 50 + Game1.camz;

            camGridX = (short)(wallX * 0.1f);
            camGridZ = (short)(wallZ * 0.1f);

            // Clamping keeps the probe inside the grid borders; the second probe, at half the
            // distance, reuses the clamped Y.
            camGridX = (short)MathHelper.Clamp(camGridX, 2, 397);
            camGridY = (short)MathHelper.Clamp(camGridY, 2, 47);
            camGridZ = (short)MathHelper.Clamp(camGridZ, 2, 397);

            sbyte probeCell = Game1.gameGrid[camGridX, camGridY, camGridZ];
            // Only cell values from -1 to -8 count as walls here; other negative values do not
            // trigger the slowdown.
            if (probeCell < 0 && probeCell > -9)
            {
                wallMiddle = true;

            }

            wallX = (float)Math.Sin(camAngle2Radians + direction) * (2.5f * 10) + Game1.camx;
            wallZ = (float)Math.Cos(camAngle2Radians + direction) * (2.5f * 10) + Game1.camz;

            camGridX = (short)(wallX * 0.1f);
            camGridZ = (short)(wallZ * 0.1f);

            probeCell = Game1.gameGrid[camGridX, camGridY, camGridZ];
            if (probeCell < 0 && probeCell > -9)
            {
                wallBottom = true;
            }

            // wallMiddle and wallBottom are not reset inside the loop, so a hit on any ray keeps
            // wallDetected true.
            if (wallMiddle || wallBottom)
            { wallDetected = true; }

        }

        if (Game1.playerDeadOrDying)
        { wallDetected = false; }

        //crouch
        if (!Kboard.Lstick)
        { crouchInterlock = false; }

        if (!Game1.playerDeadOrDying)
        {
            // The interlock makes one stick press toggle crouch only once; it clears when the
            // stick is released, and the eye height shifts by 30 units.
            if (Kboard.Lstick && !crouch && !crouchInterlock)
            {
                crouch = true;
                crouchInterlock = true;
                Game1.camy -= 30;
            }

            if (Kboard.Lstick && crouch && !crouchInterlock)
            {
                crouch = false;
                crouchInterlock = true;
                Game1.camy += 30;
            }
        }

        //look movement
        if (!Game1.playerDeadOrDying)
        { YaxisLookOver = 0; }

        if (Kboard.playerLeaning)
        {
            // While leaning, pushing the stick down when standing, or up when crouched, raises or
            // lowers the eye by up to 30 units.
            if (!crouch && Kboard.LjoyY < 0.05f)
            { YaxisLookOver = Kboard.LjoyY * 30; }

            if (crouch && Kboard.LjoyY > -0.05f)
            { YaxisLookOver = Kboard.LjoyY * 30; }
        }

        //slow down movement when  crouch or looking down sights
        if (crouch || (Kboard.Ltrigger && Gun.gunNumUsed[Gun.gunYnum] != 4))
        {
            // Crouching, or holding the left trigger with any gun except number 4, cuts both
            // speeds to 70 percent.
            camDestXmove2 = camDestXmove * 0.7f;
            camDestZmove2 = camDestZmove * 0.7f; ;
        }
        else
        {
            camDestXmove2 = camDestXmove;
            camDestZmove2 = camDestZmove;
        }

        //slow down if a wall is near
        if (wallDetected)
        { camDestXmove2 = camDestXmove * 0.7f; }


        // Side speed settles faster (0.6) than forward speed (0.3), which gives forward motion
        // more inertia.
        camXmove = MathHelper.SmoothStep(camXmove, camDestXmove2, 0.6f);
        camZmove = MathHelper.SmoothStep(camZmove, camDestZmove2, 0.3f);

        //Camera sway
        camRunAngle += camZmove * 0.07f;

        // This wraps the sway phase, in radians, into the range 0 to 2 pi.
        if (camRunAngle >= MathHelper.TwoPi)
        { camRunAngle -= MathHelper.TwoPi; }

        // At a forward speed of 10, the phase advances 0.7 radians per frame, about nine frames
        // per full stride.
        if (camRunAngle < 0)
        { camRunAngle += MathHelper.TwoPi; }

        //side to side movement based on speed.

        float sideToSide = (float)Math.Cos(camRunAngle);

        // Vertical bob peaks at 0.6 times the speed, so 6 units at speed 10, and side sway grows
        // with the square of speed, 3.5 units at speed 10.
        float wobble = ((Math.Abs(sideToSide) * Math.Abs(camZmove))) * 0.6f;

        float sideMovement;

        sideMovement = sideToSide * camZmove * camZmove * 0.035f;

        if (!airborne)
        {
            //footsteps synchronized with wobble
            float footsteps = (float)Math.Sin(camRunAngle);

            //to stop sound repeating when stopping
            if (footsteps < 0.95f && footsteps > -0.95f)
            { footstepPlaying = false; }

            // A step plays once near each peak of sin, panned left on one peak and right on the
            // other; footstepPlaying blocks repeats until the phase leaves the peak band.
            if (footsteps > 0.95f && !footstepPlaying)
            {
                // Volume is the speed divided by 12.5, so a forward speed of 12.5 plays at full
                // volume.
                Game1.footstep.Play((Math.Abs(camZmove) / 12.5f), -0.97f, -0.1f);

                footstepPlaying = true;

            }

            if (footsteps < -0.95f && !footstepPlaying)
            {
                Game1.footstep.Play((Math.Abs(camZmove) / 12.5f), -1, 0.1f);
                footstepPlaying = true;
            }
        }

        // Forward motion runs along (sin, cos) of the yaw and side motion along (cos, -sin); sway
        // uses the side direction.
        Game1.camx += cos * camXmove + sin * camZmove + cos * sideMovement;
        Game1.camz += cos * camZmove + sin * -camXmove + sin * -sideMovement;

        // Recoil is clamped to 9 units a frame, applied, then decays by 20 percent each frame.
        Gun.camBulletKickX = MathHelper.Clamp(Gun.camBulletKickX, -9f, 9f);
        Gun.camBulletKickZ = MathHelper.Clamp(Gun.camBulletKickZ, -9f, 9f);

        Game1.camx += Gun.camBulletKickX;
        Game1.camz += Gun.camBulletKickZ;

        Gun.camBulletKickX *= 0.8f;
        Gun.camBulletKickZ *= 0.8f;

        //player leaning
        if (!Game1.playerDeadOrDying && !LevelEditor.editMode)
        {
            // The stick leans the view up to 10 units, or 20 while the lean button is held.
            if (!Kboard.playerLeaning)
            { camDestLean = Kboard.LjoyX * -10f; }
            else
            { camDestLean = Kboard.LjoyX * -20; }
        }

        //start at origin when dying
        if (Game1.playerDeadOrDying)
        { camLean = MathHelper.SmoothStep(camLean, camDestLean, 0.15f); }
        else if (Kboard.playerLeaning)
        { camLean = MathHelper.SmoothStep(camLean, camDestLean, 0.4f); }
        else
        { camLean = MathHelper.SmoothStep(camLean, camDestLean, 0.2f); }

        // The lean offset lies along the side axis, and the gun rolls by half the lean angle in
        // degrees.
        camLeanX = cos * camLean;
        camLeanZ = sin * -camLean;

        Gun.gunRotationZ = MathHelper.ToRadians(-camLean * 0.5f);

        lookVectorX = sideMovement * -0.01f * cos + camLeanX * 0.01f;
        lookVectorZ = sideMovement * 0.01f * sin + camLeanZ * 0.01f;

        camGridX = (short)(Game1.camx * 0.1f);
        camGridZ = (short)(Game1.camz * 0.1f);
        camGridY = (short)(Game1.camy * 0.1f);

        //offset so camera is at basis 1 foot
        if (!crouch)
        { camGridY -= 6; }

        // Feet are sampled 6 cells below the eye when standing and 4 when crouched; an empty cell
        // there (value 0 or more) means falling.
        if (crouch)
        { camGridY -= 4; }

        //is LARA airborne
        if (Game1.gameGrid[camGridX, camGridY, camGridZ] >= 0
            && !LevelEditor.fly)
        {
            // Gravity adds -0.7 a frame, or -0.07 with gravity off, and falling ends any crouch.
            if (Game1.gravityEnabled)
            { camYspeed -= 0.7f; }
            else
            { camYspeed -= 0.07f; }

            airborne = true;

            //while airborne don't crouch
            if (camYspeed < 0)
            { crouch = false; }
        }
        else
        { airborne = false; }

        //prevent cross floor
        sbyte camGridValue;
        // Lifts the camera one unit at a time until the foot cell is no longer solid, stopping
        // vertical speed, so the player cannot sink through a floor.
        do
        {
            camGridY = (short)(Game1.camy * 0.1f);

            if (!Game1.playerDeadOrDying) //dead no need to prevent cross floor
            {
                if (!crouch)
                { camGridY -= 6; }

                if (crouch)
                { camGridY -= 3; }
            }
            else
            { camGridY -= 6; }

            camGridValue = Game1.gameGrid[camGridX, camGridY, camGridZ];

            if (camGridValue < 0)
            {
                Game1.camy++;
                camYspeed = 0;
            }
        }
        while (camGridValue < 0);

        // Lifting stops at the first empty cell, for example at camy 70 where cell 7-6=1 is empty;
        // dropping to 69 puts the feet back in solid cell 0, so the next frame does not count the
        // player as airborne.
        if (!LevelEditor.fly)
        { Game1.camy--; } //must be here!

        if (!Kboard.A)
        { Ainterlock = false; }
        // A jump needs a fresh A press, play mode or editor mode 17, and a solid cell below the
        // feet; it sets speed 10, or 4 without gravity.
        if (Kboard.A && !Ainterlock)
        {
            if (Game1.playMode || LevelEditor.editModeNum == 17)
            {
                if (!Game1.playerDeadOrDying &&
               Game1.gameGrid[camGridX, camGridY - 1, camGridZ] < 0)
                {
                    Ainterlock = true;

                    if (Game1.gravityEnabled)
                    { camYspeed = 10; }
                    else
                    { camYspeed = 4; }

                    Game1.jump.Play(0.16f, -0.2f, 0);
                }
            }
        }

        Game1.camy += camYspeed;
        camy2 += camYspeed;

        // Standing eye height stays within 70 to 479 units; crouched height is not clamped here.
        if (!crouch)
        { Game1.camy = MathHelper.Clamp(Game1.camy, 70, 479); }

        // camy2 is the rendered eye height; it gets the same vertical speed, then eases toward the
        // physical height plus the look-over offset.
        camy2 = MathHelper.SmoothStep(camy2, Game1.camy + YaxisLookOver, 0.4f);

        // The look-at point is 100 units away, raised by sin of the pitch and placed along the yaw
        // by cos of the pitch.
        camLookY = (float)Math.Sin(camAngle4Radians) * 100;

        float camLookYcos = (float)Math.Cos(camAngle4Radians) * 100;

        camLookX = sin * camLookYcos + Game1.camx + camLeanX;
        camLookZ = cos * camLookYcos + Game1.camz + camLeanZ;

        camLookY += camy2;

        //to use to clip objects behind the camera
        short halfDrawDistance = (short)(Game1.drawDistance * 0.5f);
        // Clipping distances are measured from a point half the draw distance ahead, so objects
        // behind the camera read as farther away.
        camClipOriginX = sin * halfDrawDistance + Game1.camx;
        camClipOriginZ = cos * halfDrawDistance + Game1.camz;

        #region Old Wall Detection

        //old Wall detection

        camGridY = (short)((Game1.camy) * 0.1f);

        //check for walls
        if (Game1.gameGrid[camGridX, camGridY + 1, camGridZ] < 0 ||
            Game1.gameGrid[camGridX, camGridY, camGridZ] < 0)
        {
            // A solid cell at head height forces a small downward speed.
            camYspeed = -1;
        }

        //draw wall detection
        if (!crouch)
        { camGridY -= 4; }

        if (crouch)
        { camGridY -= 1; }

        //wall detection 

        for (int c = 0; c < 360; c += 20)
        {
            // Checks 18 directions, every 20 degrees, at a radius of 20 units, nudging the camera
            // back 0.1 units per step until that point is clear.
            float radians = MathHelper.ToRadians(c);

            float circlex = (float)Math.Sin(radians);
            float circlez = (float)Math.Cos(radians);

            byte timeOut = 0;

            do
            {
                float lookx = circlex * 20 + Game1.camx;
                float lookz = circlez * 20 + Game1.camz;

                camGridX = (short)(lookx * 0.1f);
                camGridZ = (short)(lookz * 0.1f);

                if (Game1.gameGrid[camGridX, camGridY, camGridZ] >= 0)
                { break; }
                else
                {
                    Game1.camx -= circlex * 0.1f;
                    Game1.camz -= circlez * 0.1f;
                }

                timeOut++;
            }
            while (timeOut <= 200);

            // After 201 steps without clearing, the whole ring scan stops for this frame.
            if (timeOut > 200)
            { break; }
        }
        #endregion

        camFinalPosX = Game1.camx + camLeanX;
        camFinalPosZ = Game1.camz + camLeanZ;

        camRotationX = -(camAngle4Radians * cos);
        camRotationZ = camAngle4Radians * sin;

        if (zoom != destZoom)
        {
            zoom = MathHelper.SmoothStep(zoom, destZoom, 0.2f);
            // The projection is rebuilt only while zoom is still moving, or on every frame in edit
            // mode.
            Game1.projectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(zoom), Game1.aspectRatio, 1, Game1.projectionDrawDistance);
        }

        if (LevelEditor.editMode)
        { Game1.projectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(zoom), Game1.aspectRatio, 1, Game1.projectionDrawDistance); }

        // Bob is added to both eye and target, so the view shifts up and down without tilting.
        Game1.cameraPosition = new Vector3(camFinalPosX, camy2 + wobble, camFinalPosZ);
        Game1.cameraLookAt = new Vector3(camLookX, camLookY + wobble, camLookZ);

        //end of camera position calculation
        #endregion
    }//end position

    /// <summary>
    /// Sets the camera to use when player is in space
    /// </summary>
    public static void SpaceViewCamera()
    {
        // Fixed viewpoint aimed at one bot model's position.
        Game1.cameraPosition = new Vector3(2500, 2000, 500);
        Game1.cameraLookAt = Game1.botModelPosition[1, 4];
    }

    /// <summary>
    /// Calculates a matrix rotation out of the X and Y axis of the camera.
    /// used for shoot direction
    /// </summary>
    public static void CalculateCameraRotationMatrix()
    {
        // Pitch is applied before yaw, so shots follow the smoothed view direction.
        cameraRotationMatrix = Matrix.CreateRotationX(-camAngle4Radians) *
                               Matrix.CreateRotationY(camAngle2Radians);
    }

    /// <summary>
    /// Eye height offset used by leaning and the death sequence; the wall probes do not set it.
    /// </summary>
    private static float YaxisLookOver = 0; //for when wall detected
    public static float camYaxisDeathSpeed;
    public static float camXaxisDeathSpeed;

    public static short numOfObjectsDrawn;

    /// <summary>
    /// Decided witch game objects to draw based on the camera position.
    /// </summary>
    public static void CameraClipping1()
    {
        numOfObjectsDrawn = 0;

        // Covers objects 10 to 150; numOfObjectsDrawn is reset here, so this method must run
        // before CameraClipping2.
        for (short r = 10; r <= 150; r++)
        {
            if (Game1.sceneryObjectUsed[r])
            {
                // distance between camera and the objects
                short dist = (short)Vector2.Distance(new Vector2(Game1.sceneryObjectPosition[r].X,
                    Game1.sceneryObjectPosition[r].Z),
                    new Vector2(camClipOriginX, camClipOriginZ));

                // The distance is cut to a short before it is compared, and only used objects are
                // updated.
                if (dist > Game1.clipDistance)
                { camClipping[r] = true; }
                else
                {
                    camClipping[r] = false;
                    numOfObjectsDrawn++;
                }
            }
        }
    }

    public static void CameraClipping2()
    {
        // Continues from object 151 up to the editor's highest object number, adding to the count
        // started in CameraClipping1.
        for (short r = 151; r <= (short)LevelEditor.maxObjectNum; r++)
        {
            if (Game1.sceneryObjectUsed[r])
            {
                // distance between camera and the objects
                short dist = (short)Vector2.Distance(new Vector2(Game1.sceneryObjectPosition[r].X,
                    Game1.sceneryObjectPosition[r].Z),
                    new Vector2(camClipOriginX, camClipOriginZ));

                if (dist > Game1.clipDistance)
                { camClipping[r] = true; }
                else
                {
                    camClipping[r] = false;
                    numOfObjectsDrawn++;
                }
            }
        }
    }

    #endregion
}
