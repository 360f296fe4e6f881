/*
 * Sets three stat captions to localized text from the language table once, on Start; nothing here
 * updates them afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class GameInfoUpdaterLanguage : MonoBehaviour
	{

        [SerializeField]
        private Text m_MaxPerfert;
        [SerializeField]
        private Text m_PerfertMap;
        [SerializeField]
        private Text m_TotalBlock;
		// Use this for initialization
		void Start () 
		{
            m_MaxPerfert.text = TDLanguageTable.Get("MaxPerfert");
            m_PerfertMap.text = TDLanguageTable.Get("PerfertMap");
            m_TotalBlock.text = TDLanguageTable.Get("TotalBlock");
		}
	}
}
