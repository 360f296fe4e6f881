/*
 * Shows how many seconds have passed since the current level started, worked out once each time
 * the panel opens.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class DebugPanel : AbstractPanel
    {
        [SerializeField] private Text m_UseTimeLabel;

        protected override void OnOpen()
        {
            long usetime = Helper.GetCurrentTimeSecond() - LevelControl.S.levelStartTime;
            m_UseTimeLabel.text = string.Format("Time:{0}", usetime.ToString());
        }
    }
}
