/*
 * A label that follows a bound transform through its WorldUIBindTransform base, showing a block's
 * count; it can be hidden or recolored.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BlockTextHandler : WorldUIBindTransform
    {
        [SerializeField] private Text m_TextLabel;

        public void UpdateCount(int count)
        {
            m_TextLabel.text = count.ToString();
        }

        public void SetActiveText(bool active)
        {
            m_TextLabel.gameObject.SetActive(active);
        }

        public void SetColor(Color color)
        {
            m_TextLabel.color = color;
        }
    }
}
