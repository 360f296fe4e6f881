// Working replacement of the Ixberex framework's state machine, states and state factory, written from their callers.
using System;
using System.Collections.Generic;

namespace Ixberex
{
    public class FSMState<T>
    {
        public virtual void Enter(T entity)
        {
        }

        public virtual void Exit(T entity)
        {
        }

        public virtual void Execute(T entity, float dt)
        {
        }

        internal FSMState<T> CloneState()
        {
            return (FSMState<T>)MemberwiseClone();
        }
    }

    /// <summary>
    /// States registered under int-convertible ids. alwaysCreate hands out a fresh copy of the
    /// registered state on each request, otherwise the registered instance itself.
    /// </summary>
    public class FSMStateFactory<T>
    {
        private Dictionary<int, FSMState<T>> m_States = new Dictionary<int, FSMState<T>>();
        private bool m_AlwaysCreate;

        public FSMStateFactory(bool alwaysCreate)
        {
            m_AlwaysCreate = alwaysCreate;
        }

        protected void RegisterState<K>(K id, FSMState<T> state)
        {
            m_States[Convert.ToInt32(id)] = state;
        }

        public FSMState<T> GetState<K>(K id)
        {
            FSMState<T> state;
            if (!m_States.TryGetValue(Convert.ToInt32(id), out state))
            {
                Log.e(string.Format("FSMStateFactory: no state registered for {0}", id));
                return null;
            }
            return m_AlwaysCreate ? state.CloneState() : state;
        }
    }

    /// <summary>
    /// Holds the current state of an entity: a change exits the old state, enters the new one
    /// (even when it is the same state) and then calls OnCurrentStateChange.
    /// </summary>
    public class FSMStateMachine<T>
    {
        private T m_Entity;
        private FSMState<T> m_CurrentState;

        public FSMStateMachine(T entity)
        {
            m_Entity = entity;
        }

        public FSMStateFactory<T> stateFactory { get; set; }

        public FSMState<T> currentState
        {
            get { return m_CurrentState; }
        }

        public void SetCurrentStateByID<K>(K id)
        {
            if (stateFactory == null)
            {
                Log.e("FSMStateMachine: no state factory.");
                return;
            }
            FSMState<T> state = stateFactory.GetState(id);
            if (state != null)
            {
                SetCurrentState(state);
            }
        }

        public void SetCurrentState(FSMState<T> state)
        {
            if (m_CurrentState != null)
            {
                m_CurrentState.Exit(m_Entity);
            }
            m_CurrentState = state;
            if (m_CurrentState != null)
            {
                m_CurrentState.Enter(m_Entity);
            }
            OnCurrentStateChange();
        }

        public void UpdateState(float dt)
        {
            if (m_CurrentState != null)
            {
                m_CurrentState.Execute(m_Entity, dt);
            }
        }

        protected virtual void OnCurrentStateChange()
        {
        }
    }
}
