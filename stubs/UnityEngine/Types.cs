// Stand-in for the Unity engine: its value types, assets, services and attributes, as far as the scripts call them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(float d, Vector2 a) => new Vector2(a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        /// <summary>
        /// Unity's identity is the rotation (0,0,0,1); here it is the default of a struct with no
        /// components.
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color clear => new Color(0, 0, 0, 0);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>The sound device stand-in: playing writes the clip and its volume to the console.</summary>
    public class AudioSource : Component
    {
        private float _volume = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public float volume
        {
            get => _volume;
            set
            {
                _volume = Math.Clamp(value, 0f, 1f);
                if (isPlaying) Console.WriteLine("music: " + clip?.name + " at volume " + _volume.ToString("0.00"));
            }
        }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("music: " + clip?.name + " at volume " + _volume.ToString("0.00"));
        }

        public void PlayOneShot(AudioClip shot, float volumeScale)
        {
            Console.WriteLine("sound: " + shot?.name + " at volume " + (volumeScale * _volume).ToString("0.00"));
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    /// <summary>Kept in a JSON file whose path is a setting, so values outlive a run.</summary>
    public static class PlayerPrefs
    {
        private static string _path = "playerprefs.json";
        private static Dictionary<string, string> data;

        public static string path
        {
            get => _path;
            // Setting the path, even to itself, drops the cached values so the next read reloads
            // the file; Unity's PlayerPrefs has no path.
            set
            {
                _path = value;
                data = null;
            }
        }

        private static Dictionary<string, string> Data =>
            data ??= File.Exists(_path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_path)) : new Dictionary<string, string>();

        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out string v) ? v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetString(string key, string value) => Data[key] = value;
        public static void SetInt(string key, int value) => Data[key] = value.ToString();
        public static void Save() => File.WriteAllText(_path, JsonSerializer.Serialize(Data));
    }

    /// <summary>Loads from the Resources folder copied beside the program; null where missing.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0) return null;
            if (typeof(T) == typeof(TextAsset)) return new TextAsset(File.ReadAllText(files[0])) as T;
            // Any type other than TextAsset gets a Sprite, so asking for an AudioClip gives null
            // even when the file exists, while Unity loads the requested type.
            return new Sprite(Path.GetFileName(path)) as T;
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static bool runInBackground { get; set; }

        public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadAsync(name);
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        /// <summary>Escape is the back key, pressed through the host side.</summary>
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && Engine.backPressed;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Gives the computer's name rather than a device model as in Unity.
        /// </summary>
        public static string deviceModel => Environment.MachineName;
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    /// <summary>
    /// These attributes drop their arguments and do nothing here, while Unity's inspector shows
    /// headers, tooltips and multiline boxes from them.
    /// </summary>
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public sealed class MultilineAttribute : Attribute { public MultilineAttribute(int lines) { } }
    public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
