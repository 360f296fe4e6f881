/*
 * Purchase-mode part of an upgrade cell; UpdateCount writes the formatted cost text into its
 * label.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class UpgradeModeHandler : BaseModeHandler 
    {
        [SerializeField]private Text m_RubyLabel;

        public void UpdateCount(string count)
        {
            m_RubyLabel.text = count;
        }
    }
}
