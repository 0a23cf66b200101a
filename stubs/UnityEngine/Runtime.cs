// Stand-in for Unity's runtime services: saved preferences, time, screen, logging and the application.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    // Kept in a plain text file beside the running program, one "key<TAB>type<TAB>value" a line,
    // read at first use and written on each change.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(file))
                    foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                        values[f[0]] = f[1] == "i" ? int.Parse(f[2], CultureInfo.InvariantCulture)
                            : f[1] == "f" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
                return values;
            }
        }

        public static int GetInt(string key) { return Values.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static float GetFloat(string key) { return Values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static string GetString(string key) { return Values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        static void Set(string key, object value) { Values[key] = value; Save(); }

        static void Save()
        {
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
                + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>
        /// These are plain settable fields here; in Unity, deltaTime and time are read-only
        /// properties that the engine updates each frame.
        /// </summary>
        public static float deltaTime;
        public static float time;
    }

    public static class Screen
    {
        public static int sleepTimeout;
        /// <summary>
        /// Fixed at 1280 by 720, whereas Unity reports the real screen or window size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes only to standard output, whereas Unity's Debug.Log goes to its Console and log
        /// file.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability
        {
            get
            {
                return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                    && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        // The scene loads on the next frame.
        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.pendingScene = name;
            return Engine.pendingLoad = new AsyncOperation();
        }
    }

    public class AsyncOperation
    {
        public bool isDone;
        public float progress;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
