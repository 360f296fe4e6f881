// Working replacement of the Ixberex framework's UI lookup helper, written from its callers.
using UnityEngine;

namespace Ixberex
{
    public static class UIFinder
    {
        /// <summary>
        /// The T on the object at path under root; logged and null when either is missing.
        /// </summary>
        public static T Find<T>(Transform root, string path) where T : Component
        {
            Transform node = root.Find(path);
            T result = node != null ? node.GetComponent<T>() : null;
            if (result == null)
            {
                Log.e(string.Format("UIFinder: no {0} at {1}/{2}", typeof(T).Name, root.name, path));
            }
            return result;
        }
    }
}
