using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is global state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the example's scene loader and plays the host's part.
static class Play
{
    // The game from its first scene to the menu, with these values saved before.
    public static void Menu(params (string key, int value)[] saved)
    {
        Host.Reset();
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        Scenes.Start();
        Host.Run(1f);
    }

    // Level N (scene N + 1), loaded as the menu's level choice loads it, with these values saved.
    public static void Level(int number, params (string key, int value)[] saved)
    {
        Menu(saved);
        Host.LoadNow(number + 1);
        Host.Run(1f);
    }

    public static GameObject O(string name) => Host.Objects.First(o => o.name == name);
    public static T C<T>(string name) where T : Component => O(name).GetComponent<T>();
    public static bool On(string name) => O(name).activeInHierarchy;
    public static void Tap(float x, float y) => Host.Touch(TouchPhase.Ended, x, y);

    // What the game logs while the action runs.
    public static string Log(Action action)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(old); }
        return log.ToString();
    }
}
