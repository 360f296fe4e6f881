// Stand-in for the Unity engine's Resources loader (UnityEngine.Resources): assets read from files under src/Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        // Tried in this order for a path given without extension.
        private static readonly string[] s_Extensions = { ".prefab", ".asset", ".txt", ".bytes", ".json", ".png", ".wav" };
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        private static readonly HashSet<string> s_Loading = new HashSet<string>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        // The first asset at the path of the given type (a component type finds it on a prefab's root); null if none.
        internal static Object Load(string path, Type systemTypeInstance)
        {
            string root = Path.Combine(Application.dataPath, "Resources");
            string relative = path.Replace('\\', '/').Trim('/');
            for (int i = 0; i < s_Extensions.Length; i++)
            {
                string file = Path.GetFullPath(Path.Combine(root, relative + s_Extensions[i]));
                if (!File.Exists(file))
                {
                    continue;
                }
                Object asset = LoadFile(file);
                if (systemTypeInstance.IsInstanceOfType(asset))
                {
                    return asset;
                }
                GameObject go = asset as GameObject;
                if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    Component c = go.GetComponent(systemTypeInstance);
                    if (c != null)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        // Forgets the loaded asset; the next Load reads its file again.
        public static void UnloadAsset(Object assetToUnload)
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, Object> pair in s_Cache)
            {
                if (ReferenceEquals(pair.Value, assetToUnload))
                {
                    keys.Add(pair.Key);
                }
            }
            for (int i = 0; i < keys.Count; i++)
            {
                s_Cache.Remove(keys[i]);
            }
        }

        private static Object LoadFile(string file)
        {
            Object asset;
            if (s_Cache.TryGetValue(file, out asset) && !Object.IsNull(asset))
            {
                return asset;
            }
            if (!s_Loading.Add(file))
            {
                throw new InvalidDataException("Asset " + file + " refers to itself through its references.");
            }
            try
            {
                string name = Path.GetFileNameWithoutExtension(file);
                switch (Path.GetExtension(file))
                {
                    case ".prefab":
                        asset = AssetLoader.LoadPrefab(file);
                        break;
                    case ".asset":
                        asset = AssetLoader.LoadScriptableObject(file);
                        break;
                    case ".png":
                        asset = new Sprite(name);
                        break;
                    case ".wav":
                        asset = new AudioClip(name);
                        break;
                    default:
                        asset = new TextAsset(name, File.ReadAllBytes(file));
                        break;
                }
            }
            finally
            {
                s_Loading.Remove(file);
            }
            s_Cache[file] = asset;
            return asset;
        }
    }
}
