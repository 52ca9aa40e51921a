// Stand-in for Unity's Application, PlayerPrefs, JsonUtility and WWW: prefs kept in a file under the
// data folder, JSON through System.Text.Json, and real reads of files and of http:// URLs on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        static string dataFolder = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "data");

        /// <summary>The data folder, which always exists: a setting (PERSISTENT_DATA_PATH, or the host's option), so each run can use its own.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(dataFolder).FullName;
            set => dataFolder = value;
        }

        /// <summary>The program's folder; relative file paths given to WWW are read from here.</summary>
        public static string dataPath => AppContext.BaseDirectory;

        public static string identifier => "com.example.sniper";
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        // Each value is kept with its kind, so an int read as a string gives the default, as in Unity.
        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        static string Get(string key, string kind) =>
            Values.TryGetValue(key, out string v) && v.StartsWith(kind) ? v.Substring(kind.Length) : null;

        public static void SetInt(string key, int value) => Set(key, "i:" + value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, "i:") is string s ? int.Parse(s) : defaultValue;
        public static void SetString(string key, string value) => Set(key, "s:" + value);
        public static string GetString(string key, string defaultValue = "") => Get(key, "s:") ?? defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void Save() { }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        /// <summary>Invalid JSON throws ArgumentException, as Unity's does.</summary>
        public static T FromJson<T>(string json)
        {
            try { return JsonSerializer.Deserialize<T>(json, options); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }
    }

    /// <summary>Reads a file path, a file:// or an http:// URL at once; the caller still waits a frame for it.</summary>
    public class WWW
    {
        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("http://") || url.StartsWith("https://"))
                    using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                        bytes = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
                else
                    bytes = File.ReadAllBytes(Path.Combine(Application.dataPath, url.StartsWith("file://") ? new Uri(url).LocalPath : url));
            }
            catch (Exception e)
            {
                error = e.Message;
                bytes = new byte[0];
            }
        }

        public bool isDone => true;
        public string error { get; }
        public byte[] bytes { get; }
        public string text => Encoding.UTF8.GetString(bytes);
    }
}
