// Shared set-up of the tests: the start program run as a user runs it, or its scene built in this process.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter Out = new StringWriter();

    /// <summary>Runs the start program on the typed commands (one a line) with a data folder of its own; returns what it printed.</summary>
    protected string Start(string commands, params (string, string)[] env)
    {
        ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Start.dll") + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
        };
        psi.Environment["GAME_DATA_DIR"] = DataFolder;
        psi.Environment["GAME_SEED"] = "1";
        foreach ((string k, string v) in env) psi.Environment[k] = v;
        using Process p = Process.Start(psi);
        var err = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        Assert.True(p.WaitForExit(120000), "the start did not end");
        Assert.True(p.ExitCode == 0, output + err.Result);
        return output;
    }

    /// <summary>A saved game with stages 1..done won, so the map opens at stage done + 1.</summary>
    protected void Saved(int done)
    {
        string json = "\"HighestStageRecord\":[\"int\",\"" + done + "\"]";
        for (int s = 1; s <= done; s++)
            json += ",\"StarLockRecord" + s + "\":[\"int\",\"1\"],\"StageLockRecord" + (s + 1) + "\":[\"int\",\"0\"]";
        Directory.CreateDirectory(DataFolder);
        File.WriteAllText(Path.Combine(DataFolder, "playerprefs.json"), "{" + json + "}");
    }

    /// <summary>Builds the start's scene in this process, on a fresh data folder, for tests that look at the game's state.</summary>
    protected void Build()
    {
        foreach (Type t in typeof(GameEngine).Assembly.GetTypes())
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (f.Name == "_instance" && !f.IsInitOnly) f.SetValue(null, null);
        Player.Reset();
        Player.DataFolder = DataFolder;
        Player.Seed(1);
        Player.Log = Out;
        Scene.Build();
    }

    /// <summary>Runs typed commands in this process, separated by "; ".</summary>
    protected string Run(string commands)
    {
        foreach (string line in commands.Split("; ")) Commands.Run(line, Out);
        return Out.ToString();
    }

    public void Dispose()
    {
        Player.Log = Console.Out;
        if (Directory.Exists(DataFolder)) Directory.Delete(DataFolder, true);
    }
}
