using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Description:远程配置表，按Id查询TDRemoteConfig
    /// </summary>
    public static class TDRemoteConfigTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(TDRemoteConfigTable.Parse, "remote_config");
        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        private static Dictionary<string, TDRemoteConfig> m_DataCache = new Dictionary<string, TDRemoteConfig>();

        /// <summary>
        /// Reads Id/Value rows; a later row with the same id is dropped with an error.
        /// </summary>
        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rowsCount = dataR.GetRowCount();
            int[] rowIndex = dataR.GetFieldIndex(TDRemoteConfig.GetFieldHeadIndex());
            for (int i = 0; i < rowsCount; ++i)
            {
                TDRemoteConfig memberInstance = new TDRemoteConfig();
                memberInstance.ReadRow(dataR, rowIndex);
                if (m_DataCache.ContainsKey(memberInstance.id))
                {
                    Log.e(string.Format("Invaild,  TDRemoteConfigTable Id already exists {0}", memberInstance.id));
                    continue;
                }

                memberInstance.Reset();
                m_DataCache.Add(memberInstance.id, memberInstance);
            }

            Log.i("Parse Success TDRemoteConfig");
        }

        /// <summary>
        /// Logs a warning and returns null for an unknown id.
        /// </summary>
        public static TDRemoteConfig GetData(string key)
        {
            TDRemoteConfig result = null;
            if (m_DataCache.TryGetValue(key, out result))
            {
                return result;
            }

            Log.w(string.Format("Can't find key {0} in TDRemoteConfig", key));
            return null;
        }
    }
}
