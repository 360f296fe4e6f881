/*
 * In-game upgrade bar that shows one upgrade's title, value and price, tints its images from the
 * color table, and buys the upgrade on click. Show binds the bar to a handler, and the
 * diamond-count event re-checks affordability. An attention tween on the upgrade button, created
 * in Awake and killed in OnDestroy, plays while the upgrade is affordable and is reset and paused
 * while it is not.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class UpgradeItemBar : MonoBehaviour
    {
        [SerializeField]private Button m_UpgradeButton;
        [SerializeField]private Text m_TitleText;
        [SerializeField]private Text m_ValueText;
        [SerializeField]private Text m_PriceText;
        [SerializeField]private Image m_BottomImage;
        [SerializeField]private Image m_FrontImage;
        [SerializeField]private Image m_BgImage;
        [SerializeField]private Image m_TopBarImage;
        private UpgradeInfo m_UpgradeInfo;
        private UpgradeHandler m_Handler;
        private Sequence m_Seq;
        private int m_Id;
        void Awake()
        {
            TSingleton<EventSystem>.S.Register((int)EventID.OnDiamondCountUpdate, OnDiamondCountUpdate);
            m_UpgradeButton.onClick.AddListener(OnCliclUpgrade);
            m_Seq = Anim.PlayGamePlayEffect(m_UpgradeButton.transform, 5.0f, 0.15f, -1);
        }
        void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnDiamondCountUpdate, OnDiamondCountUpdate);
            m_Seq.Kill();
        }
        public void Show(int id)
        {
            // The unshifted id is kept for color lookups, while the handler index below is
            // shifted.
            m_Id = id;
            m_FrontImage.color = TSingleton<ColorControl>.S.GetUpgradeColor(id)[0];
            m_BottomImage.color = TSingleton<ColorControl>.S.GetUpgradeColor(id)[3];
            m_TopBarImage.color = TSingleton<ColorControl>.S.GetUpgradeColor(id)[0];
            // Bar id 0 maps to handler list entry 2, bar id 1 to entry 3, and so on.
            id += 2;
            // Resolves the info through the handler's own name, giving the info of the handler
            // registered under that key.
            m_UpgradeInfo = TSingleton<UpgradeHandlerMgr>.S.GetHandlerByKey(TSingleton<UpgradeHandlerMgr>.S.upgradeHandlerList[id].info.Name).info;
            m_Handler = TSingleton<UpgradeHandlerMgr>.S.upgradeHandlerList[id];
            RefeshUI();
        }
        private void RefeshUI()
        {
            m_TitleText.text = m_UpgradeInfo.Tips;
            m_ValueText.text = PlayerInfoMgr.GetUpgradeItemValueById(m_UpgradeInfo.UpgradeIndex).ToString();
            m_PriceText.text = string.Format("$ {0}",StringHelper.FormatBigMoney(m_Handler.NowCost));
            EnableButton();
        }

        private void OnCliclUpgrade()
        {
            if (m_Handler == null)
                return;

            TMonoSingleton<AudioMgr>.S.PlaySound("click");

            m_Handler.OnUpgradeClick();
    
            RefeshUI();
        }
        private void OnDiamondCountUpdate(int key,params object[] args)
        {
            EnableButton();
        }
        private void EnableButton()
        {
            if (m_UpgradeInfo == null)
                return;

            if (PlayerInfoMgr.GetDiamondCount() >= m_Handler.NowCost)
            {
                m_UpgradeButton.interactable = true;
                m_FrontImage.color = TSingleton<ColorControl>.S.GetUpgradeColor(m_Id)[0];
                m_BottomImage.color = TSingleton<ColorControl>.S.GetUpgradeColor(m_Id)[3];
                // Restarts only when stopped, so repeated diamond updates do not jump an animation
                // that is already running.
                if (!m_Seq.IsPlaying()) 
                    m_Seq.Restart();
            }
            else
            {
                // Restart followed by Pause leaves the tween at its starting pose and holds it
                // there.
                m_Seq.Restart();
                m_Seq.Pause();
                m_UpgradeButton.interactable = false;
                // Dims only RGB by 0.2 and leaves alpha unchanged: a channel of 0.8 becomes 0.6.
                m_FrontImage.color = TSingleton<ColorControl>.S.GetUpgradeColor(m_Id)[0] - new Color(0.2f, 0.2f, 0.2f, 0f);
                m_BottomImage.color = TSingleton<ColorControl>.S.GetUpgradeColor(m_Id)[3] - new Color(0.2f, 0.2f, 0.2f, 0f);
            }
        }
    }
}
