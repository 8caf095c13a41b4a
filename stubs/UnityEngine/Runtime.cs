// Stand-in for the Unity engine: assets, lights, time, input, logging, the application and JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Camera : Behaviour { }

    public class Animation : Behaviour
    {
        public string playing { get; private set; }

        /// <summary>
        /// This only records the name and returns true, unlike Unity, which returns false when no
        /// clip of that name exists.
        /// </summary>
        public bool Play(string animation)
        {
            playing = animation;
            return true;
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
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine(exception.GetType().Name + ": " + exception.Message + " " + exception.StackTrace?.Split('\n')[0].Trim());
        }

        /// <summary>
        /// Draws nothing here, unlike Unity, which draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>
        /// The host sets the data folder and the platform.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Environment.CurrentDirectory, "data");
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
        internal static double time, realtime;

        public static float deltaTime
        {
            get { return (float)(Engine.FrameTime * timeScale); }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Text from Resources/path.json or .txt, a Sprite or Material named after an existing file,
        /// a GameObject from the host's prefabs; null otherwise.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                return Engine.Prefab(path) as T;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            string found = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(file) + ".*").FirstOrDefault() : null;
            if (typeof(T) == typeof(TextAsset))
            {
                found = new[] { file + ".json", file + ".txt" }.FirstOrDefault(File.Exists);
            }
            if (found == null)
            {
                return null;
            }
            T asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = path;
            if (asset is TextAsset text)
            {
                text.text = File.ReadAllText(found);
            }
            return asset;
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json reads and writes public properties but not private [SerializeField]
        /// fields, which is the reverse of Unity's JsonUtility.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        UpArrow, DownArrow, LeftArrow, RightArrow, Space, Return, Escape, LeftShift
    }

    public static class Input
    {
        static readonly Dictionary<string, KeyCode> names = new Dictionary<string, KeyCode>
        {
            { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow }, { "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow },
            { "space", KeyCode.Space }, { "return", KeyCode.Return }, { "escape", KeyCode.Escape }, { "left shift", KeyCode.LeftShift }
        };
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly List<Event> events = new List<Event>();

        static Input()
        {
            for (int i = 0; i < 26; i++)
            {
                names[((char)('a' + i)).ToString()] = KeyCode.A + i;
            }
            for (int i = 0; i < 10; i++)
            {
                names[i.ToString()] = KeyCode.Alpha0 + i;
            }
        }

        /// <summary>
        /// Unity's key names: "a" to "z", "0" to "9", "up", "space"...; another name throws.
        /// </summary>
        public static KeyCode Key(string name)
        {
            // Some names that Unity also accepts, such as "tab" or "backspace", are not in this
            // table and throw here.
            if (!names.TryGetValue(name, out KeyCode key))
            {
                throw new ArgumentException("Input Key named: " + name + " is unknown");
            }
            return key;
        }

        public static bool GetKey(string name)
        {
            return held.Contains(Key(name));
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }
    }

    public enum EventType { KeyDown, KeyUp }

    public class Event
    {
        public EventType type;
        public KeyCode keyCode;

        public static Event current { get; internal set; }
    }
}
