// Stand-in for the Unity engine (UnityEngine built-in components and assets), written from the game's calls:
// Animator (remembers the state played), AudioSource / AudioClip, ParticleSystem and its modules, renderers,
// Material / Shader / Sprite, colliders, CharacterController (the ground is the plane y = 0), Rigidbody, Physics,
// Camera. Nothing is drawn or heard: sounds are logged, states are kept for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        public float speed = 1f;

        /// <summary>The state last asked for by Play or CrossFade (not Unity API: what the host reads).</summary>
        public string state { get; private set; } = "";

        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        /// <summary>
        /// Layer and normalizedTime are ignored here: only the state's name changes, with no layers
        /// or playback position as in Unity.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            names[StringToHash(stateName)] = stateName;
            state = stateName;
        }

        public void Play(int stateNameHash) => state = names.TryGetValue(stateNameHash, out var n) ? n : stateNameHash.ToString();

        /// <summary>
        /// The transition time is ignored and the state switches at once; Unity blends into the new
        /// state over that time.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName);

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        [NonSerialized] bool playing;

        /// <summary>
        /// Stays true until Stop, as nothing here ends with the clip; in Unity it turns false when
        /// a non-looping clip finishes.
        /// </summary>
        public bool isPlaying => playing && isActiveAndEnabled;

        public void Play()
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            playing = true;
            Host.Log("[sound] " + (clip != null ? clip.name : name));
        }

        public void Stop() => playing = false;

        /// <summary>
        /// Position and volume are ignored and nothing is created; Unity makes a temporary object
        /// that plays the clip at that point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
            => Host.Log("[sound] " + (clip != null ? clip.name : "(no clip)"));
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] bool playing;
        bool emissionEnabled = true;
        MinMaxCurve startRotationY;

        /// <summary>
        /// Stays true until Stop; in Unity a system that is not looping stops playing on its own
        /// after its duration.
        /// </summary>
        public bool isPlaying => playing && gameObject.activeInHierarchy;
        /// <summary>
        /// Child particle systems are not played here; Unity's Play() plays the children too by
        /// default.
        /// </summary>
        public void Play() { if (gameObject.activeInHierarchy) playing = true; }
        public void Stop() => playing = false;

        public EmissionModule emission => new EmissionModule(this);
        public MainModule main => new MainModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve startRotationY { get => system.startRotationY; set => system.startRotationY = value; }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }
    }

    public class Shader : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }

        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material m_Material;

        /// <summary>The renderer's own material (Unity makes one when there is none).</summary>
        public Material material
        {
            get => m_Material ??= new Material((Shader)null) { name = "Default-Material (Instance)" };
            set => m_Material = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    /// <summary>Moves its object by what it is asked; the ground is the plane y = 0.</summary>
    public class CharacterController : Collider
    {
        [NonSerialized] bool grounded;
        [NonSerialized] Vector3 lastVelocity;

        public bool isGrounded => grounded;
        public Vector3 velocity => lastVelocity;

        /// <summary>
        /// Only the y = 0 ground is hit here, never other colliders, so Sides and Above are never
        /// returned; Unity collides with the scene's colliders.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogError("CharacterController.Move called on inactive controller");
                return CollisionFlags.None;
            }
            var start = transform.position;
            var end = start + motion;
            grounded = end.y <= 0f && motion.y <= 0f;
            if (end.y < 0f) end.y = 0f;
            transform.position = end;
            float dt = Time.deltaTime;
            lastVelocity = dt > 0f ? (end - start) / dt : Vector3.zero;
            return grounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    /// <summary>Velocity applied to the position each physics step unless kinematic; gravity when useGravity.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;

        /// <summary>A force over one physics step (ForceMode.Force): velocity += force / mass * fixedDeltaTime.</summary>
        public void AddForce(Vector3 force)
        {
            if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
        }

        public void MovePosition(Vector3 position) => transform.position = position;

        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            var start = transform.position;
            var end = start + velocity * dt;
            if (start.y >= 0f && end.y < 0f)
            {
                end.y = 0f;
                velocity.y = 0f;
            }
            transform.position = end;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        /// <summary>Enabled colliders of active objects on the mask's layers whose position is within the radius.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            // Unity tests each collider's shape against the sphere, not the object's position.
            var found = new List<Collider>();
            foreach (var go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                if (Vector3.Distance(go.transform.position, position) > radius) continue;
                foreach (var c in go.components) if (c is Collider col && col.enabled && !col.m_Destroyed) found.Add(col);
            }
            return found.ToArray();
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The enabled camera whose object is tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.objects.ToArray())
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        /// <summary>Perspective projection from the camera's transform: (0,0) bottom left, (1,1) top right, z = depth.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            if (Math.Abs(local.z) < 1e-6f) return new Vector3(0.5f, 0.5f, local.z);
            float ny = local.y / (local.z * tan), nx = local.x / (local.z * tan * aspect);
            return new Vector3(nx * 0.5f + 0.5f, ny * 0.5f + 0.5f, local.z);
        }
    }
}
