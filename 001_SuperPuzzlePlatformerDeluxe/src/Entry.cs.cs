/*
 * Starts the game process. It logs the start, installs a crash logger and initialises Steam, then
 * reads command-line switches into global flags and sets the Steam temp folder. It runs the game
 * loop until it exits, then shuts input and Steam down in that order. The crash handler reads the
 * same global state the game changes, so its report reflects the moment of failure.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.IsolatedStorage;


namespace SuperPuzzlePlatformerDeluxe
{
    static class Program
    {
        static void Main(string[] args)
        {
            SuperPuzzlePlatformerDeluxe.Main.Log("SPPD Starting! - " + DateTime.Now.ToString());
            // Hooked before Steam init and the game loop, so an unhandled exception in either is
            // logged by UnhandledExceptionTrapper.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionTrapper);

            // A failed init is only logged; the game still starts.
            if (SteamAPICLI.Init())
            {
                SuperPuzzlePlatformerDeluxe.Main.Log("Steam Init Succeeded!");
            }
            else
            {
                SuperPuzzlePlatformerDeluxe.Main.Log("Steam Init Failed!");
            }


            // Switches are matched exactly and case-sensitively and may appear in any order;
            // unknown arguments are ignored.
            for (int i = 0; i < args.Length; ++i)
            {
                if (args[i] == "-windowed" ||
                   args[i] == "-w" ||
                   args[i] == "-window")
                {
                    zaltazo.Global.forceWindow = true;
                }

                if (args[i] == "-resetcontrols")
                {
                    zaltazo.Global.resetControls = true;
                }

                if (args[i] == "-revertsave")
                {
                    SteamAPICLI.revertSave = true;
                }
            }

            // Passes the ApplicationData folder plus SPPDeluxe with a trailing separator; the
            // Create option makes the ApplicationData folder if it is missing.
            SteamAPICLI.SetTempDirectory(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "SPPDeluxe") + System.IO.Path.DirectorySeparatorChar);


            // The using block disposes the game after Run returns, before input and Steam are torn
            // down.
            using (Main game = new Main())
            {
                game.Run();
            }

            SuperPuzzlePlatformerDeluxe.zaltazo.SPPInput.Terminate();

            SteamAPICLI.Shutdown();

        }

        static void UnhandledExceptionTrapper(object sender, UnhandledExceptionEventArgs e)
        {
            string versionString = "Windows Build.\n";
            // Snapshot of global game state appended to the exception text so the crash report
            // carries context.
            string infoString = "Extra Details:\n" + "Current Level: " + zaltazo.Global.currentLevel + "\n"
                + "Player State: " + zaltazo.Global.PLAYERSTATE + "\n"
                + "Running Time: " + zaltazo.Global.secondsSinceStart + "\n"
                + "Player Type: " + zaltazo.Global.currentPlayerType + "\n"
                + "Fullscreen: " + SuperPuzzlePlatformerDeluxe.Main.isFullscreen + "\n"
                + "Multiplayer: " + zaltazo.Global.isMultiplayer + "\n";

            SuperPuzzlePlatformerDeluxe.Main.Log(versionString + e.ExceptionObject.ToString() + "\n" + infoString);

            // The same report goes both to the local log and to Steam error logging.
            SteamAPICLI.LogError(versionString, e.ExceptionObject.ToString() + "\n" + infoString);
        }
    }
}
