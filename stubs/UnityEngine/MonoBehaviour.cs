// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour), written from the game's calls:
// a script's object and transform, enabled, the lifecycle state Unity keeps per script (Awake once, OnEnable /
// OnDisable, Start before the first Update), Invoke / CancelInvoke, coroutines, print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.transform;
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public override string name { get => m_GameObject.name; set => m_GameObject.name = value; }

        /// <summary>
        /// Only compares strings, so an undefined tag simply gives false, while Unity also reports
        /// that the tag is not defined.
        /// </summary>
        public bool CompareTag(string tag) => m_GameObject.tag == tag;
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
        public void BroadcastMessage(string methodName) => m_GameObject.BroadcastMessage(methodName);
        public void BroadcastMessage(string methodName, object value) => m_GameObject.BroadcastMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && !Engine.Quiet && m_GameObject != null) mb.Sync();
            }
        }

        public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, live, started;
        [NonSerialized] Engine.Hooks m_Hooks;

        internal Engine.Hooks hooks => m_Hooks ??= Engine.Hooks.For(GetType());

        /// <summary>Awake the first time the object is active; OnEnable / OnDisable as active-and-enabled changes.</summary>
        internal void Sync()
        {
            if (m_Destroyed) return;
            if (!awoken && gameObject.activeInHierarchy)
            {
                awoken = true;
                if (hooks.Awake != null) Engine.Call(this, hooks.Awake);
            }
            bool want = awoken && enabled && !m_Destroyed && gameObject.activeInHierarchy;
            if (want == live) return;
            live = want;
            var hook = want ? hooks.OnEnable : hooks.OnDisable;
            if (hook != null) Engine.Call(this, hook);
        }

        public static void print(object message) => Debug.Log(message);

        // ---------------------------------------------------------------- Invoke

        /// <summary>Calls the method after that many seconds of scaled time (even if the script is disabled).</summary>
        public void Invoke(string methodName, float time)
        {
            if (Engine.FindMethod(GetType(), methodName, m => m.GetParameters().Length == 0) == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Engine.invokes.Add((this, methodName, Engine.time + Math.Max(0f, time)));
        }

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => ReferenceEquals(i.mb, this));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.mb, this) && i.method == methodName);

        // ---------------------------------------------------------------- coroutines

        public Coroutine StartCoroutine(IEnumerator routine) => StartRoutine(routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var method = Engine.FindMethod(GetType(), methodName, m =>
            {
                var ps = m.GetParameters();
                return typeof(IEnumerator).IsAssignableFrom(m.ReturnType)
                    && (ps.Length == 0 || (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))));
            });
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!gameObject.activeInHierarchy) return StartRoutine(null, methodName);
            var routine = (IEnumerator)method.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : null);
            return StartRoutine(routine, methodName);
        }

        /// <summary>Runs the routine at once up to its first yield.</summary>
        internal Coroutine StartRoutine(IEnumerator routine, string name)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            if (routine == null) throw new NullReferenceException("routine is null");
            var co = new Coroutine(this, name);
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var co in Engine.coroutines) if (ReferenceEquals(co.owner, this) && co.name == methodName) co.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in Engine.coroutines) if (ReferenceEquals(co.owner, this)) co.done = true;
        }
    }

    public class YieldInstruction { }

    /// <summary>A running coroutine: a stack of iterators (a yielded IEnumerator runs nested) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object wait;
        int waitFrame;
        double waitUntil;

        internal Coroutine(MonoBehaviour owner, string name)
        {
            this.owner = owner;
            this.name = name;
        }

        internal bool Ready()
        {
            if (Engine.frameCount <= waitFrame) return false;
            switch (wait)
            {
                case WaitForSeconds _: return Engine.time + 1e-6 >= waitUntil;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        internal void Advance()
        {
            while (!done)
            {
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Engine.LogException(e); done = true; return; }
                if (done) return;
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) { done = true; return; }
                    continue;
                }
                if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                wait = top.Current;
                waitFrame = Engine.frameCount;
                if (wait is WaitForSeconds w) waitUntil = Engine.time + w.seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
