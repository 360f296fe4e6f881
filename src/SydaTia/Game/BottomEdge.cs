/*
 * Trigger along the bottom of the play field; any collider carrying a Ball that enters it gets
 * OnHitBottom.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class BottomEdge : MonoBehaviour
    {
        private Collider2D m_Collider;

        void OnTriggerEnter2D(Collider2D collision)
        {
            Ball ball = collision.GetComponent<Ball>();
            if (ball == null)
            {
                return;
            }
            ball.OnHitBottom();
        }
    }
}
