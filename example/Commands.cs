// The device's part, one command a line: what the player's thumbs, the phone's keys and the OS do.
// Each answer is one line starting with "> " ("> error: ..." when the command or the path is unknown).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Run is the single entry point and Do dispatches on the command word. Commands that change the
/// game then call Host.Step, so the answer is built after one more frame has run. wait runs
/// Host.Run instead, and show, pref and quit do not step.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Only the quit command sets this, and nothing here sets it back.
    /// </summary>
    public static bool Quit { get; private set; }

    /// <summary>
    /// This list is added to the error for an unknown command.
    /// </summary>
    public const string Help = "load SCENE | wait SECONDS | call PATH METHOD [ARG] | click PATH | touch PATH | leave PATH | "
        + "move X Y | jump | release | key escape | pause | resume | show PATH | pref KEY | quit";

    /// <summary>
    /// Expected usage errors use this type, so Run prints only their message. Any other exception
    /// is printed with its type name in front.
    /// </summary>
    class CommandError : Exception
    {
        public CommandError(string message) : base(message) { }
    }

    /// <summary>
    /// Numbers are parsed and printed with the invariant culture, so "0.5" works whatever the
    /// device's locale is, and "0,5" is rejected.
    /// </summary>
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    /// <summary>Runs one command line; returns its answer (null for a blank or comment line).</summary>
    public static string Run(string line)
    {
        // A null line is treated as blank, and lines starting with # are comments with no answer.
        line = (line ?? "").Trim();
        if (line.Length == 0 || line.StartsWith("#"))
            return null;
        int space = line.IndexOf(' ');
        // Only the command word is lowercased; rest keeps its case for paths, method names and
        // keys. For example, "Click  Canvas/Play " gives cmd "click" and rest "Canvas/Play".
        string cmd = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        // The scene is recorded before the command runs, so a change it causes is added to the
        // answer, such as "> clicked X, scene level_3". load is left out because its own answer
        // already names the scene.
        string scene = SceneManager.GetActiveScene().name;
        try
        {
            string answer = Do(cmd, rest);
            string now = SceneManager.GetActiveScene().name;
            return "> " + answer + (now != scene && cmd != "load" ? ", scene " + now : "");
        }
        catch (CommandError e) { return "> error: " + e.Message; }
        catch (Exception e) { return "> error: " + e.GetType().Name + ": " + e.Message; }
    }

    static string Do(string cmd, string rest)
    {
        switch (cmd)
        {
            case "load":
                // Only names registered through Game.Register are accepted, checked against the
                // exact, case-sensitive string.
                if (!Game.Scenes.Contains(rest)) throw new CommandError("no scene '" + rest + "'");
                SceneManager.LoadScene(rest);
                // One step lets the new scene's objects start before its name is reported.
                Host.Step();
                return "scene " + SceneManager.GetActiveScene().name;
            case "wait":
                float seconds = Number(rest);
                Host.Run(seconds);
                // The echo uses the parsed value in invariant form, so "wait 1.50" answers "waited
                // 1.5s".
                return "waited " + seconds.ToString(inv) + "s";
            case "call":
                return Call(rest);
            case "click":
                return Click(rest);
            case "touch":
            case "leave":
                // The target is looked up first, so a bad path is reported before a missing Voulpy
                // or an inactive target.
                var target = Find(rest);
                var voulpy = GameObject.Find("Voulpy");
                if (voulpy == null) throw new CommandError("no Voulpy in this scene");
                if (!target.activeInHierarchy) throw new CommandError(rest + " is inactive");
                var collider = target.GetComponent<Collider>();
                // A disabled collider does not stop the call: Host.Trigger still runs, and the
                // answer only adds a note.
                bool off = collider != null && !collider.enabled;
                Host.Trigger(voulpy, target, cmd == "touch");
                Host.Step();
                return (cmd == "touch" ? "entered " : "left ") + rest + (off ? " (its collider is off: nothing happens)" : "");
            case "move":
                // Empty entries are dropped, so extra spaces between X and Y are allowed, but
                // exactly two values are required. The answer echoes them as typed.
                var xy = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (xy.Length != 2) throw new CommandError("move X Y");
                Control<ETCJoystick>().Move(new Vector2(Number(xy[0]), Number(xy[1])));
                Host.Step();
                return "stick " + xy[0] + " " + xy[1];
            case "jump":
                // jump presses the touch pad and does not release it; a separate release command
                // lets the press last over wait.
                Control<ETCTouchPad>().Press();
                Host.Step();
                return "pressed";
            case "release":
                Control<ETCTouchPad>().Release();
                Host.Step();
                return "released";
            case "key":
                // The key name is matched ignoring case, so "key escape" gives KeyCode.Escape.
                if (!Enum.TryParse(rest, true, out KeyCode key)) throw new CommandError("no key '" + rest + "'");
                Host.PressKey(key);
                Host.Step();
                return "key " + key;
            case "pause":
            case "resume":
                Host.ApplicationPause(cmd == "pause");
                Host.Step();
                return cmd == "pause" ? "app in background" : "app back";
            case "show":
                return Show(rest);
            case "pref":
                return Pref(rest);
            case "quit":
                // Quit is set before Application.Quit so it is already true when the answer is
                // returned.
                Quit = true;
                Application.Quit();
                return "bye";
            default:
                throw new CommandError("unknown command '" + cmd + "' (" + Help + ")");
        }
    }

    static float Number(string text)
    {
        if (!float.TryParse(text, NumberStyles.Float, inv, out float value)) throw new CommandError("not a number: '" + text + "'");
        return value;
    }

    static GameObject Find(string path)
    {
        if (path.Length == 0) throw new CommandError("a path is needed");
        // Host.Find returns null for an unknown path, and that null becomes a usage error here.
        return Host.Find(path) ?? throw new CommandError("no object at '" + path + "'");
    }

    static T Control<T>() where T : UnityEngine.Object
        => UnityEngine.Object.FindObjectOfType<T>() ?? throw new CommandError("no " + typeof(T).Name + " in this scene");

    // call PATH METHOD [ARG]: the path may hold spaces ("Main Camera"), so the longest one found wins
    static string Call(string rest)
    {
        var words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // cut starts at words.Length - 1 so at least one word is left for the method. For "call
        // Main Camera Shake 2", cut 3 tries "Main Camera Shake", then cut 2 finds "Main Camera"
        // with method Shake and argument "2".
        for (int cut = words.Length - 1; cut >= 1; cut--)
        {
            string path = string.Join(" ", words.Take(cut));
            var go = Host.Find(path);
            if (go == null)
                continue;
            string method = words[cut];
            string arg = cut + 1 < words.Length ? string.Join(" ", words.Skip(cut + 1)) : null;
            // Only scripts on the object itself are searched; GetComponentsInChildren with true
            // also returns inactive children, which the filter then drops. The MethodInfo is used
            // only to check the name exists and to learn the parameter type.
            var target = go.GetComponentsInChildren<MonoBehaviour>(true).Where(mb => mb.gameObject == go).Select(mb => Method(mb, method, arg != null)).FirstOrDefault(m => m != null);
            if (target == null) throw new CommandError("no " + method + " on " + path);
            // This check comes after the method lookup, so a wrong method name is reported even on
            // an inactive object.
            if (!go.activeInHierarchy) throw new CommandError(path + " is inactive");
            if (arg == null)
                go.SendMessage(method);
            else
                go.SendMessage(method, Convert(arg, target.GetParameters().FirstOrDefault()?.ParameterType));
            // The call is made with SendMessage, and one step then lets its effects settle before
            // answering.
            Host.Step();
            return "called " + method + " on " + path;
        }
        // If no prefix of the words names an object, fewer than two words get the usage text, and
        // otherwise the whole input is echoed as the path.
        throw new CommandError(words.Length < 2 ? "call PATH METHOD [ARG]" : "no object at '" + rest + "'");
    }

    static MethodInfo Method(MonoBehaviour mb, string name, bool withArg)
    {
        // Only methods with at most one parameter are kept. The flags cover public and non-public
        // instance methods of the script's type.
        var all = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
        // A method whose parameter count matches is preferred: one parameter when an argument was
        // given, none otherwise. Failing that, any method with the name is used. If that fallback
        // has no parameter, Call passes a null type to Convert.
        return all.FirstOrDefault(m => m.GetParameters().Length == (withArg ? 1 : 0)) ?? all.FirstOrDefault();
    }

    // ARG as the method takes it; else an int if it parses, else a float, else a string
    static object Convert(string arg, Type type)
    {
        // With a known parameter type, the argument is converted to it. Enum names ignore case,
        // and bool must read true or false, otherwise bool.Parse throws and Run reports a
        // FormatException. With a null type, the value is guessed: "3" becomes int 3, "0.5"
        // becomes float 0.5, and "abc" stays a string.
        if (type == typeof(string)) return arg;
        if (type != null && type.IsEnum) return Enum.Parse(type, arg, true);
        if (type == typeof(bool)) return bool.Parse(arg);
        if (type == typeof(float)) return Number(arg);
        if (int.TryParse(arg, NumberStyles.Integer, inv, out int i)) return i;
        if (float.TryParse(arg, NumberStyles.Float, inv, out float f)) return f;
        return arg;
    }

    static string Click(string path)
    {
        // The Button must be on the object at the path itself; a Button on a child does not count.
        var button = Find(path).GetComponent<Button>() ?? throw new CommandError(path + " is not a button");
        if (!button.isActiveAndEnabled || !button.interactable) throw new CommandError(path + " cannot be clicked now");
        // onClick is invoked directly, so no pointer or navigation events take place. This is why
        // the two checks above are done by hand first.
        button.onClick.Invoke();
        Host.Step();
        return "clicked " + path;
    }

    // the Animator parameters the game's scripts set
    static readonly string[] animatorBools = { "walk", "jump", "die", "attack", "wall", "slope" };

    static string Show(string path)
    {
        var go = Find(path);
        // There are three states: "true"; "false (parent off)" when the object is active itself
        // but an ancestor is not; and "false" when the object itself is off.
        var parts = new List<string> { path, "active=" + (go.activeInHierarchy ? "true" : go.activeSelf ? "false (parent off)" : "false") };
        if (!(go.transform is RectTransform))
        {
            var p = go.transform.position;
            // This is the world position, with at most two decimals; 1.005 prints as 1 or 1.01
            // depending on rounding, and 2 prints as 2.
            parts.Add(string.Format(inv, "pos=({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
        }
        if (go.GetComponent<Text>() is Text text) parts.Add("text=\"" + text.text + "\"");
        if (go.GetComponent<Image>() is Image image)
            parts.Add("sprite=" + (image.sprite != null ? image.sprite.name : "none") + (image.enabled ? "" : " (off)"));
        if (go.GetComponent<Slider>() is Slider slider) parts.Add(string.Format(inv, "slider={0:0.##}/{1:0.##}", slider.value, slider.maxValue));
        // "on" means the component is enabled and interactable; whether the object is active shows
        // in active= instead.
        if (go.GetComponent<Button>() is Button button) parts.Add("button=" + (button.enabled && button.interactable ? "on" : "off"));
        if (go.GetComponent<Animator>() is Animator anim)
        {
            var flags = animatorBools.Where(anim.GetBool).ToArray();
            // An empty state is shown as idle; " (off)" marks a disabled Animator, and the true
            // bools follow in brackets.
            parts.Add("anim=" + (anim.state.Length > 0 ? anim.state : "idle") + (anim.enabled ? "" : " (off)")
                + (flags.Length > 0 ? " [" + string.Join(" ", flags) + "]" : ""));
        }
        // The parts are joined by spaces, in a fixed order: path, active, pos, text, sprite,
        // slider, button, anim.
        return string.Join(" ", parts);
    }

    static string Pref(string key)
    {
        if (key.Length == 0) throw new CommandError("pref KEY");
        if (PlayerPrefs.HasKey(key))
        {
            // The type is probed with sentinel defaults: int first with int.MinValue, then float
            // with NaN, then string. This relies on each getter returning its default when the key
            // does not hold that type.
            int i = PlayerPrefs.GetInt(key, int.MinValue);
            if (i != int.MinValue) return key + " = " + i;
            float f = PlayerPrefs.GetFloat(key, float.NaN);
            if (!float.IsNaN(f)) return key + " = " + f.ToString(inv);
            return key + " = \"" + PlayerPrefs.GetString(key) + "\"";
        }
        // Only when plain PlayerPrefs lack the key is ObscuredPrefs asked, and only as an int.
        int kept = ObscuredPrefs.GetInt(key, int.MinValue);
        return kept != int.MinValue ? key + " = " + kept + " (obscured)" : key + " is not set";
    }
}
