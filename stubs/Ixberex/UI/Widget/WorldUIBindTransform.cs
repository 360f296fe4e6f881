// Working replacement of the Ixberex framework's UI-to-world-transform binder, written from its callers.
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Keeps this UI object at the screen point of a transform plus a world offset (UI positions
    /// are screen pixels).
    /// </summary>
    public class WorldUIBindTransform : MonoBehaviour
    {
        private Transform m_FollowTransform;
        private Vector3 m_WorldOffset;

        public Transform followTransform
        {
            set
            {
                m_FollowTransform = value;
                LateUpdate();
            }
        }

        public Vector3 worldOffset
        {
            set
            {
                m_WorldOffset = value;
                LateUpdate();
            }
        }

        protected void LateUpdate()
        {
            Camera camera = Camera.main;
            if (!m_FollowTransform || camera == null)
            {
                return;
            }
            Vector3 screen = camera.WorldToScreenPoint(m_FollowTransform.position + m_WorldOffset);
            transform.position = new Vector3(screen.x, screen.y, 0);
        }
    }
}
