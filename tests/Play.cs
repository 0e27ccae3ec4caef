using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the start's own scene in a data folder of the test's own, and runs the start as a process.</summary>
static class Play
{
    public static string NewFolder() { return Path.Combine(Path.GetTempPath(), "wordtiles-tests", Guid.NewGuid().ToString("N")); }

    public static Scene Start(string folder = null)
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder ?? NewFolder());
        // FLsys keeps its file's path from its first use in this process.
        typeof(FLsys).GetField("FilePath", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Application.persistentDataPath + "/Static.dat");
        FLsys.StaticList = new string[20];
        FLsys.LoadStaticsList = new string[20];
        Scene scene = Scene.Build();
        scene.Run("show");
        return scene;
    }

    /// <summary>The start in a process of its own, fed through its standard input.</summary>
    public static Process Process(string folder)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
        };
        info.Environment["XDG_CONFIG_HOME"] = folder;
        return System.Diagnostics.Process.Start(info);
    }
}

static class Board
{
    static readonly int[] cells = { -230, -80, 70, 220 };

    /// <summary>The solved board with the gap bottom right, as the game's own BTNtoBox lays it out.</summary>
    public static void LaySolved(MainGame game)
    {
        game.BTNtoBox();
        for (int i = 0; i < 15; i++) game.go[i].transform.localPosition = new Vector2(cells[i % 4], -cells[i / 4]);
    }

    public static string Row(MainGame game, int row)
    {
        string[] names = new string[4];
        for (int j = 0; j < 4; j++) names[j] = game.Boxs[row, j] ? game.Boxs[row, j].name : ".";
        return string.Join(" ", names);
    }
}
