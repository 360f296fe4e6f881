// Working replacement of the Ixberex framework's table loading (meta data, table module, language table), written from their callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A table: its file name (Resources/Table/&lt;name&gt;) and the parser that fills it.
    /// </summary>
    public class TDTableMetaData
    {
        public TDTableMetaData(Action<byte[]> onParse, string tableName)
        {
            this.onParse = onParse;
            this.tableName = tableName;
        }

        internal Action<byte[]> onParse { get; private set; }

        internal string tableName { get; private set; }
    }

    /// <summary>
    /// Parses every table of the game's preload list (Resources/Table/&lt;name&gt;) when it starts,
    /// then reports isTableLoadFinish; a missing file is an error.
    /// </summary>
    public class TableModule : AbstractModule
    {
        public bool isTableLoadFinish { get; private set; }

        public override void OnComStart()
        {
            foreach (TDTableMetaData table in SydaTia.Game.TDTableConfig.preLoadTableArray)
            {
                TextAsset asset = Resources.Load<TextAsset>("Table/" + table.tableName);
                if (asset == null)
                {
                    Log.e("TableModule: missing table file Table/" + table.tableName);
                    continue;
                }
                table.onParse(asset.bytes);
            }
            isTableLoadFinish = true;
        }
    }

    /// <summary>
    /// Texts by key from the "language" table (columns Id, Value: rows as TDAppConfig reads them).
    /// </summary>
    public static class TDLanguageTable
    {
        private static Dictionary<string, string> m_Texts = new Dictionary<string, string>();

        public static TDTableMetaData metaData { get; } = new TDTableMetaData(Parse, "language");

        private static void Parse(byte[] data)
        {
            m_Texts.Clear();
            DataStreamReader reader = new DataStreamReader(data);
            int rowCount = reader.GetRowCount();
            int[] fieldIndex = reader.GetFieldIndex(TDAppConfig.GetFieldHeadIndex());
            for (int i = 0; i < rowCount; ++i)
            {
                TDAppConfig row = new TDAppConfig();
                row.ReadRow(reader, fieldIndex);
                if (!string.IsNullOrEmpty(row.id))
                {
                    m_Texts[row.id] = row.value ?? string.Empty;
                }
            }
            Log.i("Parse Success TDLanguage");
        }

        internal static bool TryGet(string key, out string value)
        {
            value = null;
            return key != null && m_Texts.TryGetValue(key, out value);
        }

        /// <summary>
        /// The text of key, or the key itself (with a warning) when the table lacks it.
        /// </summary>
        public static string Get(string key)
        {
            string value;
            if (TryGet(key, out value))
            {
                return value;
            }
            Log.w(string.Format("Can't find key {0} in TDLanguage", key));
            return key;
        }
    }
}
