// Stand-in for the Unity engine (UnityEngine): the player loop Unity runs for the scripts (scene loading, frames,
// lifecycle calls, Invoke timers, coroutines, deferred Destroy), plus UnityEngine.Host, the host's side (not Unity
// API): register scene builders, step frames, press keys, pause the app, fire triggers, find objects by path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What the device and the editor do around the game: drives the simulated engine.</summary>
    public static class Host
    {
        /// <summary>Every line the game prints (print, Debug.Log*, stand-in messages) goes through here.</summary>
        public static Action<string> Log = Console.WriteLine;

        /// <summary>Registers a scene; its build index is the order of registration.</summary>
        public static void AddScene(string name, Action build) => Engine.scenes.Add((name, build));

        /// <summary>One frame of 1/60 s.</summary>
        public static void Step() => Engine.Step();

        /// <summary>Steps frames until that much unscaled time has passed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Engine.FrameTime - 1e-3);
            for (int i = 0; i < frames; i++) Engine.Step();
        }

        /// <summary>Input.GetKeyDown(key) is true during the next frame only.</summary>
        public static void PressKey(KeyCode key) => Engine.pendingKeys.Add(key);

        /// <summary>OnApplicationPause(paused) on every MonoBehaviour of every active object.</summary>
        public static void ApplicationPause(bool paused)
        {
            Engine.Dispatch(() =>
            {
                foreach (var go in Engine.objects.ToArray())
                    if (go.activeInHierarchy) Engine.SendHook(go, h => h.OnApplicationPause, paused);
            });
        }

        /// <summary>mover enters (or leaves) the trigger other: OnTriggerEnter/Exit on both sides, as Unity's physics does.</summary>
        public static void Trigger(GameObject mover, GameObject other, bool enter)
        {
            Engine.Dispatch(() =>
            {
                if (mover == null || other == null || !mover.activeInHierarchy || !other.activeInHierarchy) return;
                var moverCollider = mover.GetComponent<Collider>();
                var otherCollider = other.GetComponent<Collider>();
                if ((moverCollider != null && !moverCollider.enabled) || (otherCollider != null && !otherCollider.enabled)) return;
                Func<Engine.Hooks, MethodInfo> hook = enter ? h => h.OnTriggerEnter : h => h.OnTriggerExit;
                // Neither isTrigger nor a Rigidbody is checked, and a side without a Collider
                // still receives the other side's collider; Unity sends trigger messages only
                // between two colliders where one is a trigger and one side has a Rigidbody.
                if (moverCollider != null) Engine.SendHook(other, hook, moverCollider);
                if (otherCollider != null) Engine.SendHook(mover, hook, otherCollider);
            });
        }

        /// <summary>"a/b/c" from any scene root (kept roots too), inactive objects included.</summary>
        public static GameObject Find(string path)
        {
            var parts = path.Trim('/').Split('/');
            string rest = string.Join("/", parts.Skip(1));
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.m_Destroyed || go.transform.parent != null || go.name != parts[0]) continue;
                if (parts.Length == 1) return go;
                var t = go.transform.Find(rest);
                if (t != null) return t.gameObject;
            }
            return null;
        }
    }

    /// <summary>The engine's world and player loop.</summary>
    internal static class Engine
    {
        internal const float FrameTime = 1f / 60f;
        internal const int KeptScene = -1;

        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour mb, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<int> pendingLoads = new List<int>();
        internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        internal static Scene activeScene = new Scene(0, "", -1);
        static int sceneCounter;
        internal static bool building, inFrame, inFixed;
        internal static int quiet, depth;

        // simulated clocks (seconds)
        internal static double time, unscaledTime, fixedTime;
        internal static float deltaTime, unscaledDeltaTime, timeScale = 1f, fixedDeltaTime = 0.02f;
        internal static int frameCount;

        /// <summary>No lifecycle calls while a scene builder runs or while an object is being cloned.</summary>
        internal static bool Quiet => building || quiet > 0;
        /// <summary>Scene loads and Destroy wait for the end of the frame (or of the host's call into the game).</summary>
        internal static bool Deferred => inFrame || depth > 0;

        // ---------------------------------------------------------------- calls into the game

        internal sealed class Hooks
        {
            /// <summary>
            /// Only these messages are ever sent; Unity also sends others, such as
            /// OnApplicationFocus, OnApplicationQuit, OnTriggerStay and the OnCollision ones.
            /// </summary>
            internal MethodInfo Awake, OnEnable, OnDisable, Start, Update, FixedUpdate, LateUpdate, OnDestroy,
                OnApplicationPause, OnTriggerEnter, OnTriggerExit;
            static readonly Dictionary<Type, Hooks> cache = new Dictionary<Type, Hooks>();

            internal static Hooks For(Type type)
            {
                if (cache.TryGetValue(type, out var h)) return h;
                h = new Hooks
                {
                    Awake = Find(type, "Awake", 0), OnEnable = Find(type, "OnEnable", 0), OnDisable = Find(type, "OnDisable", 0),
                    Start = Find(type, "Start", 0), Update = Find(type, "Update", 0), FixedUpdate = Find(type, "FixedUpdate", 0),
                    LateUpdate = Find(type, "LateUpdate", 0), OnDestroy = Find(type, "OnDestroy", 0),
                    OnApplicationPause = Find(type, "OnApplicationPause", 1),
                    OnTriggerEnter = Find(type, "OnTriggerEnter", 1), OnTriggerExit = Find(type, "OnTriggerExit", 1),
                };
                return cache[type] = h;
            }

            static MethodInfo Find(Type type, string name, int parameters) => FindMethod(type, name, m => m.GetParameters().Length == parameters);
        }

        /// <summary>An instance method of the script's own classes (any access, inherited too).</summary>
        internal static MethodInfo FindMethod(Type type, string name, Func<MethodInfo, bool> accept)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && accept(m)) return m;
            return null;
        }

        /// <summary>Calls into a script; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static object Call(object target, MethodInfo method, params object[] args)
        {
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { LogException(e); }
            return null;
        }

        internal static void LogException(Exception e)
        {
            // Only the first four lines of the stack trace are printed; Unity's log keeps the
            // whole trace.
            var stack = (e.StackTrace ?? "").Split('\n').Take(4).Select(s => s.TrimEnd());
            Host.Log(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", stack));
        }

        internal static void SendHook(GameObject go, Func<Hooks, MethodInfo> hook, object arg)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && hook(mb.hooks) is MethodInfo m) Call(mb, m, arg);
        }

        /// <summary>A call from the host into the game: what it asks to load or destroy happens when it returns.</summary>
        internal static void Dispatch(Action action)
        {
            depth++;
            try { action(); }
            finally
            {
                depth--;
                if (depth == 0 && !inFrame) Flush();
            }
        }

        static void Flush()
        {
            depth++;
            try
            {
                // After ten rounds, anything still queued waits for a later flush or the next end
                // of frame; Unity has no such cap.
                for (int round = 0; round < 10 && (destroyQueue.Count > 0 || pendingLoads.Count > 0); round++)
                {
                    ProcessDestroyQueue();
                    var loads = pendingLoads.ToArray();
                    pendingLoads.Clear();
                    foreach (int index in loads) LoadNow(index);
                }
            }
            finally { depth--; }
        }

        // ---------------------------------------------------------------- lifecycle

        /// <summary>Brings the scripts of go and its children in line with their active state (Awake, OnEnable, OnDisable).</summary>
        internal static void SyncTree(GameObject go)
        {
            if (Quiet || go.m_Destroyed) return;
            if (!go.activeInHierarchy) StopCoroutines(go);
            SyncOne(go);
            foreach (var child in go.transform.children.ToArray()) SyncTree(child.gameObject);
        }

        internal static void SyncOne(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (go.m_Destroyed) return;
                if (c is MonoBehaviour mb) mb.Sync();
            }
        }

        internal static void StopCoroutines(GameObject go)
        {
            foreach (var co in coroutines) if (ReferenceEquals(co.owner.m_GameObject, go)) co.done = true;
        }

        // ---------------------------------------------------------------- destroying

        internal static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (Deferred) { if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj); }
            else DestroyNow(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) DestroyObject(go);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.m_Destroyed = true;
        }

        static void ProcessDestroyQueue()
        {
            while (destroyQueue.Count > 0)
            {
                var items = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in items) DestroyNow(o);
            }
        }

        static void DestroyObject(GameObject go)
        {
            if (go.m_Destroyed) return;
            var tree = new List<GameObject>();
            Collect(go, tree);
            foreach (var g in tree)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.live) { mb.live = false; if (mb.hooks.OnDisable != null) Call(mb, mb.hooks.OnDisable); }
            foreach (var g in tree)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.m_Destroyed && mb.hooks.OnDestroy != null) Call(mb, mb.hooks.OnDestroy);
            go.transform.m_Parent?.children.Remove(go.transform);
            foreach (var g in tree)
            {
                g.m_Destroyed = true;
                foreach (var c in g.components) c.m_Destroyed = true;
                StopCoroutines(g);
            }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            if (go.m_Destroyed) return;
            into.Add(go);
            foreach (var child in go.transform.children) Collect(child.gameObject, into);
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.live) { mb.live = false; if (mb.hooks.OnDisable != null) Call(mb, mb.hooks.OnDisable); }
                if (mb.awoken && mb.hooks.OnDestroy != null) Call(mb, mb.hooks.OnDestroy);
                foreach (var co in coroutines) if (ReferenceEquals(co.owner, mb)) co.done = true;
            }
            c.m_GameObject.components.Remove(c);
            c.m_Destroyed = true;
        }

        // ---------------------------------------------------------------- scenes

        internal static int SceneIndex(string name)
        {
            string shortName = System.IO.Path.GetFileNameWithoutExtension(name);
            return scenes.FindIndex(s => s.name == name || s.name == shortName);
        }

        internal static void RequestLoad(int index)
        {
            if (Deferred) pendingLoads.Add(index);
            else Dispatch(() => LoadNow(index));
        }

        /// <summary>Unloads everything not kept by DontDestroyOnLoad, builds the scene, wakes it, fires sceneLoaded.</summary>
        internal static void LoadNow(int index)
        {
            foreach (var go in objects.ToArray())
                if (!go.m_Destroyed && go.transform.parent == null && go.sceneHandle != KeptScene) DestroyObject(go);
            objects.RemoveAll(o => o.m_Destroyed);
            invokes.RemoveAll(i => i.mb.m_Destroyed);
            coroutines.RemoveAll(c => c.done);
            destroyQueue.RemoveAll(o => o.m_Destroyed);

            var (name, build) = scenes[index];
            activeScene = new Scene(++sceneCounter, name, index);
            building = true;
            try { build(); }
            catch (Exception e) { LogException(e); }
            finally { building = false; }

            foreach (var go in objects.ToArray())
                if (!go.m_Destroyed && go.activeInHierarchy) SyncOne(go);
            SceneManager.RaiseSceneLoaded(activeScene);
        }

        // ---------------------------------------------------------------- frames

        internal static void Step()
        {
            if (inFrame) throw new InvalidOperationException("Host.Step called from inside a frame");
            inFrame = true;
            try
            {
                frameCount++;
                unscaledDeltaTime = FrameTime;
                deltaTime = FrameTime * timeScale;
                time += deltaTime;
                unscaledTime += FrameTime;
                keysDown.Clear();
                keysDown.UnionWith(pendingKeys);
                pendingKeys.Clear();

                foreach (var mb in Behaviours())
                {
                    if (mb.started || !mb.live) continue;
                    mb.started = true;
                    if (mb.hooks.Start != null && Call(mb, mb.hooks.Start) is IEnumerator routine)
                        mb.StartRoutine(routine, "Start");
                }

                while (fixedTime + fixedDeltaTime <= time + 1e-6)
                {
                    fixedTime += fixedDeltaTime;
                    inFixed = true;
                    try
                    {
                        foreach (var mb in Behaviours())
                            if (mb.started && mb.live && mb.hooks.FixedUpdate != null) Call(mb, mb.hooks.FixedUpdate);
                        // Bodies only move by velocity and gravity, and stop at y = 0 when falling
                        // onto it; this step sends no collision or trigger messages, unlike
                        // Unity's physics.
                        foreach (var go in objects.ToArray())
                            if (go.activeInHierarchy && go.GetComponent<Rigidbody>() is Rigidbody body) body.Integrate(fixedDeltaTime);
                    }
                    finally { inFixed = false; }
                }

                foreach (var mb in Behaviours())
                    if (mb.started && mb.live && mb.hooks.Update != null) Call(mb, mb.hooks.Update);

                RunInvokes();
                RunCoroutines();

                foreach (var mb in Behaviours())
                    if (mb.started && mb.live && mb.hooks.LateUpdate != null) Call(mb, mb.hooks.LateUpdate);
            }
            finally
            {
                keysDown.Clear();
                try { EndOfFrame(); }
                finally { inFrame = false; }
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (var go in objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                var list = go.components;
                for (int i = 0; i < list.Count; i++)
                    if (list[i] is MonoBehaviour mb && !mb.m_Destroyed) yield return mb;
            }
        }

        static void RunInvokes()
        {
            var due = invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ToList();
            foreach (var item in due)
            {
                int index = invokes.FindIndex(i => ReferenceEquals(i.mb, item.mb) && i.method == item.method && i.due == item.due);
                if (index < 0) continue;
                invokes.RemoveAt(index);
                if (item.mb.m_Destroyed) continue;
                var m = FindMethod(item.mb.GetType(), item.method, x => x.GetParameters().Length == 0);
                if (m != null) Call(item.mb, m);
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.m_Destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.Ready()) co.Advance();
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void EndOfFrame()
        {
            ProcessDestroyQueue();
            foreach (var op in asyncLoads.ToArray())
            {
                op.frames++;
                // Async loads always take three frames here: progress is 0.45 after the first, 0.9
                // after the second, and the scene is loaded at the end of the third; in Unity the
                // timing follows the real loading work.
                if (op.frames < 3) { op.m_Progress = 0.45f * op.frames; continue; }
                asyncLoads.Remove(op);
                LoadNow(op.sceneIndex);
                op.m_Progress = 1f;
                op.m_IsDone = true;
            }
            var loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (int index in loads) LoadNow(index);
            ProcessDestroyQueue();
            objects.RemoveAll(o => o.m_Destroyed);
        }
    }
}
