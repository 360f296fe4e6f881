// Stand-in for the Ixberex framework's Facebook services (adapter, helper, user infos, photo view): never logged in, no friends, login refused.
using System;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A social user as the game shows it.
    /// </summary>
    public class UserInfoBase
    {
        public string userName;
        public int rank;
        public int gameSocre;
    }

    /// <summary>
    /// The friends' ranking: nobody logs in here, so there are no friends.
    /// </summary>
    public class FBUserInfoMgr
    {
        /// <summary>
        /// The friend just above score in the ranking; none here.
        /// </summary>
        public UserInfoBase GetNextUserInfoBeyondScore(int score)
        {
            return null;
        }
    }

    public class FacebookSocialAdapter : TSingleton<FacebookSocialAdapter>
    {
        private FBUserInfoMgr m_UserInfoMgr = new FBUserInfoMgr();

        public bool isPublishLoggedIn
        {
            get { return false; }
        }

        public FBUserInfoMgr fbUserInfoMgr
        {
            get { return m_UserInfoMgr; }
        }

        /// <summary>
        /// The logged-in user; null, since nobody logs in here.
        /// </summary>
        public UserInfoBase selfUserInfo
        {
            get { return null; }
        }

        public void Init()
        {
            Log.i("FacebookSocialAdapter: stand-in, never logged in.");
        }

        public void PostScore(int score)
        {
            Log.i("FacebookSocialAdapter: not logged in, score {0} not posted.", score);
        }

        public void RefreshRankScore(int count)
        {
            Log.i("FacebookSocialAdapter: not logged in, no ranking to refresh.");
        }

        public void InviteFriends(object param)
        {
            Log.i("FacebookSocialAdapter: not logged in, no friends to invite.");
        }
    }

    public class FBHelper : TSingleton<FBHelper>
    {
        public void Login()
        {
            Log.i("FBHelper: login refused, no Facebook here.");
        }
    }

    /// <summary>
    /// A user's photo; there are no photos here, so the show callback is never called.
    /// </summary>
    public class FBPhotoView : MonoBehaviour
    {
        public UserInfoBase userBase
        {
            set { }
        }

        public void RegisterShowCallback(Action callback)
        {
        }
    }
}
