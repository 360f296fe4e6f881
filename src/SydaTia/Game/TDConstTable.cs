using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Game constants keyed by the ConstType name. Rows have the same Id/Value columns as the
	/// remote config, so they are read with its row class.
	/// </summary>
	public static class TDConstTable
	{
	    private static TDTableMetaData m_MetaData = new TDTableMetaData(TDConstTable.Parse, "const");
	    public static TDTableMetaData metaData
	    {
	        get { return m_MetaData; }
	    }

	    private static Dictionary<string, string> m_DataCache = new Dictionary<string, string>();

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rowsCount = dataR.GetRowCount();
            int[] rowIndex = dataR.GetFieldIndex(TDRemoteConfig.GetFieldHeadIndex());
            for (int i = 0; i < rowsCount; ++i)
            {
                TDRemoteConfig row = new TDRemoteConfig();
                row.ReadRow(dataR, rowIndex);
                m_DataCache[row.id] = row.value;
            }

            Log.i("Parse Success TDConst");
        }

        /// <summary>
        /// Logs a warning and returns an empty string for a constant the table lacks.
        /// </summary>
        public static string QueryString(ConstType type)
        {
            string result = null;
            if (m_DataCache.TryGetValue(type.ToString(), out result))
            {
                return result;
            }

            Log.w(string.Format("Can't find key {0} in TDConst", type));
            return string.Empty;
        }
	}
}
