// Working replacement of the Ixberex framework's UI page base, written from its callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A part of the UI with its own init/open steps. A page inside a panel is initialised and
    /// opened by the panel. Events it registers are dropped when its panel closes or it is destroyed.
    /// </summary>
    public class AbstractPage : MonoBehaviour
    {
        private List<KeyValuePair<int, OnEvent>> m_EventList = new List<KeyValuePair<int, OnEvent>>();

        protected virtual void OnUIInit()
        {
        }

        protected virtual void OnOpen()
        {
        }

        /// <summary>
        /// The sprite at Resources/&lt;name&gt;; logged and null when missing.
        /// </summary>
        public Sprite FindSprite(string spriteName)
        {
            Sprite sprite = Resources.Load<Sprite>(spriteName);
            if (sprite == null)
            {
                Log.e("FindSprite: sprite not found: " + spriteName);
            }
            return sprite;
        }

        /// <summary>
        /// Registers on the global EventSystem, where the same key and handler twice count once.
        /// </summary>
        protected void RegisterEvent<T>(T key, OnEvent fun)
        {
            int id = Convert.ToInt32(key);
            m_EventList.Add(new KeyValuePair<int, OnEvent>(id, fun));
            TSingleton<EventSystem>.S.Register(id, fun);
        }

        internal void InitPage()
        {
            OnUIInit();
        }

        internal void OpenPage()
        {
            OnOpen();
        }

        internal void UnRegisterAllEvent()
        {
            for (int i = 0; i < m_EventList.Count; ++i)
            {
                TSingleton<EventSystem>.S.UnRegister(m_EventList[i].Key, m_EventList[i].Value);
            }
            m_EventList.Clear();
        }

        protected virtual void OnDestroy()
        {
            UnRegisterAllEvent();
        }
    }
}
