// Working replacement of the Ixberex framework's event system and its engine/SDK event ids, written from their callers.
using System;
using System.Collections.Generic;

namespace Ixberex
{
    public delegate void OnEvent(int key, params object[] param);

    /// <summary>
    /// Events of the engine (focus, quit); the game's EventID stays below 100000.
    /// </summary>
    public enum EngineEventID
    {
        OnApplicationFocusChange = 100000,
        OnApplicationQuit,
    }

    /// <summary>
    /// Events of the SDK stand-ins (Facebook).
    /// </summary>
    public enum SDKEventID
    {
        OnFBLoginEvent = 200000,
        OnFBLogoutEvent,
        OnFBRefreshRankScoreEvent,
    }

    /// <summary>
    /// Int-keyed events (enums and ints through Convert.ToInt32). One global instance (S) and
    /// any number of private ones (new EventSystem()).
    /// </summary>
    public class EventSystem : TSingleton<EventSystem>
    {
        private Dictionary<int, List<OnEvent>> m_Listeners = new Dictionary<int, List<OnEvent>>();

        public void Register<T>(T key, OnEvent fun)
        {
            int id = Convert.ToInt32(key);
            List<OnEvent> list;
            if (!m_Listeners.TryGetValue(id, out list))
            {
                list = new List<OnEvent>();
                m_Listeners.Add(id, list);
            }
            if (!list.Contains(fun))
            {
                list.Add(fun);
            }
        }

        public void UnRegister<T>(T key, OnEvent fun)
        {
            List<OnEvent> list;
            if (m_Listeners.TryGetValue(Convert.ToInt32(key), out list))
            {
                list.Remove(fun);
            }
        }

        /// <summary>
        /// Calls the listeners registered when the send starts; one removed meanwhile is skipped.
        /// </summary>
        public void Send<T>(T key, params object[] args)
        {
            int id = Convert.ToInt32(key);
            List<OnEvent> list;
            if (!m_Listeners.TryGetValue(id, out list))
            {
                return;
            }
            OnEvent[] listeners = list.ToArray();
            for (int i = 0; i < listeners.Length; ++i)
            {
                if (list.Contains(listeners[i]))
                {
                    listeners[i](id, args);
                }
            }
        }
    }
}
