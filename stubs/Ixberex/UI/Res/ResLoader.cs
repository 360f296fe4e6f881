// Working replacement of the Ixberex framework's resource loader, written from its callers.
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Queues resource names, loads them through ResMgr and holds them until released.
    /// Recycled loaders are kept for the next Allocate.
    /// </summary>
    public class ResLoader
    {
        private static Stack<ResLoader> s_Cache = new Stack<ResLoader>();

        private string m_Name;
        private List<string> m_WaitList = new List<string>();
        private List<string> m_LoadedList = new List<string>();

        public static ResLoader Allocate(string name)
        {
            ResLoader loader = s_Cache.Count > 0 ? s_Cache.Pop() : new ResLoader();
            loader.m_Name = name;
            return loader;
        }

        public void Add2Load(string name)
        {
            string path = ResMgr.ToAssetPath(name);
            if (string.IsNullOrEmpty(path) || m_WaitList.Contains(path) || m_LoadedList.Contains(path))
            {
                return;
            }
            m_WaitList.Add(path);
        }

        /// <summary>
        /// Loads everything queued; a missing asset is logged and skipped.
        /// </summary>
        public void LoadSync()
        {
            for (int i = 0; i < m_WaitList.Count; ++i)
            {
                if (TMonoSingleton<ResMgr>.S.LoadRes(m_WaitList[i]) != null)
                {
                    m_LoadedList.Add(m_WaitList[i]);
                }
                else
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
            IRes res = TMonoSingleton<ResMgr>.S.GetRes(name);
            return res != null ? res.asset : null;
        }

        public void ReleaseAllRes()
        {
            for (int i = 0; i < m_LoadedList.Count; ++i)
            {
                TMonoSingleton<ResMgr>.S.ReleaseRes(m_LoadedList[i]);
            }
            m_LoadedList.Clear();
            m_WaitList.Clear();
        }

        public void Recycle2Cache()
        {
            ReleaseAllRes();
            m_Name = null;
            if (!s_Cache.Contains(this))
            {
                s_Cache.Push(this);
            }
        }
    }
}
