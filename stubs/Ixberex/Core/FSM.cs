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
    }

    /// <summary>
    /// States registered under int-convertible ids; a request gets the registered instance itself
    /// (every caller passes alwaysCreate false).
    /// </summary>
    public class FSMStateFactory<T>
    {
        private Dictionary<int, FSMState<T>> m_States = new Dictionary<int, FSMState<T>>();

        public FSMStateFactory(bool alwaysCreate)
        {
        }

        protected void RegisterState<K>(K id, FSMState<T> state)
        {
            m_States[Convert.ToInt32(id)] = state;
        }

        internal FSMState<T> GetState<K>(K id)
        {
            FSMState<T> state;
            if (!m_States.TryGetValue(Convert.ToInt32(id), out state))
            {
                Log.e(string.Format("FSMStateFactory: no state registered for {0}", id));
            }
            return state;
        }
    }

    /// <summary>
    /// Holds the current state of an entity: a change exits the old state, enters the new one
    /// (even when it is the same state) and then calls OnCurrentStateChange.
    /// </summary>
    public class FSMStateMachine<T>
    {
        private T m_Entity;

        public FSMStateMachine(T entity)
        {
            m_Entity = entity;
        }

        public FSMStateFactory<T> stateFactory { get; set; }

        public FSMState<T> currentState { get; private set; }

        public void SetCurrentStateByID<K>(K id)
        {
            FSMState<T> state = stateFactory.GetState(id);
            if (state != null)
            {
                SetCurrentState(state);
            }
        }

        public void SetCurrentState(FSMState<T> state)
        {
            if (currentState != null)
            {
                currentState.Exit(m_Entity);
            }
            currentState = state;
            if (currentState != null)
            {
                currentState.Enter(m_Entity);
            }
            OnCurrentStateChange();
        }

        public void UpdateState(float dt)
        {
            if (currentState != null)
            {
                currentState.Execute(m_Entity, dt);
            }
        }

        protected virtual void OnCurrentStateChange()
        {
        }
    }
}
