// Stand-in for the Unity engine's player loop (life cycle, frame steps, coroutines) and Time, driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class MessageMethod
        {
            public MethodInfo method;
            public int paramCount;
        }

        private static readonly List<GameObject> s_Roots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_PendingStarts = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<GameObject> s_DestroyQueue = new List<GameObject>();
        private static readonly Dictionary<(Type, string, bool), MessageMethod> s_Methods =
            new Dictionary<(Type, string, bool), MessageMethod>();

        public static List<GameObject> rootObjects
        {
            get { return s_Roots.FindAll(go => !go.m_Destroyed); }
        }

        public static void Reset()
        {
            for (int pass = 0; pass < 10 && (s_Roots.Count > 0 || s_DestroyQueue.Count > 0); pass++)
            {
                foreach (GameObject go in s_Roots.ToArray())
                {
                    Object.Destroy(go);
                }
                ProcessDestroys();
            }
            s_Roots.Clear();
            s_PendingStarts.Clear();
            s_Coroutines.Clear();
            s_DestroyQueue.Clear();
            Input.Reset();
            Time.Reset();
        }

        public static void SetDataPath(string dir)
        {
            Directory.CreateDirectory(dir);
            Application.s_PersistentDataPath = dir;
            PlayerPrefs.Load();
        }

        /// <summary>
        /// Each call is one frame. Physics is stepped once with the scaled delta, and no
        /// FixedUpdate message is ever sent. Unity, by contrast, runs FixedUpdate and physics at a
        /// fixed timestep, which can happen several times or not at all in a frame.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            RunStarts();
            Physics2D.Simulate(Time.deltaTime);
            RunStarts();
            RunUpdates(false);
            RunCoroutines();
            RunUpdates(true);
            ProcessDestroys();
        }

        public static void SendFocus(bool hasFocus)
        {
            Broadcast("OnApplicationFocus", hasFocus);
        }

        public static void SendQuit()
        {
            Broadcast("OnApplicationQuit", null);
        }

        public static void PressKey(KeyCode key)
        {
            Input.PressKey(key);
        }

        public static void SetPointer(bool down, Vector2 screenPosition)
        {
            Input.SetPointer(down, screenPosition);
        }

        // ---- scene membership and activation ----

        internal static void PutInScene(GameObject go)
        {
            AddToScene(go);
            if (go.m_Transform.m_Parent is null)
            {
                AddRoot(go);
            }
            Activate(go);
        }

        internal static void AddRoot(GameObject go)
        {
            if (!go.m_IsAsset && !s_Roots.Contains(go))
            {
                s_Roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_Roots.Remove(go);
        }

        internal static List<GameObject> roots
        {
            get { return s_Roots; }
        }

        // Makes an object built outside the scene (and its children) a scene object: its components become live.
        internal static void AddToScene(GameObject go)
        {
            if (go.m_IsAsset)
            {
                go.m_IsAsset = false;
                foreach (Component c in go.m_Components)
                {
                    if (!(c is Transform) && !c.m_Destroyed)
                    {
                        Object.Register(c);
                    }
                }
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                AddToScene(child.m_GameObject);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (go.m_IsAsset || go.m_Destroyed || !go.activeInHierarchy)
            {
                return;
            }
            List<Component> components = go.m_Components;
            for (int i = 0; i < components.Count; i++)
            {
                MonoBehaviour mb = components[i] as MonoBehaviour;
                if (mb is not null)
                {
                    ActivateComponent(mb);
                    if (!go.activeInHierarchy)
                    {
                        return;
                    }
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (child.m_Parent == go.m_Transform)
                {
                    Activate(child.m_GameObject);
                }
            }
        }

        internal static void ActivateComponent(MonoBehaviour mb)
        {
            if (mb.m_Destroyed)
            {
                return;
            }
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.m_Destroyed || !mb.m_Enabled || mb.m_EnabledState || !mb.m_GameObject.activeInHierarchy)
            {
                return;
            }
            mb.m_EnabledState = true;
            Call(mb, "OnEnable", null);
            if (!mb.m_Started && !mb.m_StartPending)
            {
                mb.m_StartPending = true;
                s_PendingStarts.Add(mb);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            List<Component> components = go.m_Components;
            for (int i = 0; i < components.Count; i++)
            {
                MonoBehaviour mb = components[i] as MonoBehaviour;
                if (mb is not null)
                {
                    DisableComponent(mb);
                    StopCoroutines(mb);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                Deactivate(child.m_GameObject);
            }
        }

        private static void DisableComponent(MonoBehaviour mb)
        {
            if (mb.m_EnabledState)
            {
                mb.m_EnabledState = false;
                Call(mb, "OnDisable", null);
            }
        }

        internal static void OnEnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_GameObject.m_IsAsset || mb.m_Destroyed)
            {
                return;
            }
            if (mb.m_Enabled)
            {
                if (mb.m_GameObject.activeInHierarchy)
                {
                    ActivateComponent(mb);
                }
            }
            else
            {
                DisableComponent(mb);
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(GameObject go)
        {
            s_DestroyQueue.Add(go);
        }

        private static void ProcessDestroys()
        {
            while (s_DestroyQueue.Count > 0)
            {
                GameObject[] batch = s_DestroyQueue.ToArray();
                s_DestroyQueue.Clear();
                foreach (GameObject go in batch)
                {
                    DestroyGameObjectNow(go);
                }
            }
        }

        private static void DestroyGameObjectNow(GameObject go)
        {
            if (go.m_Removed)
            {
                return;
            }
            DestroyTree(go);
            Transform parent = go.m_Transform.m_Parent;
            if (parent is not null)
            {
                parent.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
            }
            s_Roots.Remove(go);
        }

        private static void DestroyTree(GameObject go)
        {
            go.m_Removed = true;
            List<Component> components = go.m_Components;
            for (int i = 0; i < components.Count; i++)
            {
                Component c = components[i];
                c.m_Destroyed = true;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb is not null)
                {
                    DisableComponent(mb);
                    StopCoroutines(mb);
                    if (mb.m_Awoken)
                    {
                        Call(mb, "OnDestroy", null);
                    }
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                child.m_GameObject.m_Destroyed = true;
                DestroyTree(child.m_GameObject);
            }
        }

        // ---- frame phases ----

        private static void RunStarts()
        {
            while (s_PendingStarts.Count > 0)
            {
                MonoBehaviour[] batch = s_PendingStarts.ToArray();
                s_PendingStarts.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.m_StartPending = false;
                    if (!mb.m_Destroyed && !mb.m_Started && mb.m_EnabledState)
                    {
                        mb.m_Started = true;
                        Call(mb, "Start", null);
                    }
                }
            }
        }

        private static void RunUpdates(bool late)
        {
            foreach (MonoBehaviour mb in Object.FindLive<MonoBehaviour>().ToArray())
            {
                if (mb.m_Started && mb.m_EnabledState && !mb.m_Destroyed)
                {
                    MessageMethod m = FindMethod(mb.GetType(), late ? "LateUpdate" : "Update", false);
                    if (m is not null)
                    {
                        Invoke(mb, m, null);
                    }
                }
            }
        }

        private static void Broadcast(string method, object arg)
        {
            foreach (MonoBehaviour mb in Object.FindLive<MonoBehaviour>().ToArray())
            {
                if (mb.m_EnabledState && !mb.m_Destroyed)
                {
                    Call(mb, method, arg);
                }
            }
        }

        // ---- coroutines ----

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (owner.m_Destroyed || owner.m_GameObject.m_IsAsset || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.m_GameObject.m_Name +
                               "' is inactive!");
                return;
            }
            Coroutine co = new Coroutine(owner, routine);
            s_Coroutines.Add(co);
            Advance(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner == (object)owner)
                {
                    co.m_Done = true;
                }
            }
        }

        // Runs the routine to its next yield: null waits a frame, WaitForSeconds that long in scaled time.
        private static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                co.m_Done = true;
                return;
            }
            // Any yielded value other than WaitForSeconds waits exactly one frame here. That
            // includes a nested IEnumerator or a Coroutine, whereas Unity waits for a nested
            // routine to finish before resuming.
            co.m_YieldFrame = Time.frameCount;
            WaitForSeconds wait = co.m_Routine.Current as WaitForSeconds;
            co.m_ResumeTime = wait is not null ? Time.time + wait.m_Seconds : 0f;
        }

        private static void RunCoroutines()
        {
            int count = s_Coroutines.Count;
            for (int i = 0; i < count; i++)
            {
                Coroutine co = s_Coroutines[i];
                if (!co.m_Done && Time.frameCount > co.m_YieldFrame && Time.time >= co.m_ResumeTime)
                {
                    Advance(co);
                }
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ---- messages ----

        // To every live script on the object that has the method.
        internal static void SendMessage(GameObject go, string method, object arg)
        {
            if (Object.IsNull(go) || go.m_IsAsset || !go.activeInHierarchy)
            {
                return;
            }
            // If no script has the method, nothing happens and nothing is logged. Unity's
            // SendMessage, with its default options, logs an error when there is no receiver.
            List<Component> components = go.m_Components;
            for (int i = 0; i < components.Count; i++)
            {
                MonoBehaviour mb = components[i] as MonoBehaviour;
                if (mb is not null && !mb.m_Destroyed)
                {
                    Call(mb, method, arg);
                }
            }
        }

        private static void Call(MonoBehaviour mb, string method, object arg)
        {
            MessageMethod m = FindMethod(mb.GetType(), method, arg is not null);
            if (m is not null)
            {
                Invoke(mb, m, arg);
            }
        }

        private static void Invoke(MonoBehaviour mb, MessageMethod m, object arg)
        {
            try
            {
                m.method.Invoke(mb, m.paramCount == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        // Finds a message method by name on the class or its bases (private ones included), as the engine does.
        private static MessageMethod FindMethod(Type type, string name, bool hasArg)
        {
            MessageMethod result;
            (Type, string, bool) key = (type, name, hasArg);
            if (s_Methods.TryGetValue(key, out result))
            {
                return result;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                       BindingFlags.DeclaredOnly;
            for (Type t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo best = null;
                int bestCount = -1;
                foreach (MethodInfo mi in t.GetMethods(flags))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    int count = mi.GetParameters().Length;
                    if (count > 1)
                    {
                        continue;
                    }
                    if (best is null || count == (hasArg ? 1 : 0))
                    {
                        best = mi;
                        bestCount = count;
                    }
                }
                if (best is not null)
                {
                    result = new MessageMethod { method = best, paramCount = bestCount };
                    break;
                }
            }
            s_Methods.Add(key, result);
            return result;
        }
    }

    public static class Time
    {
        private static float s_TimeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// Unity caps deltaTime at Time.maximumDeltaTime, but here the host's delta is used
        /// uncapped. realtimeSinceStartup also grows by that delta rather than by wall-clock time.
        /// </summary>
        internal static void Advance(float rawDeltaTime)
        {
            frameCount++;
            unscaledDeltaTime = rawDeltaTime;
            unscaledTime += rawDeltaTime;
            realtimeSinceStartup += rawDeltaTime;
            deltaTime = rawDeltaTime * s_TimeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            s_TimeScale = 1f;
            time = 0;
            deltaTime = 0;
            unscaledTime = 0;
            unscaledDeltaTime = 0;
            realtimeSinceStartup = 0;
            frameCount = 0;
        }
    }
}
