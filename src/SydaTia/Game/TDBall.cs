using System;
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class TDBall
	{
		private  EInt m_Id = 0;
		public int id
	    {
	        get { return (int)m_Id; }
	    }
	
		private  EInt m_Radium = 0;
		public int radium
	    {
	        get { return (int)m_Radium; }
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
	
		private  EInt m_Price = 0;
		public int price
	    {
	        get { return (int)m_Price; }
	    }

	    public void Reset()
        {

        }

        /// <summary>
        /// fieldIndex maps each column on the row to a field number from GetFieldHeadIndex. A
        /// column whose number has no case reads nothing here. A field whose column is absent keeps
        /// its default of 0 or null.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] fieldIndex)
		{
            int column = 0;
            while ((column = dataR.MoreFieldOnRow()) != -1)
            {
                switch (fieldIndex[column])
                {

					// Id
					case 0: 
						m_Id = dataR.ReadInt();
						break;

					// Radium
					case 1: 
						m_Radium = dataR.ReadInt();
						break;

					// SpriteName
					case 2: 
						m_SpriteName = dataR.ReadString();
						break;

					// PrefabName
					case 3: 
						m_PrefabName = dataR.ReadString();
						break;

					// Price
					case 4: 
						m_Price = dataR.ReadInt();
						break;

					default:
						break;
                }
            }
        }

        /// <summary>
        /// These names must match the data file's column headers. The numbers must match the case
        /// labels in ReadRow, or columns land in the wrong field.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>(5);
							fieldIndex.Add("Id", 0);
							fieldIndex.Add("Radium", 1);
							fieldIndex.Add("SpriteName", 2);
							fieldIndex.Add("PrefabName", 3);
							fieldIndex.Add("Price", 4);
            return fieldIndex;
        }
	}
}
