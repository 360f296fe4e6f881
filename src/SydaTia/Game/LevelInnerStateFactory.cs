/*
 * Registers one instance each of the Prepare, Controlling and Simulation inner states under their
 * ids and writes the id onto each one; these are the states that LevelControl's finish calls
 * switch between.
 */
using UnityEngine;
using System.Diagnostics;

using Ixberex;
using Debug = UnityEngine.Debug;

namespace SydaTia.Game
{
    public class LevelInnerStateFactory : FSMStateFactory<LevelControl>
    {
        public LevelInnerStateFactory(bool alwaysCreate)
            : base(alwaysCreate)
        {
            InitStateCreator();
        }

        private void InitStateCreator()
        {
            RegisterLevelInnerState(LevelControl.LevelInnerStateID.Prepare, new LevelControl.LevelInnerState_Prepare());
            RegisterLevelInnerState(LevelControl.LevelInnerStateID.Controlling, new LevelControl.LevelInnerState_Controlling());
            RegisterLevelInnerState(LevelControl.LevelInnerStateID.Simulation, new LevelControl.LevelInnerState_Simulation());
        }

        /// <summary>
        /// The id is written before registration so that currentStateID matches the key the state
        /// is stored under.
        /// </summary>
        private void RegisterLevelInnerState(LevelControl.LevelInnerStateID id, LevelControl.LevelInnerState state)
        {
            state.stateID = id;
            RegisterState(id, state);
        }
    }
}
