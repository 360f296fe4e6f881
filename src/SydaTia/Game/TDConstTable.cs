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

	    private static Dictionary<string, TDRemoteConfig> m_DataCache = new Dictionary<string, TDRemoteConfig>();

        public static void Parse(byte[] fileData)
        {
            m_DataCache = TDRemoteConfigTable.ReadRows(fileData, "TDConst");
        }

        /// <summary>
        /// Logs a warning and returns an empty string for a constant the table lacks.
        /// </summary>
        public static string QueryString(ConstType type)
        {
            TDRemoteConfig result = null;
            if (m_DataCache.TryGetValue(type.ToString(), out result))
            {
                return result.value;
            }

            Log.w(string.Format("Can't find key {0} in TDConst", type));
            return string.Empty;
        }
	}
}
