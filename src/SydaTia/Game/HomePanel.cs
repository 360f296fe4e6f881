/*
 * Home screen panel that wires its buttons, the like button and the sound toggle to their actions
 * when the UI is built. Opening the panel goes straight into endless mode: it closes itself and
 * asks the gameplay manager to open the endless level, the same path the endless button takes.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
	public class HomePanel : AbstractPanel
	{
	    [SerializeField]private Button m_EndlessButton;
        [SerializeField]private Button m_ShopButton;
        [SerializeField]private Button m_BallShopButton;

	    [SerializeField]private Button m_AddDiamondButton;

        [SerializeField]private Button m_LikeButton;
        [SerializeField]private Text m_StarLabel;

        [SerializeField]private Button m_AchievementButton;
        [SerializeField]private Button m_LeardboardButton;

        [SerializeField]private Toggle m_SoundToggle;

        protected override void OnUIInit()
        {
            m_EndlessButton.onClick.AddListener(OnClickEndlessButton);
            m_AddDiamondButton.onClick.AddListener(OnClickAddDiamondButton);

            m_BallShopButton.onClick.AddListener(OnClickBallShopButton);
            m_ShopButton.onClick.AddListener(OnClickShopButton);

            m_AchievementButton.onClick.AddListener(OnClickAchievementButton);
            m_LeardboardButton.onClick.AddListener(OnClickLeardboardButton);
            
            m_LikeButton.onClick.AddListener(() => {
                TSingleton<SocialMgr>.S.OpenMarketRatePage();
            });

            // The listener is added before isOn is set below, so assigning the stored setting may
            // invoke it and write the same value back to the audio manager.
            m_SoundToggle.onValueChanged.AddListener((bool result) =>{
                TMonoSingleton<AudioMgr>.S.isSoundEnable = result;
            });

            // Makes the toggle show the audio manager's current sound setting when the panel is
            // built.
            m_SoundToggle.isOn = TMonoSingleton<AudioMgr>.S.isSoundEnable;

            Anim.PlayBreathEffect(m_EndlessButton.transform, 0.5f, -1);
        }

        protected override void OnPanelOpen(params object[] args)
        {
           StartEndlessMode();
        }

        private void OnClickBallShopButton()
        {
        }

        private void OnClickShopButton()
        {
        }

        private void OnClickAchievementButton()
        {
        }

        private void OnClickLeardboardButton()
        {
        }

        private void OnClickAddDiamondButton()
        {
        }

        private void OnClickEndlessButton()
        {
            StartEndlessMode();
            
        }

        /// <summary>
        /// Shared by panel open and the endless button, so both routes close the home panel before
        /// the endless level is opened.
        /// </summary>
        private void StartEndlessMode()
        {
            CloseSelfPanel();
            GameplayMgr.S.OpenEndlessLevel();
        }
	}
}
