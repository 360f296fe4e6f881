/*
 * Identifiers for game events, covering the level lifecycle, pause and resume, block and ball
 * changes, power-up modes, ads and game start or end. TimeRewardPanel sends OnViewAd through the
 * event system after a successful rewarded ad.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public enum EventID
    {
        /// <summary>
        /// Only NONE has an explicit value, so inserting an id shifts every later number while
        /// appending keeps existing ones stable.
        /// </summary>
        NONE = 0,
        OnMaxLevelChange,
        OnLanguageTableSwitchFinish,

        OnLevelInit,

        OnLevelStart,
        OnLevelDying,
        OnLevelRevive,
        OnLevelOver,
		OnLevelClean,

		OnLevelInnerStateChange,
		OnSimulationBegin,
		OnSimulationEnd,

        OnGenerateNewBlock,
        OnBlockMoveDown,

        PasueGame,
        ResumeGame,

        OnDayModeUpdate,

        OnDiamondCountUpdate,

        OnBlockDestory, //销毁某个对应地方的块

        OnBallAdd, //球数量增加
        OnBallSpeedLevelAdd,

        OnSuperModeStart,
        OnSuperModeEnd,

        OnDoubleModeStart,
        OnDoubleModeEnd,

        OnClickModeStart,
        OnClickModeEnd,

        OnMoreBallModeStart,
        OnMoreBallModeEnd,

        OnShowBouns,

        OnViewAd,

        OnRefeshTime,

		OnColorChange,

		OnStartBossMode,

		OnClearMap,

		OnGameStart,
        OnGameRevive,
        OnGameOver
	}
}
