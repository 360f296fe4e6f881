/*
 * The four phases a camera shake can be in, fading in to inactive.
 */
using UnityEngine;

namespace EZCameraShake
{
    public enum CameraShakeState
    {
        FadingIn, FadingOut, Sustained, Inactive
    }
}
