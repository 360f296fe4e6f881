// Stand-in for the Unity engine's 2D physics components and value types (UnityEngine), enough for this game to run.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        private Vector2 m_Velocity;
        private bool m_IsKinematic;
        [NonSerialized] internal bool m_Sleeping;

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set
            {
                m_Velocity = value;
                if (value.x != 0f || value.y != 0f)
                {
                    m_Sleeping = false;
                }
            }
        }

        public bool isKinematic
        {
            get { return m_IsKinematic; }
            set
            {
                m_IsKinematic = value;
                m_Sleeping = false;
            }
        }

        public void Sleep()
        {
            m_Sleeping = true;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        private bool m_IsTrigger;
        private Vector2 m_Offset;

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        // The body this collider moves with: a Rigidbody2D on its object or on the nearest parent.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal Vector2 worldCenter
        {
            get
            {
                // Offset is scaled by the lossy scale but never rotated here, whereas in Unity a
                // collider's offset turns with its transform's rotation.
                Vector3 p = transform.position;
                Vector3 s = transform.lossyScale;
                return new Vector2(p.x + m_Offset.x * s.x, p.y + m_Offset.y * s.y);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        private Vector2 m_Size = Vector2.one;

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        internal Vector2 worldSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Mathf.Abs(m_Size.x * s.x), Mathf.Abs(m_Size.y * s.y));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        private float m_Radius = 0.5f;

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return m_Radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }
    }

    // What one side of a contact is told: the other object and its body.
    public class Collision2D
    {
        internal Collider2D m_Collider;

        // The other body's object when it has one, else the other collider's object.
        public GameObject gameObject
        {
            get
            {
                Rigidbody2D body = m_Collider.attachedRigidbody;
                return body != null ? body.gameObject : m_Collider.gameObject;
            }
        }

        public Rigidbody2D rigidbody
        {
            get { return m_Collider.attachedRigidbody; }
        }
    }

    public struct RaycastHit2D
    {
        internal Vector2 m_Point;
        internal Vector2 m_Normal;
        internal Collider2D m_Collider;

        public Vector2 point
        {
            get { return m_Point; }
        }

        public Vector2 normal
        {
            get { return m_Normal; }
        }

        public Collider2D collider
        {
            get { return m_Collider; }
        }
    }

    public struct Ray2D
    {
        private Vector2 m_Origin;
        private Vector2 m_Direction;

        public Ray2D(Vector2 origin, Vector2 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector2 origin
        {
            get { return m_Origin; }
        }

        public Vector2 direction
        {
            get { return m_Direction; }
        }
    }
}
