/*
 * Thin layer over the Facebook adapter. Init subscribes to login and score-refresh events and
 * requests a rank refresh. Each later login requests another refresh.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class SocialModule : TSingleton<SocialModule> 
	{
		public void InitSocialModule()
		{
			TSingleton<EventSystem>.S.Register (SDKEventID.OnFBLoginEvent, OnFBLoginEvent);
			TSingleton<EventSystem>.S.Register (SDKEventID.OnFBRefreshRankScoreEvent, OnFBRefreshScoreEvent);

			//initEvent
			RefreshRankInfo();
		}

		public void SyncScore2Social(int score)
		{
			FacebookSocialAdapter.S.PostScore (score);
		}

		public UserInfoBase  GetNextUserInfoBeyondScore(int score)
		{
			return FacebookSocialAdapter.S.fbUserInfoMgr.GetNextUserInfoBeyondScore (score);
		}

		public UserInfoBase GetSelfUserInfo()
		{
			return FacebookSocialAdapter.S.selfUserInfo;
		}

		protected void OnFBLoginEvent(int key, params object[] args)
		{
			RefreshRankInfo();
		}

		protected void OnFBRefreshScoreEvent(int key, params object[] args)
		{
		}

		protected void RefreshRankInfo()
		{
			FacebookSocialAdapter.S.RefreshRankScore (30);
		}

	}



}
