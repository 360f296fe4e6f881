using UnityEngine;

namespace DoozyUI
{
    /// <summary>
    /// Determines the mode in which a specific UIButton receives input
    /// </summary>
    public enum ControllerInputMode { None, KeyCode, VirtualButton }
}
