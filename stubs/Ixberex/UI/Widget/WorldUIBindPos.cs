// Working replacement of the Ixberex framework's UI-to-world-position binder, written from its callers.
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Keeps this UI object at the screen point of a world position (UI positions are screen
    /// pixels). A move made by others since the last placement (a tween) is kept on top of it
    /// until a new position is set.
    /// </summary>
    public class WorldUIBindPos : MonoBehaviour
    {
        private Vector3 m_FollowPosition;
        private Vector3 m_Moved;
        private Vector3 m_LastPlaced;
        private bool m_IsPlaced;

        public Vector3 followPosition
        {
            set
            {
                m_FollowPosition = value;
                m_Moved = Vector3.zero;
                m_IsPlaced = false;
            }
        }

        public void LateUpdate()
        {
            Camera camera = Camera.main;
            if (camera == null)
            {
                return;
            }

            if (m_IsPlaced)
            {
                m_Moved += transform.position - m_LastPlaced;
            }
            Vector3 screen = camera.WorldToScreenPoint(m_FollowPosition);
            m_LastPlaced = new Vector3(screen.x, screen.y, 0) + m_Moved;
            transform.position = m_LastPlaced;
            m_IsPlaced = true;
        }
    }
}
