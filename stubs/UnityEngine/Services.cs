// Stand-in for the Unity engine, not the engine itself: the console, the saved settings, the
// phone's browser and store (OpenURL prints the address) and the achievement service (recorded
// and printed; nothing signs in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class HideInInspector : Attribute
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out object v) ? (float)v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) ? (string)v : defaultValue;

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            prefs[key] = value;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }
    }

    public static class Social
    {
        // The progress reported for each achievement id.
        public static readonly Dictionary<string, double> reported = new Dictionary<string, double>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reported[achievementID] = progress;
            Console.WriteLine("Achievement " + achievementID + ": " + progress + "%");
            callback(true);
        }
    }
}
