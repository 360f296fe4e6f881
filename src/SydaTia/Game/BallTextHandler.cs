/*
 * A label placed through its WorldUIBindPos base that shows either a count or any text in one Text
 * component; WorldUIPanel fills it with the ball count.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BallTextHandler : WorldUIBindPos
    {
        [SerializeField] private Text m_TextLabel;

        public Text text
        {
            get
            {
                return m_TextLabel;
            }
        }

        public void UpdateCount(int count)
        {
            m_TextLabel.text = count.ToString();
        }

        public void UpdateText(string text)
        {
            m_TextLabel.text = text;
        }
    }
}
