// Working replacement of the Ixberex framework's UI manager, written from its callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Opens panels from their registered prefabs under the "UIRoot" object and keeps the open
    /// ones in order, bottom first, top last: bottom panels, then normal ones, then top ones.
    /// A panel is built the frame after it is asked for; opening a panel that is open sends it
    /// OnPanelOpen again and moves it up.
    /// </summary>
    public class UIMgr : TMonoSingleton<UIMgr>
    {
        private const int LAYER_BOTTOM = 0;
        private const int LAYER_NORMAL = 1;
        private const int LAYER_TOP = 2;

        private class OpenRequest
        {
            public int uiID;
            public object[] args;
            public int layer;
            public AbstractPanel owner;
            public int frame;
        }

        private Transform m_UIRoot;
        private List<AbstractPanel> m_OpenPanels = new List<AbstractPanel>();
        private List<OpenRequest> m_Requests = new List<OpenRequest>();
        private Dictionary<int, AbstractPanel> m_CachedPanels = new Dictionary<int, AbstractPanel>();

        /// <summary>
        /// The open panels, bottom first; the last is the top one.
        /// </summary>
        public IList<AbstractPanel> openPanels
        {
            get { return m_OpenPanels; }
        }

        public Transform uiRoot
        {
            get
            {
                if (!m_UIRoot)
                {
                    GameObject root = new GameObject("UIRoot");
                    DontDestroyOnLoad(root);
                    m_UIRoot = root.transform;
                }
                return m_UIRoot;
            }
        }

        public void OpenPanel<T>(T uiID, params object[] args)
        {
            Request(Convert.ToInt32(uiID), args, LAYER_NORMAL, null);
        }

        public void OpenTopPanel<T>(T uiID, params object[] args)
        {
            Request(Convert.ToInt32(uiID), args, LAYER_TOP, null);
        }

        public void OpenBottomPanel<T>(T uiID, params object[] args)
        {
            Request(Convert.ToInt32(uiID), args, LAYER_BOTTOM, null);
        }

        internal void OpenDependPanel(int uiID, AbstractPanel owner)
        {
            Request(uiID, null, LAYER_NORMAL, owner);
        }

        /// <summary>
        /// OnClose, then the panels it alone depended on close too; the panel is kept inactive
        /// for the next open if its registration caches it, else destroyed.
        /// </summary>
        internal void ClosePanel(AbstractPanel panel)
        {
            if (!m_OpenPanels.Remove(panel))
            {
                return;
            }

            panel.ClosePanel();
            CloseDependPanels(panel);

            if (UIDataTable.GetPanelData(panel.uiID).cacheCount > 0)
            {
                panel.gameObject.SetActive(false);
                m_CachedPanels[panel.uiID] = panel;
            }
            else
            {
                Destroy(panel.gameObject);
            }
        }

        /// <summary>
        /// Handles, in order, the requests made before this frame; ones made meanwhile wait.
        /// </summary>
        private void Update()
        {
            OpenRequest request;
            while ((request = m_Requests.Find(r => r.frame < Time.frameCount)) != null)
            {
                m_Requests.Remove(request);
                Process(request);
            }
        }

        private void Request(int uiID, object[] args, int layer, AbstractPanel owner)
        {
            if (UIDataTable.GetPanelData(uiID) == null)
            {
                Log.e("UIMgr: panel not registered: " + uiID);
                return;
            }

            OpenRequest request = new OpenRequest();
            request.uiID = uiID;
            request.args = args;
            request.layer = layer;
            request.owner = owner;
            request.frame = Time.frameCount;
            m_Requests.Add(request);
        }

        private void Process(OpenRequest request)
        {
            // A dependant whose panel closed before it was built is not wanted any more.
            if (request.owner != null && !request.owner.isOpen)
            {
                return;
            }

            AbstractPanel panel = FindOpenPanel(request.uiID);
            bool isNew = false;
            if (panel == null)
            {
                if (m_CachedPanels.TryGetValue(request.uiID, out panel))
                {
                    m_CachedPanels.Remove(request.uiID);
                    panel.gameObject.SetActive(true);
                }
                else
                {
                    panel = CreatePanel(request.uiID);
                    if (panel == null)
                    {
                        return;
                    }
                    isNew = true;
                }
                panel.uiID = request.uiID;
                panel.layer = request.layer;
            }

            Place(panel, request.owner);
            if (isNew)
            {
                panel.InitPanel();
            }
            if (m_OpenPanels.Contains(panel))
            {
                panel.OpenPanel(request.args);
            }
        }

        private AbstractPanel CreatePanel(int uiID)
        {
            string path = ResMgr.ToAssetPath(UIDataTable.GetPanelData(uiID).prefabPath);
            AbstractPanel prefab = Resources.Load<AbstractPanel>(path);
            if (prefab == null)
            {
                Log.e("UIMgr: no panel prefab at " + path);
                return null;
            }
            return Instantiate(prefab, uiRoot);
        }

        private AbstractPanel FindOpenPanel(int uiID)
        {
            return m_OpenPanels.Find(panel => panel.uiID == uiID);
        }

        /// <summary>
        /// Puts the panel on top of its layer, or right beneath the panel it depends on; the
        /// panels it depends on follow beneath it.
        /// </summary>
        private void Place(AbstractPanel panel, AbstractPanel owner)
        {
            m_OpenPanels.Remove(panel);
            int index = owner != null ? m_OpenPanels.IndexOf(owner) : m_OpenPanels.FindLastIndex(open => open.layer <= panel.layer) + 1;
            m_OpenPanels.Insert(index, panel);

            for (int i = 0; i < panel.dependPanelList.Count; ++i)
            {
                PutBeneath(FindOpenPanel(panel.dependPanelList[i]), panel);
            }
            SortSiblings();
        }

        private void PutBeneath(AbstractPanel panel, AbstractPanel above)
        {
            if (panel == null)
            {
                return;
            }
            m_OpenPanels.Remove(panel);
            m_OpenPanels.Insert(m_OpenPanels.IndexOf(above), panel);
        }

        private void SortSiblings()
        {
            for (int i = 0; i < m_OpenPanels.Count; ++i)
            {
                m_OpenPanels[i].transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// A panel another open panel still depends on moves beneath the highest such panel.
        /// </summary>
        private void CloseDependPanels(AbstractPanel panel)
        {
            for (int i = 0; i < panel.dependPanelList.Count; ++i)
            {
                int uiID = panel.dependPanelList[i];
                AbstractPanel owner = m_OpenPanels.FindLast(open => open.dependPanelList.Contains(uiID));
                if (owner != null)
                {
                    PutBeneath(FindOpenPanel(uiID), owner);
                    continue;
                }

                m_Requests.RemoveAll(r => r.uiID == uiID);
                ClosePanel(FindOpenPanel(uiID));
            }
            panel.dependPanelList.Clear();
            SortSiblings();
        }
    }
}
