/*
 * Preloads game assets into static lists: first a fixed set of textures, then every compiled sound
 * found in the Content/audio folder. Load must run after Main.content exists, and sfxLoaded turns
 * true only after every load has succeeded. The lists are only appended to, so a second call adds
 * every asset again.
 */
using SuperPuzzlePlatformerDeluxe.testgame.Things.effects;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using System.IO;

namespace SuperPuzzlePlatformerDeluxe.zaltazo
{
    class SPPContent
    {
        /// <summary>
        /// Set at the very end of Load, so an exception from any asset load leaves it false.
        /// </summary>
        public static bool sfxLoaded = false;
        public static List<Texture2D> loadedTextures = new List<Texture2D>();
        public static List<SoundEffect> loadedSounds = new List<SoundEffect>();
        public static void Load()
        {
            loadedTextures.Add(Main.content.Load<Texture2D>("DebrisBlocks"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Fireball"));
            loadedTextures.Add(Main.content.Load<Texture2D>("GiantWoodSawBlades"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Jewl"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Laser"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Bullet"));
            loadedTextures.Add(Main.content.Load<Texture2D>("FireballSpawner"));
            loadedTextures.Add(Main.content.Load<Texture2D>("BlocksOther"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Ghost"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Robot"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Skeleton"));
            loadedTextures.Add(Main.content.Load<Texture2D>("NinjaStars"));
            loadedTextures.Add(Main.content.Load<Texture2D>("MoonLevelLaser"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Star"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Turret"));
            loadedTextures.Add(Main.content.Load<Texture2D>("SkullBullet"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Rockets"));
            loadedTextures.Add(Main.content.Load<Texture2D>("RedBullets"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Skeleton"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Chandelier"));


            loadedTextures.Add(Main.content.Load<Texture2D>("Effects/AdjectivesSmall"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Effects/BossOrb"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Effects/LevelUpBeam"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Effects/LevelDown"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Effects/Words"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Effects/SmokeFront"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Effects/SmokeBack"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Effects/MeleeEffects"));
            loadedTextures.Add(Main.content.Load<Texture2D>("Effects/LandDust"));


            // Lists the audio folder on disk at run time, so any sound placed there is loaded
            // without being named in code.
            string[] files = Directory.GetFiles(Path.Combine("Content/audio"));
            foreach (string file in files)
            {
                file.Replace('\\', '/');
                // Drops the path's first segment: a path like Content/audio/jump.xnb becomes
                // audio/jump.xnb.
                string name = file.Substring(file.IndexOf('/') + 1);
                // Only compiled .xnb assets are loaded; other files in the folder are skipped.
                if (name.Contains(".xnb"))
                {
                    // Cut at the last dot, since ContentManager asset names carry no extension;
                    // audio/jump.xnb becomes audio/jump.
                    name = name.Substring(0, name.LastIndexOf('.'));
                    loadedSounds.Add(Main.content.Load<SoundEffect>(name));
                }
            }


            sfxLoaded = true;
        }
    }
}
