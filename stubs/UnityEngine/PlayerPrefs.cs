// Stand-in for Unity's PlayerPrefs: the values live in one file of key=value lines, read at app start and
// written on Save. The environment variable PLAYERPREFS_FILE names it (default: PlayerPrefs.prefs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> _Values = new Dictionary<string, string>();

        private static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.prefs";

        internal static void Load()
        {
            _Values.Clear();
            if (!File.Exists(FilePath)) { return; }
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int i = line.IndexOf('=');
                if (i > 0) { _Values[line.Substring(0, i)] = line.Substring(i + 1); }
            }
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> kv in _Values) { lines.Add(kv.Key + "=" + kv.Value); }
            // A key holding '=' or a value holding a line break does not come back unchanged after
            // Save and the next Load here, unlike Unity, which stores any string.
            File.WriteAllLines(FilePath, lines);
        }

        public static void SetString(string key, string value) => _Values[key] = value;
        public static void SetInt(string key, int value) => _Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => _Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        public static string GetString(string key, string defaultValue = "") => _Values.TryGetValue(key, out string v) ? v : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) =>
            _Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) =>
            _Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
    }
}
