/*
 * Button whose label and action follow the Facebook publish login state. When logged in, it offers
 * and opens a friend invite; otherwise it offers and starts a Facebook login. The label refreshes
 * on Awake and on every login or logout event. Both handlers are unregistered on destroy.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class FBInviteButton : MonoBehaviour
    {
        [SerializeField] private Button m_Button;
        [SerializeField] private Text m_Label;

        void Awake()
        {
            m_Button.onClick.AddListener(OnClickButton);
            EventSystem.S.Register(SDKEventID.OnFBLoginEvent, OnFBStateChangeEvent);
            EventSystem.S.Register(SDKEventID.OnFBLogoutEvent, OnFBStateChangeEvent);

            UpdateUI();
        }

        void OnDestroy()
        {
            EventSystem.S.UnRegister(SDKEventID.OnFBLoginEvent, OnFBStateChangeEvent);
            EventSystem.S.UnRegister(SDKEventID.OnFBLogoutEvent, OnFBStateChangeEvent);
        }

        void UpdateUI()
        {
			if (FacebookSocialAdapter.S.isPublishLoggedIn == true) {
				m_Label.text = TDLanguageTable.Get( "Invite Friends" );
			} else {
				m_Label.text = TDLanguageTable.Get( "Connect Facebook" );
			}
        }

        void OnFBStateChangeEvent(int key, params object[] args)
        {
            // Login and logout share this handler; the state is read again from the adapter rather
            // than taken from the event.
            UpdateUI();
        }

        void OnClickButton()
        {
			if (FacebookSocialAdapter.S.isPublishLoggedIn == true) {
				FacebookSocialAdapter.S.InviteFriends (null);
			} else {
				FBHelper.S.Login ();
			}
        }
    }
}
