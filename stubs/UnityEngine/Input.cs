// Stand-in for the Unity engine's Input and KeyCode (UnityEngine): keys and the pointer fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
        private static bool s_PointerDown;
        private static Vector2 s_PointerPosition;
        private static bool s_FramePointerDown;
        private static bool s_PointerPressed;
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

        internal static void BeginFrame()
        {
            s_KeysUp.Clear();
            s_KeysUp.UnionWith(s_KeysDown);
            s_KeysDown.Clear();
            s_KeysDown.UnionWith(s_PendingKeys);
            s_PendingKeys.Clear();
            s_KeysUp.ExceptWith(s_KeysDown);

            s_PointerPressed = s_PointerDown && !s_FramePointerDown;
            s_PointerReleased = !s_PointerDown && s_FramePointerDown;
            s_FramePointerDown = s_PointerDown;
            s_MousePosition = new Vector3(s_PointerPosition.x, s_PointerPosition.y, 0f);
        }

        internal static void Reset()
        {
            s_PendingKeys.Clear();
            s_KeysDown.Clear();
            s_KeysUp.Clear();
            s_PointerDown = false;
            s_FramePointerDown = false;
            s_PointerPressed = false;
            s_PointerReleased = false;
            s_PointerPosition = Vector2.zero;
            s_MousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key)
        {
            if (key == KeyCode.Mouse0)
            {
                return s_FramePointerDown;
            }
            return s_KeysDown.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            if (key == KeyCode.Mouse0)
            {
                return s_PointerPressed;
            }
            return s_KeysDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            if (key == KeyCode.Mouse0)
            {
                return s_PointerReleased;
            }
            return s_KeysUp.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_FramePointerDown;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_PointerPressed;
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

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        F8 = 289,
        F9 = 290,
        F10 = 291,
        F11 = 292,
        F12 = 293,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325
    }
}
