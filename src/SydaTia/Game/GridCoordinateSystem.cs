/*
 * Maps grid cell indices to local positions at cell centres, with the cell size found by dividing
 * the view size by the grid size.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class GridCoordinateSystem
    {
        protected Vector2Int m_GridSize;
        protected Vector2 m_ViewSize;
        protected Vector2 m_CellSize;

        public void SetGridAndViewSize(Vector2Int gridSize, Vector2 viewSize)
        {
            m_GridSize = gridSize;
            m_ViewSize = viewSize;
            m_CellSize = new Vector2(m_ViewSize.x / m_GridSize.x, m_ViewSize.y / m_GridSize.y);
        }

        public Vector3 GetCellLocalPosition(Ixberex.Vector2Int index)
        {
            // A 7 by 10 grid in a 7 by 12 view gives 1 by 1.2 cells, so cell (2, 3) centres at
            // (2.5, 4.2).
            return new Vector3((index.x + 0.5f) * m_CellSize.x, (index.y + 0.5f) * m_CellSize.y, 0);
        }

        public Vector3 GetCellLocalPosition(int x, int y)
        {
            return new Vector3((x + 0.5f) * m_CellSize.x, (y+0.5f) * m_CellSize.y, 0);
        }
    }
}
