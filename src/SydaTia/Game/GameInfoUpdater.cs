/*
 * Stat display whose RefeshUI writes the database's desBlockCount value into the block text; the
 * text changes only when a caller invokes it.
 */
using UnityEngine;
using UnityEngine.UI;
using SydaTia.Game;

namespace SydaTia.Game
{
    public class GameInfoUpdater : MonoBehaviour
	{
        [SerializeField]
        private MoneyText m_InfoBlockText;

        [SerializeField]
        private MoneyText m_InfoMapText;

        [SerializeField]
        private MoneyText m_InfoMaxPerfertText;

        public void RefeshUI()
        {
            m_InfoBlockText.UpdateString(GameMgr.S.databaseModule.desBlockCount.value.ToString(), string.Empty);
        }
	}
}
