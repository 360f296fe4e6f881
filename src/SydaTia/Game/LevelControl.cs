/*
 * Runs a single level. It owns the level model, an inner state machine and an array of level
 * components, and each lifecycle call from the gameplay states sets the running flag and forwards
 * the step to every component. InitLevelControl must run first, because it creates the model and
 * the state machine and links the components. While the level is running, Update advances the
 * inner state machine, runs the state tracker and sends a bonus event at an interval set in the
 * config.
 */
using System;
using UnityEngine;
using System.Diagnostics;

using Ixberex;
using Debug = UnityEngine.Debug;

namespace SydaTia.Game
{
    public class LevelControl : TMonoSingleton<LevelControl>
    {
        /// <summary>
        /// 内置状态变量
        /// </summary>
        public enum LevelInnerStateID
        {
            NONE,
            Prepare,
            Shooting,
            Controlling,
            Simulation
        }

        /// <summary>
        /// Base class for the inner turn states, holding the id set by LevelInnerStateFactory; its
        /// hooks do nothing.
        /// </summary>
        public class LevelInnerState : FSMState<LevelControl>
        {
            public LevelInnerStateID stateID { get; set; }

            public override void Enter(LevelControl mgr)
            {

            }

            public override void Exit(LevelControl mgr)
            {

            }

            public override void Execute(LevelControl mgr, float dt)
            {
            }
        }

        public class LevelInnerState_Prepare : LevelInnerState
        {
            public override void Enter(LevelControl mgr)
            {

            }
        }

        public class LevelInnerState_Shooting : LevelInnerState
        {
            public override void Enter(LevelControl mgr)
            {

            }

            public override void Execute(LevelControl mgr, float dt)
            {

            }

            public override void Exit(LevelControl mgr)
            {

            }
        }

        public class LevelInnerState_Controlling : LevelInnerState
        {
            public override void Enter(LevelControl mgr)
            {
 
            }

            public override void Exit(LevelControl mgr)
            {

            }
        }

        public class LevelInnerState_Simulation : LevelInnerState
        {
            public override void Enter(LevelControl mgr)
            {
                
            }

            public override void Execute(LevelControl mgr, float dt)
            {
                
            }

            public override void Exit(LevelControl mgr)
            {

            }
        }

        #region Field
        /// <summary>
        /// Set in the inspector and exposed read-only through gridSize.
        /// </summary>
        [SerializeField]
        private Ixberex.Vector2Int m_GridSize;
        private float m_SpeedScale = 1.0f;
        [SerializeField]
        private LevelComponment[] m_LevelComponment;
        private LevelModel m_LevelModel;
        /// <summary>
        /// Set by StartLevel from Helper.GetCurrentTimeSecond.
        /// </summary>
        private long m_StartTime;
        private bool m_IsRunning;
        private int m_NextLevelID;
        private int m_CurrentLevelID;
        /// <summary>
        /// Seconds of running time since the last bonus event.
        /// </summary>
        private float m_LastPlayTime;
        private int m_GetCoinBouns = 1;

        private int m_ColorIndex = 0;

        private int m_PerfertNum = 0;

        private int m_ClearMapNum = 0;
        /// <summary>
        /// A public field written by GameplayMgr: it is reset on game over and read when a revive
        /// is requested.
        /// </summary>
        public bool m_HasRevive = false;
        #endregion

        private LevelInnerStateMachine m_StateMachine;

        /// <summary>
        /// An inspector reference; Update calls its Tracker on every running frame, so it must be
        /// set.
        /// </summary>
        [SerializeField]
        private LevelStateTracker m_StateTracker;

        #region Property

        public int ColorIndex
        {
            get { return m_ColorIndex; }
            set { m_ColorIndex = value; }
        }

        public int ClearMapNum
        {
            get { return m_ClearMapNum; }
            set { m_ClearMapNum = value; }
        }

        public int PerfertNum
        {
            get { return m_PerfertNum; }
            set { m_PerfertNum = value; }
        }

        public float speedScale
        {
            get { return m_SpeedScale; }
        }

        public Ixberex.Vector2Int gridSize
        {
            get { return m_GridSize; }
        }

        public int GetCoinBouns
        {
            get { return m_GetCoinBouns; }
            set { m_GetCoinBouns = value; }
        }

        public bool isLevelRunning
        {
            get { return m_IsRunning; }
            set { m_IsRunning = value; }
        }

        public long levelStartTime
        {
            get { return m_StartTime; }
        }

        public int nextLevelID
        {
            get { return m_NextLevelID; }
            set { m_NextLevelID = value; }
        }

        public LevelInfo levelInfo
        {
            get { return m_LevelModel.levelInfo; }
        }

        /// <summary>
        /// Assigned from outside this class; GameplayMgr calls into blockControl, ballControl and
        /// blockView on game over, start and revive.
        /// </summary>
        public BlockControl blockControl { get; set; }
        public BallControl ballControl { get; set; }
        public PropControl propControl { get; set;}
        public BlocksView blockView { get; set; }

        #endregion //Property
        /// <summary>
        /// Prepare ends into Controlling, Controlling into Simulation, and Simulation back into
        /// Prepare, forming the turn loop.
        /// </summary>
        public void OnPrepareFinish()
        {
            m_StateMachine.SetCurrentStateByID(LevelInnerStateID.Controlling);
        }

        public void OnControllingFinish()
        {
            m_StateMachine.SetCurrentStateByID(LevelInnerStateID.Simulation);
        }

        public void OnSimulationFinish()
        {
            m_StateMachine.SetCurrentStateByID(LevelInnerStateID.Prepare);
        }

        /// <summary>
        /// Must run before InitLevel and the later steps, which use the model, the state machine
        /// and the component array set here.
        /// </summary>
        public void InitLevelControl()
        {
            m_LevelModel = new LevelModel();
            m_StateMachine = new LevelInnerStateMachine(this);

            if(m_LevelComponment == null || m_LevelComponment.Length == 0)
            {
                m_LevelComponment = GetComponents<LevelComponment>();
            }
            for(int i = 0; i < m_LevelComponment.Length; ++i)
            {
                // Assigning the control runs each component's init hook.
                m_LevelComponment[i].levelControl = this;
            }
        }

        public void InitLevel()
        {
            // Takes the id queued in nextLevelID; the model switches to it before the components
            // are told, so their OnLevelInit already sees the new level.
            m_CurrentLevelID = m_NextLevelID;
            m_LevelModel.SetLevelID(m_CurrentLevelID);
            m_IsRunning = false;

            for (int i = 0; i < m_LevelComponment.Length; ++i )
            {
                m_LevelComponment[i].OnLevelInit();
            }
        }

        public void StartLevel()
        {
            // The level stays not running until LevelPlaying's Enter calls PlayingLevel.
            m_IsRunning = false;

            for (int i = 0; i < m_LevelComponment.Length; ++i)
            {
                m_LevelComponment[i].OnLevelStart();
            }

            m_StartTime = Helper.GetCurrentTimeSecond();

            // Starts the inner loop at Prepare; Update advances it only once the running flag is
            // true.
            m_StateMachine.SetCurrentStateByID(LevelInnerStateID.Prepare);
        }

        public void PlayingLevel()
        {
            m_IsRunning = true;

            for (int i = 0; i < m_LevelComponment.Length; ++i)
            {
                m_LevelComponment[i].OnLevelPlaying();
            }
        }

        /// <summary>
        /// Only notifies the components; the running flag is left as it is.
        /// </summary>
        public void PauseLevel()
        {
            for (int i = 0; i < m_LevelComponment.Length; ++i)
            {
                m_LevelComponment[i].OnLevelPause();
            }
        }

        public void ResumeLevel()
        {
            for (int i = 0; i < m_LevelComponment.Length; ++i)
            {
                m_LevelComponment[i].OnLevelResume();
            }
        }

        public void OverLevel()
        {
            m_IsRunning = false;

            for (int i = 0; i < m_LevelComponment.Length; ++i)
            {
                m_LevelComponment[i].OnLevelOver();
            }

            // The data is flushed after the components have handled the end of the level.
            GameMgr.S.databaseModule.FlushData();
        }

        public void CleanLevel()
        {
            m_IsRunning = false;

            for (int i = 0; i < m_LevelComponment.Length; ++i)
            {
                m_LevelComponment[i].OnLevelClean();
            }

            // Leaves no inner state set, so currentStateID reads NONE until StartLevel sets
            // Prepare again.
            m_StateMachine.SetCurrentState(null);
        }

        public void DyingLevel()
        {
            m_IsRunning = false;
            
            for (int i = 0; i < m_LevelComponment.Length; ++i)
            {
                m_LevelComponment[i].OnLevelDying();
            }
        }

        public void ReviveLevel()
        {
            // The running flag is set at once, but the move to Controlling comes from the Timer
            // callback scheduled with ballResetTime.
            m_IsRunning = true;
            
            for (int i = 0; i < m_LevelComponment.Length; ++i)
            {
                m_LevelComponment[i].OnLevelRevive();
            }

            Timer.S.Post2Really(OnReviveLevelTimeTick, TMonoSingleton<GameplayConfig>.S.ballResetTime);
        }

        protected void OnReviveLevelTimeTick(int count)
        {
            OnPrepareFinish();
        }

        /// <summary>
        /// Three per current level, capped at ten; for example, level 2 needs 6 and level 4 needs
        /// 10 instead of 12.
        /// </summary>
        public int GetNeedClearMap()
        {
             int count = GameMgr.S.databaseModule.nowLevel.value * 3;
             count = Math.Min(count, 10);
             return count;
        }

        #region Unity Message
        protected void Update()
        {
            // Nothing advances while the level is not running, including the bonus timer, so dying
            // or over time does not count toward it.
            if (!isLevelRunning)
            {
                return;
            }

            m_StateMachine.UpdateState(Time.deltaTime);
            m_StateTracker.Tracker();

            m_LastPlayTime += Time.deltaTime;
            // For example, with bounsShowTime at 30, about 30 seconds of running time sends
            // OnShowBouns once and restarts the count from zero, dropping any remainder past 30.
            if (m_LastPlayTime >= GameplayConfig.S.bounsShowTime)
            {
                m_LastPlayTime = 0;
                TSingleton<EventSystem>.S.Send(EventID.OnShowBouns);
            }
        }

        #endregion //Unity Message
    }
}
