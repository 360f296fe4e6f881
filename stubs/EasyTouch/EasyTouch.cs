// Working replacement of the EasyTouch input plug-in (HedgehogTeam): touch down/up events from the engine's pointer.
using System;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch : MonoBehaviour
    {
        public delegate void TouchDownHandler(Gesture gesture);
        public delegate void TouchUpHandler(Gesture gesture);

        // On_TouchDown fires every frame while the pointer is down, the first frame included.
        public static event TouchDownHandler On_TouchDown;
        public static event TouchUpHandler On_TouchUp;

        private static EasyTouch s_Instance;

        public bool enable = true;

        public static EasyTouch instance
        {
            get
            {
                if (!s_Instance)
                {
                    s_Instance = FindObjectOfType<EasyTouch>();
                    if (!s_Instance)
                    {
                        s_Instance = new GameObject("EasyTouch").AddComponent<EasyTouch>();
                    }
                }
                return s_Instance;
            }
        }

        private void Awake()
        {
            if (!s_Instance)
            {
                s_Instance = this;
            }
        }

        private void Update()
        {
            if (!enable)
            {
                return;
            }
            if (Input.GetMouseButton(0) && On_TouchDown != null)
            {
                var gesture = MakeGesture();
                foreach (TouchDownHandler handler in On_TouchDown.GetInvocationList())
                {
                    if (IsLive(handler))
                    {
                        handler(gesture);
                    }
                }
            }
            if (Input.GetMouseButtonUp(0) && On_TouchUp != null)
            {
                var gesture = MakeGesture();
                foreach (TouchUpHandler handler in On_TouchUp.GetInvocationList())
                {
                    if (IsLive(handler))
                    {
                        handler(gesture);
                    }
                }
            }
        }

        private static Gesture MakeGesture()
        {
            Vector3 p = Input.mousePosition;
            return new Gesture { position = new Vector2(p.x, p.y) };
        }

        // Handlers of destroyed behaviours are skipped: the static events outlive a torn-down scene.
        private static bool IsLive(Delegate handler)
        {
            return !(handler.Target is UnityEngine.Object owner) || owner;
        }
    }
}
