/*
 * Runs the game from lines of text. Main points the PlayerPrefs file at the program's folder and
 * passes standard input to Play. Play registers and loads scene 0, then executes each non-blank
 * line until the game quits or the input ends, and finally saves the PlayerPrefs. Execute echoes
 * the command and passes it to EngineHost.Run or to Finger. A bad or missing argument prints the
 * usage line instead of stopping the run.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// Does the engine's part: registers the scenes, loads scene 0, runs the frame loop and feeds
    /// the input lines of standard input as a player's finger. The game prints its own log.
    /// </summary>
    public static class Program
    {
        private const string Usage = "commands: wait S | tap X Y | drag X1 Y1 X2 Y2 | hold X Y S | pinch X Y D1 D2 | where NAME | click NAME";

        public static void Main()
        {
            EngineHost.PlayerPrefsPath = Path.Combine(AppContext.BaseDirectory, "player.prefs");
            Play(Console.In);
        }

        /// <summary>
        /// Runs the game on the given input lines; when the game quits or the input ends, the
        /// PlayerPrefs are written, as the engine writes them when the application quits.
        /// </summary>
        public static void Play(TextReader input)
        {
            Scenes.Register();
            SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("Scene " + scene.buildIndex + " loaded: " + scene.name);
            EngineHost.LoadScene(0);
            // One step lets scene 0 run before the first command is read.
            EngineHost.Step();
            string line;
            // QuitRequested is checked before reading, so no further line is taken once the game
            // has quit.
            while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
            {
                if (line.Trim().Length > 0)
                {
                    Execute(line.Trim());
                }
            }
            PlayerPrefs.Save();
            Console.WriteLine(EngineHost.QuitRequested ? "The game has quit." : "End of input.");
        }

        public static void Execute(string line)
        {
            Console.WriteLine("> " + line);
            // Play passes only trimmed, non-empty lines, so words has at least one entry.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Everything after the command word, inner spaces kept, so "click Play Button" gives
            // rest "Play Button".
            string rest = line.Substring(words[0].Length).Trim();
            try
            {
                switch (words[0])
                {
                    case "wait":
                        EngineHost.Run(Number(words[1]));
                        break;
                    case "tap":
                        Finger.Tap(new Vector2(Number(words[1]), Number(words[2])));
                        break;
                    case "drag":
                        Finger.Drag(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4])));
                        break;
                    case "hold":
                        Finger.Hold(new Vector2(Number(words[1]), Number(words[2])), Number(words[3]));
                        break;
                    case "pinch":
                        Finger.Pinch(new Vector2(Number(words[1]), Number(words[2])), Number(words[3]), Number(words[4]));
                        break;
                    case "where":
                        Vector2 point = Finger.Where(rest);
                        Console.WriteLine(rest + ": " + Math.Round(point.x) + " " + Math.Round(point.y));
                        break;
                    case "click":
                        Finger.Click(rest);
                        break;
                    default:
                        Console.WriteLine(Usage);
                        break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                Console.WriteLine(e.Message + "; " + Usage);
            }
        }

        private static float Number(string word)
        {
            // Invariant culture makes "0.5" parse the same on any system locale.
            return float.Parse(word, CultureInfo.InvariantCulture);
        }
    }
}
