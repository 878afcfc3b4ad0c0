// Stand-in for the Unity engine (UnityEngine.GameObject), written from the game's calls: Find by name or path,
// tags, SetActive with its OnEnable/OnDisable cascade, components (Get/Add), SendMessage / BroadcastMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] Transform m_Transform;
        [NonSerialized] internal bool m_ActiveSelf = true;
        [NonSerialized] internal int sceneHandle;

        public string tag = "Untagged";
        /// <summary>
        /// Any number is kept here; Unity accepts only layers 0 to 31 and logs an error for others.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            sceneHandle = Engine.activeScene.handle;
            Engine.objects.Add(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => !m_Destroyed && m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.SyncTree(this);
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            components.Add(c);
        }

        internal void SetScene(int handle)
        {
            sceneHandle = handle;
            foreach (var child in m_Transform.children) child.gameObject.SetScene(handle);
        }

        /// <summary>UI objects carry a RectTransform: the Transform is replaced, keeping its place, position and children.</summary>
        internal void MakeRectTransform()
        {
            if (m_Transform is RectTransform) return;
            var old = m_Transform;
            var rect = new RectTransform { localPosition = old.localPosition, localRotation = old.localRotation };
            rect.m_GameObject = this;
            rect.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = rect;
            foreach (var child in old.children) { child.m_Parent = rect; rect.children.Add(child); }
            old.children.Clear();
            components[components.IndexOf(old)] = rect;
            m_Transform = rect;
            old.m_Destroyed = true;
        }

        // ---------------------------------------------------------------- components

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> into)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.components) if (c is T t && !c.m_Destroyed) into.Add(t);
            foreach (var child in go.m_Transform.children) Collect(child.gameObject, includeInactive, into);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform)) { MakeRectTransform(); return m_Transform; }
                Debug.LogError("Can't add component 'Transform' to " + name + " because such a component is already added to the game object!");
                return null;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            // Only the RectTransform is supplied here; Unity would also add the CanvasRenderer a
            // Graphic requires, and honours RequireComponent attributes in general.
            if (c is UI.Graphic || c is UI.Selectable) MakeRectTransform();
            if (c is MonoBehaviour mb && !Engine.Quiet) mb.Sync();
            return c;
        }

        // ---------------------------------------------------------------- messages

        public void SendMessage(string methodName) => Send(methodName, Message.None, false);
        public void SendMessage(string methodName, object value) => Send(methodName, value, false);
        public void BroadcastMessage(string methodName) => Send(methodName, Message.None, true);
        public void BroadcastMessage(string methodName, object value) => Send(methodName, value, true);

        internal sealed class Message { internal static readonly Message None = new Message(); }

        void Send(string methodName, object value, bool broadcast)
        {
            Engine.Dispatch(() =>
            {
                var targets = new List<GameObject>();
                if (broadcast) CollectActive(this, targets);
                else if (activeInHierarchy) targets.Add(this);
                bool received = false;
                foreach (var go in targets)
                    foreach (var c in go.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.m_Destroyed) received |= Deliver(mb, methodName, value);
                if (!received) Debug.LogError((broadcast ? "BroadcastMessage " : "SendMessage ") + methodName + " has no receiver!");
            });
        }

        static void CollectActive(GameObject go, List<GameObject> into)
        {
            if (!go.activeInHierarchy) return;
            into.Add(go);
            foreach (var child in go.m_Transform.children) CollectActive(child.gameObject, into);
        }

        /// <summary>Calls the script's method of that name taking the value (or nothing); any access modifier.</summary>
        static bool Deliver(MonoBehaviour mb, string methodName, object value)
        {
            bool given = value != Message.None;
            var oneArg = given ? Engine.FindMethod(mb.GetType(), methodName, m =>
            {
                var ps = m.GetParameters();
                return ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value));
            }) : null;
            var noArg = Engine.FindMethod(mb.GetType(), methodName, m => m.GetParameters().Length == 0);
            if (oneArg != null) Engine.Call(mb, oneArg, value);
            else if (noArg != null) Engine.Call(mb, noArg);
            else return false;
            return true;
        }

        // ---------------------------------------------------------------- finding

        /// <summary>An active object by name, or by "a/b/c" path ("/a/..." starts at a root), in every loaded scene.</summary>
        public static GameObject Find(string name)
        {
            bool fromRoot = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                var t = go.transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.m_Parent;
                    if (t == null || t.name != parts[i]) break;
                }
                if (i < 0 && (!fromRoot || t.m_Parent == null)) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        /// <summary>
        /// A tag that is not defined just finds nothing here, unlike Unity, which throws for an
        /// undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
            => Engine.objects.ToArray().FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
    }
}
