/*
 * One grid cell in the level editor's list, bound to a BlockInfo by EditorPanel's cell renderer.
 * Clicking the cell stamps the block chosen in the panel's toggles. The two input fields write
 * count and lifetime straight into the bound BlockInfo. UpdateUI shows the icon and fields only
 * when the cell holds a block.
 */
using SydaTia.Game;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class EditorCell : UListItemView
    {
        [SerializeField] private Button     m_Button;
        [SerializeField] private Image      m_Icon;
        [SerializeField] private InputField m_CountLabel;
        [SerializeField] private InputField m_LifetimeLabel;
        private EditorPanel m_EditorPanel;

        private BlockInfo m_BlockInfo;

        private void Awake()
        {
            m_Button.onClick.AddListener(OnClickButton);
            m_CountLabel.onEndEdit.AddListener(OnCountLabelEdit);
            m_LifetimeLabel.onEndEdit.AddListener(OnLifeTimeLabelEdit);
        }

        public void SetBlockInfo(EditorPanel panel, BlockInfo info)
        {
            m_BlockInfo = info;
            m_EditorPanel = panel;
            UpdateUI();
        }

        protected void OnLifeTimeLabelEdit(string msg)
        {
            if (m_BlockInfo == null)
            {
                return;
            }
            // int.Parse throws on empty or non-numeric text, so the field must hold a whole
            // number; the count field below follows the same rule.
            m_BlockInfo.SetExistTime(int.Parse(msg));
        }

        protected void OnCountLabelEdit(string msg)
        {
            if (m_BlockInfo == null)
            {
                return;
            }

            m_BlockInfo.SetBlockCount(int.Parse(msg));
        }

        protected void UpdateUI()
        {
            // A block ID of 0 or less marks an empty cell, whose icon and input fields are hidden.
            if (m_BlockInfo == null || m_BlockInfo.GetBlockID() <= 0)
            {
                m_Icon.enabled = false;
                m_CountLabel.gameObject.SetActive(false);
                m_LifetimeLabel.gameObject.SetActive(false);

                return;
            }
            
            m_Icon.enabled = true;
            m_CountLabel.gameObject.SetActive(true);
            m_LifetimeLabel.gameObject.SetActive(true);

            TDBlock block = TDBlockTable.GetData(m_BlockInfo.GetBlockID());
            m_Icon.sprite = m_EditorPanel.FindSprite(block.spriteName);
            m_CountLabel.text = m_BlockInfo.GetBlockCount().ToString();
            m_LifetimeLabel.text = m_BlockInfo.GetExistTime().ToString();
        }

        protected void OnClickButton()
        {
            // The click needs a bound cell and a selected toggle; otherwise it does nothing.
            if (m_BlockInfo == null || m_EditorPanel == null)
            {
                return;
            }

            EditorPanel.ToggleHandler selectedBlock = m_EditorPanel.GetSelectToggleHandler();
            if (selectedBlock == null)
            {
                return;
            }

            // Toggles from index 15 on carry ID 0, so stamping with one of them turns the cell
            // back into an empty one.
            m_BlockInfo.SetBlockID(selectedBlock.blockID);
            // Add-ball, clearer and reflect blocks always get a count of 1; other types take the
            // editor's current count.
            if ((m_BlockInfo.GetBlockType() == BlockType.ADD_PROP) || (m_BlockInfo.GetBlockType() == BlockType.CLEAR_LINE_H)
                || (m_BlockInfo.GetBlockType() == BlockType.CLEAR_LINE_V) || (m_BlockInfo.GetBlockType() == BlockType.REFLECT))
            {
                m_BlockInfo.SetBlockCount(1);
            } else
            {
				// blockCount returns the panel's ball count, so all other block types take the
				// ball-count input as their count.
				m_BlockInfo.SetBlockCount( m_EditorPanel.blockCount );
            }

            // Redraws at once so the new icon and count appear without waiting for the list to
            // re-render.
            UpdateUI();
        }
    }
}
