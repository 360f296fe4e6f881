/*
 * Rating prompt that records each opening with the social manager and shows a mask panel behind
 * itself. Accepting logs a "Rate" analytics event, stores HasRate as 1 and opens the store rating
 * page; declining logs "No Rate". Both buttons and the back key start the hide animation, and the
 * panel closes only after that animation completes.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RatePanel : AbstractAnimPanel
    {
        [SerializeField] private Button m_OKButton;
        [SerializeField] private Button m_NoButton;

        protected override void OnUIInit()
        {
            base.OnUIInit();

            m_OKButton.onClick.AddListener(OnClickLinkStoreButton);
            m_NoButton.onClick.AddListener(OnClickCancelButton);
        }

        protected void OnClickLinkStoreButton()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_CLICK_RATEBUTTON,"Rate");
            GameMgr.S.databaseModule.HasRate = 1;
            TSingleton<SocialMgr>.S.OpenMarketRatePage();
            HideSelfWithAnim();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            TSingleton<SocialMgr>.S.RecordOpenRatePanel();
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            HideSelfWithAnim();

            // The back key is handled here and blocked from going further while this dialog is up.
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        private void OnClickCancelButton()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_CLICK_RATEBUTTON,"No Rate");
            HideSelfWithAnim();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
    }
}
