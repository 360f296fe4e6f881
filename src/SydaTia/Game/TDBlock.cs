/*
 * Holds one row of the block table behind read-only properties. TDBlockTable.Parse turns
 * GetFieldHeadIndex into a column map and then calls ReadRow once per row. ReadRow takes fields
 * until MoreFieldOnRow returns -1 and stores each one by the number mapped to its column. Integer
 * fields are kept as EInt and cast back to int when read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class TDBlock
	{
		private  EInt m_Id = 0;
		public int id
	    {
	        get { return (int)m_Id; }
	    }
	
		private  EInt m_BlockType = 0;
		public int blockType 
	    {
	        get { return (int)m_BlockType; }
	    }
	
		private String m_SpriteName = null;
		public string spriteName
	    {
	        get { return m_SpriteName; }
	    }
	
		private String m_PrefabName = null;
		public string prefabName
	    {
	        get { return m_PrefabName; }
	    }

	    private String m_BoomEffect = null;
	    public string boomEffect
	    {
	        get { return m_BoomEffect; }
	    }

        public void Reset()
        {

        }

        public void ReadRow(DataStreamReader dataR, int[] fieldIndex)
		{
            int column = 0;
            while ((column = dataR.MoreFieldOnRow()) != -1)
            {
                // fieldIndex is indexed by the column number that MoreFieldOnRow returns, so it
                // needs an entry for every column in the file.
                switch (fieldIndex[column])
                {

					// Id
					case 0: 
						m_Id = dataR.ReadInt();
						break;

					// BlockType
					case 1: 
						m_BlockType = dataR.ReadInt();
						break;

					// SpriteName
					case 2: 
						m_SpriteName = dataR.ReadString();
						break;

					// PrefabName
					case 3: 
						m_PrefabName = dataR.ReadString();
						break;

                    // BoomEffect
                    case 4:
                        m_BoomEffect = dataR.ReadString();
                        break;
                    default:
						break;
                }
            }
        }

        /// <summary>
        /// Header names must match the file exactly. The number given to each name is the case
        /// label ReadRow uses, so a new field needs an entry here and a matching case.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>(5);
							fieldIndex.Add("Id", 0);
							fieldIndex.Add("BlockType", 1);
							fieldIndex.Add("SpriteName", 2);
                            fieldIndex.Add("PrefabName", 3);
                            fieldIndex.Add("BoomEffect", 4);
                            return fieldIndex;
        }
	}
}
