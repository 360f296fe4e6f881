/*
 * Holds one row of the level table behind read-only properties, filled by ReadRow through a column
 * map built from GetFieldHeadIndex. Numeric fields are stored as EInt and cast to int when read.
 * The design flag is a plain bool read with ReadBool. Any field whose column the file lacks keeps
 * 0 or false.
 */
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class TDLevel
	{
		private  EInt m_Id = 0;
		public int id
	    {
	        get { return (int)m_Id; }
	    }
	
		private  EInt m_LevelModel = 0;
		public int levelModel
	    {
	        get { return (int)m_LevelModel; }
	    }
	
		private  bool m_DesignLevel = false;
		public bool designLevel
	    {
	        get { return m_DesignLevel; }
	    }
	
		private  EInt m_BallCount = 0;
		public int ballCount
	    {
	        get { return (int)m_BallCount; }
	    }
	
		private  EInt m_RandomBlockCount = 0;
		public int randomBlockCount
	    {
	        get { return (int)m_RandomBlockCount; }
	    }
	
		private  EInt m_ElimiteCount = 0;
		public int elimiteCount 
	    {
	        get { return (int)m_ElimiteCount; }
	    }

	    public void Reset()
        {

        }

        public void ReadRow(DataStreamReader dataR, int[] fieldIndex)
		{
            int column = 0;
            while ((column = dataR.MoreFieldOnRow()) != -1)
            {
                // Each case must call the reader method that matches the column's stored type.
                // DesignLevel is the only case here that uses ReadBool.
                switch (fieldIndex[column])
                {

					// Id
					case 0: 
						m_Id = dataR.ReadInt();
						break;

					// LevelModel
					case 1: 
						m_LevelModel = dataR.ReadInt();
						break;

					// DesignLevel
					case 2: 
						m_DesignLevel = dataR.ReadBool();
						break;

					// BallCount
					case 3: 
						m_BallCount = dataR.ReadInt();
						break;

					// RandomBlockCount
					case 4: 
						m_RandomBlockCount = dataR.ReadInt();
						break;

					// ElimiteCount
					case 5: 
						m_ElimiteCount = dataR.ReadInt();
						break;

					default:
						break;
                }
            }
        }

        /// <summary>
        /// The capacity of 6 matches the six names added, and each number is the case label ReadRow
        /// switches on.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>(6);
							fieldIndex.Add("Id", 0);
							fieldIndex.Add("LevelModel", 1);
							fieldIndex.Add("DesignLevel", 2);
							fieldIndex.Add("BallCount", 3);
							fieldIndex.Add("RandomBlockCount", 4);
							fieldIndex.Add("ElimiteCount", 5);
            return fieldIndex;
        }
	}
}
