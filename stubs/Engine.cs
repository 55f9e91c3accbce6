// Stand-in for Unity's player loop (UnityEngine core): the frame, scene loading, Instantiate and
// Destroy, coroutines, Time, Random, Debug, PlayerPrefs, Application and AudioListener.
// Engine is the stand-in's hook for the host program, which Unity itself would be.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool holding;
        internal static double time;
        internal static int frame;
        static string pendingScene;
        static readonly List<Routine> routines = new List<Routine>();

        /// <summary>The host builds the named scene; Awake is held back until it returns.</summary>
        public static Action<string> BuildScene;
        public static string scene { get; private set; }
        public static bool quitting { get; internal set; }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double resumeAt;
        }

        /// <summary>Starts a fresh run of the game at the given scene.</summary>
        public static void Start(string firstScene)
        {
            time = 0;
            frame = 0;
            quitting = false;
            pendingScene = null;
            PlayerPrefs.values.Clear();
            AudioListener.volume = 1;
            Random.InitState(0);
            Load(firstScene);
        }

        /// <summary>Keeps a GameObject and its children out of the scene, as a prefab.</summary>
        public static void Prefab(GameObject root)
        {
            root.inScene = false;
            objects.Remove(root);
            foreach (Transform child in root.transform.children) Prefab(child.gameObject);
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            SendAll("FixedUpdate");
            Physics.Step(deltaTime);
            foreach (MonoBehaviour b in Live())
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    b.Send("Start");
                }
            SendAll("Update");
            foreach (Routine r in routines.ToList())
                if (routines.Contains(r) && r.frame < frame && time >= r.resumeAt) Step(r);
            SendAll("LateUpdate");
            if (pendingScene != null) Load(pendingScene);
        }

        internal static void LoadLater(string name) => pendingScene = name;

        static void Load(string name)
        {
            pendingScene = null;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Destroy(g);
            routines.Clear();
            scene = name;
            holding = true;
            try
            {
                BuildScene?.Invoke(name);
            }
            finally
            {
                holding = false;
            }
            foreach (GameObject g in objects.ToList())
                if (g && g.inScene && g.activeInHierarchy)
                    foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>The message to every started behaviour that runs, in creation order.</summary>
        static void SendAll(string message)
        {
            foreach (MonoBehaviour b in Live()) if (b.started && Runs(b)) b.Send(message);
        }

        static bool Runs(MonoBehaviour b) => b && b.enabled && b.awoken && b.gameObject.activeInHierarchy;

        internal static void Wake(MonoBehaviour b)
        {
            if (b.awoken || !b) return;
            b.awoken = true;
            b.Send("Awake");
            if (b && b.enabled && b.gameObject.activeInHierarchy) b.Send("OnEnable");
        }

        /// <summary>Called when an object becomes active or inactive in the hierarchy.</summary>
        internal static void Activate(GameObject g, bool on)
        {
            if (!g.inScene || holding) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (on && !b.awoken) Wake(b);
                else if (b.awoken && b.enabled) b.Send(on ? "OnEnable" : "OnDisable");
            }
            if (!on) routines.RemoveAll(r => r.owner.gameObject == g);
            foreach (Transform child in g.transform.children.ToList())
                if (child.gameObject.active) Activate(child.gameObject, on);
        }

        internal static void Destroy(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Activate(g, false);
                g.active = false;
                foreach (Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
                foreach (Component c in g.components.ToList()) Destroy(c);
                g.transform.SetParent(null, false);
                objects.Remove(g);
                g.destroyed = true;
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b && b.awoken && c.gameObject.inScene)
                {
                    if (b.enabled && b.gameObject.activeInHierarchy) b.Send("OnDisable");
                    b.Send("OnDestroy");
                    routines.RemoveAll(r => r.owner == b);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        internal static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly)
                        yield return f;
        }

        /// <summary>Copies the hierarchy: new components, serialized fields copied, references into the
        /// copied hierarchy pointed at the copies; then Awake on the copies.</summary>
        internal static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    foreach (FieldInfo f in Serialized(from.GetType())) f.SetValue(pair.Value, Map(f.GetValue(from), map));
            if (!holding) WakeTree(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            g.tag = source.tag;
            g.layer = source.layer;
            g.active = source.active;
            g.transform.SetParent(parent, false);
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                g.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, g.transform, map);
            return g;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (!(value is IList list)) return value;
            IList copy = value is Array a ? Array.CreateInstance(a.GetType().GetElementType(), a.Length) : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
                if (copy.IsFixedSize) copy[i] = Map(list[i], map);
                else copy.Add(Map(list[i], map));
            return copy;
        }

        static void WakeTree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            foreach (Transform child in g.transform.children.ToList()) WakeTree(child.gameObject);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            bool more = false;
            try
            {
                more = r.steps.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.resumeAt = r.steps.Current is WaitForSeconds w ? time + w.seconds - 1e-6 : 0;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.time;
    }

    public static class Random
    {
        static System.Random random = new System.Random(0);
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>The maximum is exclusive.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static float GetFloat(string key) => values.TryGetValue(key, out float v) ? v : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Application
    {
        /// <summary>The game ends once the frame is over.</summary>
        public static void Quit() => Engine.quitting = true;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadLater(sceneName);
    }
}
