// Stand-in for the Unity engine, not Unity itself: only the types and members that src/ calls,
// plus the little an engine does to run them (Engine: objects, frames, keys, coroutines, scene
// loads and quit, handed over to the host). Text only, nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The player loop that the host drives, one frame a call.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<string> keys = new HashSet<string>();
        internal static float time;
        internal static string next;
        public static bool isServer = true;
        public static bool quit;
        public static string scene;
        /// <summary>The host's scene builder, called with the name of the scene to load.</summary>
        public static Action<string> build;

        static IEnumerable<MonoBehaviour> Live =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        /// <summary>True while a coroutine runs or a shown script has not had its Start.</summary>
        public static bool Busy => coroutines.Count > 0 || Live.Any(b => !b.started);

        public static void Press(string key) => keys.Add(key);

        public static void Load(string name)
        {
            objects.Clear();
            coroutines.Clear();
            scene = name;
            build(name);
        }

        public static void Frame()
        {
            // Time moves a fixed 0.02 per frame, unlike Unity, where it follows the real frame
            // duration.
            time += 0.02f;
            var live = Live;
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                // Only Start and Update are called; Unity also calls Awake and OnEnable, which
                // never run here.
                b.Call("Start");
            }
            foreach (var b in live) b.Call("Update");
            foreach (var c in coroutines.ToList()) c.Step();
            coroutines.RemoveAll(c => c.done);
            keys.Clear();
            if (next != null)
            {
                var name = next;
                next = null;
                Load(name);
            }
        }
    }

    public class GameObject
    {
        public string name;
        public GameObject parent;
        public bool activeSelf = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

        /// <summary>
        /// Only the flag changes; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? Engine.objects.Where(o => o.parent == this)
                .Select(o => o.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal object Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);

        /// <summary>Runs the named method up to its first yield, then on from frame to frame.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var coroutine = new Coroutine((IEnumerator)Call(methodName));
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public class Coroutine
    {
        readonly IEnumerator routine;
        float until;
        internal bool done;

        internal Coroutine(IEnumerator routine) => this.routine = routine;

        internal void Step()
        {
            if (Engine.time < until || routine.Current is Coroutine { done: false }) return;
            done = !routine.MoveNext();
            if (routine.Current is WaitForSeconds wait) until = Engine.time + wait.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Sprite
    {
        public string name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public static class Random
    {
        /// <summary>The int form: max is excluded.</summary>
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Input
    {
        public static bool GetKeyDown(string name) => Engine.keys.Contains(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Sets a flag that the host loop checks, rather than closing the player as Unity does.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
    }
}

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        /// <summary>The host's network role.</summary>
        public bool isServer => Engine.isServer;
    }
}
