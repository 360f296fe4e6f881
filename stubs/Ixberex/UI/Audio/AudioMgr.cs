// Working replacement of the Ixberex framework's audio manager, written from its callers.
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Plays sound clips (Resources.Load<AudioClip>(name)) on a few AudioSources of this object,
    /// only while sound is on. The sound and music switches are kept in PlayerPrefs.
    /// </summary>
    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        private const int SOURCE_COUNT = 8;
        private const string SOUND_ENABLE_KEY = "sound_enable";
        private const string MUSIC_ENABLE_KEY = "music_enable";

        private Dictionary<string, AudioClip> m_ClipMap = new Dictionary<string, AudioClip>();
        private List<AudioSource> m_Sources = new List<AudioSource>();
        private List<int> m_SourceHandles = new List<int>();
        private int m_NextSource;
        private int m_LastHandle;

        public bool isSoundEnable
        {
            get { return PlayerPrefs.GetInt(SOUND_ENABLE_KEY, 1) == 1; }
            set
            {
                PlayerPrefs.SetInt(SOUND_ENABLE_KEY, value ? 1 : 0);
                if (!value)
                {
                    StopAllSound();
                }
            }
        }

        public bool isMusicEnable
        {
            get { return PlayerPrefs.GetInt(MUSIC_ENABLE_KEY, 1) == 1; }
            set { PlayerPrefs.SetInt(MUSIC_ENABLE_KEY, value ? 1 : 0); }
        }

        /// <summary>
        /// Returns the handle of the playing sound, or -1 when nothing plays (sound off, no clip).
        /// </summary>
        public int PlaySound(string name, bool loop = false)
        {
            if (!isSoundEnable || string.IsNullOrEmpty(name))
            {
                return -1;
            }

            AudioClip clip = GetClip(name);
            if (clip == null)
            {
                return -1;
            }

            int index = NextSourceIndex();
            AudioSource source = m_Sources[index];
            source.clip = clip;
            source.loop = loop;
            source.volume = 1f;
            source.Play();

            m_SourceHandles[index] = ++m_LastHandle;
            return m_LastHandle;
        }

        /// <summary>
        /// Sets the volume of a sound still on its source; an old handle does nothing.
        /// </summary>
        public void SetVolume(int handle, float volume)
        {
            int index = m_SourceHandles.IndexOf(handle);
            if (handle > 0 && index >= 0)
            {
                m_Sources[index].volume = volume;
            }
        }

        /// <summary>
        /// A missing clip is logged once and remembered as missing.
        /// </summary>
        private AudioClip GetClip(string name)
        {
            string path = ResMgr.ToAssetPath(name);
            AudioClip clip;
            if (!m_ClipMap.TryGetValue(path, out clip))
            {
                clip = Resources.Load<AudioClip>(path);
                if (clip == null)
                {
                    Log.e("AudioMgr: sound not found: " + path);
                }
                m_ClipMap.Add(path, clip);
            }
            return clip;
        }

        /// <summary>
        /// Round robin over the sources; a looping one is kept while another is free.
        /// </summary>
        private int NextSourceIndex()
        {
            if (m_Sources.Count < SOURCE_COUNT)
            {
                m_Sources.Add(gameObject.AddComponent<AudioSource>());
                m_SourceHandles.Add(0);
                return m_Sources.Count - 1;
            }

            for (int i = 0; i < SOURCE_COUNT; ++i)
            {
                int index = (m_NextSource + i) % SOURCE_COUNT;
                if (!m_Sources[index].loop)
                {
                    m_NextSource = (index + 1) % SOURCE_COUNT;
                    return index;
                }
            }
            int oldest = m_NextSource;
            m_NextSource = (oldest + 1) % SOURCE_COUNT;
            return oldest;
        }

        private void StopAllSound()
        {
            for (int i = 0; i < m_Sources.Count; ++i)
            {
                m_Sources[i].Stop();
                m_Sources[i].loop = false;
                m_SourceHandles[i] = 0;
            }
        }
    }
}
