/*
 * Shows a row of progress stars. SetStar lights every star up to and including the given index at
 * full alpha and dims the rest to 0.2 alpha. Start resets the row to index 0.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class GameProcess : MonoBehaviour
    {
        [SerializeField]
        Image[] m_Stars;

        private int m_NowStar;
        void Start()
        {
            SetStar(0);
        }

        public void SetStar(int star)
        {
            m_NowStar = star;
            for (int i = 0; i < m_Stars.Length; i++)
            {
                // Because of `<=`, index 0 already lights the first star, and index 2 lights
                // three.
                if(i <= star)
                {
                    m_Stars[i].color = new Color(1,1,1,1);
                }
                else
                {
                    m_Stars[i].color = new Color(1,1,1,0.2f);
                }
            }
        }
    }
}
