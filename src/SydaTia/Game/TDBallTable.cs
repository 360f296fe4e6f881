/*
 * Static table of TDBall rows keyed by id. Parse clears both stores and builds a column-to-field
 * map from TDBall.GetFieldHeadIndex. It then creates one TDBall per row and hands it to OnAddRow,
 * and Reload only runs Parse again. dataList keeps the first row seen for each id, in file order,
 * and GetData returns null with a warning when an id is unknown.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDBallTable
	{
	    /// <summary>
	    /// Holds Parse together with the table name "ball".
	    /// </summary>
	    private static TDTableMetaData m_MetaData = new TDTableMetaData(TDBallTable.Parse, "ball");
	    public static TDTableMetaData metaData
	    {
	        get { return m_MetaData; }
	    }
	
	    private static Dictionary<int, TDBall> m_DataCache = new Dictionary<int, TDBall>();

        private static List<TDBall> m_DataList = new List<TDBall>();

        public static void Parse(byte[] fileData)
        {
            // Clearing first makes Reload replace the old rows instead of adding to them.
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rowsCount = dataR.GetRowCount();
            // One map serves every row, since all rows share the file's single header.
            int[] fieldIndex = dataR.GetFieldIndex(TDBall.GetFieldHeadIndex());
            for (int i = 0; i < rowsCount; ++i)
            {
                TDBall memberInstance = new TDBall();
                memberInstance.ReadRow(dataR, fieldIndex);
                OnAddRow(memberInstance);

                memberInstance.Reset();

                CompleteRowAdd(memberInstance);
            }

            Log.i("Parse Success TDBall");
        }

        private static void CompleteRowAdd(TDBall tdData)
        {

        }

        private static void OnAddRow(TDBall memberInstance)
        {
	        int id = memberInstance.id;
	        // A duplicate id keeps the earlier row and logs an error. The later row goes into
	        // neither store, so count always equals dataList.Count.
	        if (m_DataCache.ContainsKey(id))
	    	{
                Log.e(string.Format("Invaild,  TDBallTable Id already exists {0}", id));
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

        public static int count
        {
           get
           {
               return m_DataCache.Count;
            }
        }

        /// <summary>
        /// Returns the table's own list, so changes a caller makes to it change the table.
        /// </summary>
        public static List<TDBall> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        public static TDBall GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in TDBall", key));
            return null;
        }
	}
}
