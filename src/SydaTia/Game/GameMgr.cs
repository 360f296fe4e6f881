using System;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Holds the game's modules on its own object and runs the start process; the home panel opens
    /// once the process has finished.
    /// </summary>
    [TMonoSingleton("[App]/GameMgr")]
    public class GameMgr : TMonoSingleton<GameMgr>
    {
        // Minutes away when more than 5 have passed since the stored play time; the game panel
        // opens the time reward with it and clears it.
        public static int s_PastTime { get; set; }

        public static bool s_HasShowRatePanel { get; set; }

        public static bool s_GameInNet { get; set; }

        private StartProcessModule m_StartProcess;

        public DatabaseModule databaseModule { get; set; }

        public PlayerInfoMgr playerInfoMgr { get; set; }

        public void InitGameMgr()
        {
            m_StartProcess = new StartProcessModule();
            m_StartProcess.Start(OnStartProcessFinish);
        }

        public T AddCom<T>() where T : AbstractModule
        {
            return gameObject.AddComponent<T>();
        }

        private void Update()
        {
            if (m_StartProcess != null)
            {
                m_StartProcess.Update();
            }
        }

        private void OnStartProcessFinish()
        {
            TSingleton<UpgradeHandlerMgr>.S.InitAllHandler();
            InitPastTime();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.HomePanel);
        }

        /// <summary>
        /// Counts minutes the way GameplayMgr does on focus loss; with none stored, now is stored.
        /// </summary>
        private void InitPastTime()
        {
            string lastPlayTime = databaseModule.LastPlayTimeString;
            string nowTime = TMonoSingleton<NetworkTimer>.S.GetNetTime();
            if (string.IsNullOrEmpty(lastPlayTime))
            {
                databaseModule.LastPlayTimeString = nowTime;
                return;
            }

            int mins = (int)TimeSpan.FromMilliseconds(long.Parse(nowTime) - long.Parse(lastPlayTime)).TotalMinutes;
            if (mins > 5)
            {
                s_PastTime = mins;
                databaseModule.LastPlayTimeString = nowTime;
            }
        }
    }
}
