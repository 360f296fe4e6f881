/*
 * Holds two widgets. CountDown steps through a set of texts, showing one at a time with a sound,
 * then hides itself and sends OnGameStart. ReadyPage holds the start overlay: the start button
 * sends OnGameStart, the overlay fades out when that event arrives, and OnGameOver brings the
 * overlay back with the start button.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
    public class CountDown : MonoBehaviour
    {
        [SerializeField]
        Text[] m_CountDownText;
        private int m_Index;
        public void StartCountDown()
        {
            gameObject.SetActive(true);
            m_Index = 0;
            ShowIndex(m_Index);
            // Index 0 shows at once; DoTime is posted to the Timer with a 0.5 interval and a count
            // equal to the number of texts.
            TMonoSingleton<Timer>.S.Post2Really(DoTime, 0.5f, m_CountDownText.Length);
        }

        void DoTime(int key)
        {
            // With three texts the ticks show indexes 1, 2 and then 3. Index 3 matches no text, so
            // all are hidden, and that last step deactivates the object and sends OnGameStart.
            m_Index ++;
            ShowIndex(m_Index);
            if (m_Index == m_CountDownText.Length)
            {
                gameObject.SetActive(false);

                TSingleton<EventSystem>.S.Send<EventID>(EventID.OnGameStart);
            }
        }

        void ShowIndex(int index)
        {
            for (int i = 0; i < m_CountDownText.Length; i++)
            {
                m_CountDownText[i].gameObject.SetActive(i == index);
            }
            // The sound plays on every step, including the final one where no text is visible.
            PlaySound();
        }

        void PlaySound()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("getscore");
        }
    }

    public class ReadyPage : AbstractPage
    {
        [SerializeField]
        Image m_Root;

        [SerializeField]
        Button m_StartButton;

        [SerializeField]
        CountDown m_CountDown;

        [SerializeField]
        Text m_GameOverText;

        protected override void OnUIInit()
        {
            m_StartButton.onClick.AddListener(this.OnClickStart);
            this.RegisterEvent<EventID>(EventID.OnGameOver, this.OnGameOver);
            this.RegisterEvent<EventID>(EventID.OnGameStart, this.OnGameStart);

            m_GameOverText.gameObject.SetActive(false);
        }

        protected override void OnOpen()
        {

        }


        void OnClickStart()
        {
            m_GameOverText.gameObject.SetActive(false);
            m_StartButton.gameObject.SetActive(false);
            TSingleton<EventSystem>.S.Send<EventID>(EventID.OnGameStart);
        }

        void OnGameOver(int key, params object[] args)
        {
            // The overlay root comes back together with the start button so a new round can begin.
            SetActive(true);
            m_StartButton.gameObject.SetActive(true);
        }

        void OnGameStart(int key, params object[] args)
        {
            // Fades the root's alpha to 0 over 0.4 seconds and deactivates it only after the fade
            // completes.
            m_Root.DOFade(0, 0.4f).OnComplete(() => {
                SetActive(false);
            });
        }

        void SetActive(bool isActive)
        {
            m_Root.gameObject.SetActive(isActive);
        }

        void PlayCountAnim()
        {
            m_CountDown.StartCountDown();
        }

        void PlayOverAnim()
        {
            // The text starts transparent, then fades in and rises to local y 80 over 0.8 seconds.
            // Only after the move finishes does the start button appear, itself transparent,
            // fading in over 0.4 seconds after a 0.3 second delay.
            m_GameOverText.gameObject.SetActive(true);
            m_GameOverText.color = new Color(1, 1, 1, 0);
            m_GameOverText.DOFade(1, 0.8f);
            m_GameOverText.transform.DOLocalMoveY(80, 0.8f).OnComplete(() => {
                m_StartButton.gameObject.SetActive(true);
                m_StartButton.GetComponent<Image>().color = new Color(1, 1, 1, 0);

                m_StartButton.GetComponent<Image>().DOFade(1, 0.4f).SetDelay(0.3f);
            });
        }
    }
}
