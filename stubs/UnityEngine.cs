// Stand-in for the Unity engine: not Unity, and it renders nothing. It holds only the members that
// the game's scripts call, plus the few that the start (example/) and the tests need to do the
// engine's part: GameObject.AddComponent, Transform.parent, Input.Press and Player (a frame, and an
// empty scene). The console is the screen: a clip played, a label's new text and a bar's new fill
// are printed as "<GameObject name>: <value>".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Every GameObject belongs to the one scene, in the order it was made.
    /// </summary>
    public class GameObject
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string name;
        public string tag;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal void Show(object value)
        {
            Console.WriteLine(gameObject.name + ": " + value);
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        internal Transform facing;

        public void LookAt(Transform target)
        {
            facing = target;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Calls the script's own method by name, as the engine does; what it throws goes to stderr.
        /// </summary>
        internal void Call(string method, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public class Collider : Component
    {
        bool on;
        internal bool switchedOn;

        public bool enabled
        {
            get => on;
            set { on = value; switchedOn |= value; }
        }
    }

    public class Animator : Component
    {
        public void Play(string clip)
        {
            Show(clip);
        }
    }

    public class ParticleSystem : Component
    {
    }

    public enum KeyCode { Q, W, E, R, T, Y, U, I, O, P }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static void Press(KeyCode key)
        {
            down.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    /// <summary>
    /// Key=value lines in PlayerPrefs.txt in Application.dataPath, read at first use, written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string file => Path.Combine(Application.dataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, string>();
                    if (File.Exists(file))
                        foreach (string line in File.ReadAllLines(file))
                        {
                            int at = line.IndexOf('=');
                            if (at > 0) prefs[line.Substring(0, at)] = line.Substring(at + 1);
                        }
                }
                return prefs;
            }
        }

        internal static void Forget()
        {
            prefs = null;
        }

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static string GetString(string key) => Prefs.TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>
    /// The engine's part, for the start and the tests.
    /// </summary>
    public static class Player
    {
        /// <summary>
        /// One frame: Starts not yet run, then Updates, on the active GameObjects in the scene's
        /// order; then the physics step; then the frame's keys are cleared.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (MonoBehaviour b in All<MonoBehaviour>())
                if (b.gameObject.active && !b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            foreach (MonoBehaviour b in All<MonoBehaviour>())
                if (b.gameObject.active && b.started) b.Call("Update");
            // No geometry: a collider switched on since the last step strikes what its parent faces.
            foreach (Collider hit in All<Collider>())
            {
                bool strikes = hit.switchedOn && hit.enabled;
                hit.switchedOn = false;
                GameObject target = hit.transform.parent?.facing?.gameObject;
                if (strikes && target != null && target.active)
                    foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
                        b.Call("OnTriggerEnter", hit);
            }
            Input.down.Clear();
        }

        /// <summary>
        /// An empty scene, as at a new run of the game.
        /// </summary>
        public static void Clear()
        {
            GameObject.scene.Clear();
            Input.down.Clear();
            Time.timeScale = 1;
            Application.quitRequested = false;
            PlayerPrefs.Forget();
        }

        static IEnumerable<T> All<T>() where T : Component
        {
            for (int i = 0; i < GameObject.scene.Count; i++)
                foreach (T c in GameObject.scene[i].components.OfType<T>().ToList())
                    yield return c;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string value;

        public string text
        {
            get => value;
            set { this.value = value; Show(value); }
        }
    }

    public class Image : Component
    {
        float fill = 1;

        public float fillAmount
        {
            get => fill;
            set { fill = Math.Clamp(value, 0, 1); Show(fill); }
        }
    }
}
