// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file named by PLAYERPREFS_FILE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Saved settings. The file is the environment variable PLAYERPREFS_FILE, or playerprefs.txt in
    /// the current directory; it is read on first use (and by Reload) and written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                return string.IsNullOrEmpty(path) ? "playerprefs.txt" : path;
            }
        }

        /// <summary>Forgets what is in memory and reads the file again (its path may have changed).</summary>
        public static void Reload()
        {
            store = new Store();
            string path = FilePath;
            if (!File.Exists(path)) return;
            try { store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store(); }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs file " + path + " could not be read: " + e.Message); }
        }

        static Store Data
        {
            get
            {
                if (store == null) Reload();
                return store;
            }
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
        }

        static void Remove(string key)
        {
            Data.ints.Remove(key);
            Data.strings.Remove(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Data.ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            Data.ints[key] = value;
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Data.strings.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Data.strings[key] = value;
            Save();
        }

        public static bool HasKey(string key)
        {
            return Data.ints.ContainsKey(key) || Data.strings.ContainsKey(key);
        }
    }
}
