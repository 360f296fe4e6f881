// Working replacement of the Ixberex framework's panel and page registration data, written from their callers.
using System;

namespace Ixberex
{
    /// <summary>
    /// One registered panel. Its prefab is string.Format(PREFIX_PATH, path).
    /// </summary>
    public class PanelData
    {
        public static string PREFIX_PATH = "{0}";

        public PanelData(int uiID, Type panelType, string path, bool isSingleton, int cacheCount, bool isABMode)
        {
            this.uiID = uiID;
            this.panelType = panelType;
            this.path = path;
            this.isSingleton = isSingleton;
            this.cacheCount = cacheCount;
            this.isABMode = isABMode;
        }

        public int uiID { get; private set; }

        /// <summary>
        /// The panel component on the prefab root; null means the AbstractPanel found there.
        /// </summary>
        public Type panelType { get; private set; }

        public string path { get; private set; }

        /// <summary>
        /// One instance at most: opening it again reopens the open one.
        /// </summary>
        public bool isSingleton { get; private set; }

        /// <summary>
        /// How many closed instances are kept (inactive) for the next open.
        /// </summary>
        public int cacheCount { get; private set; }

        /// <summary>
        /// Loaded as from an asset bundle: built the frame after it is asked for.
        /// </summary>
        public bool isABMode { get; private set; }

        public string prefabPath
        {
            get { return string.Format(PREFIX_PATH, path); }
        }
    }

    public static class PageData
    {
        public static string PREFIX_PATH = "{0}";
    }
}
