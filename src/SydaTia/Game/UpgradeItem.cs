/*
 * List cell for one upgrade entry, shown in one of two modes chosen by the entry's CD value. With
 * CD zero it is a purchase priced in diamonds and enabled only when the player can afford it; with
 * a nonzero CD it is a timed boost whose button unlocks when its timer runs out and a reward ad is
 * ready. The page calls SetUpgradeHandler and then SetData for each cell, after which the
 * diamond-count and refresh-time events keep labels, timers and button state current.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class UpgradeItem : UListItemView
    {
        [SerializeField]private Text m_TitleLabel;
        [SerializeField]private Button m_BgButton;
        [SerializeField]private Button m_UpgradeButton;
        [SerializeField]private Text m_TipsLabel;
        [SerializeField]private Text m_valueLabel;
        [SerializeField]private Image m_BgImage;
        private UpgradePage m_page;
        [SerializeField]private CDModeHandler m_CDModeHandler;
        [SerializeField]private UpgradeModeHandler m_UpgradeModeHandler;
        private UpgradeInfo m_UpgradeInfo;
        private UpgradeHandler m_Handler;
        /// <summary>
        /// Set by SetData from the CD value and used by EnableButton to pick which enable rules
        /// apply.
        /// </summary>
        private bool isCDMode;

        void Start()
        {
            // Registered in Start and removed in OnDestroy; these events can arrive before
            // SetData, which is why both handlers check m_UpgradeInfo first.
            TSingleton<EventSystem>.S.Register((int)EventID.OnDiamondCountUpdate, OnDiamondCountUpdate);
            TSingleton<EventSystem>.S.Register((int)EventID.OnRefeshTime, OnRefeshTime);
            m_UpgradeButton.onClick.AddListener(OnClickUpgrade);
            m_BgButton.onClick.AddListener(OnClickUpgrade);
        }

        void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnDiamondCountUpdate, OnDiamondCountUpdate);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnRefeshTime, OnRefeshTime);
        }

        public void SetData(UpgradePage page, string name)
        {
            m_page = page;
            // Looks the info up by name through the handler manager, so the handler set earlier
            // and this info should describe the same entry.
            m_UpgradeInfo = TSingleton<UpgradeHandlerMgr>.S.GetHandlerByKey(name).info;
            m_TitleLabel.text = TDLanguageTable.Get(m_UpgradeInfo.TitleLanguage);
            // A nonzero CD switches the cell to timed mode; the matching mode handler is activated
            // below and the other one hidden.
            if (m_UpgradeInfo.CD != 0)
            {
                isCDMode = true;
                m_valueLabel.text = TDLanguageTable.Get(m_UpgradeInfo.Tip2Language);
                RefeshTips();
            }
            else
            {
                isCDMode = false;
                m_valueLabel.text = PlayerInfoMgr.GetUpgradeItemValueById(m_UpgradeInfo.UpgradeIndex).ToString();
                m_TipsLabel.text = TDLanguageTable.Get(m_UpgradeInfo.TipLanguage);
            }
            m_CDModeHandler.SetIsActive(isCDMode);
            m_UpgradeModeHandler.SetIsActive(!isCDMode);
            // RefeshUI reads m_Handler, so SetUpgradeHandler must have run before this call.
            RefeshUI();
        }

        public void SetUpgradeHandler(UpgradePage page, UpgradeHandler handler)
        {
            // Skips reassignment when the cell is rendered again with the same handler.
            if (m_Handler == handler)
                return;

            m_page = page;
            m_Handler = handler;
            UpgradeUI();
        }

        private void OnClickUpgrade()
        {
            if (m_Handler == null)
                return;

            TMonoSingleton<AudioMgr>.S.PlaySound("click");

            m_Handler.OnUpgradeClick();
            
            // Redraws price, value and button state after the handler applies the upgrade.
            RefeshUI();
        }

        private void RefeshTips()
        {
            // With no running duration the tip shows the mode's length in minutes; otherwise it
            // shows the remaining duration and switches to the lengthen state.
            if (m_UpgradeInfo.GetDurationTime() == 0)
            {
                m_CDModeHandler.SetIsLengthen(false);
                int time = 0;
                // Only IDs 1 and 2 have a length; any other ID formats the tip with 0.
                if(m_UpgradeInfo.ID == 1)
                {
                    string mode_time = TDRemoteConfigTable.GetData("time_supermode").value;
                    if(string.IsNullOrEmpty(mode_time))
                    {
                        // The local fallback is in seconds too.
                        time = TMonoSingleton<GameplayConfig>.S.SuperModeTime/60;
                    }
                    else
                    {
                        // Remote value is in seconds and integer-divided: "300" gives 5 and "90"
                        // gives 1.
                        time = int.Parse(mode_time)/60;
                    }
                }
                else if(m_UpgradeInfo.ID == 2)
                {
                    string mode_time = TDRemoteConfigTable.GetData("time_boost_long").value;
                    if(string.IsNullOrEmpty(mode_time))
                    {
                        time = TMonoSingleton<GameplayConfig>.S.BoosterModeTime/60;
                    }
                    else
                    {
                        time = int.Parse(mode_time)/60;
                    }
                    
                }

                m_TipsLabel.text = string.Format(TDLanguageTable.Get(m_UpgradeInfo.TipLanguage), time);
            }
            else
            {
                m_CDModeHandler.SetIsLengthen(true);
                m_TipsLabel.text = DateFormatHelper.FormatTime(m_UpgradeInfo.GetDurationTime());
            }
        }

        private void RefeshUI()
        {
            if (m_UpgradeInfo.CD == 0)
            {
                // Purchase mode shows the current cost and the stat value stored for this upgrade
                // index.
                m_UpgradeModeHandler.UpdateCount(string.Format("$ {0}",StringHelper.FormatBigMoney(m_Handler.NowCost)));
                m_valueLabel.text = PlayerInfoMgr.GetUpgradeItemValueById(m_UpgradeInfo.UpgradeIndex).ToString();
            }
            else
            {
                // Timed mode shows the cooldown timer and refreshes the tip text.
                m_CDModeHandler.UpdateCDTime(m_UpgradeInfo.GetTimerTime());
                RefeshTips();
            }
            EnableButton();
        }

        private void EnableButton()
        {
            if (m_UpgradeInfo == null)
                return;

            if (!isCDMode)
            {
                // Both the button and the background click area are enabled only when the diamond
                // count covers the current cost.
                if (PlayerInfoMgr.GetDiamondCount() >= m_Handler.NowCost)
                {
                    m_UpgradeButton.enabled = true;
                    m_BgButton.enabled = true;
                }
                else
                {
                    m_UpgradeButton.enabled = false;
                    m_BgButton.enabled = false;
                }
                m_BgImage.sprite = m_page.FindSprite("ui-tips-bg");
            }
            else
            {
                // Timer finished: the boost is available, but stays clickable only while the
                // reward ad slot is loaded.
                if(m_Handler.info.GetTimerTime() <= 0)
                {
                    m_CDModeHandler.SetIsCD(false);
                    m_BgImage.sprite = m_page.FindSprite("ui-tips-bg");
                    m_UpgradeButton.enabled = true;
                    m_BgButton.enabled = true;
                    bool isLoad = TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady;
                    if(!isLoad)
                    {
                        m_UpgradeButton.enabled = false;
                        m_BgButton.enabled = false;
                        ChangeButtonSprite(false);
                    }
                    else
                    {
                        ChangeButtonSprite(true);
                    }
                }
                else
                {
                    // Still cooling down: both click areas are disabled and the background
                    // switches to the cooldown sprite.
                    m_CDModeHandler.SetIsCD(true);
                    m_UpgradeButton.enabled = false;
                    m_BgButton.enabled = false;
                    ChangeButtonSprite(false);
                    m_BgImage.sprite = m_page.FindSprite("ui-button-small-bg-3");
                }
            }
            // Runs after every branch, so the final sprite always follows the upgrade button's
            // enabled state.
            ChangeButtonSprite(m_UpgradeButton.enabled);
        }
        private void ChangeButtonSprite(bool enabled)
        {
            if (enabled)
            {
                m_UpgradeButton.GetComponent<Image>().sprite = m_page.FindSprite("ui-button-yellow2");
                m_UpgradeButton.GetComponent<Image>().color = Color.white;
            }
            else
            {
                m_UpgradeButton.GetComponent<Image>().sprite = m_page.FindSprite("ui-button-gray1");
                // Disabled look: grey sprite drawn at half alpha.
                m_UpgradeButton.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            }
        }

        private void OnDiamondCountUpdate(int key,params object[] args)
        {
            EnableButton();
        }
        private void OnRefeshTime(int key,params object[] args)
        {
            if (m_UpgradeInfo == null)
                return;
            RefeshUI();
        }

        private void UpgradeUI()
        {
        }

        public void OnPointerEnter()
        {
            // Shrinks the cell to 95% while the pointer is over it; OnPointerExit restores full
            // size.
            this.transform.localScale = Vector3.one * 0.95f;
        }

        public void OnPointerExit()
        {
            this.transform.localScale = Vector3.one;
        }
    }
}
