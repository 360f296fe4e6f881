/*
 * Runs the main in-game HUD. On init it wires its buttons and item toggles. On open it subscribes
 * to gameplay events and refreshes the level, slider and money. It then opens any pending time
 * reward and resends mode-start events for item effects whose remaining time was saved in
 * PlayerPrefs. Level progress is counted in cleared maps: UpdateSlider compares
 * LevelControl.ClearMapNum with the required count and, when they match, raises the level and
 * resets the count. Double mode sets LevelControl's coin multiplier to 2, and its end event sets
 * it back to 1.
 */
using UnityEngine.UI;
using Ixberex;
using UnityEngine;
using DG.Tweening;

namespace SydaTia.Game
{
	public class GamePanel : AbstractPanel
	{

		#region 其他

		[SerializeField]
		Button m_FinishSimulationButton;

		[SerializeField]
		Text m_LevelLabel;

		[SerializeField]
		Slider m_LevelSlider;

		[SerializeField]
		Button m_LevelUpButton;

		[SerializeField]
		Button m_AudioButton;

        [SerializeField]
        ReadyPage m_ReadyPage;

        [SerializeField]
        MoneyText m_MoneyText;

        [SerializeField]
        GameInfoUpdater m_GameInfoUpdater;

        [SerializeField]
        BreathButton m_BounsButton;

        [SerializeField]
        BreathButton m_SmashButton;

        [SerializeField]
        UnityEngine.UI.Image m_DoubleModeImage;

        [SerializeField]
        ClickDoubleImage m_ClickModeImage;

        [SerializeField]
        GameObject m_WarningRoot;

        [SerializeField]
        Text m_LevelSliderText;

        [SerializeField]
        GameProcess m_GameProcess;


		/// <summary>
		/// Level-up button animation; OnClickLevelUp kills it and restores the button's scale.
		/// </summary>
		Sequence m_AnimLevelBtn;

		#endregion

		#region 道具面板相关

		[SerializeField]
		ToggleButton[] m_Toggles;

		/// <summary>
		/// -1 matches no toggle ID, so the first ShowPage call in OnOpen is never skipped as a
		/// repeat.
		/// </summary>
		int m_NowToggleIndex = -1;

		[SerializeField]
		UpgradeItemBar m_UpgradeItemBar;

		#endregion

		[SerializeField]
		Text m_NowLevelText;

		[SerializeField]
		Text m_NextLevelText;


		protected override void OnUIInit ()
		{
			//	显示强制结束按钮
			m_FinishSimulationButton.onClick.AddListener (OnClickFinishSimulationButton);
			//	升级按钮
			m_LevelUpButton.onClick.AddListener (OnClickLevelUp);
			//	音频按钮
			m_AudioButton.onClick.AddListener (OnClickAudio);
            m_BounsButton.AddListener(OnClickBouns);
            m_SmashButton.AddListener(OnClickSmash);


            //	道具按钮
            for (int i = 0; i < m_Toggles.Length; i++)
			{
				// The ID is copied into a local declared inside the loop so each lambda captures
				// its own value. A C# for-loop variable is shared across iterations, so capturing
				// i directly would leave every listener with its final value.
				int index = m_Toggles[i].ID;

				m_Toggles[i].ToggleBtn.onClick.AddListener (
					() => {
						ShowPage (index);
					});
			}

            // Both start hidden. The double-mode image is shown by OnDoubleModeStart and hidden
            // again by OnDoubleModeEnd.
            m_DoubleModeImage.gameObject.SetActive(false);
            m_WarningRoot.gameObject.SetActive(false);

            // Matches the sound button sprite to AudioMgr's current state before the player sees
            // it.
            RefeshAudioButton();

            TMonoSingleton<LevelControl>.S.isLevelRunning = false;
		}
        protected override void OnOpen()
        {
            this.RegisterEvent<EventID>(EventID.OnSimulationBegin, this.UpdateForceFinishSimulationButton);
            this.RegisterEvent<EventID>(EventID.OnSimulationEnd, this.UpdateForceFinishSimulationButton);
            this.RegisterEvent<EventID>(EventID.OnSuperModeStart, this.OnSuperModeStart);
            this.RegisterEvent<EventID>(EventID.OnDoubleModeStart, this.OnDoubleModeStart);
            this.RegisterEvent<EventID>(EventID.OnDoubleModeEnd, this.OnDoubleModeEnd);
            this.RegisterEvent<EventID>(EventID.OnClickModeStart, this.OnClickModeStart);
            this.RegisterEvent<EventID>(EventID.OnClickModeEnd, this.OnClickModeEnd);
            this.RegisterEvent<EventID>(EventID.OnDiamondCountUpdate, this.UpdateMoney);
            this.RegisterEvent<EventID>(EventID.OnLevelClean, this.OnLevelClean);
            this.RegisterEvent<EventID>(EventID.OnBlockDestory, this.OnBlockDestory);
            this.RegisterEvent<EventID>(EventID.OnShowBouns, this.OnShowBouns);
            this.RegisterEvent<EventID>(EventID.OnViewAd, this.OnViewAd);
            this.RegisterEvent<EventID>(EventID.OnStartBossMode, this.OnStartBossMode);
            this.RegisterEvent<EventID>(EventID.OnClearMap, this.OnClearMap);
            this.RegisterEvent<EventID>(EventID.OnGameOver, this.OnGameOver);

            UpdateUI();

            // A positive GameMgr.s_PastTime opens the time reward panel with that value. Zeroing
            // it afterwards stops later opens from showing the reward again.
            if (GameMgr.s_PastTime > 0)
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.TimeRewardPanel, GameMgr.s_PastTime);
                GameMgr.s_PastTime = 0;
            }
            //恢复道具倒计时
            for(int i = 1; i <= 2; ++i)
            {
                // Keys "duiationtime1" and "duiationtime2" are the ones UpgradeInfo writes each
                // tick for items 1 and 2. A saved time above zero is resent as OnSuperModeStart or
                // OnDoubleModeStart with that many seconds, so the effect's UI state comes back.
                int durationTime = PlayerPrefs.GetInt(string.Format("duiationtime{0}", i), 0);
                if (durationTime > 0)
                {
                    if(i == 1)
                    {
                        TSingleton<EventSystem>.S.Send<EventID>(EventID.OnSuperModeStart, durationTime);
                    }
                    else if(i == 2)
                    {
                        TSingleton<EventSystem>.S.Send<EventID>(EventID.OnDoubleModeStart, durationTime);
                    }
                }
            }


            // Passes a toggle ID, not an array position; the toggle whose ID is 0 becomes
            // selected.
            ShowPage(0);

            //doublemode img 动画
            Anim.PlayBreathEffect(m_DoubleModeImage.transform, 0.4f, -1);
		}

		public override BackKeyCodeResult OnBackKeyDown()
		{
			// The back key is always consumed here and not passed on.
			return BackKeyCodeResult.PROCESS_AND_BLOCK;
		}

		protected override void OnPanelOpen (params object[] args)
		{
			// Syncs the finish button with the current simulation state each time the panel opens.
			UpdateForceFinishSimulationButton (0);


		}

		protected void OnLevelClean(int key, params object[] args)
		{
			this.CloseSelfPanel();
		}

		protected void OnClickFinishSimulationButton ()
		{

            TMonoSingleton<LevelControl>.S.ballControl.ForceFinishSimulation ();
		}

		protected void OnClickAudio()
		{
            bool isAudio = TMonoSingleton<AudioMgr>.S.isSoundEnable;
            TMonoSingleton<AudioMgr>.S.isSoundEnable = !isAudio;

            RefeshAudioButton();
		}

        void RefeshAudioButton()
        {
            if (TMonoSingleton<AudioMgr>.S.isSoundEnable)
            {
                m_AudioButton.GetComponent<Image>().sprite = this.FindSprite("ui-button-soundon");
            }
            else
            {
                m_AudioButton.GetComponent<Image>().sprite = this.FindSprite("ui-button-soundoff");
            }
        }

		void ShowPage(int index)
		{
            // Reselecting the current ID does nothing. Otherwise every toggle is told whether its
            // ID matches, and the item bar switches to that ID.
            if (index == m_NowToggleIndex)
                return;

            m_NowToggleIndex = index;

            for (int i = 0; i < m_Toggles.Length; i++)
            {
                m_Toggles[i].SetSelect(m_Toggles[i].ID == m_NowToggleIndex);
            }

            m_UpgradeItemBar.Show(index);
            
		}


		protected void OnClickLevelUp()
		{
            // Adding the negative of the current count brings the destroyed-block count to zero
            // before the level goes up.
            DataClassHandler<PlayerInfo>.data.AddDesBlockNum(-DataClassHandler<PlayerInfo>.data.GetDesBlockNum());
            GameMgr.S.databaseModule.nowLevel.value++;
            GameMgr.S.databaseModule.FlushData();
            UpdateUI();

            // Stops the level-button animation wherever it is and resets the scale, so the button
            // is not left mid-tween.
            m_AnimLevelBtn.Kill(false);
            m_LevelUpButton.transform.localScale = Vector3.one;
            m_AnimLevelBtn = null;

            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LevelUpPanel);
		}

		protected void UpdateForceFinishSimulationButton(int key, params object[] args)
		{
			// The button is visible only while ballControl reports a simulation running; the
			// simulation begin and end events both call this.
			m_FinishSimulationButton.gameObject.SetActive (TMonoSingleton<LevelControl>.S.ballControl.isSimulationing);
		}

        void UpdateUI()
        {
            m_LevelLabel.text = GameMgr.S.databaseModule.nowLevel.value.ToString();
            m_NowLevelText.text = GameMgr.S.databaseModule.nowLevel.value.ToString();
            m_NextLevelText.text = (GameMgr.S.databaseModule.nowLevel.value + 1).ToString();
            // UpdateSlider may itself raise the level and call UpdateUI again; see UpdateSlider.
            UpdateSlider();
            UpdateMoney(0);
            //UIUpdate
            OnClickModeEnd(1);
        }

        void OnViewAd(int key, params object[] arg)
        {
            // The rate panel needs at least five watched videos, HasRate equal to 0, and the
            // static flag still false. Setting the flag means it opens at most once while the flag
            // stays set.
            if (GameMgr.S.databaseModule.viewVideoCount.value >= 5
                && GameMgr.S.databaseModule.HasRate == 0
                && !GameMgr.s_HasShowRatePanel)
            {
                GameMgr.s_HasShowRatePanel = true;

                //打开 Rate 界面
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RatePanel);
            }
        }

        void OnShowBouns(int key, params object[] args)
        {
            m_BounsButton.Show();
        }

        void OnStartBossMode(int key, params object[] args)
        {

            // Boss mode gives the warning root an auto-disable delay of 2, then shakes the world
            // UI.
            m_WarningRoot.GetComponent<AutoDisableBehaviour>().delayTime = 2;
            WorldUIPanel.S.ShakeExtraOnce(0.1f, 5f, 0.2f);
        }

        void OnClickBouns()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_CLICK_BOUNS, "GamePanel");
            // The bonus button stays hidden until an OnShowBouns event shows it again.
            m_BounsButton.gameObject.SetActive(false);

            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.BounsPanel);

        }

        void OnClickSmash()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_CLICK_BOUNS, "Smash");
            m_SmashButton.gameObject.SetActive(false);

            // The level is paused before the ad; the callback resumes it on every outcome.
            TMonoSingleton<LevelControl>.S.PauseLevel();
            AdDisplayer.Builder()
                .SetOnAdShowResultCallback(OnShowAdSmashCallBack)
                .SetPlacementID(AdDefine.AD_PLACEMENT_SMASH_INTER)
                .Show(AdDefine.AD_TAG_SMASH);

        }

        void OnShowAdSmashCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            TMonoSingleton<LevelControl>.S.ResumeLevel();
            // A reward needs the ad to be both shown and rewarded. Then the watched-video count
            // goes up, which OnViewAd's rate check reads, and super mode starts for 10.
            if (isShowSuccess && isRewardSuccess)
            {
                GameMgr.S.databaseModule.viewVideoCount.value ++;
                TSingleton<EventSystem>.S.Send<EventID>(EventID.OnSuperModeStart, 10);
            }
            else
            {
                //Failed:  no ad！
            }
        }

        #region 数值相关
        void UpdateMoney(int key, params object[] args)
        {
            string currencyString = PlayerInfoMgr.GetDiamondCount().ToString();
            // The diamond count is shown with a "$ " prefix, and the info updater is refreshed at
            // the same time.
            m_MoneyText.UpdateString(currencyString, "$ ");
            m_GameInfoUpdater.RefeshUI();
        }
        #endregion

        #region 道具相关

        void OnSuperModeStart(int key, params object[] args)
        {
            // Any running ball simulation is force-finished before super mode takes over.
            this.OnClickFinishSimulationButton();
            int last = (int)args[0];
            // Super mode gives the warning root a delay of 3, against 2 for boss mode.
            m_WarningRoot.GetComponent<AutoDisableBehaviour>().delayTime = 3;
        }

        void OnDoubleModeStart(int key, params object[] args)
        {
            m_DoubleModeImage.gameObject.SetActive(true);

            int cd = TDUpgradeTable.GetData(2).cd;

            // Coins are doubled while double mode lasts; OnDoubleModeEnd sets this back to 1.
            TMonoSingleton<LevelControl>.S.GetCoinBouns = 2;
        }

        void OnDoubleModeEnd(int key, params object[] args)
        {
            TMonoSingleton<LevelControl>.S.GetCoinBouns = 1;
            m_DoubleModeImage.gameObject.SetActive(false);
        }

        void OnClickModeStart(int key, params object[] args)
        {
            m_ClickModeImage.OnHighLight();
        }

        void OnClickModeEnd(int key, params object[] args)
        {
            m_ClickModeImage.OnNormal();
        }
        #endregion
        #region 新机制
        void UpdateSlider()
        {
            // The slider shows cur/max, e.g. 3 of 10 gives "3/10" and 0.3. When cur equals max the
            // value is exactly 1. The level then goes up, ClearMapNum resets to 0, and UpdateUI
            // calls back into this method, which now shows 0/max and stops there.
            int max = TMonoSingleton<LevelControl>.S.GetNeedClearMap();
            int cur = TMonoSingleton<LevelControl>.S.ClearMapNum;
            m_LevelSliderText.text = string.Format("{0}/{1}", cur, max);
            m_LevelSlider.value = (float)cur / (float)max;
            if(m_LevelSlider.value == 1)
            {
                GameMgr.S.databaseModule.nowLevel.value++;
                GameMgr.S.databaseModule.FlushData();
                TMonoSingleton<LevelControl>.S.ClearMapNum = 0;
                UpdateUI();
            }
        }
        void OnBlockDestory(int key, params object[] args)
        {
            UpdateSlider();
        }
        void OnClearMap(int key, params object[] args)
        {
            int value = TMonoSingleton<LevelControl>.S.ClearMapNum;
            // The star index is ClearMapNum modulo 5. Seven cleared maps give 2, which lights
            // stars 0 to 2 in GameProcess; the fifth clear wraps back to index 0.
            m_GameProcess.SetStar(value % 5);
            UpdateSlider();
        }
        void OnGameOver(int key, params object[] args)
        {
            UpdateSlider();
        }
        #endregion
    }
}
