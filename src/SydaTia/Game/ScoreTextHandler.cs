/*
 * A floating score label: Show sets the text, scales it up to 1.4 over 0.8 seconds and moves it by
 * distance along y over time after a 0.1 second delay, then hands itself back to WorldUIPanel's
 * pool when the move ends.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
    public class ScoreTextHandler : WorldUIBindPos
    {
        [SerializeField] private Text m_TextLabel;

        public void Show(string score, int distance, float time = 0.4f)
        {
            m_TextLabel.text = score;//飘字内容	

            this.transform.DOScale(1.4f, 0.8f);
            this.transform
                .DOBlendableLocalMoveBy(new Vector3(0, distance, 0), time)
                .SetEase(Ease.Linear)
                .SetDelay(0.1f)
                .OnComplete(() =>
                {
                    WorldUIPanel.S.RecycleScoreText(this);
                });
        }

        public void SetColor(Color color)
        {
            m_TextLabel.color = color;
        }
    }
}
