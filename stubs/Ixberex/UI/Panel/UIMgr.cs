// Working replacement of the Ixberex framework's UI manager, written from its callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Opens panels from their registered prefabs under the "UIRoot" object and keeps the open
    /// ones in order, bottom first, top last: bottom panels, then normal ones, then top ones.
    /// A panel registered in asset-bundle mode is built the frame after it is asked for; opening
    /// a panel that is open sends it OnPanelOpen/OnOpen again and moves it up.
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
        private Dictionary<int, List<AbstractPanel>> m_CachedPanels = new Dictionary<int, List<AbstractPanel>>();

        /// <summary>
        /// The open panels, bottom first; the last is the top one.
        /// </summary>
        public IList<AbstractPanel> openPanels
        {
            get { return m_OpenPanels.AsReadOnly(); }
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
        /// for reuse if its cache has room, else destroyed.
        /// </summary>
        public void ClosePanel(AbstractPanel panel)
        {
            if (panel == null || !m_OpenPanels.Remove(panel))
            {
                return;
            }

            panel.ClosePanel();
            CloseDependPanels(panel);

            PanelData data = UIDataTable.GetPanelData(panel.uiID);
            List<AbstractPanel> cache = GetCache(panel.uiID);
            if (data != null && cache.Count < data.cacheCount)
            {
                panel.gameObject.SetActive(false);
                cache.Add(panel);
            }
            else
            {
                Destroy(panel.gameObject);
            }
        }

        private void Update()
        {
            ProcessRequests();
        }

        private void Request(int uiID, object[] args, int layer, AbstractPanel owner)
        {
            PanelData data = UIDataTable.GetPanelData(uiID);
            if (data == null)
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

            if (data.isABMode)
            {
                m_Requests.Add(request);
            }
            else
            {
                Process(request);
            }
        }

        /// <summary>
        /// Handles, in order, the requests made before this frame; ones made meanwhile wait.
        /// </summary>
        private void ProcessRequests()
        {
            int i = 0;
            while (i < m_Requests.Count)
            {
                OpenRequest request = m_Requests[i];
                if (request.frame >= Time.frameCount)
                {
                    ++i;
                    continue;
                }
                m_Requests.RemoveAt(i);
                Process(request);
                i = 0;
            }
        }

        private void Process(OpenRequest request)
        {
            // A dependant whose panel closed before it was built is not wanted any more.
            if (request.owner != null && !request.owner.isOpen)
            {
                return;
            }

            PanelData data = UIDataTable.GetPanelData(request.uiID);
            AbstractPanel panel = data.isSingleton ? FindOpenPanel(request.uiID) : null;
            if (panel != null)
            {
                Place(panel, request.owner);
                panel.OpenPanel(request.args);
                return;
            }

            bool isNew = false;
            panel = TakeCachedPanel(request.uiID);
            if (panel == null)
            {
                panel = CreatePanel(data);
                if (panel == null)
                {
                    return;
                }
                isNew = true;
            }

            panel.uiID = request.uiID;
            panel.layer = request.layer;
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

        private AbstractPanel CreatePanel(PanelData data)
        {
            string path = ResMgr.ToAssetPath(data.prefabPath);
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                Log.e("UIMgr: panel prefab not found: " + path);
                return null;
            }

            GameObject go = Instantiate(prefab, uiRoot);
            go.name = data.path.Substring(data.path.LastIndexOf('/') + 1);
            AbstractPanel panel = (data.panelType != null ? go.GetComponent(data.panelType) : go.GetComponent<AbstractPanel>()) as AbstractPanel;
            if (panel == null)
            {
                Log.e("UIMgr: no panel component on " + path);
                Destroy(go);
            }
            return panel;
        }

        private AbstractPanel TakeCachedPanel(int uiID)
        {
            List<AbstractPanel> cache = GetCache(uiID);
            while (cache.Count > 0)
            {
                AbstractPanel panel = cache[cache.Count - 1];
                cache.RemoveAt(cache.Count - 1);
                if (panel)
                {
                    panel.gameObject.SetActive(true);
                    return panel;
                }
            }
            return null;
        }

        private List<AbstractPanel> GetCache(int uiID)
        {
            List<AbstractPanel> cache;
            if (!m_CachedPanels.TryGetValue(uiID, out cache))
            {
                cache = new List<AbstractPanel>();
                m_CachedPanels.Add(uiID, cache);
            }
            return cache;
        }

        private AbstractPanel FindOpenPanel(int uiID)
        {
            for (int i = m_OpenPanels.Count - 1; i >= 0; --i)
            {
                if (m_OpenPanels[i].uiID == uiID)
                {
                    return m_OpenPanels[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Puts the panel on top of its layer, or right beneath the panel it depends on; the
        /// panels it depends on follow beneath it.
        /// </summary>
        private void Place(AbstractPanel panel, AbstractPanel owner)
        {
            m_OpenPanels.Remove(panel);
            int index = owner != null ? m_OpenPanels.IndexOf(owner) : -1;
            if (index < 0)
            {
                index = m_OpenPanels.Count;
                while (index > 0 && m_OpenPanels[index - 1].layer > panel.layer)
                {
                    --index;
                }
            }
            m_OpenPanels.Insert(index, panel);

            for (int i = 0; i < panel.dependPanelList.Count; ++i)
            {
                PutBeneath(FindOpenPanel(panel.dependPanelList[i]), panel);
            }
            SortSiblings();
        }

        private void PutBeneath(AbstractPanel panel, AbstractPanel above)
        {
            if (panel == null || panel == above)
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
            List<int> dependList = new List<int>(panel.dependPanelList);
            panel.dependPanelList.Clear();
            for (int i = 0; i < dependList.Count; ++i)
            {
                int uiID = dependList[i];
                AbstractPanel owner = null;
                for (int j = m_OpenPanels.Count - 1; j >= 0 && owner == null; --j)
                {
                    if (m_OpenPanels[j].dependPanelList.Contains(uiID))
                    {
                        owner = m_OpenPanels[j];
                    }
                }

                if (owner != null)
                {
                    PutBeneath(FindOpenPanel(uiID), owner);
                    continue;
                }

                m_Requests.RemoveAll(r => r.uiID == uiID);
                AbstractPanel depend;
                while ((depend = FindOpenPanel(uiID)) != null)
                {
                    ClosePanel(depend);
                }
            }
            SortSiblings();
        }
    }
}
