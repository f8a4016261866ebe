// Stand-in for the Unity engine, which can't run here: the parts of UnityEngine and its Audio,
// SceneManagement, EventSystems and UI namespaces that src/, host/ and tests/ call. Objects,
// components, maths, materials, audio state and the frame loop do their real work; rendering,
// lighting and the editor are empty bodies. Engine, at the end, is the stand-in's own frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

    public class Object {
        public string name { get; set; }

        /// <summary>Components of that type on active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        bool active = true;

        public GameObject(string name) {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Deactivating stops the coroutines of every behaviour below, as in Unity.</summary>
        public void SetActive(bool value) {
            active = value;
            // Only coroutines are affected here: no OnDisable or OnEnable is called, whereas Unity
            // calls them when an object's active state changes.
            Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            List<T> found = new List<T>();
            collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void collect<T>(GameObject o, bool includeInactive, List<T> found) {
            if (!includeInactive && !o.activeInHierarchy) {
                return;
            }
            found.AddRange(o.components.OfType<T>());
            foreach (Transform child in o.transform.children) {
                collect(child.gameObject, includeInactive, found);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            // A tag that no object carries gives null here, even one that is not defined, unlike
            // Unity, which throws for an undefined tag.
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        /// <summary>Calls the named method, public or not, on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value) {
            // A method found on no behaviour is silently skipped, whereas Unity's SendMessage with
            // this signature requires a receiver and logs an error when there is none.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
                Engine.call(b, methodName, value);
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    /// <summary>Position and rotation follow the parent; scale does not pass to children.</summary>
    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public void SetParent(Transform newParent, bool worldPositionStays) {
            Vector3 p = position;
            Quaternion r = rotation;
            if (parent != null) {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (parent != null) {
                parent.children.Add(this);
            }
            if (worldPositionStays) {
                position = p;
                rotation = r;
            }
        }

        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform Find(string n) {
            // This matches a direct child's name only; unlike Unity, a path with slashes finds
            // nothing.
            return children.FirstOrDefault(c => c.gameObject.name == n);
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        /// <summary>Runs the routine to its first yield now, then on from the next frame.</summary>
        public void StartCoroutine(IEnumerator routine) {
            if (routine.MoveNext()) {
                Engine.routines.Add(new Engine.Routine { owner = this, routine = routine, frame = Engine.frame });
            }
        }

        public void StopAllCoroutines() {
            Engine.routines.RemoveAll(r => r.owner == this);
        }
    }

    public class Renderer : Component {
        Material instance;

        /// <summary>This renderer's own material.</summary>
        public Material material {
            // The first read gives a new blank Material, not a copy of a shared material as in
            // Unity, so its colours and textures start unset.
            get { return instance ?? (instance = new Material()); }
            set { instance = value; }
        }
    }

    public class Collider : Component {
        public bool enabled = true;
    }

    /// <summary>Moves with no collisions; a disabled controller does not move.</summary>
    public class CharacterController : Collider {
        public void Move(Vector3 motion) {
            if (enabled) {
                transform.position += motion;
            }
        }
    }

    public class Material : Object {
        readonly Dictionary<string, Color> colours = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material() {
        }

        public Material(Material source) {
            colours = new Dictionary<string, Color>(source.colours);
            textures = new Dictionary<string, Texture>(source.textures);
        }

        public Color GetColor(string property) {
            Color c;
            return colours.TryGetValue(property, out c) ? c : new Color(0, 0, 0, 0);
        }

        public void SetColor(string property, Color value) { colours[property] = value; }

        public Texture GetTexture(string property) {
            Texture t;
            return textures.TryGetValue(property, out t) ? t : null;
        }

        public void SetTexture(string property, Texture value) { textures[property] = value; }
    }

    /// <summary>A named blank placeholder for the game's art.</summary>
    public class Texture : Object {
    }

    public class AudioSource : Behaviour {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// There is no clip or playback: isPlaying stays true until Stop, while in Unity it turns
        /// false when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour {
        public int cullingMask = -1;
    }

    public class Light : Behaviour {
        public float intensity = 1f;
    }

    public class Animator : Behaviour {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string n, bool value) { bools[n] = value; }
        public bool GetBool(string n) { bool b; return bools.TryGetValue(n, out b) && b; }
    }

    public class TextMesh : Component {
        public string text;
    }

    public struct LayerMask {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        /// <summary>Approximate, as Unity's: closer than 1e-5.</summary>
        public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944e-11f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
    }

    /// <summary>Unity's conventions: Euler angles in degrees, z then x then y, read back as 0-360.</summary>
    public struct Quaternion {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion Euler(float x, float y, float z) {
            double h = Math.PI / 360.0;
            Quaternion qx = new Quaternion((float)Math.Sin(x * h), 0, 0, (float)Math.Cos(x * h));
            Quaternion qy = new Quaternion(0, (float)Math.Sin(y * h), 0, (float)Math.Cos(y * h));
            Quaternion qz = new Quaternion(0, 0, (float)Math.Sin(z * h), (float)Math.Cos(z * h));
            return qy * qx * qz;
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public Vector3 eulerAngles {
            get {
                double sinX = Math.Max(-1.0, Math.Min(1.0, 2.0 * (w * x - y * z)));
                double ax = Math.Asin(sinX);
                double ay = Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
                double az = Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
                return new Vector3(degrees(ax), degrees(ay), degrees(az));
            }
            set { this = Euler(value.x, value.y, value.z); }
        }

        static float degrees(double radians) {
            float d = (float)(radians * 180.0 / Math.PI) % 360f;
            return d < 0 ? d + 360f : d;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1f) {
        }

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
        public static Color green { get { return new Color(0, 1, 0); } }

        public static Color operator *(Color c, float d) { return new Color(c.r * d, c.g * d, c.b * d, c.a * d); }

        public override string ToString() { return string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
    }

    public static class Mathf {
        public static float Clamp01(float v) { return v < 0f ? 0f : (v > 1f ? 1f : v); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static float InverseLerp(float a, float b, float v) { return a != b ? Clamp01((v - a) / (b - a)) : 0f; }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
    }

    public struct Keyframe {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Linear between its keys, clamped at the ends.</summary>
    public class AnimationCurve {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }

        public float Evaluate(float time) {
            if (keys.Length == 0) {
                return 0f;
            }
            if (time <= keys[0].time) {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++) {
                if (time <= keys[i].time) {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Application {
        /// <summary>This runs as a build, never in the editor.</summary>
        public static bool isEditor { get { return false; } }
        public static event Action quitting;
        /// <summary>
        /// This only raises quitting and the program goes on running, whereas a Unity player
        /// closes.
        /// </summary>
        public static void Quit() { if (quitting != null) quitting(); }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Global illumination belongs to the renderer: empty bodies.</summary>
    public static class DynamicGI {
        public static void SetEmissive(Renderer renderer, Color color) { }
        public static void UpdateMaterials(Renderer renderer) { }
        public static void UpdateEnvironment() { }
    }

    /// <summary>Editor drawing: empty bodies.</summary>
    public static class Gizmos {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    /// <summary>
    /// Not Unity's: the stand-in's scene and frame loop. RunFrame does one frame as Unity's player
    /// loop would: Start, Update, then the coroutines, then a scene load asked for in that frame.
    /// </summary>
    public static class Engine {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static int frame;
        internal static int? sceneToLoad;

        internal class Routine {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
        }

        /// <summary>The builder of the scene at that build index, as Unity's build settings list it.</summary>
        public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

        /// <summary>Every object goes, then the scene is built anew; static fields keep their values.</summary>
        public static void LoadScene(int buildIndex) {
            // Objects are dropped from the lists without OnDisable or OnDestroy, which Unity calls
            // on unloading a scene.
            objects.Clear();
            routines.Clear();
            scenes[buildIndex]();
        }

        /// <summary>The key is down in the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.down.Add(key); }

        public static void RunFrame(float deltaTime) {
            Time.deltaTime = deltaTime;
            frame++;
            // Only Start and Update are called: Awake, OnEnable, FixedUpdate and LateUpdate never
            // run here, though Unity calls them.
            List<MonoBehaviour> behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours) {
                if (!b.started && b.isActiveAndEnabled) {
                    b.started = true;
                    call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours) {
                if (b.started && b.isActiveAndEnabled) {
                    call(b, "Update");
                }
            }
            // Each routine advances once per frame whatever it yielded, so a WaitForSeconds or a
            // nested routine does not wait as it does in Unity.
            foreach (Routine r in routines.ToList()) {
                if (r.frame < frame && routines.Contains(r) && !r.routine.MoveNext()) {
                    routines.Remove(r);
                }
            }
            Input.down.Clear();
            if (sceneToLoad.HasValue) {
                int index = sceneToLoad.Value;
                sceneToLoad = null;
                LoadScene(index);
            }
        }

        internal static void call(MonoBehaviour target, string name, params object[] args) {
            string key = target.GetType().FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m)) {
                m = methods[key] = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (m == null) {
                return;
            }
            // An exception from Start, Update or a sent message is rethrown with its original
            // stack and ends the frame, whereas Unity logs it and goes on.
            try {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            } catch (TargetInvocationException e) {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}

namespace UnityEngine.Audio {
    /// <summary>Holds its exposed parameters; SetFloat on any other name does nothing.</summary>
    public class AudioMixer : Object {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public AudioMixer(params string[] exposedParameters) {
            foreach (string p in exposedParameters) {
                values[p] = 0f;
            }
        }

        public bool SetFloat(string n, float value) {
            if (!values.ContainsKey(n)) {
                return false;
            }
            values[n] = value;
            return true;
        }

        public bool GetFloat(string n, out float value) { return values.TryGetValue(n, out value); }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.sceneToLoad = sceneBuildIndex; }
    }
}

namespace UnityEngine.EventSystems {
    public enum EventTriggerType { PointerEnter = 0, PointerExit = 1, PointerClick = 4 }

    /// <summary>Entries from event type to callbacks; host/'s pointer fires them.</summary>
    public class EventTrigger : MonoBehaviour {
        public class Entry {
            public EventTriggerType eventID;
            public Action callback;
        }

        public readonly List<Entry> triggers = new List<Entry>();
    }
}

namespace UnityEngine.UI {
    // morgueDoor only names this namespace.
    internal class Marker {
    }
}
