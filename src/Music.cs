/*
 * Fades the MediaPlayer volume toward a target on each call. Setting playMusic starts the theme at
 * once at 0.9. Clearing it fades the volume to zero, and playback stops once the volume is below
 * 0.01.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Androids;

class Music
{
    public static bool playMusic = false;    
    public static bool musicPlaying = false;

    public static void PlayMusic()
    {
        if (musicPlaying)
        {
            // With amount 0.07, SmoothStep moves about 1.4% of the remaining gap per call.
            Game1.controlVolume = MathHelper.SmoothStep(Game1.controlVolume, Game1.destVolume, 0.07f);
            MediaPlayer.Volume = Game1.controlVolume;
        }

        if ((playMusic) && (musicPlaying))
        {
            Game1.destVolume = 0.9f;
        }

        if ((playMusic) && (!musicPlaying))
        {
            musicPlaying = true;
            MediaPlayer.Play(Game1.AndroidTheme);
            Game1.destVolume = 0.9f;
            Game1.controlVolume = 0.9f;
        }

        if ((!playMusic) && (musicPlaying))
        {
            Game1.destVolume = 0;

            if (Game1.controlVolume < 0.01f)
            {
                musicPlaying = false;
                MediaPlayer.Stop();
            }
        }
    }
}
