// Stand-in for UnityEngine.PlayerPrefs (not Unity): strings, ints and floats kept in one JSON file under
// Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values = new Dictionary<string, string>();

        static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        internal static void Load()
        {
            s_Values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        public static void Save()
        {
            if (Application.persistentDataPath == "") return;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Values));
        }

        public static bool HasKey(string key)
        {
            return s_Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            s_Values.Remove(key);
        }

        public static void SetString(string key, string value)
        {
            s_Values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return s_Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            s_Values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            s_Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            float v;
            return float.TryParse(GetString(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }
    }
}
