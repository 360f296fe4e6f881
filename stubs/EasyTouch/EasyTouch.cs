// Working replacement of the EasyTouch input plug-in (HedgehogTeam): touch down/up events from the engine's pointer.
using System;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch : MonoBehaviour
    {
        // On_TouchDown fires every frame while the pointer is down, the first frame included.
        public static event Action<Gesture> On_TouchDown;
        public static event Action<Gesture> On_TouchUp;

        private static EasyTouch s_Instance;

        public bool enable = true;

        // Made on first use: no scene object carries one.
        public static EasyTouch instance
        {
            get
            {
                if (!s_Instance)
                {
                    s_Instance = new GameObject("EasyTouch").AddComponent<EasyTouch>();
                }
                return s_Instance;
            }
        }

        private void Update()
        {
            if (!enable)
            {
                return;
            }
            if (Input.GetMouseButton(0))
            {
                Raise(On_TouchDown);
            }
            if (Input.GetMouseButtonUp(0))
            {
                Raise(On_TouchUp);
            }
        }

        // Handlers of destroyed behaviours are skipped: the static events outlive a torn-down scene.
        private static void Raise(Action<Gesture> handlers)
        {
            if (handlers == null)
            {
                return;
            }
            var gesture = new Gesture { position = Input.mousePosition };
            foreach (Action<Gesture> handler in handlers.GetInvocationList())
            {
                if (!(handler.Target is UnityEngine.Object owner) || owner)
                {
                    handler(gesture);
                }
            }
        }
    }
}
