// Working replacement of the Ixberex framework's click-sound button, written from its callers.
using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// On a Button: each click plays its own sound, or the default click sound when it has none.
    /// </summary>
    public class SoundButton : MonoBehaviour
    {
        [SerializeField] private string m_ClickSound;

        public static string defaultClickSound { get; set; }

        private void Awake()
        {
            Button button = GetComponent<Button>();
            if (button != null)
            {
                button.onClick.AddListener(OnClick);
            }
        }

        private void OnClick()
        {
            string sound = string.IsNullOrEmpty(m_ClickSound) ? defaultClickSound : m_ClickSound;
            if (!string.IsNullOrEmpty(sound))
            {
                TMonoSingleton<AudioMgr>.S.PlaySound(sound);
            }
        }
    }
}
