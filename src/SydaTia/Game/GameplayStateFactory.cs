/*
 * Registers one instance of each gameplay state class under its GameplayStateID and writes that id
 * onto the instance so the state machine can report it. Every id except NONE is registered, so
 * NONE only ever means that no state is set.
 */
using UnityEngine;
using System.Diagnostics;

using Ixberex;
using Debug = UnityEngine.Debug;

namespace SydaTia.Game
{
    public class GameplayStateFactory : FSMStateFactory<GameplayMgr>
    {
        /// <summary>
        /// The alwaysCreate flag is passed straight to the base factory; GameplayStateMachine
        /// passes false.
        /// </summary>
        public GameplayStateFactory(bool alwaysCreate)
            : base(alwaysCreate)
        {
            InitStateCreator();
        }

        private void InitStateCreator()
        {
            RegisterGameplayState(GameplayMgr.GameplayStateID.LevelInit, new GameplayMgr.GameplayState_LevelInit());
            RegisterGameplayState(GameplayMgr.GameplayStateID.LevelStart, new GameplayMgr.GameplayState_LevelStart());
            RegisterGameplayState(GameplayMgr.GameplayStateID.LevelPlaying, new GameplayMgr.GameplayState_LevelPlaying());
            RegisterGameplayState(GameplayMgr.GameplayStateID.LevelDying, new GameplayMgr.GameplayState_LevelDying());
            RegisterGameplayState(GameplayMgr.GameplayStateID.LevelRevive, new GameplayMgr.GameplayState_LevelRevive());

            RegisterGameplayState(GameplayMgr.GameplayStateID.LevelOver, new GameplayMgr.GameplayState_LevelOver());
            RegisterGameplayState(GameplayMgr.GameplayStateID.LevelClean, new GameplayMgr.GameplayState_LevelClean());
        }

        /// <summary>
        /// Writing stateID before registering keeps the id each state reports equal to the key it
        /// is stored under.
        /// </summary>
        private void RegisterGameplayState(GameplayMgr.GameplayStateID id, GameplayMgr.GameplayState state)
        {
            state.stateID = id;
            RegisterState(id, state);
        }
    }
}
