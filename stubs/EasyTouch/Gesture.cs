// Working replacement of the EasyTouch input plug-in's Gesture (HedgehogTeam): the pointer's screen position.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        // Screen pixels, origin bottom-left.
        public Vector2 position;

        // Host touches are board touches; UI is pressed with the host's click command, so no touch is over UI.
        public bool IsOverUIElement()
        {
            return false;
        }
    }
}
