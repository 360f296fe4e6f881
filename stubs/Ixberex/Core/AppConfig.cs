// Working replacement of the Ixberex framework's app config, written from its callers.
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// App settings from the optional table Table/app_config (rows of TDAppConfig: Id, Value).
    /// Without it every setting keeps its default.
    /// </summary>
    public class AppConfig : TSingleton<AppConfig>
    {
        private Dictionary<string, string> m_Values = new Dictionary<string, string>();

        /// <summary>
        /// Whether the app writes its log to a file (row "dumpToFile"); false by default.
        /// </summary>
        public bool dumpToFile { get; private set; }

        public void InitAppConfig()
        {
            m_Values.Clear();
            if (!TableModule.LoadTable(new TDTableMetaData(Parse, "app_config"), false))
            {
                Log.i("AppConfig: no app_config table, defaults used.");
            }
            string value;
            dumpToFile = m_Values.TryGetValue("dumpToFile", out value) && (value.Trim() == "1" || value.Trim().ToLowerInvariant() == "true");
        }

        private void Parse(byte[] data)
        {
            DataStreamReader reader = new DataStreamReader(data);
            int rowCount = reader.GetRowCount();
            int[] fieldIndex = reader.GetFieldIndex(TDAppConfig.GetFieldHeadIndex());
            for (int i = 0; i < rowCount; ++i)
            {
                TDAppConfig row = new TDAppConfig();
                row.ReadRow(reader, fieldIndex);
                if (!string.IsNullOrEmpty(row.id))
                {
                    m_Values[row.id] = row.value ?? string.Empty;
                }
            }
        }
    }
}
