// Stand-in for the Unity engine (UnityEngine), not the engine itself: objects, components and scripts,
// with only the members that src/ and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies a GameObject with its children and its components' field values; the copy is live at once.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here: a Component passed in fails the cast, unlike
            // Unity, which clones the component's whole object and returns the matching component.
            GameObject copy = Copy((GameObject)original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Activate(copy);
            return copy;
        }

        static GameObject Copy(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            copy.transform.parent = parent;
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            // Components are copied with MemberwiseClone, so a field that points at another object
            // of the original still points there in the copy, unlike Unity, which remaps
            // references inside the copied hierarchy to the new objects.
            foreach (Component component in source.components.Skip(1))
            {
                copy.components.Add(component.CopyTo(copy));
            }
            foreach (Transform child in source.transform)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            // Only GameObjects can be destroyed: Host's Sweep casts each due entry to GameObject,
            // unlike Unity, where Destroy also removes a single component.
            Host.destroys.Add((obj, Host.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Host.Active().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;

        /// <summary>
        /// A UI object gets a RectTransform, as in Unity.
        /// </summary>
        public GameObject(string name, bool ui = false)
        {
            this.name = name;
            transform = ui ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
                Host.Activate(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// An active object by a bare name at any depth, or by a path such as "Canvas/ScoreBoard".
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            return Host.Active().FirstOrDefault(g => Matches(g.transform, path, path.Length - 1));
        }

        static bool Matches(Transform t, string[] path, int i)
        {
            return t != null && t.gameObject.name == path[i] && (i == 0 || Matches(t.parent, path, i - 1));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 place;
        Transform up;
        readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Setting rotation turns this transform alone; children keep their own rotation and
        /// position, unlike Unity, where they turn with the parent.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Moving a transform carries its children along.
        /// </summary>
        public Vector3 position
        {
            get { return place; }
            set
            {
                Vector3 by = value - place;
                place = value;
                foreach (Transform child in children)
                    child.position += by;
            }
        }

        public Transform parent
        {
            get { return up; }
            set
            {
                up?.children.Remove(this);
                up = value;
                value?.children.Add(this);
            }
        }

        public Transform FindChild(string name)
        {
            return children.FirstOrDefault(c => c.gameObject.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot = new Vector2(.5f, .5f);
    }

    public class Behaviour : Component
    {
        bool on = true;

        /// <summary>
        /// Enabling a script on an active object calls its OnEnable.
        /// </summary>
        public bool enabled
        {
            get { return on; }
            set
            {
                bool was = on;
                on = value;
                // Disabling sends nothing here, and SetActive(false) sends nothing either, unlike
                // Unity, which calls OnDisable in both cases.
                if (value && !was && this is MonoBehaviour script && script.awoken && gameObject.activeInHierarchy)
                    Host.Send(script, "OnEnable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<(string method, float due)> invokes = new List<(string, float)>();
        internal List<Routine> routines = new List<Routine>();

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add((methodName, Host.time + time));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Routine running = new Routine { steps = routine };
            routines.Add(running);
            running.Step();
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.awoken = copy.started = false;
            copy.invokes = new List<(string, float)>();
            copy.routines = new List<Routine>();
            return copy;
        }

        /// <summary>
        /// Fires the Invokes that are due and moves on the coroutines that wait no longer.
        /// </summary>
        internal void Tick()
        {
            foreach (var call in invokes.Where(i => Host.time >= i.due).ToList())
            {
                invokes.Remove(call);
                Host.Send(this, call.method);
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routine.frame < Host.frame && Host.time >= routine.resume)
                    routine.Step();
            }
            routines.RemoveAll(r => r.done);
        }
    }

    /// <summary>
    /// A running coroutine: `yield return null` or `0` waits for the next frame, WaitForSeconds for scaled time.
    /// </summary>
    class Routine
    {
        public IEnumerator steps;
        public int frame;
        public float resume;
        public bool done;

        public void Step()
        {
            frame = Host.frame;
            done = !steps.MoveNext();
            resume = Host.time + ((steps.Current as WaitForSeconds)?.seconds ?? 0);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
