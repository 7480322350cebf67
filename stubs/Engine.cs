// Stand-in for the Unity engine (not Unity's code): the scene, the scripts' life cycle and the
// frame loop that a host drives with Engine.Frame. No physics runs; the host delivers contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            // Removes the object and its children from the scene at once, whereas Unity defers
            // destruction until after the current Update loop.
            if (obj is GameObject gone)
                GameObject.scene.RemoveAll(o => o.transform.IsChildOf(gone.transform));
            else if (obj is Component part)
                part.gameObject.components.Remove(part);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>Looks among the active objects of the scene only.</summary>
        public static GameObject Find(string name) => scene.Find(o => o.name == name && o.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var part = new T { gameObject = this };
            components.Add(part);
            return part;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the method of that name, public or private, on each component.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A component without the method is skipped silently, whereas Unity's SendMessage by
            // default logs an error when no component receives it.
            foreach (var part in components.ToArray())
                part.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public Animation animation => GetComponent<Animation>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Collider collider => GetComponent<Collider>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);

        internal void Call(string methodName, params object[] args)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs to the first yield at once; the rest runs in later frames.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

        public void Invoke(string methodName, float time) =>
            Engine.pending.Add((this, Time.time + time, Time.frameCount, Later(() => Call(methodName))));

        static IEnumerator Later(Action action)
        {
            action();
            yield break;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>The frame loop that the host calls in place of the engine.</summary>
    public static class Engine
    {
        internal static readonly List<(MonoBehaviour owner, float due, int frame, IEnumerator routine)> pending =
            new List<(MonoBehaviour, float, int, IEnumerator)>();

        public static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var script in Scripts().Where(s => !s.started && s.isActiveAndEnabled))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var phase in new[] { "Update", "LateUpdate" })
                foreach (var script in Scripts().Where(s => s.started))
                    if (script.isActiveAndEnabled)
                        script.Call(phase);
            // Waiting routines resume here, after LateUpdate, whereas Unity resumes WaitForSeconds
            // coroutines between Update and LateUpdate.
            var due = pending.Where(p => p.due <= Time.time && p.frame < Time.frameCount).ToList();
            foreach (var item in due)
            {
                pending.Remove(item);
                if (GameObject.scene.Contains(item.owner.gameObject))
                    Step(item.owner, item.routine);
            }
        }

        static List<MonoBehaviour> Scripts() =>
            GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                pending.Add((owner, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0),
                    Time.frameCount, routine));
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>Set by the host: the stand-in for the phone.</summary>
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static int loadedLevel { get; private set; }
        public static bool quitRequested { get; private set; }

        /// <summary>
        /// Only records the request, whereas Unity quits the player.
        /// </summary>
        public static void Quit() => quitRequested = true;

        public static void LoadLevel(int index)
        {
            // Empties the scene at once and creates no objects, whereas Unity completes the load
            // later in the frame loop and instantiates the level's saved objects.
            GameObject.scene.Clear();
            Engine.pending.Clear();
            loadedLevel = index;
        }
    }

    public static class Input
    {
        /// <summary>Set by the host: the phone's tilt.</summary>
        public static Vector3 acceleration;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory for this process only, whereas Unity saves PlayerPrefs between runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out var value) && value is int number ? number : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out var value) && value is string text ? text : "";
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public static class Resources
    {
        /// <summary>An asset named after a file under Resources/ beside the build; null when there is none.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var name = Path.GetFileName(path);
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, name + ".*").Length == 0)
                return null;
            var asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = name;
            return asset;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>
        /// NextDouble never returns 1, whereas Unity's Random.value includes both 0 and 1.
        /// </summary>
        public static float value => (float)generator.NextDouble();

        public static int Range(int min, int max) => generator.Next(min, max);
    }
}
