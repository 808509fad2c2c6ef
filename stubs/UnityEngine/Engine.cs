// Stand-in for the Unity engine: only the members the scripts call, and Engine, which plays the
// host's part (frames, scenes, keyboard) for the start and the tests. Nothing is drawn or heard:
// each thing a player would see or hear is printed as one line, frame number first.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static int Frame;
        public static bool Ended;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyed = new List<Object>();
        internal static List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static double now;
        internal static string scene, pending;
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        public static void Reset()
        {
            Frame = 0;
            Ended = false;
            now = 0;
            scene = pending = null;
            objects.Clear();
            destroyed.Clear();
            invokes.Clear();
            PlayerPrefs.ints.Clear();
            Time.timeScale = 1;
            Input.Release();
        }

        // A prefab is an asset: it is outside the scene, gets no messages and no Find returns it.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        // The keys are down for the next frame only; typed is what they type (empty for Shift).
        public static void Press(string typed, params KeyCode[] keys)
        {
            Input.keys = keys;
            Input.inputString = typed;
            Input.anyKeyDown = true;
        }

        public static void Load(string sceneName)
        {
            if (!builders.TryGetValue(sceneName, out Action build))
            {
                Print("error: scene " + sceneName + " is not registered");
                return;
            }
            objects.RemoveAll(o => !o.kept);
            scene = sceneName;
            Print("scene " + sceneName);
            build();
            Wake();
        }

        public static void Step()
        {
            Frame++;
            float scaled = 0.02f * Time.timeScale;
            now += scaled;
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (Rigidbody2D body in Live<Rigidbody2D>())
            {
                Vector3 p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * scaled, p.y + body.velocity.y * scaled, p.z);
            }
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.started)) Send(b, "Update");
            foreach (var call in invokes.Where(i => i.due <= now + 1e-9).ToList())
            {
                invokes.Remove(call);
                if (objects.Contains(call.behaviour.gameObject)) Send(call.behaviour, call.method);
            }
            // The default 2D camera: orthographic size 5 at 16:9.
            foreach (SpriteRenderer r in Live<SpriteRenderer>())
            {
                Vector3 p = r.transform.position;
                // Only the object's position is tested, not the sprite's bounds, unlike Unity,
                // where a renderer stays visible while any part of it is in the camera's view.
                bool seen = Math.Abs(p.x) <= 8.89f && Math.Abs(p.y) <= 5f;
                if (r.seen && !seen)
                {
                    foreach (MonoBehaviour b in r.gameObject.components.OfType<MonoBehaviour>()) Send(b, "OnBecameInvisible");
                }
                r.seen = seen;
            }
            Input.Release();
            if (pending != null)
            {
                string sceneName = pending;
                pending = null;
                Load(sceneName);
            }
            foreach (GameObject o in destroyed.OfType<GameObject>())
            {
                if (objects.Remove(o)) Print(o.name + " destroyed");
                o.gone = true;
            }
            destroyed.Clear();
            if (Ended) Print("quit");
        }

        internal static List<T> Live<T>() =>
            objects.Where(o => o.active).SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Wake()
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.awake))
            {
                b.awake = true;
                Send(b, "Awake");
            }
        }

        // Messages are found by name, private or public, as Unity does.
        static void Send(Component c, string message) =>
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(c, null);

        internal static void Print(string line) => Console.WriteLine(Frame + " " + line);
    }

    public class Object
    {
        string objectName;
        internal bool gone;

        public virtual string name { get => objectName; set => objectName = value; }

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();

        /// <summary>
        /// Only components are searched, so asking for GameObject gives an empty array here, unlike
        /// Unity, which can return GameObjects too.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type) => Engine.Live<Component>().Where(type.IsInstanceOfType).ToArray();

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => a is null || a.gone ? b is null || b.gone : (object)a == b;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Engine.destroyed.Add(obj);

        /// <summary>
        /// The target is cast to GameObject, so a component throws InvalidCastException here,
        /// unlike Unity, which keeps the component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        // Copies the original's components with their field values, as Unity copies a prefab.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            // The copy keeps the original's name and the rotation is ignored, unlike Unity, which
            // adds "(Clone)" to the name and applies the rotation.
            GameObject copy = new GameObject(original.name);
            copy.components = original.components.Select(c => c.CopyTo(copy)).ToList();
            copy.transform.position = position;
            Engine.Wake();
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        internal bool active = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            AddComponent<Transform>();
            if (inScene) Engine.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (active != value) Engine.Print(name + (value ? " shown" : " hidden"));
            active = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            if (c is MonoBehaviour b) b.awake = b.started = false;
            if (c is SpriteRenderer r) r.seen = false;
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, started;

        // Runs the named method once, after the delay in scaled time.
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        Sprite shown;
        internal bool seen;

        public Sprite sprite
        {
            get => shown;
            set
            {
                shown = value;
                Engine.Print(name + " sprite " + value?.name);
            }
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Engine.Print(name + " sound " + clip?.name);
    }

    /// <summary>
    /// The body only moves by its velocity in Engine.Step, with no gravity or collisions, unlike
    /// Unity, where a new Rigidbody2D has gravity scale 1 and falls.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public struct Quaternion
    {
        /// <summary>
        /// All four components are zero here, unlike Unity's identity, whose w is 1.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        // From min to max, both included.
        public static float Range(float min, float max) => min + (max - min) * random.Next((1 << 24) + 1) / (1 << 24);
    }

    public enum KeyCode { A, C, G, T }

    public static class Input
    {
        internal static KeyCode[] keys = new KeyCode[0];

        public static bool anyKeyDown { get; internal set; }

        public static string inputString { get; internal set; } = "";

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        internal static void Release()
        {
            keys = new KeyCode[0];
            anyKeyDown = false;
            inputString = "";
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log " + message);

        public static void LogWarning(object message) => Engine.Print("warning " + message);
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and Engine.Reset clears them, unlike Unity, which saves
        /// PlayerPrefs between runs.
        /// </summary>
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        // Ends the run at the end of the frame.
        public static void Quit() => Engine.Ended = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string shown;

        public string text
        {
            get => shown;
            set
            {
                shown = value;
                Engine.Print(name + " text " + value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };

        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
