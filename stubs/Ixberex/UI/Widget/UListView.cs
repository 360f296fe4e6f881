// Working replacement of the Ixberex framework's list view, written from its callers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Makes cells from the (inactive) cell template under the content root, laid out in rows of
    /// m_ColumnCount cells of m_CellSize pixels from the template's place. SetDataCount shows
    /// that many cells, reusing the ones made, and renders each.
    /// </summary>
    public class UListView : IUListView
    {
        [SerializeField] private GameObject m_CellTemplate;
        [SerializeField] private Transform m_Content;
        [SerializeField] private int m_ColumnCount;
        [SerializeField] private Vector2 m_CellSize;

        private Action<Transform, int> m_CellRenderer;
        private List<Transform> m_Cells = new List<Transform>();

        public override void SetCellRenderer(Action<Transform, int> renderer)
        {
            m_CellRenderer = renderer;
        }

        public override void SetDataCount(int count)
        {
            Vector3 origin = m_CellTemplate.transform.localPosition;
            while (m_Cells.Count < count)
            {
                int index = m_Cells.Count;
                Transform cell = Instantiate(m_CellTemplate, m_Content).transform;
                cell.localPosition = origin + new Vector3(index % m_ColumnCount * m_CellSize.x, -(index / m_ColumnCount) * m_CellSize.y, 0);
                m_Cells.Add(cell);
            }

            for (int i = 0; i < m_Cells.Count; ++i)
            {
                m_Cells[i].gameObject.SetActive(i < count);
            }
            for (int i = 0; i < count; ++i)
            {
                m_CellRenderer(m_Cells[i], i);
            }
        }
    }
}
