/*
 * Holds one upgrade row behind read-only properties. Numbers are kept as EInt or EFloat and cast
 * back when read, and text fields are plain strings. ReadRow walks the row's fields until
 * MoreFieldOnRow returns -1 and stores each one by the number that fieldIndex gives its column.
 * GetFieldHeadIndex supplies the twelve header names behind those numbers. A column the file lacks
 * leaves its field at 0 or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class TDUpgrade
	{
		private  EInt m_ID = 0;
		public int id
	    {
	        get { return (int)m_ID; }
	    }
	
		private String m_Key = null;
		public string key
	    {
	        get { return m_Key; }
	    }
	
		private String m_Handler = null;
		public string handler
	    {
	        get { return m_Handler; }
	    }
	
		private  EInt m_Cost = 0;
		public int cost
	    {
	        get { return (int)m_Cost; }
	    }
	
		/// <summary>
		/// The only EFloat field, which is why case 4 in ReadRow reads it with ReadFloat.
		/// </summary>
		private  EFloat m_AddValue = 0f;
		public float addValue
	    {
	        get { return (float)m_AddValue; }
	    }
	
		private  EInt m_Cd = 0;
		public int cd
	    {
	        get { return (int)m_Cd; }
	    }
	
		private  EInt m_UpgradeIndex = 0;
		public int upgradeIndex
	    {
	        get { return (int)m_UpgradeIndex; }
	    }
	
		private String m_Tips = null;
		public string tips
	    {
	        get { return m_Tips; }
	    }
	
		private String m_Tips2 = null;
		public string tips2
	    {
	        get { return m_Tips2; }
	    }
	
		private String m_TitleLanguage = null;
		public string titleLanguage
	    {
	        get { return m_TitleLanguage; }
	    }
	
		private String m_TipsLanguage = null;
		public string tipsLanguage
	    {
	        get { return m_TipsLanguage; }
	    }
	
		private String m_Tips2Language = null;
		public string tips2Language
	    {
	        get { return m_Tips2Language; }
	    }

	    public void Reset()
        {

        }

        public void ReadRow(DataStreamReader dataR, int[] fieldIndex)
		{
            int column = 0;
            while ((column = dataR.MoreFieldOnRow()) != -1)
            {
                // Cases 0 to 11 pair one-to-one with the numbers in GetFieldHeadIndex. Any other
                // number falls to default and stores nothing.
                switch (fieldIndex[column])
                {

					// ID
					case 0: 
						m_ID = dataR.ReadInt();
						break;

					// Key
					case 1: 
						m_Key = dataR.ReadString();
						break;

					// Handler
					case 2: 
						m_Handler = dataR.ReadString();
						break;

					// Cost
					case 3: 
						m_Cost = dataR.ReadInt();
						break;

					// AddValue
					case 4: 
						m_AddValue = dataR.ReadFloat();
						break;

					// Cd
					case 5: 
						m_Cd = dataR.ReadInt();
						break;

					// UpgradeIndex
					case 6: 
						m_UpgradeIndex = dataR.ReadInt();
						break;

					// Tips
					case 7: 
						m_Tips = dataR.ReadString();
						break;

					// Tips2
					case 8: 
						m_Tips2 = dataR.ReadString();
						break;

					// TitleLanguage
					case 9: 
						m_TitleLanguage = dataR.ReadString();
						break;

					// TipsLanguage
					case 10: 
						m_TipsLanguage = dataR.ReadString();
						break;

					// Tips2Language
					case 11: 
						m_Tips2Language = dataR.ReadString();
						break;

					default:
						break;
                }
            }
        }

        /// <summary>
        /// The dictionary uses the default case-sensitive string comparer, so "ID" and "Id" are
        /// different keys. A row whose ID column is absent keeps id 0.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> fieldIndex = new Dictionary<string, int>(12);
							fieldIndex.Add("ID", 0);
							fieldIndex.Add("Key", 1);
							fieldIndex.Add("Handler", 2);
							fieldIndex.Add("Cost", 3);
							fieldIndex.Add("AddValue", 4);
							fieldIndex.Add("Cd", 5);
							fieldIndex.Add("UpgradeIndex", 6);
							fieldIndex.Add("Tips", 7);
							fieldIndex.Add("Tips2", 8);
							fieldIndex.Add("TitleLanguage", 9);
							fieldIndex.Add("TipsLanguage", 10);
							fieldIndex.Add("Tips2Language", 11);
            return fieldIndex;
        }
	}
}
