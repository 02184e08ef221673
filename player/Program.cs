using System;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the game's scripts. It registers the scenes, loads the menu,
/// steps frames and reads one command a line from standard input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Application.persistentDataPath = "save";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data")
            {
                Application.persistentDataPath = args[i + 1];
            }
        }
        Scenes.Start();
        // The menu's start routing runs over its first frames.
        EngineHost.Wait(0.2f);
        Commands commands = new Commands();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!commands.Run(line))
            {
                break;
            }
        }
        // Quitting, or the end of input, quits the application as the engine does: its scripts save.
        Application.Quit();
        return 0;
    }
}
