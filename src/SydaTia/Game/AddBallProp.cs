/*
 * A falling pickup that tweens down to a bottom line and, when applied, becomes a new ball at its
 * own world position and goes back to the pool.
 */
namespace SydaTia.Game
{
    using Ixberex;
    using UnityEngine;
    using DG.Tweening;
    
    public class AddBallProp : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer m_Renderer;

        /// <summary>
        /// 往底部移动
        /// </summary>
        public void Move2BottomEdge(float bottom ,float speed,Ease ease)
        {
            // The target is raised by half the sprite height: with bottom 0 and height 1 the
            // target is 0.5, so from y 4.5 at speed 2 the tween lasts 4 / 2 = 2 seconds.
            bottom += m_Renderer.sprite.bounds.size.y * 0.5f;
            
            float distance = transform.localPosition.y - bottom;
            transform.DOLocalMoveY(bottom, distance / speed).SetEase(ease);
        }

        public void Apply()
        {
            TMonoSingleton<LevelControl>.S.ballControl.AddNewBall(transform.position);
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
        }
    }
}
