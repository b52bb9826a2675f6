// Stand-in for the rest of the Unity engine's called surface: math types, time, input, camera,
// PlayerPrefs, Resources, Application, Animator, audio, renderers, scenes, events, UI input
// events and the navigation agent. Not the engine: the called members only, and what a host sets.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static float Angle(Vector2 from, Vector2 to)
        {
            double d = Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
            if (d < 1e-15) return 0;
            return (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / d, -1, 1)) * 180 / Math.PI);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double h = angle * Math.PI / 360;
            Vector3 n = axis * (1 / axis.magnitude);
            float s = (float)Math.Sin(h);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
        }
        // Rotates round z, then x, then y, as Unity does.
        public static Quaternion Euler(Vector3 e)
        {
            return AngleAxis(e.y, new Vector3(0, 1, 0)) * AngleAxis(e.x, new Vector3(1, 0, 0)) * AngleAxis(e.z, new Vector3(0, 0, 1));
        }
        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
        public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float s = Dot(a, b) < 0 ? -1 : 1;
            var q = new Quaternion(a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t);
            float m = (float)Math.Sqrt(Dot(q, q));
            return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
        // Equal when they turn alike, as Unity compares them.
        public static bool operator ==(Quaternion a, Quaternion b) { return Math.Abs(Dot(a, b)) > 1 - 1e-6f; }
        public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
        /// <summary>
        /// Because NextDouble stays below 1, the result here never equals max, whereas Unity's
        /// float Range can return max; the int overload excludes max in both.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public enum KeyCode { Escape }
    public enum TextAnchor { UpperCenter }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        /// <summary>Set by the host: where the pointer is on the screen.</summary>
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        /// <summary>Host: the key goes down for the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
    }

    /// <summary>An orthographic camera with 100 pixels to a unit, the screen's origin at its position.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first Camera component of any live, active object, whatever its enabled
        /// state or tag, whereas Unity's Camera.main is the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3(d.x * 100, d.y * 100, d.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return transform.position + new Vector3(s.x / 100, s.y / 100, s.z); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary while the process runs; nothing is written to disk
        /// as Unity's PlayerPrefs does, so they are lost when the program ends.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Resources
    {
        /// <summary>
        /// Load finds only assets a host put in with Register, whereas Unity reads the project's
        /// Resources folders.
        /// </summary>
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path, Type type)
        {
            return assets.TryGetValue(path, out Object o) && type.IsInstanceOfType(o) ? o : null;
        }
        /// <summary>Host: registers an asset under a path; a GameObject leaves the scene and becomes a prefab.</summary>
        public static T Register<T>(string path, T asset) where T : Object
        {
            if (asset is GameObject g) { g.isAsset = true; Host.Refresh(g); }
            else asset.name = asset.name ?? path;
            assets[path] = asset;
            return asset;
        }
    }

    public static class Application
    {
        /// <summary>Set by the host, as the build settings would.</summary>
        public static string productName { get; set; } = "Pet";
        public static string identifier { get; set; } = "com.example.pet";
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>What OpenURL was asked to open, and whether Quit was called.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        public static bool QuitCalled;
        /// <summary>
        /// Nothing is opened and nothing quits: both calls only record the request, whereas Unity
        /// hands the URL to the platform and closes the player.
        /// </summary>
        public static void OpenURL(string url) { OpenedURLs.Add(url); }
        public static void Quit() { QuitCalled = true; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public bool isInitialized { get { return this && gameObject.activeInHierarchy; } }
        /// <summary>
        /// The trigger stays true until another Set call changes it, whereas Unity resets a trigger
        /// once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        /// <summary>As in Unity, a trigger reads back as a bool that is set.</summary>
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No sound plays and isPlaying stays true once a clip is set, whereas Unity's isPlaying
        /// turns false when a non-looping clip finishes.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
    }

    public class Material : Object { }
    public class Sprite : Object { }

    public class Renderer : Component
    {
        Material[] _materials = new Material[1];
        /// <summary>
        /// Returns the shared reference itself, whereas Unity's material getter makes and keeps a
        /// per-renderer copy of the material on first access.
        /// </summary>
        public Material material { get { return _materials[0]; } set { _materials[0] = value; } }
        /// <summary>As in Unity, a copy: it takes effect only when assigned back.</summary>
        public Material[] materials { get { return (Material[])_materials.Clone(); } set { _materials = (Material[])value.Clone(); } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
        public float GetBlendShapeWeight(int index) { return weights.TryGetValue(index, out float w) ? w : 0; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string active = "Scene";
        public static Scene GetActiveScene() { return new Scene { name = active }; }
        /// <summary>The scene is swapped at the end of the frame: all its objects go.</summary>
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg) { foreach (UnityAction<T0> l in listeners.ToList()) l(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public enum EventTriggerType { PointerDown, PointerClick, BeginDrag, Drag, EndDrag }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }
        public List<Entry> triggers = new List<Entry>();

        /// <summary>Host: sends a pointer event to an object, as the input module would.</summary>
        public static void Send(GameObject target, EventTriggerType type)
        {
            // Every EventTrigger component on the target gets the event, enabled or not, whereas
            // Unity's event system skips handlers that are not active and enabled.
            foreach (EventTrigger t in target.components.OfType<EventTrigger>().ToList())
                foreach (Entry e in t.triggers.Where(e => e.eventID == type).ToList()) e.callback.Invoke(new BaseEventData());
        }
    }

    /// <summary>Tells whether the pointer is over the UI; the host says so through pointerOverUI.</summary>
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public bool pointerOverUI;
        void Awake() { current = this; }
        public bool IsPointerOverGameObject() { return pointerOverUI; }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        /// <summary>Set by the host: whether the agent stands on the navigation mesh.</summary>
        public bool isOnNavMesh;
    }
}

namespace UnityEngine.UI { }
