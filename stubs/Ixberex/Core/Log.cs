// Working replacement of the Ixberex framework's log, written from its callers.
using UnityEngine;

namespace Ixberex
{
    public static class Log
    {
        /// <summary>
        /// Info; the message is a format string only when arguments are given.
        /// </summary>
        public static void i(string fmt, params object[] args)
        {
            Debug.Log(args == null || args.Length == 0 ? fmt : string.Format(fmt, args));
        }

        public static void w(object msg)
        {
            Debug.LogWarning(msg);
        }

        public static void e(object msg)
        {
            Debug.LogError(msg);
        }
    }
}
