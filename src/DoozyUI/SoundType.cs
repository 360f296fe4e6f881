using UnityEngine;

namespace DoozyUI
{
    /// <summary>
    /// Defines what type of sound to use
    /// </summary>
    public enum SoundType { All, UIButtons, UIElements }
}
