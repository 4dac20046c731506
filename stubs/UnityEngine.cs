// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members the scripts call, plus Engine.Frame, with which the host plays one frame. No physics and
// no rendering: the host reports contacts with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static int frame;
        static List<Action> later = new List<Action>();

        internal static void Later(Action action) => later.Add(action);

        // Calls a message by name, private ones too, with its argument where it takes one.
        internal static void Call(object target, string message, params object[] args)
        {
            var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, method.GetParameters().Length == 0 ? null : args);
        }

        // Plays one frame: time advances, what waited for this frame runs, each enabled behaviour of an
        // active object gets Start once and then Update, and due coroutines resume.
        public static void Frame()
        {
            frame++;
            // Time steps by a fixed 0.02 s scaled by timeScale, while Unity measures each frame's
            // real length.
            Time.time += Time.deltaTime * Time.timeScale;
            var due = later.ToArray();
            later.Clear();
            foreach (var action in due) action();
            var behaviours = GameObject.all.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            // Unlike Unity, which runs behaviours only on objects active in the hierarchy and also
            // calls Awake and OnEnable, this stub checks only the object's own flag and calls just
            // Start and Update.
            foreach (var b in behaviours.Where(b => b.gameObject.activeSelf && b.enabled))
            {
                if (!b.started) { b.started = true; Call(b, "Start"); }
                Call(b, "Update");
            }
            foreach (var b in behaviours) b.Resume();
        }
    }

    public class Object
    {
        public string name;

        // Takes a component off its object; its coroutines stop.
        public static void Destroy(Object obj)
        {
            // Unlike Unity, which also destroys whole GameObjects and does so at the end of the
            // frame, this stub takes only components and removes them at once; a GameObject
            // argument throws.
            var component = (Component)obj;
            component.gameObject.components.Remove(component);
            (component as MonoBehaviour)?.StopAllCoroutines();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal string scene = SceneManagement.SceneManager.active;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Unlike Unity's default, inactive children are searched too.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        public T GetComponentInParent<T>() where T : class =>
            GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();

        public void SendMessage(string message, object value)
        {
            if (!activeSelf) return;
            // A message that no behaviour defines is silently skipped here, while Unity's default
            // SendMessage logs an error for a missing receiver.
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(b, message, value);
        }

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        class Routine { public IEnumerator steps; public Func<bool> ready; }
        readonly List<Routine> routines = new List<Routine>();

        public void StartCoroutine(IEnumerator steps)
        {
            var routine = new Routine { steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        public void StopAllCoroutines() => routines.Clear();

        public void InvokeRepeating(string method, float time, float repeatRate) => StartCoroutine(Invoking(method, time, repeatRate));

        IEnumerator Invoking(string method, float time, float repeatRate)
        {
            for (var wait = time; ; wait = repeatRate)
            {
                yield return new WaitForSeconds(wait);
                Engine.Call(this, method);
            }
        }

        // A coroutine runs up to its next yield, then waits: null for the next frame, WaitForSeconds
        // for that much game time, an AsyncOperation until it is done.
        void Step(Routine routine)
        {
            if (!routine.steps.MoveNext()) { routines.Remove(routine); return; }
            int frame = Engine.frame;
            float since = Time.time;
            var yielded = routine.steps.Current;
            routine.ready = yielded is WaitForSeconds wait ? () => Time.time >= since + wait.seconds
                : yielded is AsyncOperation operation ? () => operation.isDone
                : () => Engine.frame > frame;
        }

        internal void Resume()
        {
            foreach (var routine in routines.ToArray())
                if (routines.Contains(routine) && routine.ready()) Step(routine);
        }
    }

    public class Transform : Component
    {
        Vector3 angles;
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Quaternion rotation;

        // Kept in 0 to 360, as Unity reports them.
        public Vector3 localEulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        static float Wrap(float angle) => (angle % 360 + 360) % 360;

        public void SetParent(Transform value)
        {
            parent?.children.Remove(this);
            parent = value;
            value?.children.Add(this);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public class Collider : Component { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour { }

    public static class Time
    {
        public static float time, deltaTime = 0.02f, timeScale = 1;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        // The keys the host holds.
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory only, unlike Unity, which keeps them across runs.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour { public float value; }
    public class Button : Behaviour { public bool interactable = true; }
    public class Image : Behaviour { public Sprite sprite; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        internal static string active = "";

        public static Scene GetActiveScene() => new Scene { name = active };

        // A single-mode load: the objects of the scene before are removed.
        public static void LoadScene(string name)
        {
            // Unlike Unity, where LoadScene completes on the next frame, the scene changes at once
            // here.
            GameObject.all.RemoveAll(o => o.scene == active);
            active = name;
        }

        // Progress rises over frames to 0.9, then the scene activates.
        public static AsyncOperation LoadSceneAsync(string name)
        {
            var operation = new AsyncOperation();
            Engine.Later(() => Load(operation, name));
            return operation;
        }

        static void Load(AsyncOperation operation, string name)
        {
            if (operation.progress < 0.9f)
            {
                operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
                Engine.Later(() => Load(operation, name));
                return;
            }
            LoadScene(name);
            operation.progress = 1;
            operation.isDone = true;
        }
    }
}

namespace UnityEngine.Rendering { }
namespace UnityEngine.Networking { }
