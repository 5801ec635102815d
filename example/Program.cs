// The host example: does what the Unity player does when it loads the game's scene "CastleDev",
// then runs frames of 1/30 s driven by a command script (a file, or standard input).
using System;
using System.IO;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        string scriptPath = null;
        int? seed = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--demo") CastleDevScene.IsDemo = true;
            else if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
            else if (args[i].StartsWith("--")) { Console.Error.WriteLine("usage: Example [--demo] [--seed N] [SCRIPT]"); return 2; }
            else scriptPath = args[i];
        }
        using (TextReader script = scriptPath == null ? Console.In : new StreamReader(scriptPath))
        {
            SceneManager.RegisterScene(CastleDevScene.Name, CastleDevScene.Build);
            SceneManager.LoadScene(CastleDevScene.Name, LoadSceneMode.Single);
            if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
            new CommandRunner(Console.Out).Run(script);
        }
        return 0;
    }
}
