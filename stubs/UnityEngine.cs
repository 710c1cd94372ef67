// Stand-in for the Unity engine, which is not on these machines: only what the game's scripts, the
// start and the tests call. Engine plays the engine's own part: Awake, Start, Update, coroutines
// and Invoke for the objects that were built.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // == is the engine's, Equals stays the reference's
    public class Object
    {
        internal bool destroyed;

        // A destroyed object counts as null, as in the engine.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                gameObject.components.ForEach(c => c.destroyed = true);
                Engine.objects.Remove(gameObject);
            }
        }

        // Keeps the object, or the component's GameObject, through scene loads.
        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Component => Engine.Live<T>().FirstOrDefault();
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) => Engine.objects.Add(this);

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Active objects only; destroyed ones are gone.
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        // Runs the routine at once up to its first yield; the engine resumes it when its wait is over.
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public void Invoke(string methodName, float time) => StartCoroutine(CallAfter(methodName, time));

        IEnumerator CallAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> waiting = new();
        static float now;   // scaled time since the start

        // Plays one frame: Awake for every component not yet awake, then Start, then Update, then
        // the coroutines and Invokes that are due.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.awake)) { b.awake = true; Call(b, "Awake"); }
            foreach (var b in Live<MonoBehaviour>().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (var b in Live<MonoBehaviour>()) Call(b, "Update");
            foreach (var w in waiting.Where(w => w.due <= now).ToList())
            {
                waiting.Remove(w);
                if (w.owner) Resume(w.owner, w.routine);
            }
        }

        // Loads the next scene: every object not kept by DontDestroyOnLoad is destroyed.
        public static void LoadScene()
        {
            foreach (var o in objects.Where(o => !o.kept).ToList()) Object.Destroy(o);
        }

        // Starts afresh, as a new run of the game would: for the tests.
        public static void Reset()
        {
            foreach (var o in objects.ToList()) Object.Destroy(o);
            waiting.Clear();
            now = 0;
            Time.timeScale = 1;
            PlayerPrefs.ints.Clear();
            Debug.logs.Clear();
            Application.quitRequested = false;
        }

        internal static List<T> Live<T>() =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

        internal static void Call(MonoBehaviour b, string method)
        {
            if (b) b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                waiting.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Debug
    {
        public static readonly List<string> logs = new List<string>();

        public static void Log(object message)
        {
            logs.Add(message + "");
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
            Debug.Log("Application.Quit: the game was asked to quit");
        }
    }

    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
