using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes as a player would: a fresh save folder, then typed clicks and the clock.
static class Game
{
    // StartScene after 2 s, with a prefs file holding these lines ("key\ttype\tvalue"), as written by hand.
    public static void New(params string[] prefs)
    {
        // Reset first, so the objects, timers and prefs of the previous test are gone.
        Host.Reset();
        // A new GUID folder for each game keeps the saves of earlier tests out.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "efcs-tests", Guid.NewGuid().ToString());
        File.WriteAllLines(Path.Combine(Application.persistentDataPath, "prefs.txt"), prefs);
        Scenes.Load();
        Host.Run(2);
    }

    public static void Level(int level, params string[] prefs)
    {
        New(prefs);
        Application.LoadLevel(level);
        Host.Run(2);
    }

    public static void Click(string line) => Scenes.Click(line);
    public static GameObject Find(string path) => GameObject.Find(path);
    public static string Text(string path) => Find(path).GetComponent<UILabel>().text;
    public static Vector3 At(string path) => Find(path).transform.localPosition;
    /// <summary>
    /// Logged and Count match any part of a log line.
    /// </summary>
    public static bool Logged(string text) => Host.log.Any(line => line.Contains(text));
    public static int Count(string text) => Host.log.Count(line => line.Contains(text));
    public static int Objects(string name) => Host.objects.Count(go => go.name == name);
}
