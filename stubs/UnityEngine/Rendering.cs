// Stand-in for the Unity engine's camera, renderers, particles and audio source (UnityEngine): data only, nothing drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private float m_OrthographicSize = 5f;

        // The first active, enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                List<Camera> cameras = FindLive<Camera>();
                for (int i = 0; i < cameras.Count; i++)
                {
                    Camera c = cameras[i];
                    if (c.m_Enabled && c.m_GameObject.m_Tag == "MainCamera" && c.m_GameObject.activeInHierarchy)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        // The screen (pixels, origin bottom-left) covers the orthographic view rectangle around the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Every camera is treated as orthographic and unrotated, unlike Unity, where a
            // perspective or rotated camera maps screen points differently.
            Vector3 center = transform.position;
            float halfHeight = m_OrthographicSize;
            float halfWidth = halfHeight * ((float)Screen.width / Screen.height);
            return new Vector3(
                center.x + (position.x / Screen.width * 2f - 1f) * halfWidth,
                center.y + (position.y / Screen.height * 2f - 1f) * halfHeight,
                center.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 center = transform.position;
            float halfHeight = m_OrthographicSize;
            float halfWidth = halfHeight * ((float)Screen.width / Screen.height);
            return new Vector3(
                ((position.x - center.x) / halfWidth + 1f) * 0.5f * Screen.width,
                ((position.y - center.y) / halfHeight + 1f) * 0.5f * Screen.height,
                position.z - center.z);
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

    // Nothing is emitted: playing, stopping and clearing change nothing here.
    public sealed class ParticleSystem : Component
    {
        [SerializeField] private MinMaxGradient m_StartColor = Color.white;

        public struct MinMaxGradient
        {
            public Color color;

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient { color = color };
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

        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void Clear()
        {
        }
    }

    // Nothing is heard: a source holds what it was told to play.
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private bool m_Loop;
        [SerializeField] private float m_Volume = 1f;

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

        public void Play()
        {
        }

        public void Stop()
        {
        }
    }
}
