/*
 * Offers a reward for elapsed minutes. Opening with a minute count computes a ruby amount and a
 * brick number and shows them, greying the double button when the Reward0 ad is not ready. Get
 * grants the plain amounts; Double shows a rewarded ad and, on full success, counts the view and
 * grants twice the amounts, otherwise just hides. Hiding finishes by closing the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class TimeRewardPanel : AbstractAnimPanel
    {
        [SerializeField] private Text m_RubyLabel;
        [SerializeField] private Text m_DesBlockLabel;

        [SerializeField] private Button m_GetButton;
        [SerializeField] private Button m_DoubleButton;

        private int m_GetRubyNum;
        private int m_GetBrickNum;

        protected override void OnUIInit()
        {
            base.OnUIInit();
            m_GetButton.onClick.AddListener(OnClickGet);
            m_DoubleButton.onClick.AddListener(OnClickDouble);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
            if (args != null)
            {
                // The first argument is parsed from its string form, so any value whose text is an
                // integer works; non-numeric text makes int.Parse throw.
                int min = int.Parse(args[0].ToString());
                m_GetRubyNum = GetRewardNum(min);
                // Four bricks per minute, so 10 minutes gives 40; this count is not clamped like
                // the ruby minutes.
                m_GetBrickNum = min * 4;

                m_RubyLabel.text = string.Format("$ {0}", BigIntHelper.Convert2CurrencyFormat(m_GetRubyNum.ToString(), 3));
                m_DesBlockLabel.text = m_GetBrickNum.ToString();
            }
            else
            {
                m_RubyLabel.text = "error";
                m_DesBlockLabel.text = "error";
                m_GetRubyNum = 0;
                m_GetBrickNum = 0;
            }

            bool ready = TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady;
            if (!ready)
            {
                // Disabling the component blocks clicks; the grey tints on the button and its
                // Front child only show that state.
                m_DoubleButton.enabled = false;
                m_DoubleButton.transform.Find("Front").GetComponent<Image>().color = Color.gray;
                m_DoubleButton.GetComponent<Image>().color = Color.gray;
            }
        }

        private int GetRewardNum(int min)
        {
            // Minutes are capped to 0..240, then reward = (level value + 1) × minutes × 30; level
            // value 2 and 10 minutes give 3 × 10 × 30 = 900.
            min = Mathf.Clamp(min, 0, 240);
            return (GameMgr.S.databaseModule.nowLevel.value + 1) * min * 30;
        }

        private void OnClickGet()
        {
            GetBricks(m_GetBrickNum);
            GetRuby(m_GetRubyNum);
        }

        private void OnClickDouble()
        {
            AdDisplayer.Builder().SetOnAdShowResultCallback(OnShowAdCallBack).SetPlacementID(AdDefine.AD_PLACEMENT_TIMEREWARDDOUBLE_REWARD).Show(AdDefine.AD_TAG_TIMEREWARDPANEL);
        }

        private void GetRuby(int ruby)
        {
            Umeng.GA.Bonus(ruby, (Umeng.GA.BonusSource)AdDefine.GET_COIN_TIMEREWARD);
            HideSelfWithAnim();
            // The panel starts hiding before the diamonds are added.
            PlayerInfoMgr.AddDiamondCount(ruby);
        }

        private void GetBricks(int block)
        {
        }

        private void OnShowAdCallBack(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                TSingleton<EventSystem>.S.Send(EventID.OnViewAd);
                GameMgr.S.databaseModule.viewVideoCount.value++;
                // Doubling reuses the amounts computed when the panel opened.
                GetRuby(m_GetRubyNum * 2);
                GetBricks(m_GetBrickNum * 2);
            }
            else
            {
                HideSelfWithAnim();
            }
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            // Closing waits until the hide animation has finished.
            CloseSelfPanel();
        }
    }
}
