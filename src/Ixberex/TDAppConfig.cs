/*
 * Holds one table row as two strings, Id and Value, filled by ReadRow from a DataStreamReader.
 * GetFieldHeadIndex maps the header names "Id" and "Value" to 0 and 1, which are the codes
 * ReadRow's switch expects to find in fieldIndex. Both fields stay null until a row supplies them,
 * and ReadRow writes only the columns it meets.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Description:表格配置，游戏基础配置，与业务相关
    /// </summary>
    public class TDAppConfig
    {
        /// <summary>
        /// Keeps its previous value when a later row read into the same object has no Id column.
        /// </summary>
        private string m_Id;
        private string m_Value;


        public TDAppConfig() { }

        public void Reset()
        {
            
        }

        public string id { get { return m_Id; } }

        public string value { get { return m_Value; } }

        /// <summary>
        /// Reads fields until MoreFieldOnRow returns -1. fieldIndex turns the stream's column code
        /// into 0 for Id or 1 for Value; any other column is skipped.
        /// </summary>
        public void ReadRow(DataStreamReader dataR, int[] fieldIndex)
        {
            int column = 0;
            while (true)
            {
                column = dataR.MoreFieldOnRow();
                if (column == -1)
                    break;

                // Each column code must be a valid index into fieldIndex. For example, column 3
                // with a two-entry fieldIndex throws IndexOutOfRangeException.
                switch (fieldIndex[column])
                {
                    case 0:
                        m_Id = dataR.ReadString();
                        break;
                    case 1:
                        m_Value = dataR.ReadString();
                        break;
                    default:

                        break;
                }
            }
        }
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            // The capacity of 2 fits the two entries. Add throws if a key is added twice.
            Dictionary<string, int> _hIndex = new Dictionary<string, int>(2);
            _hIndex.Add("Id", 0);
            _hIndex.Add("Value", 1);
            return _hIndex;
        }
    }
}
