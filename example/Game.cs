// The app's start: the scenes in build order (0 loading, 1 menu, 2.. level_1 … level_16), then the loading scene.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Game
{
    public static readonly List<string> Scenes = new List<string>();
    static bool booted;

    /// <summary>Registers the scenes once and loads build index 0; returns when the loading scene has moved on.</summary>
    public static void Boot()
    {
        if (booted)
            return;
        booted = true;
        Register("loading", LoadingScene.Build);
        Register("menu", MenuScene.Build);
        for (int n = 1; n <= 16; n++)
        {
            int level = n;
            Register("level_" + n, () => LevelScene.Build(level));
        }
        SceneManager.LoadScene(0);
        for (int frame = 0; frame < 600 && SceneManager.GetActiveScene().name == "loading"; frame++)
            Host.Step();
        Host.Step(); // the new scene's Start
    }

    static void Register(string name, System.Action build)
    {
        Scenes.Add(name);
        Host.AddScene(name, build);
    }
}
