// Stand-in for UnityEngine.PlayerPrefs (not Unity): strings kept in one JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only string values are kept here; Unity's PlayerPrefs also stores ints and floats through
    /// SetInt, GetInt, SetFloat and GetFloat.
    /// </summary>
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

        public static void SetString(string key, string value)
        {
            s_Values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return s_Values.TryGetValue(key, out v) ? v : defaultValue;
        }
    }
}
