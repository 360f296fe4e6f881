// Working replacement of the Ixberex framework's JSON file helpers and data paths, written from their callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace Ixberex
{
    public static class FilePath
    {
        public static string persistentDataPath
        {
            get { return Application.persistentDataPath; }
        }
    }

    /// <summary>
    /// JSON files as the engine's JsonUtility writes them: public fields and [SerializeField] fields,
    /// no properties. The encryption flag is accepted and ignored: the game never turns it on.
    /// </summary>
    public static class SerializeHelper
    {
        private class FieldContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = new List<MemberInfo>();
                HashSet<string> names = new HashSet<string>();
                for (Type type = objectType; type != null && type != typeof(object); type = type.BaseType)
                {
                    FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                    List<MemberInfo> own = new List<MemberInfo>();
                    foreach (FieldInfo field in fields)
                    {
                        if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false)
                            || !(field.IsPublic || field.IsDefined(typeof(SerializeField), false)) || !names.Add(field.Name))
                        {
                            continue;
                        }
                        own.Add(field);
                    }
                    members.InsertRange(0, own);
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }

        private static JsonSerializerSettings s_Settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            Formatting = Formatting.Indented,
        };

        private static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, s_Settings);
        }

        /// <summary>
        /// Writes obj as JSON to path (folders made), through a temporary file so a crash can't leave half a file.
        /// </summary>
        public static void SerializeJson(string path, object obj, bool encry)
        {
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            string temp = path + ".tmp";
            File.WriteAllText(temp, JsonConvert.SerializeObject(obj, s_Settings));
            File.Move(temp, path, true);
        }

        /// <summary>
        /// Reads path as JSON; default (null) with a warning when the file doesn't exist.
        /// </summary>
        public static T DeserializeJson<T>(string path, bool encry)
        {
            if (!File.Exists(path))
            {
                Log.w("SerializeHelper: no file " + path);
                return default(T);
            }
            return FromJson<T>(File.ReadAllText(path));
        }

        /// <summary>
        /// Reads a JSON file under the streaming assets folder; default (null) with an error when it is missing.
        /// </summary>
        public static T DeserializeJsonRelativePath<T>(string relativePath, bool encry)
        {
            string path = Path.Combine(Application.streamingAssetsPath, relativePath);
            if (!File.Exists(path))
            {
                Log.e("SerializeHelper: missing streaming asset " + relativePath);
                return default(T);
            }
            return FromJson<T>(File.ReadAllText(path));
        }
    }
}
