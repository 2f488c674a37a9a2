// Stand-in for the Unity engine, written for the scripts in src/: the engine's services that the scripts
// call, and Engine, the host's side of it, which loads a scene, runs frames and passes on input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake;
            public int frame;
        }

        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        internal static bool loading;
        internal static string levelToLoad;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static double time;
        static int frame;

        // Builds the objects of the named scene; set by the host.
        public static Action<string> scenes;

        // The input of the next frame, cleared after it.
        public static bool jump, touch;
        public static Vector2? click;

        // What OnGUI drew in the last frame: kind (label, button, texture), screen rectangle, text or texture name.
        public static readonly List<(string kind, Rect rect, string text)> drawn = new List<(string, Rect, string)>();

        public static IEnumerable<GameObject> objects => live;

        // Keeps the object out of the running scene, as a template for Instantiate.
        public static GameObject Prefab(GameObject gameObject)
        {
            live.Remove(gameObject);
            gameObject.prefab = true;
            return gameObject;
        }

        public static void Load(string name)
        {
            foreach (var gameObject in live.ToList())
            {
                Remove(gameObject);
            }
            drawn.Clear();
            Application.loadedLevelName = name;
            // As when the engine loads a scene, OnEnable comes once every object of it is made and filled in.
            loading = true;
            scenes(name);
            loading = false;
            foreach (var component in Components())
            {
                Call(component, "OnEnable", null);
            }
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frame++;
            foreach (var component in Components().Where(c => !c.started))
            {
                component.started = true;
                Call(component, "Start", null);
            }
            foreach (var component in Components().Where(c => c.started))
            {
                Call(component, "Update", null);
            }
            foreach (var gameObject in live.ToList())
            {
                var body = gameObject.GetComponent<Rigidbody>();
                if (body != null)
                {
                    gameObject.transform.position += body.velocity * deltaTime;
                }
            }
            Contacts();
            foreach (var routine in routines.Where(r => r.frame < frame && time >= r.wake - 1e-6).ToList())
            {
                Resume(routine);
            }
            drawn.Clear();
            foreach (var component in Components())
            {
                Call(component, "OnGUI", null);
            }
            foreach (var gameObject in live.Where(o => o.destroyed).ToList())
            {
                Remove(gameObject);
            }
            jump = touch = false;
            click = null;
            if (levelToLoad != null)
            {
                var name = levelToLoad;
                levelToLoad = null;
                Load(name);
            }
        }

        static List<Component> Components() => live.SelectMany(o => o.components).ToList();

        static void Remove(GameObject gameObject)
        {
            live.Remove(gameObject);
            routines.RemoveAll(r => r.owner.gameObject == gameObject);
            touching.RemoveWhere(pair => pair.Item1.gameObject == gameObject || pair.Item2.gameObject == gameObject);
        }

        // On the frame two started colliders begin to overlap, each object gets OnTriggerEnter with the other.
        static void Contacts()
        {
            var colliders = live.Select(o => o.GetComponent<Collider>()).Where(c => c != null && c.started).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (!ignoredLayers.Contains(LayerPair(pair.Item1.gameObject.layer, pair.Item2.gameObject.layer)) && Overlap(pair.Item1, pair.Item2))
                    {
                        now.Add(pair);
                        if (!touching.Contains(pair))
                        {
                            entered.Add(pair);
                        }
                    }
                }
            }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Broadcast(a.gameObject, "OnTriggerEnter", b);
                Broadcast(b.gameObject, "OnTriggerEnter", a);
            }
        }

        internal static (int, int) LayerPair(int layer1, int layer2) => (Math.Min(layer1, layer2), Math.Max(layer1, layer2));

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y
                && Math.Abs(p.z - q.z) * 2 < a.size.z + b.size.z;
        }

        static bool Broadcast(GameObject gameObject, string methodName, object value)
        {
            bool received = false;
            foreach (var component in gameObject.components.ToList())
            {
                received |= Call(component, methodName, value);
            }
            return received;
        }

        // SendMessage: each component's method of that name; a message with no receiver logs an error.
        internal static void Message(GameObject gameObject, string methodName, object value)
        {
            if (live.Contains(gameObject) && !Broadcast(gameObject, methodName, value))
            {
                Console.Error.WriteLine($"SendMessage {methodName} has no receiver!");
            }
        }

        // Calls the component's method of that name, passing the value where it takes one; a method that
        // returns IEnumerator is started as a coroutine of the component.
        internal static bool Call(Component component, string methodName, object value)
        {
            var key = (component.GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
            {
                methods[key] = method = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
            }
            if (method == null)
            {
                return false;
            }
            var arguments = method.GetParameters().Length == 0 ? null : new[] { value };
            if (method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null) is IEnumerator routine)
            {
                StartCoroutine((MonoBehaviour)component, routine);
            }
            return true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Resume(routine);
        }

        // Runs the coroutine to its next yield: WaitForSeconds resumes it once that much game time has
        // passed, anything else on the next frame.
        static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.wake = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routine.frame = frame;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    // Set by the host before a scene's objects are made.
    public static class Screen
    {
        public static int width, height;
    }

    public enum TouchPhase { Began }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches => Engine.touch ? new[] { new Touch { phase = TouchPhase.Began } } : new Touch[0];

        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && Engine.jump;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        // Both bounds included, in either order.
        public static float Range(float min, float max) => min + (max - min) * (generator.Next(0x1000001) / (float)0x1000000);

        // The upper bound excluded.
        public static int Range(int min, int max) => max > min ? min + generator.Next(max - min) : min;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        // The host builds the scene at the end of the frame.
        public static void LoadLevel(string name) => Engine.levelToLoad = name;
    }

    public static class Physics
    {
        public static void IgnoreLayerCollision(int layer1, int layer2) =>
            Engine.ignoredLayers.Add(Engine.LayerPair(layer1, layer2));
    }

    // Kept in a small text file in the working folder, so that the values survive to the next run.
    public static class PlayerPrefs
    {
        const string path = "playerprefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(path, Values.Select(pair => pair.Key + "\t" + pair.Value));
    }
}
