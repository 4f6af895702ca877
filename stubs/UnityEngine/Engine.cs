// Stand-in for the Unity engine's player loop and its static services (Application, Time,
// Input, Screen, Cursor, Debug, Resources, PlayerPrefs). Engine is the host's side: it holds
// the scene builders and steps frames; nothing is rendered and no sound is played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string levelToLoad;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(MonoBehaviour, GameObject)> touching = new HashSet<(MonoBehaviour, GameObject)>();

        // Destroys every object not kept by DontDestroyOnLoad, builds the scene and starts it.
        public static void Load(string name)
        {
            levelToLoad = null;
            foreach (GameObject go in objects.Where(o => !o.keep).ToList())
                Object.Destroy(go);
            scenes[name]();
            Begin();
        }

        public static void Frame()
        {
            Begin();
            foreach (MonoBehaviour b in Behaviours())
                if (b != null && b.gameObject.activeInHierarchy)
                    Call(b, "Update");
            Collide();
            Input.EndFrame();
            if (levelToLoad != null)
                Load(levelToLoad);
        }

        // Awake for each behaviour not yet awake, then Start for each not yet started.
        static void Begin()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awake))
            {
                b.awake = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        // Awake, Start, Update, OnCollisionEnter and OnDestroy are found by name, private or not.
        static MethodInfo Method(MonoBehaviour b, string name)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
                methods[(b.GetType(), name)] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        internal static void Call(MonoBehaviour b, string name, params object[] args)
        {
            Method(b, name)?.Invoke(b, args);
        }

        // A behaviour on a primitive gets OnCollisionEnter once when its box begins to overlap
        // another primitive's.
        static void Collide()
        {
            List<GameObject> colliders = objects.Where(o => o.collides && o.activeInHierarchy).ToList();
            var now = new HashSet<(MonoBehaviour, GameObject)>();
            foreach (GameObject a in colliders)
                foreach (MonoBehaviour b in a.components.OfType<MonoBehaviour>().Where(b => Method(b, "OnCollisionEnter") != null))
                    foreach (GameObject other in colliders)
                        if (other != a && Overlap(a.transform.position, a.transform.localScale * 0.5f, other) && now.Add((b, other)) && !touching.Contains((b, other)))
                            Call(b, "OnCollisionEnter", new Collision { gameObject = other });
            touching = now;
        }

        internal static bool Overlap(Vector3 center, Vector3 half, GameObject other)
        {
            Vector3 o = other.transform.position, h = other.transform.localScale * 0.5f;
            return Math.Abs(center.x - o.x) < half.x + h.x && Math.Abs(center.y - o.y) < half.y + h.y && Math.Abs(center.z - o.z) < half.z + h.z;
        }
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ru" ? SystemLanguage.Russian : SystemLanguage.English; }
        }

        // The load happens at the end of the frame.
        public static void LoadLevel(string name)
        {
            Engine.levelToLoad = name;
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime
        {
            get { return 0.02f * timeScale; }
        }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // Holds what the host set for this frame: keys pressed and released, the left mouse button
    // released, and the fingers on the screen.
    public static class Input
    {
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool mouseUp;
        public static Touch[] touches = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        public static void SetTouch(int fingerId, TouchPhase phase, Vector2 position)
        {
            touches = touches.Where(t => t.fingerId != fingerId).Append(new Touch { fingerId = fingerId, phase = phase, position = position }).ToArray();
        }

        // A lifted finger is gone next frame; one still down is reported Stationary.
        internal static void EndFrame()
        {
            keys.Clear();
            mouseUp = false;
            touches = touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary }).ToArray();
        }
    }

    public static class Screen
    {
        public const int width = 1920;
        public const int height = 1080;
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Resources
    {
        // Finds the file under Resources/ beside the program whose path, less its extension, is
        // the path asked for.
        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
            if (file == null)
                return null;
            T asset = new T { name = Path.GetFileName(path) };
            if (asset is TextAsset text)
                text.text = File.ReadAllText(file);
            return asset;
        }
    }

    // Keeps ints in a plain key=value file under the user's local data folder.
    public static class PlayerPrefs
    {
        static string File
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Maze", "PlayerPrefs.txt"); }
        }

        static Dictionary<string, int> Read()
        {
            return System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Read().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            if (System.IO.File.Exists(File))
                System.IO.File.Delete(File);
        }
    }
}
