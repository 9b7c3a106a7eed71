// Stand-in for the Unity engine (see README.md): the application, time, logging, saved preferences and resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The folder named by the setting PERSISTENT_DATA_PATH (an environment variable), else one under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "note-reading");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string version
        {
            get { return (Assembly.GetEntryAssembly() ?? typeof(Application).Assembly).GetName().Version.ToString(2); }
        }

        /// <summary>Saves the preferences and ends the player after this frame.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.quitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 in this stub, unlike Unity, which reports the current
        /// screen or window size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Time
    {
        /// <summary>The step of the current frame, in seconds of game time.</summary>
        public static float deltaTime { get; internal set; }
        internal static float time;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Typed values by key, kept in the file PlayerPrefs.txt in persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (file != loadedFrom)
                {
                    loadedFrom = file;
                    values = new Dictionary<string, object>();
                    foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                    {
                        string[] part = line.Split('\t');
                        values[part[1]] = part[0] == "int" ? int.Parse(part[2], CultureInfo.InvariantCulture)
                            : part[0] == "float" ? (object)float.Parse(part[2], CultureInfo.InvariantCulture) : part[2];
                    }
                }
                return values;
            }
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                lines.Add(type + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(loadedFrom, lines);
        }
    }

    public static class Resources
    {
        /// <summary>The image name.png in the program's Resources folder, as a Sprite of that name; null where there is none.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored here, and any existing PNG gives a Sprite, unlike
            // Unity, which loads an asset of the requested type.
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
                return null;
            return new Sprite { name = path };
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying is set here and never cleared, unlike Unity, where it turns false once the
        /// clip ends or is stopped.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public class ParticleSystem : Component
    {
        public int maxParticles = 1000;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true once set in this stub, unlike Unity, where it goes false after the
        /// system stops or finishes.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    /// <summary>Immediate-mode GUI: what OnGUI drew in the last frame is kept for the player to show.</summary>
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static readonly List<string> drawn = new List<string>();
        /// <summary>The caption of the button that the player clicks in this frame.</summary>
        public static string clicked;

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            drawn.Add("window \"" + text + "\"");
            func(id);
            return clientRect;
        }

        public static void Label(Rect position, string text)
        {
            drawn.Add("label \"" + text + "\"");
        }

        public static bool Button(Rect position, string text)
        {
            drawn.Add("button \"" + text + "\"");
            return text == clicked;
        }
    }
}
