/*
 * Runs LevelControl's inner turn states; it builds its own factory when constructed and sends
 * OnLevelInnerStateChange whenever the base machine reports a change of current state.
 */
using UnityEngine;
using System.Diagnostics;

using Ixberex;
using Debug = UnityEngine.Debug;

namespace SydaTia.Game
{
    public class LevelInnerStateMachine : FSMStateMachine<LevelControl>
    {
        public LevelInnerStateMachine(LevelControl mgr)
            : base(mgr)
        {
            InitStateFactory();
        }

        public LevelControl.LevelInnerState currentLevelInnerState
        {
            get { return currentState as LevelControl.LevelInnerState; }
        }

        /// <summary>
        /// Reports NONE while no state is set, for example after CleanLevel clears it.
        /// </summary>
        public LevelControl.LevelInnerStateID currentStateID
        {
            get
            {
                LevelControl.LevelInnerState state = currentLevelInnerState;
                if (state == null)
                {
                    return LevelControl.LevelInnerStateID.NONE;
                }
                return state.stateID;
            }
        }

        private void InitStateFactory()
        {
            stateFactory = new LevelInnerStateFactory(false);
        }

        /// <summary>
        /// Called by the base machine when the current state changes; the event is sent without
        /// arguments.
        /// </summary>
        protected override void OnCurrentStateChange()
        {
            TSingleton<EventSystem>.S.Send(EventID.OnLevelInnerStateChange);
        }
    }
}
