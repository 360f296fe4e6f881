/*
 * A reflector block with no count label that spins about the z axis at m_RotateSpeed degrees per
 * second. Ball hits only play a knock sound and never lower its count or remove it.
 */
using UnityEngine;
using Ixberex;
using DG.Tweening;

namespace SydaTia.Game
{
    public class ReflectBlock : Block
    {
        [SerializeField]
        private float m_RotateSpeed = 100;

        protected override bool CheckNeedBindText()
        {
            return false;
        }

        protected override void OnBallHit(Ball ball)
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("knock", false);
        }

        public override void OnReset2Cache()
        {
            base.OnReset2Cache();
        }

        void LateUpdate()
        {
            transform.Rotate(-Vector3.forward * m_RotateSpeed * Time.deltaTime);
        }

        public void SetRotateSpeed(float speed)
        {
            m_RotateSpeed = speed;
        }
    }
}
