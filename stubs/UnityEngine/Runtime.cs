// Stand-in for the Unity engine's runtime services: Time, Application, Debug, Screen, Input (the
// device: keys come from the typed `key` command), SystemInfo, PlayerPrefs (kept in a file under
// persistentDataPath), yield instructions and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch _clock = Stopwatch.StartNew();
        private static float _time;
        private static float _deltaTime;
        private static int _frameCount;

        internal static void Advance(float dt)
        {
            _frameCount++;
            _deltaTime = dt;
            _time += _deltaTime;
        }

        public static float time { get { return _time; } }
        public static float deltaTime { get { return _deltaTime; } }
        public static int frameCount { get { return _frameCount; } }
        public static float realtimeSinceStartup { get { return (float)_clock.Elapsed.TotalSeconds; } }
    }

    public static class Application
    {
        /// <summary>Environment variable that moves persistentDataPath (tests and tries use a fresh folder).</summary>
        public const string PersistentPathVariable = "GAME_PERSISTENT_DATA_PATH";

        public static int targetFrameRate = 60;
        public static bool runInBackground;
        public static string version = "1.0.0";

        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable(PersistentPathVariable);
                if (string.IsNullOrEmpty(p))
                    p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameClient");
                Directory.CreateDirectory(p);
                return p;
            }
        }
    }

    public static class Debug
    {
        /// <summary>Every line logged, for tests to read.</summary>
        public static readonly List<string> Lines = new List<string>();
        public static TextWriter Output = Console.Out;

        private static void Write(string kind, object message)
        {
            string line = kind + (message == null ? "Null" : message.ToString());
            lock (Lines)
            {
                Lines.Add(line);
                Output.WriteLine(line);
            }
        }

        public static void Log(object message) { Write("", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
        public static void LogException(Exception e) { Write("Exception: ", e); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values in this stub, unlike Unity, which reports the real window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public enum KeyCode
    {
        Space = 32,
        Alpha1 = 49, Alpha2, Alpha3,
        A = 97, D = 100, S = 115, W = 119,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    /// <summary>The device: a key pressed with the typed `key` command is down for one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition
        {
            // Always gives the origin in this stub, unlike Unity, which reports the pointer's
            // screen position.
            get { return Vector3.zero; }
        }

        public static bool GetKey(KeyCode key)
        {
            return EngineLoop.KeyDown(key);
        }

        public static bool GetMouseButtonUp(int button)
        {
            // Always false in this stub, unlike Unity, which reports the frame a mouse button was
            // released.
            return false;
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return Environment.MachineName; }
        }
    }

    /// <summary>Kept as "key=value" lines in a file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;
        private static string _loadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (_values == null || _loadedFrom != path)
                {
                    _values = new Dictionary<string, string>();
                    _loadedFrom = path;
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0)
                                _values[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
                        }
                    }
                }
                return _values;
            }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> p in Values)
                lines.Add(Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value));
            File.WriteAllLines(FilePath, lines);
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            // Every set writes the whole file at once in this stub, unlike Unity, which keeps
            // changes in memory until Save or quit.
            Save();
        }

        public static void SetString(string key, string value) { Set(key, value); }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool _isDone;

        public bool isDone
        {
            get { return _isDone; }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
