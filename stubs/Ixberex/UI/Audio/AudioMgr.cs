// Working replacement of the Ixberex framework's audio manager, written from its callers.
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Plays sound clips (Resources.Load<AudioClip>(name)) in turn on a few AudioSources of this
    /// object, only while sound is on. The sound and music switches are kept in PlayerPrefs.
    /// </summary>
    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        private const int SOURCE_COUNT = 8;
        private const string SOUND_ENABLE_KEY = "sound_enable";
        private const string MUSIC_ENABLE_KEY = "music_enable";

        private List<AudioSource> m_Sources = new List<AudioSource>();
        private int m_LastHandle;

        public bool isSoundEnable
        {
            get { return PlayerPrefs.GetInt(SOUND_ENABLE_KEY, 1) == 1; }
            set
            {
                PlayerPrefs.SetInt(SOUND_ENABLE_KEY, value ? 1 : 0);
                if (!value)
                {
                    foreach (AudioSource source in m_Sources)
                    {
                        source.Stop();
                    }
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
        /// Sound n (from 1) plays on source (n - 1) % SOURCE_COUNT.
        /// </summary>
        public int PlaySound(string name, bool loop = false)
        {
            if (!isSoundEnable || string.IsNullOrEmpty(name))
            {
                return -1;
            }

            AudioClip clip = Resources.Load<AudioClip>(name);
            if (clip == null)
            {
                Log.e("AudioMgr: sound not found: " + name);
                return -1;
            }

            int index = m_LastHandle++ % SOURCE_COUNT;
            if (index == m_Sources.Count)
            {
                m_Sources.Add(gameObject.AddComponent<AudioSource>());
            }
            AudioSource source = m_Sources[index];
            source.clip = clip;
            source.loop = loop;
            source.volume = 1f;
            source.Play();
            return m_LastHandle;
        }

        /// <summary>
        /// Sets the volume of a sound whose source has not played another since; else does nothing.
        /// </summary>
        public void SetVolume(int handle, float volume)
        {
            if (handle > 0 && handle <= m_LastHandle && handle > m_LastHandle - SOURCE_COUNT)
            {
                m_Sources[(handle - 1) % SOURCE_COUNT].volume = volume;
            }
        }
    }
}
