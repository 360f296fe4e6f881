// Working replacement of the EasyTouch input plug-in's Gesture (HedgehogTeam): the pointer's screen position.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        // Screen pixels, origin bottom-left.
        public Vector2 position;

        // No UI raycasting is done here: a touch is never reported as over a UI element.
        public bool IsOverUIElement()
        {
            return false;
        }
    }
}
