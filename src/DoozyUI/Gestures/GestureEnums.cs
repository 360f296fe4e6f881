using UnityEngine;

namespace DoozyUI.Gestures
{
    /// <summary>
    /// Different types of gestures UIManager can listen to
    /// </summary>
    public enum GestureType { Tap, LongTap, Swipe }

    /// <summary>
    /// Defines the simple swipe direction
    /// </summary>
    public enum SimpleSwipe { None, Left, Right, Up, Down }
}
