// Stand-in for the Unity engine's Application, Screen, PlayerPrefs, Handheld and Debug (UnityEngine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Application
    {
        internal static string s_PersistentDataPath;
        private static string s_DataPath;

        public static string persistentDataPath
        {
            get
            {
                // Unity picks a folder per company and product on each platform; here every
                // program shares one UnityPlayer folder under the user's local application data,
                // which is created on first use.
                if (s_PersistentDataPath == null)
                {
                    string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        "UnityPlayer");
                    Directory.CreateDirectory(dir);
                    s_PersistentDataPath = dir;
                }
                return s_PersistentDataPath;
            }
        }

        // The game's src folder: the first folder, walking up from the program, that holds src/Resources.
        public static string dataPath
        {
            get
            {
                if (s_DataPath == null)
                {
                    for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                    {
                        if (Directory.Exists(Path.Combine(dir.FullName, "src", "Resources")))
                        {
                            s_DataPath = Path.Combine(dir.FullName, "src");
                            break;
                        }
                    }
                    if (s_DataPath == null)
                    {
                        s_DataPath = Path.Combine(Directory.GetCurrentDirectory(), "src");
                    }
                }
                return s_DataPath;
            }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        // The package name the game would be published under (the player setting, kept here as a constant).
        public static string identifier
        {
            get { return "com.sydatia.game"; }
        }

        public static int targetFrameRate { get; set; }

        public static void OpenURL(string url)
        {
            // Only prints the URL, unlike Unity, which hands it to the system to open.
            Console.WriteLine("OpenURL: " + url);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 720 by 1280 here, unlike Unity, which reports the current screen or
        /// window size in pixels.
        /// </summary>
        public static int width
        {
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }

        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            // Only prints, unlike Unity, which vibrates the device on handhelds that support it.
            Console.WriteLine("Handheld.Vibrate");
        }
    }

    // Kept in PlayerPrefs.json under persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        private sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store s_Store;

        private static string filePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        internal static void Load()
        {
            s_Store = null;
            if (File.Exists(filePath))
            {
                try
                {
                    s_Store = JsonSerializer.Deserialize<Store>(File.ReadAllText(filePath));
                }
                catch (JsonException e)
                {
                    Debug.LogException(e);
                }
            }
            if (s_Store == null)
            {
                s_Store = new Store();
            }
        }

        private static Store store
        {
            get
            {
                if (s_Store == null)
                {
                    Load();
                }
                return s_Store;
            }
        }

        private static void Write()
        {
            File.WriteAllText(filePath, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
        }

        private static void Remove(string key)
        {
            store.ints.Remove(key);
            store.strings.Remove(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return store.ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Remove(key);
            store.ints[key] = value;
            Write();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return store.strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            store.strings[key] = value;
            Write();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }
    }
}
