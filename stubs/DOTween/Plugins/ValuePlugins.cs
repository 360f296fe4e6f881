// Working replacement of the DOTween tween engine's value plugins (the namespace the game imports): interpolation helpers.
using UnityEngine;

namespace DG.Tweening.Plugins
{
    internal static class ValuePlugins
    {
        internal static float Lerp(float from, float to, float t)
        {
            return from + (to - from) * t;
        }

        internal static Vector3 Lerp(Vector3 from, Vector3 to, float t)
        {
            return from + (to - from) * t;
        }

        // Shortest signed turn from one angle to another, in degrees.
        internal static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }
    }
}
