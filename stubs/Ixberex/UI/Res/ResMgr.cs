// Working replacement of the Ixberex framework's resource manager, written from its callers.
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Table of the loaded resources by name, each counted by the loaders holding it.
    /// "Resources/X" and "X" name the same asset, loaded with Resources.Load("X").
    /// </summary>
    public class ResMgr : TMonoSingleton<ResMgr>
    {
        private const string RESOURCES_PREFIX = "Resources/";

        private class Res : IRes
        {
            public UnityEngine.Object asset { get; set; }
            public int refCount;
        }

        private Dictionary<string, Res> m_ResMap = new Dictionary<string, Res>();

        public void InitResMgr()
        {
            m_ResMap.Clear();
            Log.i("ResMgr Init.");
        }

        /// <summary>
        /// The resource if some loader holds it, else null.
        /// </summary>
        public IRes GetRes(string name)
        {
            Res res;
            m_ResMap.TryGetValue(ToAssetPath(name), out res);
            return res;
        }

        /// <summary>
        /// Loads the asset if no one holds it yet and adds a holder; null when the asset is missing.
        /// </summary>
        internal IRes LoadRes(string name)
        {
            string path = ToAssetPath(name);
            Res res;
            if (!m_ResMap.TryGetValue(path, out res))
            {
                UnityEngine.Object asset = Resources.Load(path);
                if (asset == null)
                {
                    return null;
                }
                res = new Res();
                res.asset = asset;
                m_ResMap.Add(path, res);
            }
            res.refCount++;
            return res;
        }

        internal void ReleaseRes(string name)
        {
            string path = ToAssetPath(name);
            Res res;
            if (m_ResMap.TryGetValue(path, out res) && --res.refCount <= 0)
            {
                m_ResMap.Remove(path);
            }
        }

        internal static string ToAssetPath(string name)
        {
            if (name != null && name.StartsWith(RESOURCES_PREFIX))
            {
                return name.Substring(RESOURCES_PREFIX.Length);
            }
            return name;
        }
    }
}
