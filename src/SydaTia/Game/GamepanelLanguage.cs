/*
 * On Start, fills the level, level-up, bonus and tip labels with localized strings looked up by
 * key in TDLanguageTable.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class GamepanelLanguage : MonoBehaviour
    {
        [SerializeField]
        Text m_Level;
        [SerializeField]
        Text m_Tip;
        [SerializeField]
        Text m_Bouns;
        [SerializeField]
        Text m_LevelUp;

        void Start()
        {
            m_Level.text = TDLanguageTable.Get("Level");
            m_LevelUp.text = TDLanguageTable.Get("LevelUp");
            m_Bouns.text = TDLanguageTable.Get("Bouns");
            m_Tip.text = TDLanguageTable.Get("Toptip");
        }
    }
}
