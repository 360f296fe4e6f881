/*
 * Announces another user's rank and name with a short animation, then closes itself. Opening needs
 * a UserInfoBase as the first argument, otherwise the panel closes at once. Filling the labels
 * hands the user to the photo view, and the photo view's show callback, registered at init, starts
 * the animation: a move from start to end position, a hold for the fade time, then closing. The
 * particle systems restart alongside the move.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SydaTia.Game
{
    public class BeyondUserTipsPanel : Ixberex.AbstractPanel
    {
        [SerializeField] private Transform m_Root;
        [SerializeField] private Vector3 m_StartPosition;
        [SerializeField] private Vector3 m_EndPosition;
        [SerializeField] private float m_MoveAnimTime;
        [SerializeField] private float m_FadeAnimTime;

        [SerializeField] private Ixberex.FBPhotoView m_FBPhotoView;
        [SerializeField] private UnityEngine.UI.Text m_RankLabel;
        [SerializeField] private UnityEngine.UI.Text m_UserNameLabel;
        [SerializeField] private ParticleSystem[] m_ParticleSystems;

        [SerializeField] private Tween m_Tween;
        private Ixberex.UserInfoBase m_UserInfoBase;

        protected override void OnUIInit()
        {
            m_FBPhotoView.RegisterShowCallback(OnIconReady2Show);
        }

        protected override void OnOpen()
        {
            // Puts the root back at the start position on each open, before the photo view is
            // ready to trigger the animation.
            m_Root.transform.localPosition = m_StartPosition;
        }

        protected override void OnPanelOpen(params object[] args)
        {
            if (args == null || args.Length == 0)
            {
                CloseSelfPanel();
                return;
            }

            // The cast yields null for an argument of another type, which the check below treats
            // like a missing one.
            m_UserInfoBase = args[0] as Ixberex.UserInfoBase;

            if (m_UserInfoBase == null)
            {
                CloseSelfPanel();
                return;
            }

            UpdateUI();
        }

        private void OnIconReady2Show()
        {
            StartAnim();
        }

        private void UpdateUI()
        {
            m_RankLabel.text = m_UserInfoBase.rank.ToString();
            m_UserNameLabel.text = m_UserInfoBase.userName;

            m_FBPhotoView.userBase = m_UserInfoBase;
        }

        private void StartAnim()
        {
            // Kills any running sequence so a repeated show callback restarts the animation
            // instead of running a second one alongside.
            if (m_Tween != null)
            {
                m_Tween.Kill();
                m_Tween = null;
            }

            m_Root.transform.localPosition = m_StartPosition;

            m_Tween = DOTween.Sequence()
                .Append(m_Root.DOLocalMove(m_EndPosition, m_MoveAnimTime))
                .AppendInterval(m_FadeAnimTime)
                .OnComplete(OnAnimComplate);

            for (int i = 0; i < m_ParticleSystems.Length; ++i)
            {
                // Clear before Play so particles left from an earlier run do not carry over.
                m_ParticleSystems[i].Clear();
                m_ParticleSystems[i].Play();
            }
        }

        private void OnAnimComplate()
        {
            // Cleared first so a later StartAnim does not try to kill a finished tween.
            m_Tween = null;
            CloseSelfPanel();
        }
    }
}
