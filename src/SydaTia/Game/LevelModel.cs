/*
 * Holds the current level's table row and its detailed LevelInfo. SetLevelID fetches the row from
 * TDLevelTable and then loads the info, in which the ball count and ball ID read from the file are
 * replaced with the player's own values.
 */
namespace SydaTia.Game
{
    using UnityEngine;
    using Ixberex;

    public class LevelModel
    {
        protected TDLevel m_LevelData;
        public TDLevel levelData
        {
            get { return m_LevelData; }
        }

        protected LevelInfo m_LevelInfo;
        public LevelInfo levelInfo
        {
            get { return m_LevelInfo; }
        }

        public bool CheckGenerateBlockAble(int addTime)
        {
            // A negative count means no limit and zero means no generation. Otherwise generation
            // is allowed while the count reaches addTime: a count of 3 allows addTime 3 but not 4.
            if (m_LevelData.randomBlockCount < 0)
                return true;
            if (m_LevelData.randomBlockCount == 0)
                return false;
            return m_LevelData.randomBlockCount >= addTime;
        }

        public void SetLevelID(int levelID)
        {
            m_LevelData = TDLevelTable.GetData(levelID);
            if (m_LevelData == null)
            {
                // When the row is missing, m_LevelInfo keeps whatever it held before.
                Log.e("Not Find Level Data:" + levelID);
                return;
            }
            
            // The info loaded is for the player's current level as stored in PlayerInfo.
            m_LevelInfo = LoadLevelInfo(DataClassHandler<PlayerInfo>.data.GetCurrentLevel());
        }

        public TDLevel LoadLevelData(int level)
        {
            return TDLevelTable.GetData(level);
        }

        /// <summary>
        ///     读取关卡详细信息
        /// </summary>
        public LevelInfo LoadLevelInfo(int level)
        {
            LevelInfo levelInfo = LevelInfoHelper.LoadRuntimeLevelInfo(level);

            levelInfo.ballInfo.ballCount = PlayerInfoMgr.GetFinalBallCount();
            levelInfo.ballInfo.ballID = DataClassHandler<PlayerInfo>.data.GetBallID();

            return levelInfo;
        }
    }
}
