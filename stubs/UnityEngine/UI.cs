// Stand-in for Unity UI (UnityEngine.UI) and its events (UnityEngine.Events), written from the game's calls:
// Text, Image, Button (onClick), Slider (value kept within its range); UnityEvent with the scene's listeners and
// those added from script.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy();
    }

    /// <summary>The scene's own listeners (added while a scene is built, as the inspector wires them), then those
    /// added from script; RemoveListener and RemoveAllListeners reach only the latter, as in Unity.</summary>
    internal sealed class Listeners<T>
    {
        readonly List<T> scene = new List<T>(), runtime = new List<T>();

        internal void Add(T call) => (Engine.building ? scene : runtime).Add(call);
        internal void Remove(T call) => runtime.Remove(call);
        internal void Clear() => runtime.Clear();
        internal List<T> All() => new List<T>(scene.Concat(runtime));

        internal void CopyTo(Listeners<T> other)
        {
            other.scene.AddRange(scene);
            other.runtime.AddRange(runtime);
        }
    }

    /// <summary>Listeners called in order; what they ask to load or destroy happens when Invoke returns.</summary>
    public class UnityEvent : UnityEventBase
    {
        readonly Listeners<UnityAction> listeners = new Listeners<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() => Engine.Dispatch(() => { foreach (var call in listeners.All()) call(); });

        internal override UnityEventBase Copy()
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
            listeners.CopyTo(copy.listeners);
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly Listeners<UnityAction<T0>> listeners = new Listeners<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void RemoveListener(UnityAction<T0> call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke(T0 arg0) => Engine.Dispatch(() => { foreach (var call in listeners.All()) call(arg0); });

        internal override UnityEventBase Copy()
        {
            var copy = (UnityEvent<T0>)Activator.CreateInstance(GetType(), true);
            listeners.CopyTo(copy.listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    /// <summary>Base of what is drawn on a canvas; its object carries a RectTransform.</summary>
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public Material material { get; set; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent { }
    }

    public class Slider : Selectable
    {
        float m_Min, m_Max = 1f, m_Value;

        public float minValue { get => m_Min; set { m_Min = value; m_Value = Clamp(m_Value); } }
        public float maxValue { get => m_Max; set { m_Max = value; m_Value = Clamp(m_Value); } }
        public float value { get => m_Value; set => m_Value = Clamp(value); }

        float Clamp(float v) => Mathf.Clamp(v, Math.Min(m_Min, m_Max), Math.Max(m_Min, m_Max));
    }
}
