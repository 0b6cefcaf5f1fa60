// Stand-in for the Unity engine's object model and frame loop: GameObject, Component, MonoBehaviour,
// Transform, coroutines, scenes and time. Written from the game's calls; host/ and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go)
            {
                return go.Clone(null);
            }
            var c = (Component)original;
            var copy = c.gameObject.Clone(null);
            return copy.components[c.gameObject.components.IndexOf(c)];
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool destroyed;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object here starts with a RectTransform, which the transform property casts
            // to, whereas a new Unity GameObject gets a plain Transform.
            AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        public RectTransform transform => (RectTransform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes, and no OnEnable or OnDisable message is sent, as Unity would
            // send.
            active = value;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(parent == null ? name + "(Clone)" : name);
            copy.active = active;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            copy.transform.SetParent(parent);
            foreach (var c in components.Skip(1))
            {
                var cc = c.Copy();
                cc.gameObject = copy;
                copy.components.Add(cc);
            }
            foreach (var child in transform.children.ToList())
            {
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public RectTransform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : class
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found) where T : class
        {
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (var child in t.children)
            {
                Collect(child, found);
            }
        }

        internal virtual Component Copy()
        {
            // A shallow copy: fields that point into the copied hierarchy still point at the
            // original objects, where Unity remaps them to the clone's.
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingFor;
        internal float resumeAt;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(co);
            Engine.Step(co);
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        internal override Component Copy()
        {
            var c = (MonoBehaviour)base.Copy();
            c.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        internal Vector3 pos;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }

        public Vector3 position { get => pos; set => pos = value; }
        /// <summary>
        /// Both positions share one field and ignore the parent, whereas Unity's position is in
        /// world space.
        /// </summary>
        public Vector3 localPosition { get => pos; set => pos = value; }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            // The local position is kept as it was, while Unity's SetParent by default moves it so
            // that the world position stays.
            p?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get => pos; set => pos = new Vector3(value.x, value.y, pos.z); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        /// <summary>
        /// The clock moves a fixed step per Frame call, not with real time as in Unity.
        /// </summary>
        public static float deltaTime = 1f / 30f;
        public static float time;
    }

    /// <summary>
    /// The engine's part that the host drives: the objects of the loaded scene, the frame loop and
    /// the scene builders.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string SceneName;
        internal static string pendingScene;
        internal static int frameCount;

        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            frameCount++;
            foreach (var b in Live())
            {
                if (!b.started)
                {
                    b.started = true;
                    // Of Unity's messages only Start and Update are called by the loop; Awake,
                    // OnEnable and LateUpdate never are.
                    Call(b, "Start");
                }
            }
            foreach (var b in Live())
            {
                if (b.started)
                {
                    Call(b, "Update");
                }
            }
            Resume(false);
            Resume(true);
            Input.mouseDown = Input.mouseUp = false;
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadNow(scene);
            }
        }

        public static void LoadNow(string scene)
        {
            if (!Scenes.ContainsKey(scene))
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (var o in objects)
            {
                // Destroyed objects are only flagged, and their behaviours get no OnDisable or
                // OnDestroy, unlike in Unity.
                o.destroyed = true;
            }
            objects = new List<GameObject>();
            coroutines = new List<Coroutine>();
            SceneName = scene;
            Console.WriteLine("[scene] " + scene);
            Scenes[scene]();
        }

        /// <summary>Sends a message, such as OnApplicationFocus, to every live behaviour that has it.</summary>
        public static void Send(string message, params object[] args)
        {
            foreach (var b in Live())
            {
                Call(b, message, args);
            }
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
        }

        static void Call(MonoBehaviour b, string method, params object[] args)
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            if (m == null || !b.enabled || !b.gameObject.activeInHierarchy)
            {
                return;
            }
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var co in coroutines.ToList())
            {
                if (!coroutines.Contains(co))
                {
                    continue;
                }
                if (co.owner.gameObject == null || !co.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(co);
                    continue;
                }
                bool later = !endOfFrame && frameCount > co.frame;
                bool ready = co.waitingFor switch
                {
                    WaitForEndOfFrame => endOfFrame,
                    WaitForSeconds => later && Time.time >= co.resumeAt - 1e-4f,
                    WWW w => later && w.isDone,
                    _ => later,
                };
                if (ready)
                {
                    Step(co);
                }
            }
        }

        internal static void Step(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            co.waitingFor = co.routine.Current;
            co.frame = frameCount;
            if (co.waitingFor is WaitForSeconds s)
            {
                co.resumeAt = Time.time + s.seconds;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
