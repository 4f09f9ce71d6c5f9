using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using System.IO;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    /// <summary>
    /// Loads textures and sound effects into static lists, which keep references to the loaded
    /// assets.
    /// </summary>
    class SPPContent
    {
        public static bool sfxLoaded = false;
        public static List<Texture2D> toload = new List<Texture2D>();
        public static List<SoundEffect> toload2 = new List<SoundEffect>();
        /// <summary>
        /// Nothing clears the lists, so calling Load twice adds every asset a second time.
        /// </summary>
        public static void Load()
        {
            toload.Add(Main.content.Load<Texture2D>("DebrisBlocks"));
            toload.Add(Main.content.Load<Texture2D>("Fireball"));
            toload.Add(Main.content.Load<Texture2D>("GiantWoodSawBlades"));
            toload.Add(Main.content.Load<Texture2D>("Jewl"));
            toload.Add(Main.content.Load<Texture2D>("Laser"));
            toload.Add(Main.content.Load<Texture2D>("Bullet"));
            toload.Add(Main.content.Load<Texture2D>("FireballSpawner"));
            toload.Add(Main.content.Load<Texture2D>("BlocksOther"));
            toload.Add(Main.content.Load<Texture2D>("Ghost"));
            toload.Add(Main.content.Load<Texture2D>("Robot"));
            toload.Add(Main.content.Load<Texture2D>("Skeleton"));
            toload.Add(Main.content.Load<Texture2D>("NinjaStars"));
            toload.Add(Main.content.Load<Texture2D>("MoonLevelLaser"));
            toload.Add(Main.content.Load<Texture2D>("Star"));
            toload.Add(Main.content.Load<Texture2D>("Turret"));
            toload.Add(Main.content.Load<Texture2D>("SkullBullet"));
            toload.Add(Main.content.Load<Texture2D>("Rockets"));
            toload.Add(Main.content.Load<Texture2D>("RedBullets"));
            toload.Add(Main.content.Load<Texture2D>("Skeleton"));
            toload.Add(Main.content.Load<Texture2D>("Chandelier"));


            toload.Add(Main.content.Load<Texture2D>("Effects/AdjectivesSmall"));
            toload.Add(Main.content.Load<Texture2D>("Effects/BossOrb"));
            toload.Add(Main.content.Load<Texture2D>("Effects/LevelUpBeam"));
            toload.Add(Main.content.Load<Texture2D>("Effects/LevelDown"));
            toload.Add(Main.content.Load<Texture2D>("Effects/Words"));
            toload.Add(Main.content.Load<Texture2D>("Effects/SmokeFront"));
            toload.Add(Main.content.Load<Texture2D>("Effects/SmokeBack"));
            toload.Add(Main.content.Load<Texture2D>("Effects/MeleeEffects"));
            toload.Add(Main.content.Load<Texture2D>("Effects/LandDust"));


            // Every file in Content/audio is looked at, but only names containing ".xnb" are
            // loaded.
            string[] files = Directory.GetFiles(Path.Combine("Content/audio"));
            foreach (string file in files)
            {
                file.Replace('\\', '/');
                string name = file.Substring(file.IndexOf('/') + 1);
                if (name.Contains(".xnb"))
                {
                    // The extension is cut off at the last dot so the content manager gets an
                    // asset name without ".xnb".
                    name = name.Substring(0, name.LastIndexOf('.'));
                    toload2.Add(Main.content.Load<SoundEffect>(name));
                }
            }


            // Set only after every load has finished; a load that throws leaves this false.
            sfxLoaded = true;
        }
    }
}
