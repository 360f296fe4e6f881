/*
 * Identifiers for the game's UI panels, numbered from zero in declaration order.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public enum UIID
    {
        HomePanel,
        GamePanel,
        LogoPanel,
        DebugPanel,
        WorldUIPanel,
        RatePanel,
        ExitPanel,

        TimeRewardPanel,

        EditorPanel,

        BounsPanel,

        LevelUpPanel,

        RevivePanel,

        RewardPanel,
    }
}
