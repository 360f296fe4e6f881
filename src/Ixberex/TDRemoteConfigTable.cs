/*
 * Loads the remote config table from a data file into a cache keyed by string id and serves
 * lookups from it. metaData pairs Parse with the "remote_config" name and is listed in
 * TDTableConfig's preload array. TDConstTable reuses ReadRows for its rows of the same layout but
 * keeps a separate cache. GetData reads only the current cache, so it finds nothing until Parse
 * has run.
 */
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

        public static void Parse(byte[] fileData)
        {
            // The whole cache is replaced by a new dictionary, so rows missing from the new file
            // disappear.
            m_DataCache = ReadRows(fileData, "TDRemoteConfig");
        }

        /// <summary>
        /// Reads Id/Value rows by id; a later row with the same id is dropped with an error.
        /// </summary>
        public static Dictionary<string, TDRemoteConfig> ReadRows(byte[] fileData, string tableName)
        {
            Dictionary<string, TDRemoteConfig> rows = new Dictionary<string, TDRemoteConfig>();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rowsCount = dataR.GetRowCount();
            int[] fieldIndex = dataR.GetFieldIndex(TDRemoteConfig.GetFieldHeadIndex());
            for (int i = 0; i < rowsCount; ++i)
            {
                TDRemoteConfig memberInstance = new TDRemoteConfig();
                memberInstance.ReadRow(dataR, fieldIndex);
                if (rows.ContainsKey(memberInstance.id))
                {
                    Log.e(string.Format("Invaild,  {0} Id already exists {1}", tableName, memberInstance.id));
                    continue;
                }

                memberInstance.Reset();
                rows.Add(memberInstance.id, memberInstance);
            }

            Log.i("Parse Success " + tableName);
            return rows;
        }

        public static TDRemoteConfig GetData(string key)
        {
            TDRemoteConfig result = null;
            // A missing key logs a warning and gives null, so callers must check the result;
            // TDConstTable returns an empty string in the same case.
            if (m_DataCache.TryGetValue(key, out result))
            {
                return result;
            }

            Log.w(string.Format("Can't find key {0} in TDRemoteConfig", key));
            return null;
        }
    }
}
