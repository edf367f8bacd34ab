// Stand-in for the Unity engine (UnityEngine), not the engine itself: the frame loop, scene loading and
// messages by reflection, as Unity runs them. Host is the host's own part (not engine API): the start
// registers its scene builders, loads the first scene, sets the input and steps frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// The length of a frame in seconds; each frame has one FixedUpdate.
        /// </summary>
        public const float deltaTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static float time;
        internal static int frame;
        internal static int? loading;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        /// <summary>
        /// Forgets every object, scene, saved value and setting, as a new start of the program.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            destroys.Clear();
            scenes.Clear();
            loading = null;
            time = 0;
            Time.timeScale = 1;
            PlayerPrefs.values.Clear();
            Input.Clear();
            Physics.Reset();
            Random.generator = new System.Random(0);
            Advertisement.ready = true;
            Advertisement.result = ShowResult.Finished;
        }

        public static void Scene(int index, Action build)
        {
            scenes[index] = build;
        }

        /// <summary>
        /// Prefabs are never updated, found or removed by a load; Instantiate makes live copies of them.
        /// </summary>
        public static void Prefab(GameObject original)
        {
            original.prefab = true;
            foreach (Transform child in original.transform)
                Prefab(child.gameObject);
        }

        /// <summary>
        /// Replaces every object not kept by DontDestroyOnLoad with what the scene's builder makes.
        /// </summary>
        public static void Load(int index)
        {
            Wake();
            foreach (GameObject g in Live().Where(g => !Root(g).kept))
                Remove(g);
            Application.loadedLevel = index;
            scenes[index]();
            Wake();
            foreach (MonoBehaviour script in Scripts())
                Send(script, "OnLevelWasLoaded", index);
        }

        /// <summary>
        /// One frame: Start where due, FixedUpdate and physics while time runs, Update, Invokes and
        /// coroutines, then the destroys and the load that are due.
        /// </summary>
        public static void Frame()
        {
            Wake();
            frame++;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            if (Time.timeScale > 0)
            {
                Call("FixedUpdate");
                Physics.Step(Active());
            }
            Call("Update");
            time += deltaTime * Time.timeScale;
            foreach (MonoBehaviour script in Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                script.Tick();
            Input.Clear();
            Sweep();
            if (loading is int index)
            {
                loading = null;
                Load(index);
                Sweep();
            }
        }

        internal static List<GameObject> Live()
        {
            return objects.Where(g => !g.prefab).ToList();
        }

        internal static List<GameObject> Active()
        {
            return Live().Where(g => g.activeInHierarchy).ToList();
        }

        static List<MonoBehaviour> Scripts()
        {
            return Active().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(s => s.enabled).ToList();
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour script in Scripts().Where(s => s.started))
            {
                if (script.enabled && script.gameObject.activeInHierarchy)
                    Send(script, message);
            }
        }

        /// <summary>
        /// Awake and OnEnable for the scripts that have had none yet, once the host has set their fields.
        /// </summary>
        static void Wake()
        {
            foreach (GameObject g in Active())
                Activate(g, true);
        }

        /// <summary>
        /// Awake (the first time) and OnEnable for the scripts of an object that has just become active.
        /// </summary>
        internal static void Activate(GameObject g, bool newOnly = false)
        {
            foreach (MonoBehaviour script in g.components.OfType<MonoBehaviour>().Where(s => !(newOnly && s.awoken)).ToList())
            {
                if (!script.awoken)
                {
                    script.awoken = true;
                    Send(script, "Awake");
                }
                if (script.enabled)
                    Send(script, "OnEnable");
            }
            if (!newOnly)
            {
                foreach (Transform child in g.transform)
                {
                    if (child.gameObject.activeSelf)
                        Activate(child.gameObject);
                }
            }
        }

        internal static void Send(MonoBehaviour script, string message, object argument = null)
        {
            MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }

        static GameObject Root(GameObject g)
        {
            return g.transform.parent == null ? g : Root(g.transform.parent.gameObject);
        }

        static void Sweep()
        {
            foreach (var due in destroys.Where(d => time >= d.due).ToList())
            {
                destroys.Remove(due);
                Remove((GameObject)due.obj);
            }
        }

        /// <summary>
        /// A destroyed object takes its children and its components, with their Invokes and coroutines, along.
        /// </summary>
        static void Remove(GameObject g)
        {
            objects.Remove(g);
            foreach (Transform child in g.transform)
                Remove(child.gameObject);
        }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static bool isEditor;

        /// <summary>
        /// The load happens at the end of the frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Host.loading = index;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    /// <summary>
    /// Saved values, kept in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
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
            Console.WriteLine(message);
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// No sound device here: playing only sets the flag.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
