// Stand-in for the Unity engine's camera, canvas, renderers, particles and audio source (UnityEngine): data only, nothing drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private bool m_Orthographic = true;
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private float m_Aspect = -1f;

        // The first active, enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                List<Camera> cameras = FindLive<Camera>();
                for (int i = 0; i < cameras.Count; i++)
                {
                    Camera c = cameras[i];
                    if (c.m_Enabled && c.gameObject.CompareTag("MainCamera") && c.gameObject.activeInHierarchy)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (float)Screen.width / Screen.height; }
            set { m_Aspect = value; }
        }

        // The screen (pixels, origin bottom-left) covers the camera's view rectangle around its position.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 center = transform.position;
            float halfHeight = m_OrthographicSize;
            float halfWidth = halfHeight * aspect;
            return new Vector3(
                center.x + (position.x / Screen.width * 2f - 1f) * halfWidth,
                center.y + (position.y / Screen.height * 2f - 1f) * halfHeight,
                center.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 center = transform.position;
            float halfHeight = m_OrthographicSize;
            float halfWidth = halfHeight * aspect;
            return new Vector3(
                ((position.x - center.x) / halfWidth + 1f) * 0.5f * Screen.width,
                ((position.y - center.y) / halfHeight + 1f) * 0.5f * Screen.height,
                position.z - center.z);
        }
    }

    public class Canvas : Behaviour
    {
        [SerializeField] private int m_SortingOrder;

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1f;
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private bool m_BlocksRaycasts = true;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }
    }

    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Vector2 m_Size = Vector2.one;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }
    }

    public sealed class TrailRenderer : Renderer
    {
    }

    public sealed class ParticleSystem : Component
    {
        [SerializeField] private MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
        [System.NonSerialized] private bool m_IsPlaying;

        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color);
            }
        }

        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public MinMaxGradient startColor
            {
                get { return m_System.m_StartColor; }
                set { m_System.m_StartColor = value; }
            }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public bool isPlaying
        {
            get { return m_IsPlaying; }
        }

        public void Play(bool withChildren = true)
        {
            ForEach(withChildren, ps => ps.m_IsPlaying = true);
        }

        public void Stop(bool withChildren = true)
        {
            ForEach(withChildren, ps => ps.m_IsPlaying = false);
        }

        // Nothing is emitted here, so there are no particles to clear; the system keeps its play state.
        public void Clear(bool withChildren = true)
        {
        }

        private void ForEach(bool withChildren, System.Action<ParticleSystem> action)
        {
            if (!withChildren)
            {
                action(this);
                return;
            }
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                action(ps);
            }
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private bool m_Loop;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Mute;
        [System.NonSerialized] private bool m_Playing;
        [System.NonSerialized] private float m_PlayStart;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        // Nothing is heard; a clip counts as playing for its length in real time, or until stopped when looping.
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Clip == null)
                {
                    return false;
                }
                return m_Loop || Time.realtimeSinceStartup - m_PlayStart < m_Clip.length;
            }
        }

        public void Play()
        {
            m_Playing = true;
            m_PlayStart = Time.realtimeSinceStartup;
        }

        public void Stop()
        {
            m_Playing = false;
        }
    }
}
