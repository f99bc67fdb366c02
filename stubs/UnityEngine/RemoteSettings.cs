// Stand-in for Unity Remote Settings (UnityEngine.RemoteSettings): there is no remote config server here, so values come from a local key=value file named by the REMOTE_SETTINGS_FILE environment variable.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        /// <summary>
        /// The value of key in the file (one key=value a line), or defaultValue when the variable is
        /// unset, the file or key is missing, or the value is not a number. The file is read on each call.
        /// </summary>
        public static float GetFloat(string key, float defaultValue)
        {
            string path = Environment.GetEnvironmentVariable("REMOTE_SETTINGS_FILE");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return defaultValue;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && line.Substring(0, eq).Trim() == key
                    && float.TryParse(line.Substring(eq + 1).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                {
                    return value;
                }
            }
            return defaultValue;
        }
    }
}
