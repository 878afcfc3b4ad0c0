// The engine world is static, as Unity's is: every test runs in one collection, after one boot through the
// loading scene, and drives the example's scenes with the example's own commands.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[CollectionDefinition("game", DisableParallelization = true)]
public class GameCollection { }

[Collection("game")]
public abstract class GameTest : System.IDisposable
{
    static bool booted;
    protected static readonly List<string> Log = new List<string>();

    protected GameTest()
    {
        // The world is booted only once and later tests reuse it. So each constructor resets just
        // the state tests change: time scale, challenge flag and device date.
        if (!booted)
        {
            booted = true;
            // Set before the boot so boot messages reach Log too. Log is cleared for each test
            // below, so Dispose sees only this test's lines.
            Host.Log = Log.Add;
            PlayerPrefs.DeleteAll();
            Game.Boot();
        }
        Log.Clear();
        Time.timeScale = 1f;
        Settings.challenge = false;
        UnbiasedTime.Instance.deviceDate = null;
    }

    /// <summary>The game threw nothing during the test (the engine logs what a script throws, as Unity does).</summary>
    public void Dispose()
    {
        Assert.DoesNotContain(Log, line => line.Contains("Exception: "));
    }

    /// <summary>One example command; fails the test on an error answer.</summary>
    protected static string Do(string command)
    {
        string answer = Commands.Run(command);
        Assert.DoesNotContain("> error", answer);
        return answer;
    }

    /// <summary>Loads a scene and runs its first frame, as the example's load command.</summary>
    protected static void Load(string scene)
    {
        Do("load " + scene);
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static GameSettingsScript Settings => GameObject.Find("GameSettings").GetComponent<GameSettingsScript>();

    protected static T Get<T>(string path) where T : Component => Host.Find(path).GetComponent<T>();

    protected static bool Active(string path) => Host.Find(path).activeInHierarchy;

    protected static string TextOf(string path) => Get<Text>(path).text;

    protected static string SpriteOf(string path) => Get<Image>(path).sprite.name;
}
