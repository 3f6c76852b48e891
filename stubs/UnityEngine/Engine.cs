// Stand-in for the Unity engine: time, logging, level loading, saved preferences and sound volume.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>A fixed frame step scaled by timeScale, so a timeScale of 0 stops the game's timers.</summary>
        public static float deltaTime => Frames.Step * timeScale;
    }

    public static class Debug
    {
        /// <summary>The player log, written anew at each start as the engine does; not the host's output.</summary>
        private const string logFile = "Player.log";
        private static StreamWriter log;

        public static void Log(object message)
        {
            if (log == null)
            {
                log = new StreamWriter(logFile, false);
                AppDomain.CurrentDomain.ProcessExit += (s, e) => log.Flush();
            }
            log.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string loadedLevelName = "";
        internal static string requested;

        /// <summary>The level is loaded at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            requested = name;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Keys kept in a small file in the working folder, one "key=type:value" a line.</summary>
    public static class PlayerPrefs
    {
        public static string file = "PlayerPrefs.txt";

        public static int GetInt(string key) => int.TryParse(Get(key, "i"), out int value) ? value : 0;

        public static string GetString(string key) => Get(key, "s") ?? "";

        public static void SetInt(string key, int value) => Set(key, "i:" + value);

        public static void SetString(string key, string value) => Set(key, "s:" + value);

        private static Dictionary<string, string> Read()
        {
            var keys = new Dictionary<string, string>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0) keys[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
            return keys;
        }

        private static string Get(string key, string type)
        {
            return Read().TryGetValue(key, out string v) && v.StartsWith(type + ":") ? v.Substring(2) : null;
        }

        private static void Set(string key, string value)
        {
            Dictionary<string, string> keys = Read();
            keys[key] = value;
            File.WriteAllLines(file, keys.Select(k => k.Key + "=" + k.Value));
        }
    }
}
