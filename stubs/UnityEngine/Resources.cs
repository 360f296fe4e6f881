// Stand-in for the Unity engine's Resources loader (UnityEngine.Resources): assets read from files under src/Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        // Tried in this order for a path given without extension.
        private static readonly string[] s_Extensions = { ".prefab", ".asset", ".txt", ".bytes", ".png", ".wav" };
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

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
                if (go is not null && typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    Component c = go.GetComponent(systemTypeInstance);
                    if (c is not null)
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        private static Object LoadFile(string file)
        {
            Object asset;
            if (s_Cache.TryGetValue(file, out asset) && !Object.IsNull(asset))
            {
                return asset;
            }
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
                    // A .png always loads as a Sprite carrying only the file's name, with no
                    // pixels read, whereas in Unity the type depends on import settings and may be
                    // a Texture2D.
                    asset = new Sprite(name);
                    break;
                case ".wav":
                    asset = new AudioClip(name);
                    break;
                default:
                    asset = new TextAsset(name, File.ReadAllBytes(file));
                    break;
            }
            s_Cache[file] = asset;
            return asset;
        }
    }
}
