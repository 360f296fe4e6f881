// Working replacement of the Ixberex framework's table reader, written from its callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Ixberex
{
    /// <summary>
    /// Reads a tab-separated UTF-8 table: the first line names the columns, each further line is a row.
    /// MoreFieldOnRow moves to the next field of the current row and returns its file column, or -1 at
    /// the row's end (the next call starts the next row); Read* read the current field.
    /// </summary>
    public class DataStreamReader
    {
        private string[] m_Heads;
        private List<string[]> m_Rows = new List<string[]>();
        private int m_Row;
        private int m_Column = -1;

        public DataStreamReader(byte[] data)
        {
            string text = Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; ++i)
            {
                string line = lines[i].TrimEnd('\r');
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = line.Split('\t');
                if (m_Heads == null)
                {
                    for (int c = 0; c < cells.Length; ++c)
                    {
                        cells[c] = cells[c].Trim();
                    }
                    m_Heads = cells;
                }
                else
                {
                    m_Rows.Add(cells);
                }
            }
            if (m_Heads == null)
            {
                m_Heads = new string[0];
            }
        }

        public int GetRowCount()
        {
            return m_Rows.Count;
        }

        /// <summary>
        /// For each file column, the row class's index of that column name, or -1 when it doesn't list it.
        /// </summary>
        public int[] GetFieldIndex(Dictionary<string, int> heads)
        {
            int[] index = new int[m_Heads.Length];
            for (int i = 0; i < m_Heads.Length; ++i)
            {
                int value;
                index[i] = heads.TryGetValue(m_Heads[i], out value) ? value : -1;
            }
            return index;
        }

        public int MoreFieldOnRow()
        {
            if (m_Row >= m_Rows.Count)
            {
                return -1;
            }
            m_Column++;
            if (m_Column >= m_Rows[m_Row].Length || m_Column >= m_Heads.Length)
            {
                m_Row++;
                m_Column = -1;
                return -1;
            }
            return m_Column;
        }

        public string ReadString()
        {
            return m_Rows[m_Row][m_Column];
        }

        public int ReadInt()
        {
            string cell = ReadString().Trim();
            int value;
            if (cell.Length == 0)
            {
                return 0;
            }
            if (!int.TryParse(cell, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                ReportBadCell(cell, "int");
            }
            return value;
        }

        public float ReadFloat()
        {
            string cell = ReadString().Trim();
            float value;
            if (cell.Length == 0)
            {
                return 0;
            }
            if (!float.TryParse(cell, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                ReportBadCell(cell, "float");
            }
            return value;
        }

        public bool ReadBool()
        {
            string cell = ReadString().Trim();
            if (cell.Length == 0 || cell == "0" || string.Equals(cell, "false", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            if (cell == "1" || string.Equals(cell, "true", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            ReportBadCell(cell, "bool");
            return false;
        }

        private void ReportBadCell(string cell, string type)
        {
            Log.e(string.Format("DataStreamReader: row {0} column {1}: \"{2}\" is not a {3}", m_Row + 1, m_Heads[m_Column], cell, type));
        }
    }
}
