// The program's start: `dotnet run --project host [--seed N]`, then typed commands, one a line, from standard input.
using System;
using System.IO;

public static class Program
{
    /// <summary>
    /// Returns 0 whether input runs out, "quit" is typed or the game sets
    /// Application.quitRequested.
    /// </summary>
    public static int Main(string[] args)
    {
        int? seed = null;
        // Only a "--seed" followed by a value counts: a trailing "--seed" is ignored, and a value
        // that is not a number makes int.Parse throw.
        for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        // Each default is set only when the variable is unset, so a value from the caller's
        // environment wins; both are settled before the Host is built.
        if (Environment.GetEnvironmentVariable("GAME_PREFS") == null)
            Environment.SetEnvironmentVariable("GAME_PREFS", Path.GetFullPath("prefs.json"));
        if (Environment.GetEnvironmentVariable("TIME_URL") == null)
            Environment.SetEnvironmentVariable("TIME_URL", TimeServer.Start());
        Host host = new Host(seed);
        // Both handlers are attached before host.Start, so any scene load or bridge call during
        // Start is printed.
        UnityEngine.Engine.SceneLoaded += name => Console.WriteLine("loaded scene " + name);
        UnityEngine.AndroidJavaObject.Called += call => Console.WriteLine("bridge: " + string.Join(" ", call));
        host.Start();
        string line;
        while (!UnityEngine.Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            string output = host.Execute(line);
            // Empty output prints nothing, and trailing newlines are trimmed so each result ends
            // with exactly one.
            if (output != "") Console.WriteLine(output.TrimEnd('\n'));
        }
        TimeServer.Stop();
        return 0;
    }
}
