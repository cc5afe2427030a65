// Stand-in for the Unity engine (UnityEngine): only the members the plug-in calls, and Host, the loop
// that runs a scene's frames. It is not Unity; see shared/DESIGN.md for how it behaves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public static Object FindObjectOfType(Type type)
        {
            return Host.components.Find(type.IsInstanceOfType);
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The name is dropped in this stub; in Unity it becomes the object's name.
        /// </summary>
        public GameObject(string name) { }

        public T AddComponent<T>() where T : MonoBehaviour
        {
            T component = Activator.CreateInstance<T>();
            Host.components.Add(component);
            // Only OnEnable is sent here; Unity calls Awake first, which this stub never sends.
            component.Send("OnEnable");
            return component;
        }
    }

    public class MonoBehaviour : Object
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { routine = routine };
            Host.coroutines.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        internal void Send(string message)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return Activator.CreateInstance<T>();
        }
    }

    public class Texture2D : Object { }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal bool done;
        internal double wakeAt;

        internal void Resume()
        {
            done = !routine.MoveNext();
            wakeAt = routine.Current is WaitForSeconds wait ? Host.time + wait.seconds : Host.time;
        }

        internal bool Waiting
        {
            get { return Host.time < wakeAt || routine.Current is Coroutine inner && !inner.done; }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public static class Resources
    {
        /// <summary>Makes the ScriptableObject class named path from Resources/path.json, or null with no file.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine("Resources", path + ".json");
            if (!File.Exists(file)) return null;
            return (Object)JsonSerializer.Deserialize(File.ReadAllText(file), Type.GetType(path), new JsonSerializerOptions { IncludeFields = true });
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum RuntimePlatform { Android }

    public enum SystemLanguage { Korean, Japanese, ChineseTraditional, ChineseSimplified, English, Unknown }

    public static class Application
    {
        /// <summary>
        /// Always Android here; Unity reports the platform that is actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static SystemLanguage systemLanguage
        {
            get
            {
                // Only five languages are mapped from the current UI culture and the rest give
                // Unknown; Unity reads the device language and has many more values.
                CultureInfo culture = CultureInfo.CurrentUICulture;
                switch (culture.TwoLetterISOLanguageName)
                {
                    case "ko": return SystemLanguage.Korean;
                    case "ja": return SystemLanguage.Japanese;
                    case "zh": return culture.Name == "zh-TW" || culture.Name.StartsWith("zh-Hant") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    case "en": return SystemLanguage.English;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }

    /// <summary>Kept as key=value lines in PlayerPrefs.txt, read at first use and written on each set.</summary>
    public static class PlayerPrefs
    {
        const string FILE = "PlayerPrefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, string>();
                    if (File.Exists(FILE))
                        foreach (string line in File.ReadAllLines(FILE))
                            prefs[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            return Prefs.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            // Each set rewrites the file here; Unity keeps changes in memory until
            // PlayerPrefs.Save or a normal quit.
            Prefs[key] = value.ToString();
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Prefs) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FILE, lines);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720×1280 and 320 dpi here; Unity reports the device's screen.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static float dpi { get { return 320f; } }
    }

    public struct Rect
    {
        /// <summary>
        /// The arguments are dropped; Unity's Rect keeps its position and size.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public class GUILayoutOption { }

    public static class GUILayout
    {
        /// <summary>
        /// Does nothing here; in Unity it begins a GUI layout area.
        /// </summary>
        public static void BeginArea(Rect screenRect) { }

        public static void EndArea() { }

        /// <summary>True only in the frame in which Host presses the button of this text.</summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return text == Host.pressed;
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption();
        }
    }

    /// <summary>Makes the stand-ins' class of className; Call invokes its method of that name.</summary>
    public class AndroidJavaObject
    {
        readonly object target;

        public AndroidJavaObject(string className)
        {
            // Makes a C# class by name through reflection, unlike Unity, which builds a Java
            // object through JNI.
            target = Activator.CreateInstance(Type.GetType(className));
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)target.GetType().GetMethod(methodName).Invoke(target, args);
        }
    }

    /// <summary>
    /// The host loop. A frame: Start for new components, Update, the coroutines whose wait is over,
    /// then OnGUI. The game clock moves a fixed step a frame, with no sleeping.
    /// </summary>
    public static class Host
    {
        const double STEP = 1.0 / 32;
        const int MAX_FRAMES = 100000;

        internal static readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static double time;
        internal static string pressed;

        /// <summary>Runs frames until no coroutine waits, pressing the button named press in the first.</summary>
        public static void Run(string press = null)
        {
            pressed = press;
            for (int frame = 0; frame == 0 || coroutines.Count > 0 && frame < MAX_FRAMES; frame++)
            {
                time += STEP;
                foreach (MonoBehaviour component in components.ToArray())
                {
                    if (component.started) continue;
                    component.started = true;
                    component.Send("Start");
                }
                foreach (MonoBehaviour component in components.ToArray()) component.Send("Update");
                foreach (Coroutine coroutine in coroutines.ToArray())
                    if (!coroutine.Waiting) coroutine.Resume();
                coroutines.RemoveAll(coroutine => coroutine.done);
                foreach (MonoBehaviour component in components.ToArray()) component.Send("OnGUI");
                pressed = null;
            }
        }

        /// <summary>Quits the scene: every component gets OnDisable and is gone, with its coroutines.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour component in components) component.Send("OnDisable");
            components.Clear();
            coroutines.Clear();
        }
    }
}
