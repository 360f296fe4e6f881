// Working replacement of the EZ Camera Shake plug-in's shaker: moves its camera by the active shakes around its rest pose.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public static CameraShaker Instance;

        public Vector3 DefaultPosInfluence = new Vector3(0.15f, 0.15f, 0.15f);
        public Vector3 DefaultRotInfluence = new Vector3(1f, 1f, 1f);

        private readonly List<CameraShakeInstance> m_Shakes = new List<CameraShakeInstance>();
        // The offsets put on last frame, taken off again before the new ones, so the rest pose stays the camera's own.
        private Vector3 m_AppliedPosition;
        private Vector3 m_AppliedRotation;

        private void OnEnable()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        // The caller sets the new shake's influences.
        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            var shake = new CameraShakeInstance(magnitude, roughness, fadeInTime, fadeOutTime);
            m_Shakes.Add(shake);
            return shake;
        }

        private void Update()
        {
            // A shake ends faded to zero, so once none is left no offset is on the camera.
            if (m_Shakes.Count == 0)
            {
                return;
            }
            Vector3 position = Vector3.zero;
            Vector3 rotation = Vector3.zero;
            for (int i = m_Shakes.Count - 1; i >= 0; --i)
            {
                var shake = m_Shakes[i];
                Vector3 offset = shake.UpdateShake(Time.deltaTime);
                position += Scale(offset, shake.PositionInfluence);
                rotation += Scale(offset, shake.RotationInfluence);
                if (shake.isDone)
                {
                    m_Shakes.RemoveAt(i);
                }
            }
            transform.localPosition = transform.localPosition - m_AppliedPosition + position;
            transform.localEulerAngles = transform.localEulerAngles - m_AppliedRotation + rotation;
            m_AppliedPosition = position;
            m_AppliedRotation = rotation;
        }

        private static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }
    }
}
