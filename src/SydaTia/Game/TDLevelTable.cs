/*
 * Reads the level table's rows from a data file into a cache keyed by integer id and looks levels
 * up in it. TDRemoteConfigTable swaps in a fresh dictionary, but this Parse clears and refills the
 * same one. The table comes last in TDTableConfig's preload array.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Static table of level rows keyed by id, filled by Parse.
	/// </summary>
	public static class TDLevelTable
	{
	    private static TDTableMetaData m_MetaData = new TDTableMetaData(TDLevelTable.Parse, "level");
	    public static TDTableMetaData metaData
	    {
	        get { return m_MetaData; }
	    }

	    private static Dictionary<int, TDLevel> m_DataCache = new Dictionary<int, TDLevel>();

        public static void Parse(byte[] fileData)
        {
            // Clearing first means a second Parse drops every level of the previous file instead
            // of mixing the two files.
            m_DataCache.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rowsCount = dataR.GetRowCount();
            int[] fieldIndex = dataR.GetFieldIndex(TDLevel.GetFieldHeadIndex());
            for (int i = 0; i < rowsCount; ++i)
            {
                TDLevel memberInstance = new TDLevel();
                memberInstance.ReadRow(dataR, fieldIndex);
                // For example, with two rows of id 3, the first is kept and the second is logged
                // and skipped.
                if (m_DataCache.ContainsKey(memberInstance.id))
                {
                    Log.e(string.Format("Invaild,  TDLevelTable Id already exists {0}", memberInstance.id));
                    continue;
                }

                memberInstance.Reset();
                m_DataCache.Add(memberInstance.id, memberInstance);
            }

            Log.i("Parse Success TDLevel");
        }

        public static TDLevel GetData(int key)
        {
            TDLevel result = null;
            if (m_DataCache.TryGetValue(key, out result))
            {
                return result;
            }

            Log.w(string.Format("Can't find key {0} in TDLevel", key));
            return null;
        }
	}
}
