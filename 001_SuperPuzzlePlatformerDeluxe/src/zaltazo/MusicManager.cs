using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// Plays one looping music track at a time. Its volume follows Global.volumeMusic times
    /// Global.musicDuck, the duck level and the volume mod, moving towards that target by
    /// deltaVolume per second. A new track fades in from silence; fadeMusic fades it out and stops
    /// it.
    /// </summary>
    public class MusicManager
    {
        public static string MainMenuMusic = "Music/MainMenu";
        public static string HighscoreMusic = "Music/Highscore";
        public static string TechMusic = "Music/Tech";
        public static string ForestMusic = "Music/Forest";
        public static string RuinsMusic = "Music/Ruins";
        public static string CaveMusic = "Music/Cave";
        public static string IceMusic = "Music/Ice";
        public static string CastleMusic = "Music/Castle";
        public static string MoonMusic = "Music/Moon";
        public static string GlitchMusic = "Music/Glitch";
        public static string CreditsMusic = "Music/Credits";
        public static string DeleteSaveMusic = "Music/DeleteSave";

        /// <summary>
        /// How far the volume may move towards its target in one second. A star sets 12, so the
        /// music drops out at once; the player sets 1 when invincibility ends, so it comes back
        /// over a second.
        /// </summary>
        public static float deltaVolume = 1f;

        public SoundEffectInstance currentCue;

        /// <summary>
        /// The track that playMusic paused to play another over it; the caller resumes it.
        /// </summary>
        public SoundEffectInstance pausedCue;

        private float volume;
        private float fade = 1f;
        private float fadeSpeed;
        private float duckLevel = 1f;
        private float volumeMod = 1f;

        public MusicManager()
        {
            volume = TargetVolume();
        }

        private float TargetVolume()
        {
            return MathHelper.Clamp(Global.volumeMusic * Global.musicDuck * duckLevel * volumeMod, 0, 1);
        }

        /// <summary>
        /// Starts music from silence, fading in at fadeInSpeed per second. With pauseCurrent the
        /// playing track is paused and kept in pausedCue instead of being stopped.
        /// </summary>
        public void playMusic(string music, float fadeInSpeed, bool pauseCurrent)
        {
            if (pauseCurrent)
            {
                pausedCue = currentCue;
                if (pausedCue != null)
                {
                    pausedCue.Pause();
                }
            }
            else
            {
                stopMusic();
            }

            currentCue = Main.content.Load<SoundEffect>(music).CreateInstance();
            currentCue.IsLooped = true;
            fade = 0;
            fadeSpeed = fadeInSpeed;
            currentCue.Volume = 0;
            currentCue.Play();
        }

        public void stopMusic()
        {
            if (currentCue != null)
            {
                currentCue.Stop();
            }
        }

        /// <summary>
        /// Fades the current track out over a second, then stops it.
        /// </summary>
        public void fadeMusic()
        {
            fadeSpeed = -1f;
        }

        /// <summary>
        /// Lowers the duck level by amount (-1 silences the music), down to 0.
        /// </summary>
        public void duck(float amount)
        {
            duckLevel = MathHelper.Clamp(duckLevel + amount, 0, 1);
        }

        public void unDuck()
        {
            duckLevel = 1f;
        }

        /// <summary>
        /// Scales the music by mod until changed again, e.g. 0.4 while paused and 1 after.
        /// </summary>
        public void AdjustVolumeMod(float mod)
        {
            volumeMod = mod;
        }

        public void Update(GameTime gameTime)
        {
            float seconds = (float)gameTime.ElapsedGameTime.TotalSeconds;

            float target = TargetVolume();
            if (volume < target)
            {
                volume = Math.Min(volume + deltaVolume * seconds, target);
            }
            else
            {
                volume = Math.Max(volume - deltaVolume * seconds, target);
            }

            fade = MathHelper.Clamp(fade + fadeSpeed * seconds, 0, 1);

            if (currentCue != null)
            {
                currentCue.Volume = volume * fade;

                if (fadeSpeed < 0 && fade == 0)
                {
                    stopMusic();
                }
            }
        }
    }
}
