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
            typeof(Transform)
        };

        [NonSerialized] internal string m_Name = "";
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] private readonly int m_InstanceId = ++s_NextInstanceId;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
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

        // Only game objects are destroyed here: at once marked, at the end of the frame removed.
        public static void Destroy(GameObject go)
        {
            // Only a GameObject can be passed here, unlike Unity, whose Destroy takes any Object,
            // components included. Here the object, its components and its children all compare
            // equal to null straight away. Unity instead keeps them non-null until the end of the
            // current frame.
            if (IsNull(go))
            {
                return;
            }
            MarkDestroyed(go);
            if (!go.m_IsAsset)
            {
                Engine.QueueDestroy(go);
            }
        }

        // There is only the one scene, never unloaded: nothing to keep.
        public static void DontDestroyOnLoad(Object target)
        {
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

        // ---- search ----

        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (T c in FindLive<T>())
            {
                if (c.m_GameObject.activeInHierarchy)
                {
                    return c;
                }
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return FindLive<T>().FindAll(c => c.m_GameObject.activeInHierarchy).ToArray();
        }

        // ---- Instantiate ----

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, true);
        }

        private static Object CloneObject(Object original, Transform parent, bool hasParent)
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

            // Without a parent the copy is placed where the original is in the world; under one, locally.
            Transform t = copy.m_Transform;
            if (!hasParent)
            {
                t.m_LocalPosition = sourceGo.m_Transform.position;
                t.m_LocalRotation = sourceGo.m_Transform.rotation;
            }
            if (parent is not null)
            {
                t.SetParent(parent, false);
            }
            else
            {
                Engine.PutInScene(copy);
            }
            return original is GameObject ? copy : (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject dst = new GameObject(src.m_Name, true);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.m_Layer = src.m_Layer;
            dst.m_Tag = src.m_Tag;
            map[src] = dst;
            map[src.m_Transform] = dst.m_Transform;
            dst.m_Transform.m_LocalPosition = src.m_Transform.m_LocalPosition;
            dst.m_Transform.m_LocalRotation = src.m_Transform.m_LocalRotation;
            dst.m_Transform.m_LocalScale = src.m_Transform.m_LocalScale;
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
            if (t.IsValueType || value is string)
            {
                return value;
            }
            if (depth > 10)
            {
                return null;
            }
            Events.UnityEventBase unityEvent = value as Events.UnityEventBase;
            if (unityEvent is not null)
            {
                // A UnityEvent comes out as a new, empty instance, so its persistent listeners are
                // not carried to the copy. Unity's Instantiate copies those serialized listeners.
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
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) ||
                typeof(Events.UnityEventBase).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            }
            return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) &&
                   t.IsDefined(typeof(SerializableAttribute), false);
        }
    }
}
