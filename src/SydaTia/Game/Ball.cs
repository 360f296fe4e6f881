/*
 * A pooled 2D ball that moves either by physics or by DOTween. Shoot enables the rigidbody and
 * collider, sets damage and velocity from PlayerInfoMgr and GameplayConfig, and raises
 * m_IsSimulation. SpeedUp and OnHitBottom act only while that flag is set. OnHitBottom stops a
 * falling ball and hands it to LevelControl's ballControl. ForceFinishSimulation halts flight and
 * tweens the ball to a point. The tween methods make the rigidbody kinematic, and OnReset2Cache
 * kills tweens and clears the flag.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
    public class Ball : PoolObjectComponent
    {
        [SerializeField] private Rigidbody2D m_Rigidbody;
        [SerializeField] private Collider2D m_Collider;
        [SerializeField] private SpriteRenderer m_Renderer;
        [SerializeField] private TrailRenderer m_TrailRender;
        private bool m_IsSuperMode;
        private int m_HitDamage;

        private bool m_IsSimulation;

        public Ball()
        {
        }

        public int HitDamage
        {
            get { return m_HitDamage; }
            set { m_HitDamage = value; }
        }

        public bool isSimulation
        {
            get { return m_IsSimulation; }
        }

        public float radium
        {
            // Half the sprite renderer's width. For example, size.x 0.4 gives 0.2.
            get { return m_Renderer.size.x * 0.5f; }
        }

        public bool SuperMode
        {
            get { return m_IsSuperMode; }
            set { m_IsSuperMode = value; }
        }

        public float ForceFinishSimulation(Vector3 localPosition, float speed, Ease easeType)
        {
            // Zeroing velocity and disabling the collider stops physics and collisions from acting
            // during the tween that follows.
            m_Rigidbody.velocity = Vector2.zero;
            m_Collider.enabled = false;

            m_IsSimulation = false;
            return Move2LocalPositionAsSpeed(localPosition, speed, easeType);
        }

        public void Shoot(Vector2 dir, float speedScale)
        {
            // A ball already in flight ignores Shoot, so it cannot be relaunched mid-flight.
            if (m_IsSimulation)
            {
                return;
            }
            m_Rigidbody.isKinematic = false;
            m_Collider.enabled = true;
            
            m_HitDamage = PlayerInfoMgr.GetFinalBallDamage();
            // dir is not normalised here, so its length scales the speed too. For example, dir
            // (0,1), ballSpeed 10, speedScale 1 and rate 1.5 give velocity (0,15).
            m_Rigidbody.velocity = dir * TMonoSingleton<GameplayConfig>.S.ballSpeed * speedScale *
                                   PlayerInfoMgr.GetFinalBallSpeedRate();
            m_IsSimulation = true;
            
            // The trail is hidden during flight unless SuperMode forces it on.
            EnableTrailRender(false);
        }

        public void SpeedUp(float speedScale)
        {
            if (!m_IsSimulation)
            {
                return;
            }
            // The current velocity is multiplied, so scales compound: calls with 2 and then 2 give
            // four times the speed.
            m_Rigidbody.velocity = m_Rigidbody.velocity * speedScale;
        }

        public void Move2LocalPositionAsTime(Vector3 localPosition, float time, Ease easeType)
        {
            m_Rigidbody.isKinematic = true;
            // A negative time places the ball at once. A time of zero still goes through a tween
            // of zero duration.
            if (time < 0)
            {
                transform.localPosition = localPosition;
            }
            else
            {
                transform.DOLocalMove(localPosition, time).SetEase(easeType); 
            }
        }

        public float Move2LocalPositionAsSpeed(Vector3 localPosition, float speed, Ease easeType)
        {
            m_Rigidbody.isKinematic = true;
            if (speed < 0)
            {
                transform.localPosition = localPosition;
                return 0;
            }
            Vector3 deltaVec = localPosition - transform.localPosition;
            // Duration is distance over speed: 3 units at speed 6 takes 0.5 s. The returned time
            // excludes the random 0.1–0.2 s delay, so the move finishes up to 0.2 s later.
            float time = deltaVec.magnitude / speed;
            float delay = RandomHelper.Range(0.1f, 0.2f);
            transform.DOLocalMove(localPosition, time).SetEase(easeType).SetDelay(delay);
            EnableTrailRender(true);
            return time;
        }

        public void EnableTrailRender(bool enable)
        {
            if (m_TrailRender != null)
            {
                // In SuperMode the trail stays on whatever enable says.
                if (m_IsSuperMode)
                {
                    m_TrailRender.enabled = true;
                }
                else
                {
                    m_TrailRender.enabled = enable;
                } 
            }
        }

        public void OnHitBottom()
        {
            if (!m_IsSimulation)
            {
                return;
            }
            // Only a ball moving downward lands. One moving up past the bottom, such as just after
            // a shot, is left alone.
            if (m_Rigidbody.velocity.y < 0)
            {
                m_Rigidbody.isKinematic = true;
                m_Rigidbody.velocity = Vector2.zero;
                m_Rigidbody.Sleep();
                m_IsSimulation = false;
                var localPosition = transform.localPosition;
                // Setting y to the radius puts the centre one radius above local y 0.
                localPosition.y = radium;
                transform.localPosition = localPosition;
                TMonoSingleton<LevelControl>.S.ballControl.RecycleBall(this);
            }
        }

        public override void OnReset2Cache()
        {
            // Killing tweens keeps a pending move from shifting the ball after the pool reuses it.
            transform.DOKill();
            m_IsSimulation = false;
        }
    }
}
