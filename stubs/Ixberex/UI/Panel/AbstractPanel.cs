// Working replacement of the Ixberex framework's UI panel base, written from its callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A panel opened by UIMgr from its prefab: OnUIInit once when built, then OnPanelOpen(args)
    /// and OnOpen on each open; OnClose when closed. Pages inside it follow its init and open.
    /// </summary>
    public class AbstractPanel : AbstractPage
    {
        private int m_UIID;
        private int m_Layer;
        private bool m_IsOpen;
        private AbstractPage[] m_ChildPages = new AbstractPage[0];
        private List<int> m_DependPanelList = new List<int>();

        internal int uiID
        {
            get { return m_UIID; }
            set { m_UIID = value; }
        }

        internal int layer
        {
            get { return m_Layer; }
            set { m_Layer = value; }
        }

        internal bool isOpen
        {
            get { return m_IsOpen; }
        }

        /// <summary>
        /// Panels opened with OpenDependPanel; they close when no open panel depends on them.
        /// </summary>
        internal List<int> dependPanelList
        {
            get { return m_DependPanelList; }
        }

        protected virtual void OnPanelOpen(params object[] args)
        {
        }

        protected virtual void OnClose()
        {
        }

        public virtual BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.NOT_PROCESS;
        }

        protected void CloseSelfPanel()
        {
            TMonoSingleton<UIMgr>.S.ClosePanel(this);
        }

        /// <summary>
        /// Opens that panel beneath this one; it is closed with this one.
        /// </summary>
        protected void OpenDependPanel<T>(T uiID)
        {
            int id = Convert.ToInt32(uiID);
            if (!m_DependPanelList.Contains(id))
            {
                m_DependPanelList.Add(id);
            }
            TMonoSingleton<UIMgr>.S.OpenDependPanel(id, this);
        }

        internal void InitPanel()
        {
            List<AbstractPage> pages = new List<AbstractPage>();
            foreach (AbstractPage page in GetComponentsInChildren<AbstractPage>(true))
            {
                if (!(page is AbstractPanel))
                {
                    pages.Add(page);
                }
            }
            m_ChildPages = pages.ToArray();

            InitPage();
            for (int i = 0; i < m_ChildPages.Length; ++i)
            {
                m_ChildPages[i].InitPage();
            }
        }

        /// <summary>
        /// No arguments reach OnPanelOpen as null. A panel that closes itself in OnPanelOpen gets
        /// no OnOpen.
        /// </summary>
        internal void OpenPanel(object[] args)
        {
            m_IsOpen = true;
            OnPanelOpen(args != null && args.Length > 0 ? args : null);
            if (!m_IsOpen)
            {
                return;
            }

            OpenPage();
            for (int i = 0; i < m_ChildPages.Length && m_IsOpen; ++i)
            {
                if (m_ChildPages[i])
                {
                    m_ChildPages[i].OpenPage();
                }
            }
        }

        internal void ClosePanel()
        {
            m_IsOpen = false;
            UnRegisterAllEvent();
            for (int i = 0; i < m_ChildPages.Length; ++i)
            {
                if (m_ChildPages[i])
                {
                    m_ChildPages[i].UnRegisterAllEvent();
                }
            }
            OnClose();
        }
    }
}
