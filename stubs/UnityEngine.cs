// Stand-in for the Unity engine: the members that src/ calls, and a frame loop that plays the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// The engine's part: the objects of the scene, the frame loop that runs their scripts, and scene loading.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static string Pending;
        internal static int Frame;
        private static readonly HashSet<string> Logged = new HashSet<string>();

        /// <summary>The name of the scene loaded last.</summary>
        public static string Scene { get; private set; }

        /// <summary>Hands the name of a loaded scene to the code that builds it.</summary>
        public static event Action<string> SceneLoaded;

        /// <summary>Runs the frames of the given simulated seconds, 60 a second.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds * 60); n > 0; n--)
            {
                Frame++;
                foreach (var pass in new Action<MonoBehaviour>[] { s => s.Begin(), s => s.Call("Update"), s => s.Step(), s => s.Call("LateUpdate") })
                {
                    foreach (var script in Scripts())
                    {
                        pass(script);
                    }
                }
                if (Pending != null)
                {
                    Objects.RemoveAll(o => !o.Kept);
                    Scene = Pending;
                    Pending = null;
                    SceneLoaded?.Invoke(Scene);
                }
            }
        }

        /// <summary>Drops every object, the loaded scene and the scene builders.</summary>
        public static void Reset()
        {
            Objects.Clear();
            Scene = Pending = null;
            SceneLoaded = null;
        }

        private static IEnumerable<MonoBehaviour> Scripts()
        {
            return Objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>());
        }

        // A script's fault is logged, once, and the frame goes on.
        internal static void Safely(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                var fault = (e.InnerException ?? e).ToString();
                if (Logged.Add(fault))
                {
                    Console.Error.WriteLine(fault);
                }
            }
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Only a GameObject may be passed here, since the cast fails for a component; Unity also
        /// accepts a component and keeps its object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).Kept = true;
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        internal bool Kept;

        public GameObject(string name)
        {
            this.name = name;
            _components.Add(transform = new Transform { gameObject = this });
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            _components.Add(component);
            if (activeInHierarchy)
            {
                (component as MonoBehaviour)?.Wake();
            }
            return component;
        }

        public T GetComponent<T>() => _components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => _components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Only Awake runs here, once per script; unlike Unity, OnEnable and OnDisable are
            // never called when an object is shown or hidden.
            if (activeInHierarchy)
            {
                foreach (var script in GetComponents<MonoBehaviour>())
                {
                    script.Wake();
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        private readonly List<(IEnumerator Steps, int Frame)> _routines = new List<(IEnumerator, int)>();
        private bool _awake, _started;

        public void StartCoroutine(IEnumerator routine)
        {
            var more = false;
            Engine.Safely(() => more = routine.MoveNext());
            if (more)
            {
                // A yielded IEnumerator or any other value resumes the routine in the next frame;
                // Unity would wait for a nested coroutine to finish.
                var wait = (routine.Current as WaitForSeconds)?.Seconds ?? 0;
                _routines.Add((routine, Engine.Frame + Math.Max(1, (int)Math.Round(wait * 60))));
            }
        }

        internal void Wake()
        {
            if (!_awake)
            {
                _awake = true;
                Call("Awake");
            }
        }

        internal void Begin()
        {
            Wake();
            if (!_started)
            {
                _started = true;
                Call("Start");
            }
        }

        internal void Call(string method)
        {
            var found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Engine.Safely(() => found?.Invoke(this, null));
        }

        internal void Step()
        {
            foreach (var routine in _routines.Where(r => r.Frame <= Engine.Frame).ToList())
            {
                _routines.Remove(routine);
                StartCoroutine(routine.Steps);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Camera : Component
    {
        public float orthographicSize;

        /// <summary>
        /// Takes the first camera on any active object, whatever its tag; Unity's main is the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, bool> Parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => Parameters[name] = value;

        /// <summary>
        /// Any name is stored and a trigger stays true; Unity warns on an unknown parameter and
        /// resets a trigger once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) => Parameters[name] = true;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    public record struct Vector2(float x, float y)
    {
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public record struct Vector3(float x, float y, float z)
    {
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color clear => default;

        public static Color Lerp(Color a, Color b, float t) => new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));

        public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

        // A critically damped spring, stepped by one frame's time.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float omega = 2f / smoothTime, x = omega * Time.deltaTime;
            float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target, pull = (currentVelocity + omega * change) * Time.deltaTime;
            currentVelocity = (currentVelocity - omega * pull) * decay;
            // Unity's version also limits the change by a maximum speed and snaps to the target
            // when a step would pass it; this one does neither.
            return target + (change + pull) * decay;
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60;
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = ".";
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), Options);

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, Options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        /// <summary>
        /// Any float is kept; Unity's Slider clamps value to its min and max, 0 to 1 by default,
        /// and rounds it when whole numbers are set.
        /// </summary>
        public float value;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.Pending = sceneName;
    }
}
