/*
 * Static block table keyed by id, with a second index that groups blocks by blockType for random
 * picks. Parse fills the id cache and the list. InitBlockListMap must be called afterwards to
 * build the groups, because Parse does not touch them and GetBlockListAsType returns null until
 * they exist. GetRandomBlockIDAsType draws one id from a type's group, or returns -1 when the type
 * has none.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public static class TDBlockTable
	{
	    private static TDTableMetaData m_MetaData = new TDTableMetaData(TDBlockTable.Parse, "block");
	    public static TDTableMetaData metaData
	    {
	        get { return m_MetaData; }
	    }
	
	    private static Dictionary<int, TDBlock> m_DataCache = new Dictionary<int, TDBlock>();

        private static List<TDBlock> m_DataList = new List<TDBlock>();
        /// <summary>
        /// Null until InitBlockListMap runs. After a Reload it still holds the previous parse's
        /// blocks until InitBlockListMap is called again.
        /// </summary>
        private static Dictionary<int, List<TDBlock>> m_BlockListMap;

	    /// <summary>
	    /// 加载完成后生成m_BlockListMap
	    /// </summary>
	    public static void InitBlockListMap()
	    {
	        // A new map on each call, so calling this twice does not add any block twice.
	        m_BlockListMap = new Dictionary<int, List<TDBlock>>();

	        // Walks the list from its end, so each type's list holds its blocks in reverse file
	        // order: ids 1, 2 and 3 of one type give [3, 2, 1].
	        for (int i = m_DataList.Count - 1; i >= 0; i--)
	        {
	            TDBlock block = m_DataList[i];
	            // The map is non-null by now, so null here only means this type has no list yet.
	            List<TDBlock> blockList = GetBlockListAsType(block.blockType);
	            if (blockList == null)
	            {
	                blockList = new List<TDBlock>();
                    m_BlockListMap.Add(block.blockType, blockList);
	            }

	            blockList.Add(block);
            }
	    }

	    public static List<TDBlock> GetBlockListAsType(int type)
	    {
	        if (m_BlockListMap == null)
	        {
	            return null;
	        }

	        List<TDBlock> result = null;
	        m_BlockListMap.TryGetValue(type, out result);
	        return result;
	    }

	    /// <summary>
	    /// 获取随机的块ID，随机规则为：根据块类型，先从Table中筛选出所有该类型的块，然后从中随机返回一个
	    /// </summary>
	    /// <param name="type"></param>
	    /// <returns></returns>
	    public static int GetRandomBlockIDAsType(int type)
	    {
	        List<TDBlock> listInRandom = GetBlockListAsType(type);
	        if (listInRandom == null)
	        {
	            // -1 covers both an unbuilt map and a type that no block has.
	            return -1;
	        }
	        // Each list is created together with its first block, so it has at least one entry.
	        // The one-entry case skips the random call.
	        if (listInRandom.Count == 1)
	        {
	            return listInRandom[0].id;
	        }

	        // The upper bound passed is Count, one past the last valid index.
	        return listInRandom[RandomHelper.Range(0, listInRandom.Count)].id;
	    }

        public static void Parse(byte[] fileData)
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader(fileData);
            int rowsCount = dataR.GetRowCount();
            int[] fieldIndex = dataR.GetFieldIndex(TDBlock.GetFieldHeadIndex());
            for (int i = 0; i < rowsCount; ++i)
            {
                TDBlock memberInstance = new TDBlock();
                memberInstance.ReadRow(dataR, fieldIndex);
                OnAddRow(memberInstance);

                memberInstance.Reset();

                CompleteRowAdd(memberInstance);
            }

            Log.i("Parse Success TDBlock");
        }

        private static void CompleteRowAdd(TDBlock tdData)
        {

        }

        private static void OnAddRow(TDBlock memberInstance)
        {
	        int id = memberInstance.id;
	        // A duplicate id keeps the first row and drops the later one, which therefore never
	        // reaches the type groups either.
	        if (m_DataCache.ContainsKey(id))
	    	{
                Log.e(string.Format("Invaild,  TDBlockTable Id already exists {0}", id));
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
        /// Returns the table's own list, not a copy.
        /// </summary>
        public static List<TDBlock> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// Callers must handle null, which comes back with a warning for any id not in the cache.
        /// </summary>
        public static TDBlock GetData(int key)
        {
            if (m_DataCache.ContainsKey(key))
            {
                return m_DataCache[key];
            }

            Log.w(string.Format("Can't find key {0} in TDBlock", key));
            return null;
        }
	}
}
