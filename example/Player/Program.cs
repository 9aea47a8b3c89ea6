// The start: the host's part of the game (what Unity's player does): builds the scenes in code, runs
// the frame loop, feeds the input script and prints the screen.
//   dotnet run --project example/Player -- [--scene NAME] [--script FILE] [--prefs FILE] [--data DIR]
//       [--server URL] [--tables URL] [--challenge N]
// Without --script the script is read from standard input.
using System;
using System.IO;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Settings settings = new Settings();
            string scene = "MainScene";
            string script = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--scene": scene = args[i + 1]; break;
                    case "--script": script = args[i + 1]; break;
                    case "--prefs": settings.PrefsFile = args[i + 1]; break;
                    case "--data": settings.DataFolder = args[i + 1]; break;
                    case "--server": settings.ServerUrl = args[i + 1]; break;
                    case "--tables": settings.TableUrl = args[i + 1]; break;
                    case "--challenge": settings.Challenge = int.Parse(args[i + 1]); break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            Game.Start(scene, settings, Console.Out);
            TextReader input = script == null ? Console.In : new StreamReader(script);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                Game.Exec(line);
            }
            return Game.ErrorCount == 0 ? 0 : 1;
        }
    }
}
