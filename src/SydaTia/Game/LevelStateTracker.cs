/*
 * A level component that LevelControl calls on every running frame through Tracker. It keeps the
 * next user whose score lies beyond a given score, and that user's score as the trigger value.
 */
using UnityEngine;

using Ixberex;

namespace SydaTia.Game
{
    public class LevelStateTracker : LevelComponment
    {
        #region Field

        protected int m_TriggerScore;
        protected UserInfoBase m_TriggerUser; 

        #endregion // Field

        #region Method

        public override void OnLevelStart()
        {
           
        }

        public void Tracker()
        {
            TrackerScore();
        }

        protected void TrackerScore()
        {

        }

        protected void TryStartTrackNextUser(int score)
        {
            // Asks the social module for the next user beyond the given score.
            m_TriggerUser = TSingleton<SocialModule>.S.GetNextUserInfoBeyondScore(score);
            if(m_TriggerUser != null)
            {
                m_TriggerScore = m_TriggerUser.gameSocre;
            }
            else
            {
                // With no such user, the trigger becomes int.MaxValue, which no int score can
                // exceed.
                m_TriggerScore = int.MaxValue;
            }
        }

        #endregion // Method
    }
}
