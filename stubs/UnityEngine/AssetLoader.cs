// Stand-in for the Unity engine's asset import: builds prefabs and ScriptableObjects from the JSON files under src/Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class AssetLoader
    {
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        private static readonly Dictionary<(Type, string), MemberInfo> s_Members = new Dictionary<(Type, string), MemberInfo>();

        // One file being read: references by path are resolved once the whole tree exists.
        private class Context
        {
            public string file;
            public GameObject root;
            public readonly List<Action> fixups = new List<Action>();

            public InvalidDataException Error(string key, string message)
            {
                return new InvalidDataException(file + ": key \"" + key + "\": " + message);
            }
        }

        internal static GameObject LoadPrefab(string file)
        {
            Context ctx = new Context { file = file };
            using (JsonDocument doc = Parse(file))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object)
                {
                    throw ctx.Error("", "a prefab must be a JSON object");
                }
                ctx.root = new GameObject(Path.GetFileNameWithoutExtension(file), true);
                ReadObject(ctx, ctx.root, doc.RootElement, null);
                for (int i = 0; i < ctx.fixups.Count; i++)
                {
                    ctx.fixups[i]();
                }
            }
            return ctx.root;
        }

        internal static ScriptableObject LoadScriptableObject(string file)
        {
            Context ctx = new Context { file = file };
            using (JsonDocument doc = Parse(file))
            {
                JsonElement e = doc.RootElement;
                JsonElement typeName;
                if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty("$type", out typeName))
                {
                    throw ctx.Error("$type", "an asset must be a JSON object with \"$type\"");
                }
                Type type = ResolveType(ctx, "$type", typeName);
                if (!typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    throw ctx.Error("$type", type.FullName + " is not a ScriptableObject");
                }
                ScriptableObject asset = (ScriptableObject)Object.CreateInstance(type);
                asset.name = Path.GetFileNameWithoutExtension(file);
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    if (p.Name != "$type")
                    {
                        SetMember(ctx, asset, p.Name, p.Value, null);
                    }
                }
                FillDefaults(asset);
                return asset;
            }
        }

        private static JsonDocument Parse(string file)
        {
            try
            {
                return JsonDocument.Parse(File.ReadAllBytes(file));
            }
            catch (JsonException e)
            {
                throw new InvalidDataException(file + ": bad JSON: " + e.Message, e);
            }
        }

        // Reads an object's "$" properties, components and children; other keys set the carried component's fields.
        private static void ReadObject(Context ctx, GameObject go, JsonElement e, Component carried)
        {
            foreach (JsonProperty p in e.EnumerateObject())
            {
                JsonElement v = p.Value;
                switch (p.Name)
                {
                    case "$name":
                        go.name = ReadString(ctx, p.Name, v);
                        break;
                    case "$active":
                        go.SetActive((bool)ReadValue(ctx, typeof(bool), v, go, p.Name, null));
                        break;
                    case "$layer":
                        go.layer = (int)ReadValue(ctx, typeof(int), v, go, p.Name, null);
                        break;
                    case "$tag":
                        go.tag = ReadString(ctx, p.Name, v);
                        break;
                    case "$position":
                        go.transform.localPosition = (Vector3)ReadValue(ctx, typeof(Vector3), v, go, p.Name, null);
                        break;
                    case "$scale":
                        go.transform.localScale = (Vector3)ReadValue(ctx, typeof(Vector3), v, go, p.Name, null);
                        break;
                    case "$components":
                        foreach (JsonElement c in ReadArray(ctx, p.Name, v))
                        {
                            ReadComponent(ctx, go, c);
                        }
                        break;
                    case "$children":
                        foreach (JsonElement c in ReadArray(ctx, p.Name, v))
                        {
                            if (c.ValueKind != JsonValueKind.Object)
                            {
                                throw ctx.Error(p.Name, "a child must be a JSON object");
                            }
                            ReadObject(ctx, CreateChild(go, "GameObject"), c, null);
                        }
                        break;
                    case "$type":
                        if (carried == null)
                        {
                            throw ctx.Error(p.Name, "an object has no \"$type\" (put components in \"$components\")");
                        }
                        break;
                    default:
                        if (carried == null || p.Name.StartsWith("$"))
                        {
                            throw ctx.Error(p.Name, "unknown key on object \"" + go.name + "\"");
                        }
                        SetMember(ctx, carried, p.Name, v, go);
                        break;
                }
            }
        }

        private static void ReadComponent(Context ctx, GameObject go, JsonElement e)
        {
            JsonElement typeName;
            if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty("$type", out typeName))
            {
                throw ctx.Error("$components", "each component of \"" + go.name + "\" needs \"$type\"");
            }
            Type type = ResolveType(ctx, "$type", typeName);
            Component c = AddComponent(ctx, go, type);
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name == "$type")
                {
                    continue;
                }
                if (p.Name.StartsWith("$"))
                {
                    throw ctx.Error(p.Name, "unknown key on component " + type.FullName);
                }
                SetMember(ctx, c, p.Name, p.Value, go);
            }
            FillDefaults(c);
        }

        private static Component AddComponent(Context ctx, GameObject go, Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                throw ctx.Error("$type", type.FullName + " is not a component that can be added");
            }
            // A Transform field given a child object refers to that object's own transform.
            return type == typeof(Transform) ? go.transform : go.AddComponent(type);
        }

        private static GameObject CreateChild(GameObject parent, string name)
        {
            GameObject child = new GameObject(name, true);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        private static Type ResolveType(Context ctx, string key, JsonElement e)
        {
            string name = ReadString(ctx, key, e);
            Type type;
            if (!s_Types.TryGetValue(name, out type))
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(name);
                    if (type != null)
                    {
                        break;
                    }
                }
                if (type == null)
                {
                    throw ctx.Error(key, "no type named " + name + " in the loaded assemblies");
                }
                s_Types[name] = type;
            }
            return type;
        }

        // ---- fields ----

        private static void SetMember(Context ctx, object target, string key, JsonElement v, GameObject owner)
        {
            MemberInfo member = FindMember(target.GetType(), key);
            // Unity's serializer silently drops data for fields a type no longer has. Here an
            // unknown key stops the load with an error that names the file and the key.
            if (member == null)
            {
                throw ctx.Error(key, "unknown key: " + target.GetType().FullName + " has no serialized field of that name");
            }
            FieldInfo field = member as FieldInfo;
            if (field != null)
            {
                object value = ReadValue(ctx, field.FieldType, v, owner, key, x => field.SetValue(target, x));
                field.SetValue(target, value);
            }
            else
            {
                PropertyInfo property = (PropertyInfo)member;
                object value = ReadValue(ctx, property.PropertyType, v, owner, key, x => property.SetValue(target, x));
                property.SetValue(target, value);
            }
        }

        // A serialized field (public, or with [SerializeField], base classes included), or for engine types
        // also a public settable property.
        private static MemberInfo FindMember(Type type, string key)
        {
            MemberInfo result;
            if (s_Members.TryGetValue((type, key), out result))
            {
                return result;
            }
            for (Type t = type; t != null && result == null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                              BindingFlags.DeclaredOnly);
                if (f != null && IsSerialized(f))
                {
                    result = f;
                }
                else if (t.Assembly == typeof(Object).Assembly)
                {
                    PropertyInfo p = t.GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                    if (p != null && p.GetSetMethod() != null)
                    {
                        result = p;
                    }
                }
            }
            s_Members[(type, key)] = result;
            return result;
        }

        private static bool IsSerialized(FieldInfo f)
        {
            // Unity also skips fields whose type it cannot serialize, such as a Dictionary. Here
            // only the field's modifiers and attributes decide, so ReadValue meets every field
            // type.
            return !f.IsStatic && !f.IsLiteral && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) &&
                   (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        // Reads a JSON value as the declared type. A reference by path is resolved later through "late";
        // the value returned now is then null.
        private static object ReadValue(Context ctx, Type type, JsonElement v, GameObject owner, string key, Action<object> late)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                return ReadReference(ctx, type, v, owner, key, late);
            }
            if (type == typeof(string))
            {
                return ReadString(ctx, key, v);
            }
            if (type == typeof(bool))
            {
                if (v.ValueKind != JsonValueKind.True && v.ValueKind != JsonValueKind.False)
                {
                    throw ctx.Error(key, "expected true or false");
                }
                return v.GetBoolean();
            }
            // Unity stores an enum as its integer value. Here it is read from a JSON string by
            // Enum.Parse, which takes a member name and also a number written as a string, such as
            // "2".
            if (type.IsEnum)
            {
                try
                {
                    return Enum.Parse(type, ReadString(ctx, key, v));
                }
                catch (ArgumentException)
                {
                    throw ctx.Error(key, "\"" + v + "\" is not a value of " + type.Name);
                }
            }
            if (type.IsPrimitive)
            {
                if (v.ValueKind != JsonValueKind.Number)
                {
                    throw ctx.Error(key, "expected a number");
                }
                try
                {
                    if (type == typeof(float) || type == typeof(double))
                    {
                        return Convert.ChangeType(v.GetDouble(), type);
                    }
                    return Convert.ChangeType(v.GetInt64(), type);
                }
                catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
                {
                    throw ctx.Error(key, v + " does not fit a " + type.Name);
                }
            }
            if (type.IsArray)
            {
                List<JsonElement> items = ReadArray(ctx, key, v);
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    int index = i;
                    array.SetValue(ReadValue(ctx, type.GetElementType(), items[i], owner, key, x => array.SetValue(x, index)), i);
                }
                return array;
            }
            if (type.IsValueType && v.ValueKind == JsonValueKind.Array)
            {
                return ReadStructArray(ctx, type, v, owner, key);
            }
            if (v.ValueKind != JsonValueKind.Object || type.IsAbstract || type.IsInterface)
            {
                throw ctx.Error(key, "cannot read " + v.ValueKind + " as " + type.FullName);
            }
            // A [Serializable] class or a struct given as an object: its fields by name.
            object instance = Object.CreateInstance(type);
            foreach (JsonProperty p in v.EnumerateObject())
            {
                SetMember(ctx, instance, p.Name, p.Value, owner);
            }
            FillDefaults(instance);
            return instance;
        }

        // A struct written as [a, b, ...]: its instance fields in declaration order (vectors, colours, Vector2Int).
        private static object ReadStructArray(Context ctx, Type type, JsonElement v, GameObject owner, string key)
        {
            List<FieldInfo> fields = new List<FieldInfo>(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
            fields.Sort((a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
            List<JsonElement> items = ReadArray(ctx, key, v);
            if (items.Count > fields.Count)
            {
                throw ctx.Error(key, "too many numbers for a " + type.Name);
            }
            object boxed = Activator.CreateInstance(type);
            for (int i = 0; i < items.Count; i++)
            {
                fields[i].SetValue(boxed, ReadValue(ctx, fields[i].FieldType, items[i], owner, key, null));
            }
            return boxed;
        }

        // Object references: "@Name" is an asset; a string is a path in this prefab ("" = root, resolved
        // after the tree is built); an object {...} makes a child named after the field carrying the component.
        private static object ReadReference(Context ctx, Type type, JsonElement v, GameObject owner, string key, Action<object> late)
        {
            if (v.ValueKind == JsonValueKind.String)
            {
                string s = v.GetString();
                if (s.StartsWith("@"))
                {
                    Object asset = Resources.Load(s.Substring(1), type);
                    if (asset == null)
                    {
                        throw ctx.Error(key, "no asset " + s + " of type " + type.Name + " under Resources");
                    }
                    return asset;
                }
                if (ctx.root == null || late == null)
                {
                    throw ctx.Error(key, "a path reference (\"" + s + "\") is only possible inside a prefab");
                }
                ctx.fixups.Add(() => late(ResolvePath(ctx, type, s, key)));
                return null;
            }
            if (v.ValueKind != JsonValueKind.Object || owner == null ||
                (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)))
            {
                throw ctx.Error(key, "expected \"@AssetName\", a path string or a child object for a " + type.Name);
            }
            GameObject child = CreateChild(owner, key.StartsWith("m_") ? key.Substring(2) : key);
            Component carried = null;
            if (type != typeof(GameObject))
            {
                Type componentType = type;
                JsonElement typeName;
                if (v.TryGetProperty("$type", out typeName))
                {
                    componentType = ResolveType(ctx, key, typeName);
                    if (!type.IsAssignableFrom(componentType))
                    {
                        throw ctx.Error(key, componentType.FullName + " is not a " + type.FullName);
                    }
                }
                carried = AddComponent(ctx, child, componentType);
            }
            ReadObject(ctx, child, v, carried);
            if (carried != null)
            {
                FillDefaults(carried);
                return carried;
            }
            return child;
        }

        private static object ResolvePath(Context ctx, Type type, string path, string key)
        {
            Transform t = path.Length == 0 ? ctx.root.transform : ctx.root.transform.Find(path);
            if (t == null)
            {
                throw ctx.Error(key, "no object at path \"" + path + "\"");
            }
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                return t.gameObject;
            }
            Component c = t.gameObject.GetComponent(type);
            if (c == null)
            {
                throw ctx.Error(key, "the object at path \"" + path + "\" has no " + type.Name);
            }
            return c;
        }

        // As the engine's serializer: serialized strings and arrays are never null.
        private static void FillDefaults(object target)
        {
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                                    BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f) || f.GetValue(target) != null)
                    {
                        continue;
                    }
                    // Unity's serializer also gives empty lists and new instances to null
                    // [Serializable] class fields. Here only strings and arrays are filled, and
                    // other null serialized fields stay null.
                    if (f.FieldType == typeof(string))
                    {
                        f.SetValue(target, "");
                    }
                    else if (f.FieldType.IsArray)
                    {
                        f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    }
                }
            }
        }

        private static string ReadString(Context ctx, string key, JsonElement v)
        {
            if (v.ValueKind != JsonValueKind.String)
            {
                throw ctx.Error(key, "expected a string");
            }
            return v.GetString();
        }

        private static List<JsonElement> ReadArray(Context ctx, string key, JsonElement v)
        {
            if (v.ValueKind != JsonValueKind.Array)
            {
                throw ctx.Error(key, "expected a JSON array");
            }
            return new List<JsonElement>(v.EnumerateArray());
        }
    }
}
