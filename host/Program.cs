// The start: does the engine's part for this game. It makes the scenes in code, loads the first
// one, runs frames and reads typed commands, one a line, until the end of the input.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using Random = UnityEngine.Random;

public static class Program
{
    public static int Main(string[] args)
    {
        string scene = "0";
        double speed = 1;
        // The flags --speed and --seed each take the next argument. Any other argument names the
        // first scene, with the last one winning; the scene defaults to "0".
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--speed" && i + 1 < args.Length)
                speed = double.Parse(args[++i], CultureInfo.InvariantCulture);
            else if (args[i] == "--seed" && i + 1 < args.Length)
                Random.InitState(int.Parse(args[++i], CultureInfo.InvariantCulture));
            else
                scene = args[i];
        }

        Scenes.Register();
        int index;
        // A number loads by build index, so "3" and "MainTableSceneNew" open the same scene.
        if (int.TryParse(scene, out index))
            Engine.LoadScene(index);
        else
            Engine.LoadScene(scene);

        string line;
        // Reads until the end of input or until the game asks to quit, then shuts the engine down.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Splits into at most two parts, the command word and the rest, so a name with spaces
            // reaches tap whole.
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (words[0])
            {
                case "tap":
                    Console.WriteLine(Engine.Tap(argument));
                    break;
                case "wait":
                    // The argument must parse as an invariant-culture number.
                    Wait(float.Parse(argument, CultureInfo.InvariantCulture), speed);
                    break;
                case "show":
                    Console.Write(Engine.Show());
                    break;
                case "key":
                    if (argument.ToLowerInvariant() != "escape")
                    {
                        Console.WriteLine("unknown key: " + argument);
                        break;
                    }
                    // One frame runs at once, so the Escape press is handled before the next
                    // command is read.
                    Engine.Key(KeyCode.Escape);
                    Engine.Frame();
                    break;
                default:
                    Console.WriteLine("commands: tap NAME, wait SECONDS, show, key escape");
                    break;
            }
        }
        Engine.Quit();
        return 0;
    }

    /// <summary>Runs frames for that much game time, game time running speed times the wall clock.</summary>
    static void Wait(float seconds, double speed)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // Frames are counted, not timed. If the step were 0.02 seconds, wait 1.5 would run 75
        // frames.
        int frames = (int)Math.Round(seconds / Engine.FrameStep);
        for (int i = 1; i <= frames && !Engine.QuitRequested; i++)
        {
            Engine.Frame();
            // Frame i is due at i steps of game time divided by speed in wall time. At speed 2
            // with a 0.02 step, frame 10 is due at 100 ms, and the loop sleeps only when it is
            // ahead of that.
            int ahead = (int)(i * Engine.FrameStep * 1000 / speed - clock.ElapsedMilliseconds);
            if (ahead > 0)
                Thread.Sleep(ahead);
        }
    }
}
