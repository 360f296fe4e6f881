// Stand-in for the Unity engine's base object (UnityEngine.Object): identity, destruction, search and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceId;
        private static readonly Dictionary<Type, IList> s_LiveByType = new Dictionary<Type, IList>();
        private static readonly Dictionary<Type, FieldInfo[]> s_CopyFields = new Dictionary<Type, FieldInfo[]>();
        private static readonly HashSet<Type> s_CoreTypes = new HashSet<Type>
        {
            typeof(Object), typeof(GameObject), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour),
            typeof(Transform), typeof(RectTransform)
        };

        [NonSerialized] internal string m_Name = "";
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] internal bool m_Removed;
        [NonSerialized] private readonly int m_InstanceId = ++s_NextInstanceId;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public int GetInstanceID()
        {
            return m_InstanceId;
        }

        public override string ToString()
        {
            return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o is null && other is not null)
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        internal static bool IsDestroyed(Object o)
        {
            return IsNull(o);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        // ---- destruction ----

        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go is not null)
            {
                MarkDestroyed(go);
                if (!go.m_IsAsset)
                {
                    Engine.QueueDestroy(go);
                }
                return;
            }
            Component c = obj as Component;
            if (c is not null)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                }
                c.m_Destroyed = true;
                Unregister(c);
                if (!c.m_GameObject.m_IsAsset)
                {
                    Engine.QueueDestroy(c);
                }
                else
                {
                    c.m_GameObject.m_Components.Remove(c);
                }
                return;
            }
            obj.m_Destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go is null && target is Component)
            {
                go = ((Component)target).gameObject;
            }
            if (go is not null)
            {
                go.transform.root.gameObject.m_DontDestroyOnLoad = true;
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            for (int i = 0; i < go.m_Components.Count; i++)
            {
                Component c = go.m_Components[i];
                c.m_Destroyed = true;
                Unregister(c);
            }
            List<Transform> children = go.m_Transform.m_Children;
            for (int i = 0; i < children.Count; i++)
            {
                MarkDestroyed(children[i].m_GameObject);
            }
        }

        // ---- live component registry ----

        internal static void Register(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
            {
                IList list;
                if (!s_LiveByType.TryGetValue(t, out list))
                {
                    list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(t));
                    s_LiveByType.Add(t, list);
                }
                list.Add(c);
            }
        }

        internal static void Unregister(Component c)
        {
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
            {
                IList list;
                if (s_LiveByType.TryGetValue(t, out list))
                {
                    list.Remove(c);
                }
            }
        }

        // The engine's own list of every live scene component of type T (subclasses included), in creation
        // order. Includes disabled and inactive ones. Do not modify it.
        internal static List<T> FindLive<T>() where T : Component
        {
            IList list;
            if (!s_LiveByType.TryGetValue(typeof(T), out list))
            {
                list = new List<T>();
                s_LiveByType.Add(typeof(T), list);
            }
            return (List<T>)list;
        }

        internal static void SendMessageTo(GameObject go, string method, object arg)
        {
            Engine.SendMessage(go, method, arg, false);
        }

        // ---- search ----

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            if (typeof(Component).IsAssignableFrom(type))
            {
                IList list;
                if (s_LiveByType.TryGetValue(type, out list))
                {
                    foreach (Component c in list)
                    {
                        if (c.m_GameObject.activeInHierarchy)
                        {
                            return c;
                        }
                    }
                }
                return null;
            }
            if (type == typeof(GameObject))
            {
                foreach (GameObject go in Engine.AllSceneObjects())
                {
                    if (go.activeInHierarchy)
                    {
                        return go;
                    }
                }
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            if (typeof(Component).IsAssignableFrom(typeof(T)))
            {
                IList list;
                if (s_LiveByType.TryGetValue(typeof(T), out list))
                {
                    foreach (Component c in list)
                    {
                        if (c.m_GameObject.activeInHierarchy)
                        {
                            result.Add((T)(object)c);
                        }
                    }
                }
            }
            else if (typeof(T) == typeof(GameObject))
            {
                foreach (GameObject go in Engine.AllSceneObjects())
                {
                    if (go.activeInHierarchy)
                    {
                        result.Add((T)(object)go);
                    }
                }
            }
            return result.ToArray();
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original)
        {
            return CloneObject(original, null, false, false);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, null, false, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, true, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)CloneObject(original, parent, true, worldPositionStays);
        }

        private static Object CloneObject(Object original, Transform parent, bool hasParent, bool worldPositionStays)
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject sourceGo = original as GameObject;
            if (sourceGo is null && original is Component)
            {
                sourceGo = ((Component)original).m_GameObject;
            }
            if (sourceGo is null)
            {
                Object plain = (Object)CreateInstance(original.GetType());
                map[original] = plain;
                CopyFields(original, plain, map, 0);
                plain.m_Name = original.m_Name + "(Clone)";
                return plain;
            }

            GameObject copy = CloneTree(sourceGo, map);
            foreach (KeyValuePair<object, object> pair in map)
            {
                Component src = pair.Key as Component;
                if (src is not null && !(src is Transform))
                {
                    CopyFields(src, pair.Value, map, 0);
                }
            }
            copy.m_Name = sourceGo.m_Name + "(Clone)";

            Transform t = copy.m_Transform;
            Transform srcT = sourceGo.m_Transform;
            if (!hasParent || worldPositionStays)
            {
                t.m_LocalPosition = srcT.position;
                t.m_LocalRotation = srcT.rotation;
            }
            if (hasParent && parent is not null)
            {
                t.SetParent(parent, worldPositionStays);
            }
            else
            {
                Engine.PutInScene(copy);
            }
            return original is GameObject ? copy : (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.m_Name, true, src.m_Transform.GetType());
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.m_Layer = src.m_Layer;
            dst.m_Tag = src.m_Tag;
            map[src] = dst;
            map[src.m_Transform] = dst.m_Transform;
            dst.m_Transform.CopyLocalsFrom(src.m_Transform);
            for (int i = 0; i < src.m_Components.Count; i++)
            {
                Component c = src.m_Components[i];
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component nc = (Component)CreateInstance(c.GetType());
                nc.m_GameObject = dst;
                Behaviour b = c as Behaviour;
                if (b is not null)
                {
                    ((Behaviour)nc).m_Enabled = b.m_Enabled;
                }
                dst.m_Components.Add(nc);
                map[c] = nc;
            }
            List<Transform> children = src.m_Transform.m_Children;
            for (int i = 0; i < children.Count; i++)
            {
                if (children[i].m_GameObject.m_Destroyed)
                {
                    continue;
                }
                GameObject child = CloneTree(children[i].m_GameObject, map);
                child.m_Transform.m_Parent = dst.m_Transform;
                dst.m_Transform.m_Children.Add(child.m_Transform);
            }
            return dst;
        }

        internal static object CreateInstance(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(type);
            }
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            FieldInfo[] fields = GetCopyFields(src.GetType());
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i].SetValue(dst, CopyValue(fields[i].GetValue(src), map, depth));
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map, int depth)
        {
            if (value is null)
            {
                return null;
            }
            Object uo = value as Object;
            if (!ReferenceEquals(uo, null))
            {
                object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal)
            {
                return value;
            }
            if (depth > 10)
            {
                return null;
            }
            if (t.IsValueType)
            {
                if (t.Assembly != typeof(Object).Assembly && t.Assembly != typeof(object).Assembly)
                {
                    CopyFields(value, value, map, depth + 1);
                }
                return value;
            }
            Events.UnityEventBase unityEvent = value as Events.UnityEventBase;
            if (unityEvent is not null)
            {
                return CreateInstance(t);
            }
            Array array = value as Array;
            if (array is not null)
            {
                Array newArray = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    newArray.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return newArray;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)value;
                IList newList = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < list.Count; i++)
                {
                    newList.Add(CopyValue(list[i], map, depth + 1));
                }
                return newList;
            }
            object copy = CreateInstance(t);
            CopyFields(value, copy, map, depth + 1);
            return copy;
        }

        private static FieldInfo[] GetCopyFields(Type type)
        {
            FieldInfo[] result;
            if (s_CopyFields.TryGetValue(type, out result))
            {
                return result;
            }
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t is not null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                if (s_CoreTypes.Contains(t))
                {
                    continue;
                }
                bool engineType = t.Assembly == typeof(Object).Assembly;
                FieldInfo[] declared = t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                                   BindingFlags.DeclaredOnly);
                foreach (FieldInfo f in declared)
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral)
                    {
                        continue;
                    }
                    if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                    {
                        continue;
                    }
                    if (!IsSerializableType(f.FieldType))
                    {
                        continue;
                    }
                    fields.Add(f);
                }
            }
            result = fields.ToArray();
            s_CopyFields.Add(type, result);
            return result;
        }

        private static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType)
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0]);
            }
            return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) &&
                   t.IsDefined(typeof(SerializableAttribute), false);
        }
    }
}
