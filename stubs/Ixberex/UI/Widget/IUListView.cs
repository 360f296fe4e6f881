// Working replacement of the Ixberex framework's list view base, written from its callers.
using System;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A list that shows one cell per index and hands each cell to the renderer.
    /// </summary>
    public abstract class IUListView : MonoBehaviour
    {
        public abstract void SetCellRenderer(Action<Transform, int> renderer);

        public abstract void SetDataCount(int count);
    }
}
