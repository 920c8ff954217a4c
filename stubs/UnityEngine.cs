// Stand-in for the Unity engine (UnityEngine.dll), which can't run here: only the members that src/
// and the host example call. Engine is the stand-in's own hook for the host, which builds the
// scenes and drives the frame loop in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object exists) => exists != null && !exists.destroyed;

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static Object FindObjectOfType(Type type) => FindObjectsOfType<Component>().FirstOrDefault(type.IsInstanceOfType);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.componentList).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, kept;
        internal readonly List<Component> componentList = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                Attach((Component)Activator.CreateInstance(type));
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// No OnDisable is called on false, and true runs Awake and OnEnable only for behaviours
        /// not yet awoken, unlike Unity, which calls OnDisable and OnEnable on every change.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value && !Engine.building) Engine.Awaken(this);
        }

        public T GetComponent<T>() => componentList.OfType<T>().FirstOrDefault();

        /// <summary>
        /// No Awake or OnEnable runs here until a later SetActive(true) or scene load, unlike
        /// Unity, which calls them at once on an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        Component Attach(Component component)
        {
            component.gameObject = this;
            componentList.Add(component);
            return component;
        }

        /// <summary>
        /// A method that no behaviour has is skipped silently, unlike Unity's default, which logs
        /// an error for a message with no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in componentList.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }

        // A name with slashes is a parent/child path.
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(g => g.activeInHierarchy && ("/" + g.transform.path).EndsWith("/" + name));

        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled calls neither OnEnable nor OnDisable in this stub, unlike Unity.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Calls the method of that name once the game time has passed.
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        internal void Call(string methodName, params object[] args)
        {
            var key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
        }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static bool building;
        public static bool quit;

        public static void PressKey(KeyCode key) => Input.keys.Add(key);

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        // One frame: Start where due, FixedUpdate, Update, due Invokes, then destroys and scene loads.
        public static void Frame()
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.awoken && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            // FixedUpdate runs exactly once per frame, even at timeScale 0, unlike Unity, which
            // runs it on its fixed timestep and not while time is stopped.
            foreach (string step in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in Behaviours())
                    if (b.started && b.isActiveAndEnabled) b.Call(step);
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.behaviour) due.behaviour.Call(due.method);
            }
            Time.time += Time.deltaTime;
            Input.keys.Clear();
            DestroyDoomed();
            if (SceneManager.pending < 0) return;
            foreach (GameObject g in objects.Where(g => !g.transform.root.gameObject.kept).ToList()) Remove(g);
            SceneManager.loaded = SceneManager.pending;
            SceneManager.pending = -1;
            building = true;
            SceneManager.sceneBuilders[SceneManager.loaded]();
            building = false;
            foreach (GameObject g in objects.ToList()) Awaken(g);
            DestroyDoomed();
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.componentList.OfType<MonoBehaviour>()).ToList();

        internal static void Awaken(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.componentList.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                b.Call("Awake");
                b.Call("OnEnable");
            }
            foreach (Transform child in g.transform.children.ToList()) Awaken(child.gameObject);
        }

        static void DestroyDoomed()
        {
            // Only GameObjects are removed: a Component passed to Destroy stays attached here,
            // unlike Unity, which removes it.
            foreach (GameObject g in doomed.OfType<GameObject>()) Remove(g);
            doomed.Clear();
        }

        static void Remove(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToList()) Remove(child.gameObject);
            g.transform.SetParent(null);
            g.destroyed = true;
            foreach (Component c in g.componentList) c.destroyed = true;
            objects.Remove(g);
        }

        // Clears every object (kept ones too), PlayerPrefs, time and input.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) Remove(g);
            doomed.Clear();
            invokes.Clear();
            PlayerPrefs.values.Clear();
            Input.keys.Clear();
            Input.axes.Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
            quit = false;
            AudioListener.pause = false;
            Social.playGames = false;
            SceneManager.pending = -1;
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        /// <summary>
        /// A field, so writes to rotation.eulerAngles reach the Transform, unlike Unity, where
        /// rotation is a property that returns a copy.
        /// </summary>
        public Quaternion rotation;
        public Transform parent { get; private set; }
        public Vector3 localEulerAngles { get => rotation.eulerAngles; set => rotation.eulerAngles = value; }

        public Vector3 forward
        {
            get
            {
                Vector3 e = rotation.eulerAngles * Mathf.Deg2Rad;
                return new Vector3(MathF.Cos(e.x) * MathF.Sin(e.y), -MathF.Sin(e.x), MathF.Cos(e.x) * MathF.Cos(e.y));
            }
            set => rotation.eulerAngles = new Vector3(-MathF.Asin(value.y), MathF.Atan2(value.x, value.z), 0f) * (1f / Mathf.Deg2Rad);
        }

        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        internal string path => parent == null ? gameObject.name : parent.path + "/" + gameObject.name;

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, offsetMin, offsetMax;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => MathF.Sqrt(sqrMagnitude);
        public void Normalize() => this = magnitude > 1e-5f ? this * (1f / magnitude) : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        // t is clamped to 0..1; a NaN t stays NaN.
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green => new Color(0f, 1f, 0f);
        public static Color yellow => new Color(1f, 0.92f, 0.016f);
        public static Color red => new Color(1f, 0f, 0f);
        public static Color black => new Color(0f, 0f, 0f);
        public static Color white => new Color(1f, 1f, 1f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);

        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        // The maximum is left out.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time;
        /// <summary>
        /// Fixed, unlike Unity, which measures the real time of each frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        // True in the one frame after the host presses the key.
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// An axis never set reads 0 here, where Unity throws for an axis that is not defined. The
        /// value is returned as set, with no smoothing.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
    }

    public static class Application
    {
        public static int loadedLevel => SceneManager.loaded;
        public static void LoadLevel(int index) => SceneManager.LoadScene(index);
        public static void Quit() => Engine.quit = true;
        // No browser here: the address is written out.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true once Play is called, unlike Unity, where it goes false when the
        /// clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    public class Collider : Component { }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves by motion with no collision, unlike Unity's CharacterController, which stops at
        /// colliders.
        /// </summary>
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    /// <summary>
    /// Does nothing in this stub; Unity adds the required component when the component carrying the
    /// attribute is added.
    /// </summary>
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host's builder for each scene index.
        public static Action[] sceneBuilders;
        internal static int loaded, pending = -1;

        // Loads at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    }
}
