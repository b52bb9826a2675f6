// Stand-in for the Unity engine's scene (UnityEngine): objects, components, transforms, the frame
// loop with its messages, coroutines, Invoke, deferred Destroy and trigger overlaps. Not the engine:
// the called members only, plus Host, which lets a host program advance frames and start scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied: passing a component throws InvalidCastException
            // here, whereas Unity clones the component's GameObject and returns the matching
            // component of the copy.
            return (T)(Object)GameObject.Clone((GameObject)(Object)original);
        }
        public static void Destroy(Object obj) { Host.pendingDestroy.Add(obj); }
        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }
        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.LiveObjects().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// The instance is only constructed; Unity also sends it Awake and OnEnable, which never
        /// run here.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        bool _active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.all.Add(this);
        }

        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        internal bool IsLive { get { return !destroyed && !transform.root.gameObject.isAsset; } }

        public void SetActive(bool value) { _active = value; Host.Refresh(this); }
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Host.Refresh(this);
            return c;
        }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }
        public bool CompareTag(string t) { return tag == t; }

        public void SendMessage(string methodName, object value)
        {
            // A name no behaviour defines is ignored silently, whereas Unity's SendMessage by
            // default logs an error when nothing receives it.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
                b.Call(methodName, value);
        }

        /// <summary>
        /// Matches the exact name only; Unity's GameObject.Find also accepts a path with slashes to
        /// walk down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Host.LiveObjects().FirstOrDefault(g => g.name == name); }
        /// <summary>
        /// Any string works as a tag here and an unknown one gives an empty array, whereas Unity
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.LiveObjects().Where(g => g.tag == tag).ToArray(); }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            Host.building = true;
            GameObject copy = CloneTree(original, map);
            foreach (Component c in map.Values.OfType<Component>()) c.Remap(map);
            Host.building = false;
            copy.name = original.name + "(Clone)";
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            Host.Refresh(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, _active = original._active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private ones included, and leaves lists and
                // other non-Object references shared with the original; Unity's Instantiate copies
                // serialized fields only and gives the copy its own lists.
                Component cc = c.Copy();
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children)
                CloneTree(child.gameObject, map).transform.SetParentLocal(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        internal virtual Component Copy()
        {
            var c = (Component)MemberwiseClone();
            c.destroyed = false;
            return c;
        }

        // Points references into the copied hierarchy at their copies, as Instantiate does.
        internal void Remap(Dictionary<Object, Object> map)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(this);
                    if (v is Delegate) f.SetValue(this, null);
                    else if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(this, m);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var n = (Array)a.Clone();
                        for (int i = 0; i < n.Length; i++)
                            if (n.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) n.SetValue(me, i);
                        f.SetValue(this, n);
                    }
                }
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; if (this is MonoBehaviour m) Host.RefreshOne(m); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, running;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal override Component Copy()
        {
            var c = (MonoBehaviour)base.Copy();
            c.awoken = c.started = c.running = false;
            c.coroutines = new List<Coroutine>();
            return c;
        }

        // Finds a message handler by name as the engine does, private ones of base classes included.
        internal void Call(string method, object arg = null)
        {
            MethodInfo m;
            if (!methods.TryGetValue((GetType(), method), out m))
            {
                for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                methods[(GetType(), method)] = m;
            }
            if (m == null) return;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>
        /// Starts even when the object is inactive, whereas Unity logs an error and does not start
        /// a coroutine on an inactive GameObject.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { routine = routine };
            coroutines.Add(c);
            c.Step(this);
            return c;
        }
        public void StopAllCoroutines() { coroutines.Clear(); }
        public void Invoke(string methodName, float time) { Host.invokes.Add((this, methodName, Host.time + time)); }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;

        internal void Step(MonoBehaviour owner)
        {
            if (!routine.MoveNext()) { owner.coroutines.Remove(this); return; }
            frame = Host.frameCount;
            // Only WaitForSeconds delays; any other yielded value, a nested IEnumerator or
            // Coroutine included, resumes the next frame, whereas Unity waits for a yielded
            // coroutine to finish.
            resumeAt = Host.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParentLocal(value);
                position = p;
                rotation = r;
                Host.Refresh(gameObject);
            }
        }

        internal void SetParentLocal(Transform value)
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = value;
            if (value != null) value.children.Add(this);
        }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Compares axis-aligned boxes in world space and ignores rotation, whereas Unity's box
        /// colliders turn with their transforms; a unit box rotated 45° about z keeps a half-width
        /// of 0.5 here, not about 0.71.
        /// </summary>
        internal bool Overlaps(BoxCollider o)
        {
            Vector3 a = transform.TransformPoint(center), b = o.transform.TransformPoint(o.center);
            Vector3 ea = Vector3.Scale(transform.lossyScale, size) * 0.5f, eb = Vector3.Scale(o.transform.lossyScale, o.size) * 0.5f;
            return Math.Abs(a.x - b.x) <= Math.Abs(ea.x) + Math.Abs(eb.x) && Math.Abs(a.y - b.y) <= Math.Abs(ea.y) + Math.Abs(eb.y)
                && Math.Abs(a.z - b.z) <= Math.Abs(ea.z) + Math.Abs(eb.z);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

    /// <summary>The host's side of the engine: frames, fresh scenes, and the engine's own lists.</summary>
    public static class Host
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static HashSet<(BoxCollider, Collider)> touching = new HashSet<(BoxCollider, Collider)>();
        internal static bool building;
        internal static double time;
        internal static int frameCount;
        internal static string pendingScene;

        internal static IEnumerable<GameObject> LiveObjects() { return all.Where(g => g.IsLive && g.activeInHierarchy).ToList(); }

        /// <summary>Destroys every object of the scene and sets the clock back, as a scene load does.</summary>
        public static void NewScene(string name = "Scene")
        {
            foreach (GameObject g in all.ToList()) if (g.transform.parent == null && !g.isAsset) DestroyNow(g);
            all.RemoveAll(g => g.destroyed);
            pendingDestroy.Clear();
            invokes.Clear();
            touching.Clear();
            time = 0;
            // Unity keeps Time.timeScale across scene loads, but here every new scene resets it to
            // 1.
            Time.timeScale = 1;
            SceneManagement.SceneManager.active = name;
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds, float frame = 1f / 30)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frame) Frame(frame);
        }

        public static void Frame(float dt = 1f / 30)
        {
            frameCount++;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> behaviours = LiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.running).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started)) { b.started = true; b.Call("Start"); }
            Triggers();
            // Only Start and Update are called; FixedUpdate and LateUpdate, which Unity also sends
            // each frame, never run here.
            foreach (MonoBehaviour b in behaviours.Where(b => b.running)) b.Call("Update");
            foreach (MonoBehaviour b in behaviours)
                foreach (Coroutine c in b.coroutines.ToList())
                    if (b.coroutines.Contains(c) && c.frame < frameCount && time >= c.resumeAt - 1e-4) c.Step(b);
            foreach (var i in invokes.Where(i => time >= i.at - 1e-4).ToList())
            {
                invokes.Remove(i);
                if (i.owner) i.owner.Call(i.method);
            }
            DG.Tweening.TweenManager.Update(Time.deltaTime);
            Input.keysDown.Clear();
            foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
            pendingDestroy.Clear();
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; NewScene(s); }
        }

        // A trigger BoxCollider that starts or stops overlapping another collider sends
        // OnTriggerEnter / OnTriggerExit to both objects.
        static void Triggers()
        {
            List<BoxCollider> colliders = LiveObjects().SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(BoxCollider, Collider)>();
            // Trigger pairs form without any Rigidbody, whereas Unity sends trigger messages only
            // when at least one of the two colliders has a Rigidbody.
            foreach (BoxCollider t in colliders.Where(c => c.isTrigger))
                foreach (BoxCollider o in colliders)
                    if (o.gameObject != t.gameObject && t.Overlaps(o)) now.Add((t, o));
            foreach (var p in now.Except(touching)) { p.Item1.gameObject.SendMessage("OnTriggerEnter", p.Item2); p.Item2.gameObject.SendMessage("OnTriggerEnter", p.Item1); }
            foreach (var p in touching.Except(now))
                if (p.Item1 && p.Item2) { p.Item1.gameObject.SendMessage("OnTriggerExit", p.Item2); p.Item2.gameObject.SendMessage("OnTriggerExit", p.Item1); }
            touching = now;
        }

        internal static void Refresh(GameObject g)
        {
            if (building) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) RefreshOne(b);
            foreach (Transform c in g.transform.children.ToList()) Refresh(c.gameObject);
        }

        // Awake on first activation, then OnEnable / OnDisable as the behaviour turns on or off.
        internal static void RefreshOne(MonoBehaviour b)
        {
            if (building) return;
            bool live = !b.destroyed && b.gameObject.IsLive && b.gameObject.activeInHierarchy;
            if (live && !b.awoken) { b.awoken = true; b.Call("Awake"); }
            bool on = live && b.enabled && b.awoken && !b.destroyed;
            if (!live) b.coroutines.Clear();
            if (on == b.running) return;
            b.running = on;
            b.Call(on ? "OnEnable" : "OnDisable");
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (Transform c in g.transform.children.ToList()) DestroyNow(c.gameObject);
                foreach (Component c in g.components.ToList()) DestroyNow(c);
                g.destroyed = true;
                g.transform.SetParentLocal(null);
                all.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.running) { b.running = false; b.Call("OnDisable"); }
                    b.coroutines.Clear();
                    if (b.awoken) b.Call("OnDestroy");
                }
                c.destroyed = true;
                if (!(c is Transform)) c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }
    }
}
