// Working replacement of the Ixberex framework's app config, written from its callers.
namespace Ixberex
{
    /// <summary>
    /// App settings. The game ships no app_config table, so every setting keeps its default.
    /// </summary>
    public class AppConfig : TSingleton<AppConfig>
    {
        /// <summary>
        /// Whether the app writes its log to a file; false.
        /// </summary>
        public bool dumpToFile
        {
            get { return false; }
        }

        public void InitAppConfig()
        {
            Log.i("AppConfig: no app_config table, defaults used.");
        }
    }
}
