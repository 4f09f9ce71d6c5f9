using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SuperPuzzlePlatformerDeluxe.zaltazo;
using SuperPuzzlePlatformerDeluxe.testgame.Things;
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings;
using SuperPuzzlePlatformerDeluxe.testgame.Things.LevelThings.Boss;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    public class MusicManager
    {
        public void AdjustVolumeMod(float p0)
        {
        }
        public void Update(GameTime gameTime)
        {
        }
        public void duck(float p0)
        {
        }
        public void fadeMusic()
        {
        }
        public void playMusic(string music, float p1, bool p2)
        {
        }
        public void stopMusic()
        {
        }
        public void unDuck()
        {
        }
        public Cue currentCue;
        public Cue pausedCue;
        public static float deltaVolume;
        public static string CastleMusic;
        public static string CaveMusic;
        public static string CreditsMusic;
        public static string DeleteSaveMusic;
        public static string ForestMusic;
        public static string GlitchMusic;
        public static string HighscoreMusic;
        public static string IceMusic;
        public static string MainMenuMusic;
        public static string MoonMusic;
        public static string RuinsMusic;
        public static string TechMusic;
    }
}
