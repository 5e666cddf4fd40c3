/*
 * Works out how loud a sound should be, and how far left or right it should sit, from its distance
 * to the camera. Callers set AudioEmitterPosition and AudiovolumeRange, call GetVolume or
 * GetVolumeAndPan, and read the results from the static fields straight away. It also plays a
 * heartbeat that gets faster, louder and higher as the eased player health falls.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Androids;

class Audio
{
    public static Vector3 AudioEmitterPosition;
    public static short AudiovolumeRange;
    public static float AudioEmitterVolume;
    public static float AudioEmitterPan;
    public static float emitterAngle;

    public static void GetVolume()
    {
        // Volume falls off linearly with distance and reaches zero at AudiovolumeRange minus one.
        // With range 1200 and distance 599, (1200 - 600) / 1200 gives 0.5. Farther away the result
        // goes negative and is clamped to 0.
        AudioEmitterVolume = (AudiovolumeRange - (Vector3.Distance(AudioEmitterPosition, Game1.cameraPosition) + 1)) * (1 / (float)AudiovolumeRange);
        AudioEmitterVolume = MathHelper.Clamp(AudioEmitterVolume, 0, 0.99f);
    }

    public static void GetVolumeAndPan()
    {
        AudioEmitterVolume = (AudiovolumeRange - (Vector3.Distance(AudioEmitterPosition, Game1.cameraPosition) + 1)) * (1 / (float)AudiovolumeRange);
        float emitterCameraDiffX = (AudioEmitterPosition.X - Game1.cameraPosition.X);
        float emitterCameraDiffZ = (AudioEmitterPosition.Z - Game1.cameraPosition.Z);
        emitterAngle = (float)Math.Atan2(emitterCameraDiffZ, emitterCameraDiffX);
        // Pan is the sine of the angle between the camera's facing, taken from camAngle2 in
        // degrees, and the direction to the emitter in the XZ plane.
        AudioEmitterPan = (float)Math.Sin(MathHelper.ToRadians(-Camera.camAngle2 - 90) - emitterAngle);
        AudioEmitterVolume = MathHelper.Clamp(AudioEmitterVolume, 0, 0.99f);
        AudioEmitterPan = MathHelper.Clamp(AudioEmitterPan, -0.99f, 0.99f);
    }

    private static byte heartbeatTimer = 0;
    public static float health = 0;

    public static void PlayHeartBeat()
    {
        // With a fixed amount of 0.1, SmoothStep moves about 2.8% of the gap toward the real
        // health on each call, so the heartbeat responds gradually.
        health = MathHelper.SmoothStep(health, Gun.playerHealth, 0.1f);

        if ((health < 40) && (health > 1))
        {
            // urgency runs from 0 at health 40 to about 1 near death, shortening the beat interval
            // from 22 to 11 frames and raising volume and pitch.
            float urgency = (40 - health) * 0.025f;
            byte hwait = (byte)(22 - (11 * urgency));

            heartbeatTimer++;

            if (heartbeatTimer >= hwait)
            {
                // At health 20 the urgency is 0.5, which gives volume 0.1, pitch 0.5 and a beat
                // every 16 frames.
                Game1.heartbeat.Play(urgency * 0.2f, urgency, 0);
                heartbeatTimer = 0;
            }
        }
    }
}
