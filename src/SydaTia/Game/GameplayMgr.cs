/*
 * Drives the level lifecycle. On awake it finds or instantiates the gameplay root and sets up the
 * level and effect controls. On start it builds the state machine, fills the object pools and
 * subscribes to the game events. Public calls such as InitLevel, StartLevel, OverLevel and
 * CleanLevel move the state machine between the nested state classes, and their Enter methods
 * forward each step to the LevelControl singleton and broadcast an event. Several transitions are
 * guarded by the current state, and pausing is counted so that nested pause requests must each be
 * matched by a resume.
 */
using System;
using UnityEngine;
using System.Diagnostics;

using Ixberex;
using Debug = UnityEngine.Debug;

namespace SydaTia.Game
{
    public class GameplayMgr : AbstractModule
    {
        /// <summary>
        /// Set to the instance in OnComAwake, so it is null before that runs.
        /// </summary>
        public static GameplayMgr S = null;

        /// <summary>
        /// Found in the scene or instantiated from resources by LoadGameplayRoot; it stays null if
        /// both fail.
        /// </summary>
        protected GameplayRoot m_GameplayRoot;

        private GameplayStateMachine m_StateMachine;

        /// <summary>
        /// The nested state classes reach this through their mgr argument, so a state's Enter can
        /// switch straight on to the next state.
        /// </summary>
        protected GameplayStateMachine stateMachine
        {
            get { return m_StateMachine; }
        }

        public GameplayRoot gameplayRoot
        {
            get { return m_GameplayRoot; }
        }

        /// <summary>
        /// The root is loaded first, so LevelControl and EffectControl are initialized before the
        /// day-mode event is sent and the world panel opens.
        /// </summary>
        protected override void OnComAwake()
        {
            S = this;

            // 加载GameplayRoot
            LoadGameplayRoot();

            TSingleton<EventSystem>.S.Send(EventID.OnDayModeUpdate); // 更新皮肤

            TMonoSingleton<UIMgr>.S.OpenBottomPanel<UIID>(UIID.WorldUIPanel);
        }

        /// <summary>
        /// The state machine is created here rather than on awake, so InitLevel, OnComUpdate and
        /// the other state calls must not run before start, or they find it null.
        /// </summary>
        public override void OnComStart()
        {
            // 注册状态机
            m_StateMachine = new GameplayStateMachine(this);

            // 初始化对象池
            InitBlockGroupPool();

            // 进入游戏或游戏回来
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationFocusChange, OnApplicationFocusChange);
            // 游戏结束 重启
            TSingleton<EventSystem>.S.Register(EventID.OnGameOver, OnGameOver);
            TSingleton<EventSystem>.S.Register(EventID.OnGameStart, OnGameStart);
            TSingleton<EventSystem>.S.Register(EventID.OnGameRevive, OnGameRevive);
        }

        public override void OnComUpdate(float dt)
        {
            // Runs the current state's Execute each frame; of the shown states, only LevelDying
            // does work there, counting its delay.
            m_StateMachine.UpdateState(dt);
        }

        /// <summary>
        /// A random share title is fetched and, if it is missing or empty, nothing is shared;
        /// otherwise it is used as a format string with 100 as {0}, so "Score {0}" becomes "Score
        /// 100", and it is shared with the store page link.
        /// </summary>
        public void ShareNewRecord2Social()
        {
            string finalShareTitle = TSingleton<SocialMgr>.S.GetRandomLanguageConfig("ShareTitle");
            if (string.IsNullOrEmpty(finalShareTitle))
            {
                return;
            }
            string finalShareText = string.Format(finalShareTitle, 100);
            TSingleton<SocialMgr>.S.ShareTextWithURL(finalShareText, string.Empty, TSingleton<SocialMgr>.S.GetMarketDetailPageURL());
            Log.i("Share:" + finalShareText);
        }

        public void OpenEndlessLevel()
        {
            // The id is set before InitLevel because entering LevelInit makes LevelControl copy
            // nextLevelID into the current level id.
            TMonoSingleton<LevelControl>.S.nextLevelID = Define.LEVEL_ENDLESS_ID;
            InitLevel();
            StartLevel();
        }

        public void InitLevel()
        {
            // Any live state other than LevelClean first passes through LevelClean, so its cleanup
            // runs; from NONE or LevelClean the machine goes straight to LevelInit.
            if (m_StateMachine.currentStateID != GameplayStateID.NONE && m_StateMachine.currentStateID != GameplayStateID.LevelClean)
            {
                m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelClean);
            }
            m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelInit);

            // Calls LevelControl directly, so m_PauseLock is left as it was.
            TMonoSingleton<LevelControl>.S.ResumeLevel();
        }

        public void StartLevel()
        {
            // LevelStart's Enter switches on to LevelPlaying by itself.
            m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelStart);
        }

        /// <summary>
        /// Vibrates the device and enters LevelDying, whose Execute sends OnLevelDying after half a
        /// second.
        /// </summary>
        public void OnGameOver(int diedTime)
        {
            Handheld.Vibrate(); 
            m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelDying);
        }

        public void ReviveLevel()
        {
            // LevelRevive's Enter revives the level and then moves on to LevelPlaying.
            m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelRevive);
        }

        public void OverLevel()
        {
            // Only a dying level can be ended here; in any other state the call does nothing.
            if (m_StateMachine.currentStateID != GameplayStateID.LevelDying)
            {
                return;
            }

            m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelOver);
        }

        public void CleanLevel()
        {
            // The panels and effects are cleared on every call, even when the state check below
            // stops the transition.
            WorldUIPanel.S.Clear();
            TMonoSingleton<EffectControl>.S.Clear();

            // Only LevelOver may move on to LevelClean through this call.
            if (m_StateMachine.currentStateID != GameplayStateID.LevelOver)
            {
                return;
            }

            m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelClean);
        }

        /// <summary>
        /// Counts nested pause requests. Each PauseLevel adds one and each ResumeLevel removes one,
        /// and the level resumes only when the count is back at zero; for example, two pauses need
        /// two resumes.
        /// </summary>
        private int m_PauseLock = 0;

        public void PauseLevel()
        {
            // The count rises even when the level is not playing, so every PauseLevel still needs
            // a matching ResumeLevel.
            m_PauseLock++;
            if (m_StateMachine.currentStateID != GameplayStateID.LevelPlaying)
            {
                return;
            }
            if (TMonoSingleton<LevelControl>.S.isLevelRunning)
            {
                TMonoSingleton<LevelControl>.S.PauseLevel();
            }
        }

        public void ResumeLevel()
        {
            m_PauseLock--;
            // Resumes only when the count lands exactly on zero; for example, pause, pause, resume
            // leaves 1 and does nothing.
            if (m_PauseLock == 0)
            {
                TMonoSingleton<LevelControl>.S.ResumeLevel();
            }
        }

        /// <summary>
        /// Skips the dying phase and ends the level straight from LevelPlaying; in any other state
        /// the call does nothing.
        /// </summary>
        public void ForceOverLevel()
        {
            if (m_StateMachine.currentStateID != GameplayStateID.LevelPlaying)
            {
                return;
            }
            m_StateMachine.SetCurrentStateByID(GameplayStateID.LevelOver);
        }

        private void LoadGameplayRoot()
        {
            // Runs only while no root is held. A root already in the scene is preferred over
            // instantiating the resource, and the controls are initialized only once a root is
            // found.
            if (m_GameplayRoot == null)
            {
                GameplayRoot root = FindObjectOfType<GameplayRoot>();
                if (root == null)
                {
                    root = LoadGameplayRootFromRes();
                }

                m_GameplayRoot = root;
                if (m_GameplayRoot == null)
                {
                    Log.e("Error:GameplayRoot Is Null.");
                    return;
                }

                InitGameplayControls();
            }
        }

        protected void InitGameplayControls()
        {
            TMonoSingleton<LevelControl>.S.InitLevelControl();
            TMonoSingleton<EffectControl>.S.InitEffectControl();
        }

        /// <summary>
        /// Loads the asset synchronously and instantiates it. It returns null, after recycling the
        /// loader, when the resource or its asset is missing or the asset is not a GameObject.
        /// </summary>
        protected GameplayRoot LoadGameplayRootFromRes()
        {
            string assetName = "GameplayRoot";

            ResLoader loader = ResLoader.Allocate("GameplayMgr");
            loader.Add2Load(assetName);
            loader.LoadSync();

            IRes res = TMonoSingleton<ResMgr>.S.GetRes(assetName);
            if (res == null || res.asset == null)
            {
                loader.Recycle2Cache();
                return null;
            }

            GameObject loadedAsset = res.asset as GameObject;
            if (loadedAsset == null)
            {
                loader.Recycle2Cache();
                return null;
            }

            GameObject gameplayRoot = UnityEngine.Object.Instantiate(loadedAsset);

            // Returns null if the new object has no GameplayRoot component, but the instance stays
            // in the scene.
            return gameplayRoot.GetComponent<GameplayRoot>();
        }

        /// <summary>
        /// Opens the floating message panel, then fills the effect pool and the block pools;
        /// BlockFactory adds one pool per block table row.
        /// </summary>
        private void InitBlockGroupPool()
        {
            TMonoSingleton<UIMgr>.S.OpenTopPanel<EngineUI>(EngineUI.FloatMessagePanel);
            TMonoSingleton<EffectControl>.S.InitPool();
            TSingleton<BlockFactory>.S.InitPool();
        }

        /// <summary>
        /// Handler for the game-over event. It ends the ball simulation, clears the blocks, and
        /// resets the map count, the running flag and the revive flag so the next game starts
        /// fresh.
        /// </summary>
        private void OnGameOver(int key, params object[] args)
        {
            TMonoSingleton<LevelControl>.S.ballControl.ForceFinishSimulation();
            TMonoSingleton<LevelControl>.S.blockView.OnLevelClean();
            TMonoSingleton<LevelControl>.S.blockControl.OnLevelClean();
            TMonoSingleton<LevelControl>.S.ClearMapNum = 0;
            TMonoSingleton<LevelControl>.S.isLevelRunning = false;
            TMonoSingleton<LevelControl>.S.m_HasRevive = false;
        }

        /// <summary>
        /// Clears any leftover blocks and marks the level as running for a new game.
        /// </summary>
        private void OnGameStart(int key, params object[] args)
        {
            TMonoSingleton<LevelControl>.S.blockControl.OnLevelClean();
            TMonoSingleton<LevelControl>.S.isLevelRunning = true;
        }

        private void OnGameRevive(int key, params object[] args)
        {
            // Every branch opens the revive panel; only when no revive has been used yet does it
            // first stop the level and force the ball simulation to finish.
            if (!TMonoSingleton<LevelControl>.S.m_HasRevive)
            {
                TMonoSingleton<LevelControl>.S.isLevelRunning = false;
                TMonoSingleton<LevelControl>.S.ballControl.ForceFinishSimulation();
                if (TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
                {
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RevivePanel);
                }
                else
                {
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RevivePanel);
                }
            }
            else
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.RevivePanel);
            }
        }

        private void OnApplicationFocusChange(int key, params object[] args)
        {
            // The first argument is the focus flag. All the work happens only when focus is lost
            // during LevelPlaying.
            bool hasFocus = (bool)args[0];
            if (hasFocus)
            {
                return;
            }
            if (m_StateMachine.currentStateID != GameplayStateID.LevelPlaying)
            {
                return;
            }
            // Both times are millisecond counts since 1970 stored as strings; long.Parse throws if
            // either one is not a number.
            string lastPlayTime = GameMgr.S.databaseModule.LastPlayTimeString;
            string nowTime = TMonoSingleton<NetworkTimer>.S.GetNetTime();
            Log.i("GetTime:" + nowTime);

            if (!string.IsNullOrEmpty(lastPlayTime))
            {
                // The epoch is shifted to local time, but both dates are built from it, so only
                // their difference matters.
                DateTime epoch = TimeZone.CurrentTimeZone.ToLocalTime((new System.DateTime(1970, 1, 1)));  
                if (!string.IsNullOrEmpty(nowTime))
                {            
                    DateTime nowDate = epoch.AddMilliseconds(long.Parse(nowTime));
                    DateTime lastPlayDate = epoch.AddMilliseconds(long.Parse(lastPlayTime));
                    // For example, times 420000 ms apart give 7 minutes, which is more than 5, so
                    // the stored time is updated and flushed and the reward panel opens with 7.
                    int mins = (int)((nowDate - lastPlayDate).TotalMinutes);
                    if (mins > 5)
                    {
                        GameMgr.S.databaseModule.LastPlayTimeString = nowTime;
                        GameMgr.S.databaseModule.FlushData();
                        TMonoSingleton<UIMgr>.S.OpenPanel(UIID.TimeRewardPanel, mins);
                    }

                    // The two stored countdowns are cut by the elapsed seconds and held at zero,
                    // and the stored time moves to now so the next cut counts only the time since;
                    // example: 100 left and 130 elapsed stores 0.
                    int diffSeconds = (int)((nowDate - lastPlayDate).TotalSeconds);
                    if (diffSeconds > 0)
                    {
                        for (int i = 1; i <= 2; i++)
                        {
                            int left = PlayerPrefs.GetInt(string.Format("duiationtime{0}", i), 0);
                            left -= diffSeconds;
                            if (left < 0)
                            {
                                left = 0;
                            }
                            PlayerPrefs.SetInt(string.Format("duiationtime{0}", i), left);
                        }
                        // The time is stored here without FlushData, unlike in the branch for more
                        // than five minutes.
                        GameMgr.S.databaseModule.LastPlayTimeString = nowTime;
                    }
                }
            }
        }

        /// <summary>
        /// NONE is reported when no state is set; each of the other ids maps to one state class
        /// registered by GameplayStateFactory.
        /// </summary>
        public enum GameplayStateID
        {
            NONE,
            LevelInit,
            LevelStart,
            LevelPlaying,
            LevelDying,
            LevelRevive,
            LevelOver,
            LevelClean,
        }

        /// <summary>
        /// Base class for every gameplay state, holding the id the factory assigns at registration.
        /// Its Enter, Exit and Execute do nothing, so subclasses override only what they need.
        /// </summary>
        public class GameplayState : FSMState<GameplayMgr>
        {
            public GameplayStateID stateID { get; set; }

            public override void Enter(GameplayMgr mgr)
            {

            }

            public override void Exit(GameplayMgr mgr)
            {

            }

            public override void Execute(GameplayMgr mgr, float dt)
            {
            }
        }

        public class GameplayState_LevelInit : GameplayState
        {
            /// <summary>
            /// Lets LevelControl switch to the queued level before OnLevelInit is announced.
            /// </summary>
            public override void Enter(GameplayMgr mgr)
            {

                TMonoSingleton<LevelControl>.S.InitLevel();

                TSingleton<EventSystem>.S.Send(EventID.OnLevelInit);
            }
        }

        public class GameplayState_LevelStart : GameplayState
        {
            /// <summary>
            /// Starts the level, opens the game panel and sends OnLevelStart, then switches to
            /// LevelPlaying from inside Enter.
            /// </summary>
            public override void Enter(GameplayMgr mgr)
            {
                TMonoSingleton<LevelControl>.S.StartLevel();
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GamePanel);

                TSingleton<EventSystem>.S.Send(EventID.OnLevelStart);

                mgr.stateMachine.SetCurrentStateByID(GameplayStateID.LevelPlaying);
            }
        }

        public class GameplayState_LevelPlaying : GameplayState
        {
            public override void Enter(GameplayMgr mgr)
            {
                // Sets LevelControl running, which its Update needs before it advances the inner
                // state machine.
                TMonoSingleton<LevelControl>.S.PlayingLevel();
            }

            public override void Execute(GameplayMgr mgr, float dt)
            {

            }
        }

        public class GameplayState_LevelDying : GameplayState
        {
            /// <summary>
            /// Seconds spent in the dying state, reset on every Enter.
            /// </summary>
            private float m_DelayTime;

            public override void Enter(GameplayMgr mgr)
            {
                m_DelayTime = 0;
                TMonoSingleton<LevelControl>.S.DyingLevel();
            }

            public override void Execute(GameplayMgr mgr, float dt)
            {
                // Once the 0.5 s delay has passed, later frames stop counting, so OnLevelDying is
                // sent once per entry; with 0.2 s frames the count reaches 0.6 on the third frame
                // and the event goes out then.
                if (m_DelayTime >= 0.5f)
                {
                    return;
                }

                m_DelayTime += dt;
                if(m_DelayTime >= 0.5f)
                {
                    TSingleton<EventSystem>.S.Send(EventID.OnLevelDying);
                }
            }
        }

        public class GameplayState_LevelRevive : GameplayState
        {
            /// <summary>
            /// The switch to LevelPlaying comes before OnLevelRevive is sent.
            /// </summary>
            public override void Enter(GameplayMgr mgr)
            {
                TMonoSingleton<LevelControl>.S.ReviveLevel();
                mgr.stateMachine.SetCurrentStateByID(GameplayStateID.LevelPlaying);

                TSingleton<EventSystem>.S.Send(EventID.OnLevelRevive);
            }
        }

        public class GameplayState_LevelOver : GameplayState
        {
            /// <summary>
            /// Components are told the level is over and the data is flushed before OnLevelOver is
            /// sent.
            /// </summary>
            public override void Enter(GameplayMgr mgr)
            {
                TMonoSingleton<LevelControl>.S.OverLevel();

                TSingleton<EventSystem>.S.Send(EventID.OnLevelOver);
            }
        }

        public class GameplayState_LevelClean : GameplayState
        {
            /// <summary>
            /// Cleans the components and clears the inner state before OnLevelClean is sent.
            /// </summary>
            public override void Enter(GameplayMgr mgr)
            {
                TMonoSingleton<LevelControl>.S.CleanLevel();

                TSingleton<EventSystem>.S.Send(EventID.OnLevelClean);
            }
        }
    }
}
