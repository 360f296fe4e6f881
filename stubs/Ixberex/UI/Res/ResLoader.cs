// Working replacement of the Ixberex framework's resource loader, written from its callers.
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Queues resource names and loads them with Resources.Load. Nothing is held here, as
    /// Resources keeps what it loaded: releasing and recycling only drop the queue.
    /// </summary>
    public class ResLoader
    {
        private string m_Name;
        private List<string> m_WaitList = new List<string>();

        public static ResLoader Allocate(string name)
        {
            ResLoader loader = new ResLoader();
            loader.m_Name = name;
            return loader;
        }

        public void Add2Load(string name)
        {
            string path = ResMgr.ToAssetPath(name);
            if (!string.IsNullOrEmpty(path))
            {
                m_WaitList.Add(path);
            }
        }

        /// <summary>
        /// Loads everything queued; a missing asset is logged and skipped.
        /// </summary>
        public void LoadSync()
        {
            for (int i = 0; i < m_WaitList.Count; ++i)
            {
                if (Resources.Load(m_WaitList[i]) == null)
                {
                    Log.e(string.Format("ResLoader[{0}]: asset not found: {1}", m_Name, m_WaitList[i]));
                }
            }
            m_WaitList.Clear();
        }

        /// <summary>
        /// Loads the queue and this name, and returns its asset (null when missing).
        /// </summary>
        public UnityEngine.Object LoadSync(string name)
        {
            Add2Load(name);
            LoadSync();
            return Resources.Load(ResMgr.ToAssetPath(name));
        }

        public void ReleaseAllRes()
        {
            m_WaitList.Clear();
        }

        public void Recycle2Cache()
        {
            ReleaseAllRes();
        }
    }
}
