// Working replacement of the Ixberex framework's resource manager, written from its callers.
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Resources by name: "Resources/X" and "X" name the same asset, loaded with Resources.Load("X"),
    /// which keeps what it loaded for the whole run.
    /// </summary>
    public class ResMgr : TMonoSingleton<ResMgr>
    {
        private const string RESOURCES_PREFIX = "Resources/";

        private class Res : IRes
        {
            public UnityEngine.Object asset { get; set; }
        }

        public void InitResMgr()
        {
            Log.i("ResMgr Init.");
        }

        /// <summary>
        /// The resource, or null when the asset is missing.
        /// </summary>
        public IRes GetRes(string name)
        {
            UnityEngine.Object asset = Resources.Load(ToAssetPath(name));
            if (asset == null)
            {
                return null;
            }
            Res res = new Res();
            res.asset = asset;
            return res;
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
