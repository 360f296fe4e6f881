/*
 * Static upgrade table. Parse clears the cache and the list, maps the header through
 * TDUpgrade.GetFieldHeadIndex, and reads each row into a new TDUpgrade, keeping it only if its id
 * is new. Reload just reruns Parse. GetData, count and dataList read the result, and GetData gives
 * null with a warning for an unknown id.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	/// <summary>
	/// Keyed by TDUpgrade.id, whose header is "ID" rather than "Id".
	/// </summary>
	public static class TDUpgradeTable
	{
	    /// <summary>
	    /// Holds Parse together with the table name "upgrade".
	    /// </summary>
	    private static TDTableMetaData m_MetaData = new TDTableMetaData(TDUpgradeTable.Parse, "upgrade");
	    public static TDTableMetaData metaData
	    {
	        get { return m_MetaData; }
	    }
	
	    private static Dictionary<int, TDUpgrade> m_DataCache = new Dictionary<int, TDUpgrade>();

        private static List<TDUpgrade> m_DataList = new List<TDUpgrade>();

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rowsCount = dataR.GetRowCount();
            // Built once per parse and passed to every ReadRow call.
            int[] fieldIndex = dataR.GetFieldIndex(TDUpgrade.GetFieldHeadIndex());
            for (int i = 0; i < rowsCount; ++i)
            {
                TDUpgrade memberInstance = new TDUpgrade();
                memberInstance.ReadRow(dataR, fieldIndex);
                OnAddRow(memberInstance);

                memberInstance.Reset();

                CompleteRowAdd(memberInstance);
            }

            Log.i("Parse Success TDUpgrade");
        }

        private static void CompleteRowAdd(TDUpgrade tdData)
        {

        }

        private static void OnAddRow(TDUpgrade memberInstance)
        {
	        int id = memberInstance.id;
	        // If the file has no ID column, every row has id 0. Only the first row is then kept,
	        // and each later row logs this error.
	        if (m_DataCache.ContainsKey(id))
	    	{
                Log.e(string.Format("Invaild,  TDUpgradeTable Id already exists {0}", id));
	    	}
            else
            {
	            m_DataCache.Add(id, memberInstance);
                m_DataList.Add(memberInstance);
            }
        }

        public static void Reload(byte[] fileData)
        {
            Parse(fileData);
        }

        /// <summary>
        /// Counts unique ids only, since rows dropped in OnAddRow never enter the cache.
        /// </summary>
        public static int count
        {
           get
           {
               return m_DataCache.Count;
            }
        }

        public static List<TDUpgrade> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        public static TDUpgrade GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in TDUpgrade", key));
            return null;
        }
	}
}
