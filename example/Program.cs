// The start: builds the scene, shows it, then takes one command a line from standard input until
// its end or "quit", and quits the way the game does (Application.Quit).
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scene scene = Scene.Build();
        scene.Run("show");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            scene.Run(line);
        }
        Application.Quit();
    }
}
