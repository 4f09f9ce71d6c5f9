using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using Microsoft.Xna.Framework;
using SuperPuzzlePlatformerDeluxe;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the game on one thread of its own, the way the program starts it (a Main whose first
    /// frame has run LoadContent), and runs each test's body on that thread, so the graphics
    /// device and the game's static state are used from one place only.
    /// </summary>
    public static class GameHost
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private static Main game;
        private static bool started;
        public static string SaveFolder;

        /// <summary>
        /// Started on first use rather than in a static constructor, whose lock the game's thread
        /// would wait on.
        /// </summary>
        private static void Start()
        {
            started = true;
            SaveFolder = Path.Combine(Path.GetTempPath(), "spp-tests-" + Environment.ProcessId) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(SaveFolder);
            Exception failed = null;
            ManualResetEventSlim ready = new ManualResetEventSlim();
            Thread thread = new Thread(() =>
            {
                try
                {
                    SteamAPICLI.SetTempDirectory(SaveFolder);
                    SteamAPICLI.Init();
                    game = new Main();
                    game.RunOneFrame();
                }
                catch (Exception e)
                {
                    failed = e;
                }
                ready.Set();
                foreach (Action a in work.GetConsumingEnumerable())
                    a();
            });
            thread.IsBackground = true;
            thread.Start();
            ready.Wait();
            if (failed != null)
                throw new InvalidOperationException("The game did not start", failed);
        }

        /// <summary>
        /// Runs body on the game's thread and rethrows what it throws.
        /// </summary>
        public static void Run(Action body)
        {
            lock (work)
            {
                if (!started)
                    Start();
            }
            Exception failed = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { failed = e; }
                    done.Set();
                });
                done.Wait();
            }
            if (failed != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failed).Throw();
        }

        /// <summary>
        /// Steps the current level as Main.Update does while the window is active: one update and
        /// one fixed step of 1/60 s per frame, with input left as the test set it.
        /// </summary>
        public static void Tick(int frames)
        {
            TimeSpan step = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
            for (int i = 0; i < frames; i++)
            {
                elapsed += step;
                GameTime time = new GameTime(elapsed, step);
                // As Game.Tick does, so sounds that have finished give their voices back.
                FrameworkDispatcher.Update();
                Main.level.Update(time);
                Main.level.FixedUpdate(time);
                Main.UpdateTimers(time);
            }
        }

        private static TimeSpan elapsed;

        /// <summary>
        /// Runs whole frames of the game (Update and Draw), as the program's loop does.
        /// </summary>
        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                game.RunOneFrame();
        }
    }
}
