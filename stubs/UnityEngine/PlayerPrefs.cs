// Stand-in for the Unity engine's UnityEngine.PlayerPrefs: small settings kept in a file, at the
// path in env UNITY_PLAYERPREFS (else playerprefs.txt under the data root), written at each change.
// A line holds the kind (i or s), the key and the value; key and text are Base64.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> s_Values;

        private static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
                return string.IsNullOrEmpty(path) ? Path.Combine(Application.DataRoot, "playerprefs.txt") : path;
            }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3)
                                continue;
                            string key = Encoding.UTF8.GetString(Convert.FromBase64String(parts[1]));
                            if (parts[0] == "i")
                                s_Values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                            else
                                s_Values[key] = Encoding.UTF8.GetString(Convert.FromBase64String(parts[2]));
                        }
                    }
                }
                return s_Values;
            }
        }

        private static void Write()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string key = Convert.ToBase64String(Encoding.UTF8.GetBytes(pair.Key));
                if (pair.Value is int)
                    text.Append("i\t").Append(key).Append('\t').Append(((int)pair.Value).ToString(CultureInfo.InvariantCulture));
                else
                    text.Append("s\t").Append(key).Append('\t').Append(Convert.ToBase64String(Encoding.UTF8.GetBytes((string)pair.Value)));
                text.Append('\n');
            }
            string directory = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(directory);
            File.WriteAllText(FilePath, text.ToString());
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            Write();
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? string.Empty);
        }

        // A key stored with another kind reads as the default, as in Unity.
        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
                Write();
        }

        // Reads the file again on next use.
        internal static void Reset()
        {
            s_Values = null;
        }
    }
}
