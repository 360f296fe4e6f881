/*
 * Runs one item tab button. It colors itself from ColorControl by its ID, takes its caption from
 * UpgradeHandlerMgr, and exposes its button and ID for GamePanel to wire up.
 */
using DG.Tweening;
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ToggleButton : MonoBehaviour
    {
        [SerializeField]
        Button m_ToggleButton;

        [SerializeField]
        Image m_BgImage;

        [SerializeField]
        Image m_BarImage;

        [SerializeField]
        Text m_NameText;

        [SerializeField]
        int m_Id;

        void Awake()
        {
            // Element 0 of the upgrade color pair goes to the background, element 1 to the bar.
            m_BgImage.color = TSingleton<ColorControl>.S.GetUpgradeColor(m_Id)[0];
            m_BarImage.color = TSingleton<ColorControl>.S.GetUpgradeColor(m_Id)[1];
            // The handler list is read with an offset of 2, so ID 0 takes its caption from entry
            // 2.
            m_NameText.text = TSingleton<UpgradeHandlerMgr>.S.upgradeHandlerList[m_Id + 2].data.key;
        }

        public void SetSelect(bool isSelect)
        {
            // Only selection plays the quick scale effect; deselecting leaves the button as it is.
            if (isSelect)
            {
                Anim.PlayQuickScaleEffect(this.transform, 0.1f, 1);
            }
        }

        public Button ToggleBtn
        {
            get
            {
                return m_ToggleButton;
            }
        }

        public int ID
        {
            get
            {
                return m_Id;
            }
        }
	}
}
