// Working replacement of the EZ Camera Shake plug-in's shake instance: a fading, smoothly varying offset.
using System;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShakeInstance
    {
        public Vector3 PositionInfluence;
        public Vector3 RotationInfluence;

        private readonly float m_Magnitude;
        private readonly float m_Roughness;
        private readonly float m_FadeInDuration;
        private readonly float m_FadeOutDuration;
        private readonly float m_Seed;
        private float m_Tick;
        private float m_Fade;
        // Starts FadingIn (the state's default) at fade 0.
        private CameraShakeState m_State;

        // Fades in over fadeInTime, then straight out over fadeOutTime (both above zero at every call).
        public CameraShakeInstance(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            m_Magnitude = magnitude;
            m_Roughness = roughness;
            m_FadeInDuration = fadeInTime;
            m_FadeOutDuration = fadeOutTime;
            m_Seed = UnityEngine.Random.Range(-100f, 100f);
            m_Tick = UnityEngine.Random.Range(-100f, 100f);
        }

        internal bool isDone
        {
            get { return m_State == CameraShakeState.Inactive; }
        }

        // Advances the shake and returns its raw offset (x, y, z in -magnitude..magnitude, faded).
        internal Vector3 UpdateShake(float deltaTime)
        {
            if (m_State == CameraShakeState.FadingIn)
            {
                m_Fade += deltaTime / m_FadeInDuration;
                if (m_Fade >= 1f)
                {
                    m_Fade = 1f;
                    m_State = CameraShakeState.FadingOut;
                }
            }
            else
            {
                m_Fade -= deltaTime / m_FadeOutDuration;
                if (m_Fade <= 0f)
                {
                    m_Fade = 0f;
                    m_State = CameraShakeState.Inactive;
                }
            }
            m_Tick += deltaTime * m_Roughness * m_Fade;
            float scale = m_Magnitude * m_Fade;
            return new Vector3(Noise(m_Tick, m_Seed) * scale, Noise(m_Tick, m_Seed + 37f) * scale,
                Noise(m_Tick, m_Seed + 71f) * scale);
        }

        // Smooth noise in -1..1 from two sines of unrelated frequencies.
        private static float Noise(float t, float seed)
        {
            return (float)(Math.Sin(t * 2.1 + seed) * 0.6 + Math.Sin(t * 5.3 + seed * 1.7) * 0.4);
        }
    }
}
