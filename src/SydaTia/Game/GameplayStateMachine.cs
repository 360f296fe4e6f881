/*
 * Runs the gameplay states for GameplayMgr; it builds its own state factory when constructed and
 * reports the current state as a GameplayStateID.
 */
using UnityEngine;
using System.Diagnostics;

using Ixberex;
using Debug = UnityEngine.Debug;

namespace SydaTia.Game
{
    public class GameplayStateMachine : FSMStateMachine<GameplayMgr>
    {
        public GameplayStateMachine(GameplayMgr mgr) : base(mgr)
        {
            InitStateFactory();
        }

        public GameplayMgr.GameplayState currentGameplayState
        {
            get { return currentState as GameplayMgr.GameplayState; }
        }

        /// <summary>
        /// Gives NONE when no state is set or the current state is not a GameplayState, so callers
        /// can compare ids without checking for null.
        /// </summary>
        public GameplayMgr.GameplayStateID currentStateID
        {
            get
            {
                GameplayMgr.GameplayState state = currentGameplayState;
                if (state == null)
                {
                    return GameplayMgr.GameplayStateID.NONE;
                }
                return state.stateID;
            }
        }

        private void InitStateFactory()
        {
            stateFactory = new GameplayStateFactory(false);
        }
    }
}
