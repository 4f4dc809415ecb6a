// The host: Unity's part of running the game. It registers the scene set-ups, loads the first scene,
// runs one frame, then reads commands (one a line) from standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.RegisterAll();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "CampaignScene");
        Engine.Frame();
        string line;
        while ((line = Console.In.ReadLine()) != null)
            Commands.Run(line);
        Engine.Quit();
    }
}
