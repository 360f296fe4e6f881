/*
 * A panel holding login and close button references; its init hook attaches no handlers.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class FacebookLoginPanel : Ixberex.AbstractPanel
    {
        [SerializeField] private UnityEngine.UI.Button m_LoginButton;
        [SerializeField] private UnityEngine.UI.Button m_CloseButton;

        protected override void OnUIInit()
        {
        }
    }
}
