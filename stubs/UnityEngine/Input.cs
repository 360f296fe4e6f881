// Stand-in for the Unity engine's Input and KeyCode (UnityEngine): keys and the pointer fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        private static bool s_PointerDown;
        private static Vector2 s_PointerPosition;
        private static bool s_FramePointerDown;
        private static bool s_PointerReleased;
        private static Vector3 s_MousePosition;

        internal static void PressKey(KeyCode key)
        {
            s_PendingKeys.Add(key);
        }

        internal static void SetPointer(bool down, Vector2 position)
        {
            s_PointerDown = down;
            s_PointerPosition = position;
        }

        // A pressed key is down for one frame; the pointer's state and position hold for the whole frame.
        internal static void BeginFrame()
        {
            s_KeysDown.Clear();
            s_KeysDown.UnionWith(s_PendingKeys);
            s_PendingKeys.Clear();

            s_PointerReleased = !s_PointerDown && s_FramePointerDown;
            s_FramePointerDown = s_PointerDown;
            s_MousePosition = s_PointerPosition;
        }

        internal static void Reset()
        {
            s_PendingKeys.Clear();
            s_KeysDown.Clear();
            s_PointerDown = false;
            s_FramePointerDown = false;
            s_PointerReleased = false;
            s_PointerPosition = Vector2.zero;
            s_MousePosition = Vector3.zero;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_KeysDown.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_FramePointerDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_PointerReleased;
        }

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }
    }

    // The keys the game and the host's key command use.
    public enum KeyCode
    {
        Escape = 27,
        F1 = 282,
        F2 = 283
    }
}
