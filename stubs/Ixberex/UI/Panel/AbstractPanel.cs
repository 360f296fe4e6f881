// Working replacement of the Ixberex framework's UI panel base, written from its callers.
using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// A panel opened by UIMgr from its prefab: OnUIInit once when built, then OnPanelOpen(args)
    /// and OnOpen on each open, and OnClose when closed; asked again while open, it gets only
    /// OnPanelOpen(args). Pages inside it follow its init and open.
    /// </summary>
    public class AbstractPanel : AbstractPage
    {
        private AbstractPage[] m_ChildPages;

        internal int uiID { get; set; }

        internal int layer { get; set; }

        internal bool isOpen { get; private set; }

        /// <summary>
        /// Panels opened with OpenDependPanel; they close when no open panel depends on them.
        /// </summary>
        internal List<int> dependPanelList { get; } = new List<int>();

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
            if (!dependPanelList.Contains(id))
            {
                dependPanelList.Add(id);
            }
            TMonoSingleton<UIMgr>.S.OpenDependPanel(id, this);
        }

        internal void InitPanel()
        {
            m_ChildPages = Array.FindAll(GetComponentsInChildren<AbstractPage>(true), page => !(page is AbstractPanel));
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
            bool wasOpen = isOpen;
            isOpen = true;
            OnPanelOpen(args != null && args.Length > 0 ? args : null);
            if (!isOpen || wasOpen)
            {
                return;
            }

            OpenPage();
            for (int i = 0; i < m_ChildPages.Length && isOpen; ++i)
            {
                m_ChildPages[i].OpenPage();
            }
        }

        internal void ClosePanel()
        {
            isOpen = false;
            UnRegisterAllEvent();
            for (int i = 0; i < m_ChildPages.Length; ++i)
            {
                m_ChildPages[i].UnRegisterAllEvent();
            }
            OnClose();
        }
    }
}
