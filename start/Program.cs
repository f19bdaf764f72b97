// The start: builds the scene, then runs the stand-in player on commands typed one a line on standard input.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (Environment.GetEnvironmentVariable("GAME_DATA_SERVER") == "1")
        {
            int port = 8765;
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_BASE_URL")))
                Environment.SetEnvironmentVariable("GAME_BASE_URL", "http://127.0.0.1:" + port);   // before the player reads its settings
            DataServer.Start(port);
        }
        Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Commands.Run(line, Console.Out) || Player.Quitting) break;
        PlayerPrefs.Save();   // as the player does when the application quits
        if (Environment.GetEnvironmentVariable("GAME_DATA_SERVER") == "1") DataServer.Stop();
        return 0;
    }
}
