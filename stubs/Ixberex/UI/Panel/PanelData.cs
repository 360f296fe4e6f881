// Working replacement of the Ixberex framework's panel and page registration data, written from their callers.
namespace Ixberex
{
    /// <summary>
    /// One registered panel. Its prefab is string.Format(PREFIX_PATH, path).
    /// </summary>
    public class PanelData
    {
        public static string PREFIX_PATH = "{0}";

        public PanelData(string path, int cacheCount)
        {
            this.path = path;
            this.cacheCount = cacheCount;
        }

        public string path { get; private set; }

        /// <summary>
        /// Above zero, the closed panel is kept (inactive) for the next open.
        /// </summary>
        public int cacheCount { get; private set; }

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
