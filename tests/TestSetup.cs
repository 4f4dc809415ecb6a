/*
 * Shared start for every test: one test at a time (the engine stand-in is static), a fresh save
 * folder, an empty scene, fresh singletons (the game data stays loaded) and a fixed random seed,
 * then the scene under test loaded through the host's own set-ups; and the capture of what an
 * action prints.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestSetup
{
    public static void Fresh(string scene = null)
    {
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
        Engine.Reset();
        foreach (FieldInfo field in typeof(PlayerModel).Assembly.GetTypes()
            .Where(t => t != typeof(GameModel))
            .Select(t => t.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic))
            .Where(f => f != null))
        {
            field.SetValue(null, null);
        }
        Scenes.RegisterAll();
        UnityEngine.Random.InitState(1);
        if (scene != null)
        {
            SceneManager.LoadScene(scene);
            Engine.Wait(1f);
        }
    }

    // What the action prints (log lines, opened URLs).
    public static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
