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
        private Action<byte[]> m_OnParse;
        private string m_TableName;

        public TDTableMetaData(Action<byte[]> onParse, string tableName)
        {
            m_OnParse = onParse;
            m_TableName = tableName;
        }

        public string tableName
        {
            get { return m_TableName; }
        }

        public void Parse(byte[] data)
        {
            m_OnParse(data);
        }
    }

    /// <summary>
    /// Loads every table of the game's preload list when it starts, then reports isTableLoadFinish.
    /// </summary>
    public class TableModule : AbstractModule
    {
        public bool isTableLoadFinish { get; private set; }

        public override void OnComStart()
        {
            TDTableMetaData[] tables = SydaTia.Game.TDTableConfig.preLoadTableArray;
            for (int i = 0; i < tables.Length; ++i)
            {
                LoadTable(tables[i], true);
            }
            isTableLoadFinish = true;
        }

        /// <summary>
        /// Parses Resources/Table/&lt;name&gt;; false when the file is absent (an error when required).
        /// </summary>
        internal static bool LoadTable(TDTableMetaData table, bool required)
        {
            TextAsset asset = Resources.Load<TextAsset>("Table/" + table.tableName);
            if (asset == null)
            {
                if (required)
                {
                    Log.e("TableModule: missing table file Table/" + table.tableName);
                }
                return false;
            }
            table.Parse(asset.bytes);
            return true;
        }
    }

    /// <summary>
    /// Texts by key from the "language" table (columns Id, Value).
    /// </summary>
    public static class TDLanguageTable
    {
        private static TDTableMetaData m_MetaData = new TDTableMetaData(Parse, "language");
        private static Dictionary<string, string> m_Texts = new Dictionary<string, string>();

        public static TDTableMetaData metaData
        {
            get { return m_MetaData; }
        }

        public static void Parse(byte[] data)
        {
            m_Texts.Clear();
            Dictionary<string, int> heads = new Dictionary<string, int>();
            heads.Add("Id", 0);
            heads.Add("Value", 1);

            DataStreamReader reader = new DataStreamReader(data);
            int rowCount = reader.GetRowCount();
            int[] fieldIndex = reader.GetFieldIndex(heads);
            for (int i = 0; i < rowCount; ++i)
            {
                string id = null;
                string value = string.Empty;
                int column;
                while ((column = reader.MoreFieldOnRow()) != -1)
                {
                    switch (fieldIndex[column])
                    {
                        case 0:
                            id = reader.ReadString();
                            break;
                        case 1:
                            value = reader.ReadString();
                            break;
                    }
                }
                if (!string.IsNullOrEmpty(id))
                {
                    m_Texts[id] = value;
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
