// Small builders for the scenes: what Unity's scene files hold (objects, components, inspector values), in code.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every GameObject made here is created through Go, so parenting and the active flag follow one
/// rule. Each builder returns the new object or component, so callers can assign it straight into a
/// script's fields.
/// </summary>
public static class B
{
    public static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        // Every other builder creates its object here, so the object's name is exactly the string
        // passed in.
        var go = new GameObject(name);
        // Passing false makes the child keep its local position, rotation and scale as given,
        // instead of adjusting them to hold its old world position. This is why At can set
        // localPosition afterwards and get those exact numbers under the parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // A new GameObject starts active, so only the inactive case needs a call; it is made after
        // parenting.
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>An object placed at (x, y, z) under its parent.</summary>
    public static GameObject At(string name, GameObject parent, float x, float y = 0f, float z = 0f, bool active = true)
    {
        var go = Go(name, parent, active);
        // x, y and z are local to the parent, so At("Spot", parent, 2) ends up 2 units along the
        // parent's x axis.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>A UI object: it carries a RectTransform.</summary>
    public static GameObject Ui(string name, GameObject parent = null, bool active = true)
    {
        var go = Go(name, parent, active);
        // Commands.Show checks whether a transform is a RectTransform and leaves out pos= for such
        // objects. Objects built with Go alone keep a plain Transform, and Show prints their
        // position.
        go.AddComponent<RectTransform>();
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    /// <summary>
    /// Only the component is returned; callers reach the new object through component.gameObject,
    /// as LoadingScene does with screen.gameObject.
    /// </summary>
    public static T Add<T>(string name, GameObject parent, bool active = true) where T : Component => Go(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Unlike Go, this takes the parent first and then the name, and so do Img, Ps, Btn and Sld.
    /// The text is set after the component is added.
    /// </summary>
    public static Text Txt(GameObject parent, string name, string text = "", bool active = true)
    {
        var t = Go(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Img(GameObject parent, string name, bool active = true) => Go(name, parent, active).AddComponent<Image>();

    public static Animator Anim(GameObject go, bool enabled = true)
    {
        // The Animator is added to go itself; the enabled flag is applied after the Animator is
        // added.
        var a = go.AddComponent<Animator>();
        a.enabled = enabled;
        return a;
    }

    /// <summary>
    /// A string second argument selects this overload. MenuScene's Anim(button.gameObject,
    /// "unlock") therefore creates a child named "unlock" that holds the Animator, rather than
    /// adding the Animator to the button.
    /// </summary>
    public static Animator Anim(GameObject parent, string name, bool active = true) => Anim(Go(name, parent, active));

    /// <summary>
    /// Clip, Sprite, Shader and Mat make bare assets that carry only a name, so code that shows
    /// them, such as Show's sprite=, can tell them apart.
    /// </summary>
    public static AudioClip Clip(string name) => new AudioClip { name = name };

    public static Sprite Sprite(string name) => new Sprite { name = name };

    public static Shader Shader(string name) => new Shader { name = name };

    public static Material Mat(string name) => new Material((Shader)null) { name = name };

    public static AudioSource Snd(GameObject go, string clip = null)
    {
        var s = go.AddComponent<AudioSource>();
        // When clip is null, the clip takes the object's name, so Snd(go) on "Jump" plays a clip
        // called "Jump". The overload below names the object and its clip separately:
        // ("Sound_unlock", "unlock_level").
        s.clip = Clip(clip ?? go.name);
        return s;
    }

    public static AudioSource Snd(GameObject parent, string name, string clip) => Snd(Go(name, parent), clip);

    public static ParticleSystem Ps(GameObject parent, string name, bool active = true) => Go(name, parent, active).AddComponent<ParticleSystem>();

    public static Button Btn(GameObject parent, string name, Action onClick = null, bool active = true)
    {
        var b = Go(name, parent, active).AddComponent<Button>();
        // The Image is added next to the Button on the same object. A null onClick adds no
        // listener, so callers can add their own later, as MenuScene's tabs do.
        b.gameObject.AddComponent<Image>();
        if (onClick != null) b.onClick.AddListener(() => onClick());
        return b;
    }

    public static Slider Sld(GameObject parent, string name, float max = 1f, bool active = true)
    {
        var s = Go(name, parent, active).AddComponent<Slider>();
        // Only maxValue is set; minValue and value keep the Slider's own defaults.
        s.maxValue = max;
        return s;
    }

    /// <summary>A trigger volume (Unity: a collider marked "Is Trigger").</summary>
    public static BoxCollider Box(GameObject go, float size = 1f)
    {
        var c = go.AddComponent<BoxCollider>();
        c.isTrigger = true;
        // The size is uniform: size 2 gives a 2×2×2 box centred on the object.
        c.size = Vector3.one * size;
        return c;
    }

    public static SphereCollider Sphere(GameObject go, float radius)
    {
        var c = go.AddComponent<SphereCollider>();
        c.isTrigger = true;
        // Like Box, this is always a trigger.
        c.radius = radius;
        return c;
    }

    /// <summary>
    /// make is called in index order 0..n-1, so objects it creates are added under their parent in
    /// that order. n = 0 gives an empty array and never calls make.
    /// </summary>
    public static T[] Arr<T>(int n, Func<int, T> make)
    {
        var a = new T[n];
        for (int i = 0; i < n; i++) a[i] = make(i);
        return a;
    }

    /// <summary>
    /// The names are the prefix plus the index: Gos(pop, "Medal_", 4, false) makes Medal_0 to
    /// Medal_3, all inactive.
    /// </summary>
    public static GameObject[] Gos(GameObject parent, string prefix, int n, bool active = true) => Arr(n, i => Go(prefix + i, parent, active));

    /// <summary>
    /// Txts and Imgs have no active flag, so their objects are always active, and each Text starts
    /// empty.
    /// </summary>
    public static Text[] Txts(GameObject parent, string prefix, int n) => Arr(n, i => Txt(parent, prefix + i));

    public static Image[] Imgs(GameObject parent, string prefix, int n) => Arr(n, i => Img(parent, prefix + i));

    /// <summary>
    /// Each string must start with six hex digits, read as RRGGBB with alpha fixed at 1; a leading
    /// '#' does not parse. For example, "FF8000" gives (255/255, 128/255, 0/255) ≈ (1, 0.502, 0,
    /// 1).
    /// </summary>
    public static Color[] Colors(params string[] hex) => Array.ConvertAll(hex, h => new Color(
        Convert.ToInt32(h.Substring(0, 2), 16) / 255f, Convert.ToInt32(h.Substring(2, 2), 16) / 255f, Convert.ToInt32(h.Substring(4, 2), 16) / 255f, 1f));

    /// <summary>A serialized field of a script by name (the many level_N arrays Unity keeps).</summary>
    public static void Set(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);
}
