// Stand-in for the Unity engine's 2D physics (UnityEngine.Physics2D): plain ball-against-box simulation and box raycasts.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics2D
    {
        // A body never moves further than this fraction of its smallest circle radius in one sub-step.
        private const float k_StepFraction = 0.25f;
        // And never further than this (world units), also for bodies without circles.
        private const float k_MaxStep = 0.05f;
        private const int k_MaxResolves = 4;
        // Extra push-out distance so a resolved circle does not touch the same face again through rounding.
        private const float k_Skin = 1e-4f;

        private struct BoxShape
        {
            public BoxCollider2D box;
            public Rigidbody2D body;
            public Vector2 center;
            public Vector2 half;
            // The box's x axis in the world: (cos, sin) of its object's z rotation.
            public Vector2 axis;
        }

        private static readonly List<Rigidbody2D> s_Bodies = new List<Rigidbody2D>();
        // Enabled boxes of this frame with their body and world box, taken once before the bodies move.
        private static readonly List<BoxShape> s_Boxes = new List<BoxShape>();
        // Circle/trigger-box pairs overlapping now: OnTriggerEnter2D fires once per entry.
        private static readonly HashSet<(CircleCollider2D, BoxCollider2D)> s_TriggerPairs =
            new HashSet<(CircleCollider2D, BoxCollider2D)>(new PairComparer());
        private static readonly List<(CircleCollider2D, BoxCollider2D)> s_Stale = new List<(CircleCollider2D, BoxCollider2D)>();

        // Pairs by identity (destroyed objects compare equal to each other under the engine's ==).
        private sealed class PairComparer : IEqualityComparer<(CircleCollider2D, BoxCollider2D)>
        {
            public bool Equals((CircleCollider2D, BoxCollider2D) a, (CircleCollider2D, BoxCollider2D) b)
            {
                return ReferenceEquals(a.Item1, b.Item1) && ReferenceEquals(a.Item2, b.Item2);
            }

            public int GetHashCode((CircleCollider2D, BoxCollider2D) pair)
            {
                return pair.Item1.GetHashCode() * 31 + pair.Item2.GetHashCode();
            }
        }

        /// <summary>
        /// Only enabled box colliders are tested, and trigger boxes are skipped. Unity tests every
        /// 2D collider shape and, by default, also hits triggers.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 dir = direction.normalized;
            if (dir.x == 0f && dir.y == 0f)
            {
                return best;
            }
            float bestDistance = float.PositiveInfinity;
            List<BoxCollider2D> boxes = Object.FindLive<BoxCollider2D>();
            for (int i = 0; i < boxes.Count; i++)
            {
                BoxCollider2D box = boxes[i];
                if (box.isTrigger || !Component.IsLiveAndActive(box) || (layerMask & (1 << box.gameObject.layer)) == 0)
                {
                    continue;
                }
                float t;
                Vector2 normal;
                if (RayBox(origin, dir, box, out t, out normal) && t <= distance && t < bestDistance)
                {
                    bestDistance = t;
                    best.m_Collider = box;
                    best.m_Point = origin + dir * t;
                    best.m_Normal = normal;
                }
            }
            return best;
        }

        // Slab test; a ray starting inside the box hits at once with the normal against the ray, as in the engine.
        private static bool RayBox(Vector2 origin, Vector2 dir, BoxCollider2D box, out float hitT, out Vector2 normal)
        {
            Vector2 c = box.worldCenter;
            Vector2 h = box.worldSize * 0.5f;
            float tMin = float.NegativeInfinity;
            float tMax = float.PositiveInfinity;
            normal = Vector2.zero;
            hitT = 0f;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y;
                float d = axis == 0 ? dir.x : dir.y;
                float lo = (axis == 0 ? c.x : c.y) - (axis == 0 ? h.x : h.y);
                float hi = (axis == 0 ? c.x : c.y) + (axis == 0 ? h.x : h.y);
                if (d == 0f)
                {
                    if (o < lo || o > hi)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo - o) / d;
                float t2 = (hi - o) / d;
                float sign = -1f;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                    sign = 1f;
                }
                if (t1 > tMin)
                {
                    tMin = t1;
                    normal = axis == 0 ? new Vector2(sign, 0f) : new Vector2(0f, sign);
                }
                if (t2 < tMax)
                {
                    tMax = t2;
                }
            }
            if (tMin > tMax || tMax < 0f)
            {
                return false;
            }
            if (tMin < 0f)
            {
                normal = -dir;
                hitT = 0f;
                return true;
            }
            hitT = tMin;
            return true;
        }

        /// <summary>
        /// Bodies move only by their current velocity: no gravity, mass, drag or forces act on
        /// them. In Unity, a dynamic Rigidbody2D falls under gravity by default. Only circles
        /// collide here, and only against boxes, never circle against circle or box against box.
        /// </summary>
        internal static void Simulate(float scaledDeltaTime)
        {
            if (scaledDeltaTime <= 0f)
            {
                return;
            }
            s_Boxes.Clear();
            List<BoxCollider2D> liveBoxes = Object.FindLive<BoxCollider2D>();
            for (int i = 0; i < liveBoxes.Count; i++)
            {
                BoxCollider2D box = liveBoxes[i];
                if (Component.IsLiveAndActive(box))
                {
                    float angle = box.transform.eulerAngles.z * Mathf.Deg2Rad;
                    s_Boxes.Add(new BoxShape
                    {
                        box = box, body = box.attachedRigidbody, center = box.worldCenter, half = box.worldSize * 0.5f,
                        axis = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle))
                    });
                }
            }
            DropStalePairs();

            s_Bodies.Clear();
            s_Bodies.AddRange(Object.FindLive<Rigidbody2D>());
            for (int i = 0; i < s_Bodies.Count; i++)
            {
                Rigidbody2D body = s_Bodies[i];
                if (IsSimulated(body))
                {
                    MoveBody(body, scaledDeltaTime);
                }
            }
        }

        private static bool IsSimulated(Rigidbody2D body)
        {
            // Kinematic bodies are never moved here. In Unity, a kinematic Rigidbody2D still moves
            // by its velocity.
            return Component.IsLiveAndActive(body) && !body.isKinematic && !body.m_Sleeping;
        }

        private static void DropStalePairs()
        {
            s_Stale.Clear();
            foreach ((CircleCollider2D, BoxCollider2D) pair in s_TriggerPairs)
            {
                CircleCollider2D circle = pair.Item1;
                BoxCollider2D box = pair.Item2;
                if (!Component.IsLiveAndActive(circle) || !Component.IsLiveAndActive(box) || !box.isTrigger)
                {
                    s_Stale.Add(pair);
                    continue;
                }
                Rigidbody2D body = circle.attachedRigidbody;
                if (body == null || !IsSimulated(body))
                {
                    s_Stale.Add(pair);
                }
            }
            for (int i = 0; i < s_Stale.Count; i++)
            {
                s_TriggerPairs.Remove(s_Stale[i]);
            }
        }

        // Moves the body by velocity * dt in short sub-steps, resolving its circles against the boxes after each.
        private static void MoveBody(Rigidbody2D body, float dt)
        {
            CircleCollider2D[] circles = body.gameObject.GetComponentsInChildren<CircleCollider2D>();
            float remaining = dt;
            do
            {
                float maxStep = MaxStep(circles);
                Vector2 v = body.velocity;
                float speed = v.magnitude;
                float step = speed * remaining > maxStep ? maxStep / speed : remaining;
                remaining -= step;
                if (speed > 0f)
                {
                    Vector3 p = body.transform.position;
                    body.transform.position = new Vector3(p.x + v.x * step, p.y + v.y * step, p.z);
                }
                for (int i = 0; i < circles.Length; i++)
                {
                    if (Component.IsLiveAndActive(circles[i]) && circles[i].attachedRigidbody == body)
                    {
                        Collide(body, circles[i]);
                    }
                    if (!IsSimulated(body))
                    {
                        return;
                    }
                }
                if (speed == 0f)
                {
                    return;
                }
            }
            while (remaining > 0f);
        }

        private static float MaxStep(CircleCollider2D[] circles)
        {
            float result = k_MaxStep;
            for (int i = 0; i < circles.Length; i++)
            {
                if (Component.IsLiveAndActive(circles[i]))
                {
                    result = Mathf.Min(result, circles[i].worldRadius * k_StepFraction);
                }
            }
            return Mathf.Max(result, 1e-4f);
        }

        private static void Collide(Rigidbody2D body, CircleCollider2D circle)
        {
            // Solid boxes: push out of the deepest one, reflect, tell both sides; repeat while still overlapping.
            for (int n = 0; n < k_MaxResolves; n++)
            {
                int deepest = -1;
                Vector2 bestNormal = Vector2.zero;
                float bestDepth = 0f;
                Vector2 c = circle.worldCenter;
                float r = circle.worldRadius;
                for (int i = 0; i < s_Boxes.Count; i++)
                {
                    BoxShape shape = s_Boxes[i];
                    if (shape.box.isTrigger || shape.body == body || !Component.IsLiveAndActive(shape.box))
                    {
                        continue;
                    }
                    Vector2 normal;
                    float depth;
                    if (Overlap(c, r, shape, out normal, out depth) && depth > bestDepth)
                    {
                        deepest = i;
                        bestNormal = normal;
                        bestDepth = depth;
                    }
                }
                if (deepest < 0)
                {
                    break;
                }
                float push = bestDepth + k_Skin;
                Vector3 p = body.transform.position;
                body.transform.position = new Vector3(p.x + bestNormal.x * push, p.y + bestNormal.y * push, p.z);
                Vector2 v = body.velocity;
                float dot = Vector2.Dot(v, bestNormal);
                if (dot < 0f)
                {
                    // A bounce is always a full mirror reflection of the velocity, whatever
                    // physics material is set. Unity's default bounciness is zero.
                    body.velocity = v - bestNormal * (2f * dot);
                }
                // OnCollisionEnter2D is sent on every resolve, so it can repeat each sub-step
                // while the circle keeps pressing into the box. OnCollisionStay2D and
                // OnCollisionExit2D are never sent. Unity sends Enter once per new contact.
                SendCollision(s_Boxes[deepest].box, circle);
                if (!IsSimulated(body) || !Component.IsLiveAndActive(circle))
                {
                    return;
                }
            }

            // Trigger boxes: a message to both sides when the circle enters; leaving forgets the pair.
            Vector2 center = circle.worldCenter;
            float radius = circle.worldRadius;
            for (int i = 0; i < s_Boxes.Count; i++)
            {
                BoxShape shape = s_Boxes[i];
                if (!shape.box.isTrigger || shape.body == body)
                {
                    continue;
                }
                (CircleCollider2D, BoxCollider2D) pair = (circle, shape.box);
                Vector2 normal;
                float depth;
                if (!Component.IsLiveAndActive(shape.box) || !Overlap(center, radius, shape, out normal, out depth))
                {
                    // Leaving a trigger only forgets the pair: no OnTriggerExit2D or
                    // OnTriggerStay2D is ever sent, unlike Unity.
                    s_TriggerPairs.Remove(pair);
                    continue;
                }
                if (s_TriggerPairs.Add(pair))
                {
                    Send(shape.box, "OnTriggerEnter2D", circle);
                    Send(circle, "OnTriggerEnter2D", shape.box);
                    if (!IsSimulated(body) || !Component.IsLiveAndActive(circle))
                    {
                        return;
                    }
                }
            }
        }

        private static void SendCollision(BoxCollider2D box, CircleCollider2D circle)
        {
            Send(box, "OnCollisionEnter2D", new Collision2D { m_Collider = circle });
            Send(circle, "OnCollisionEnter2D", new Collision2D { m_Collider = box });
        }

        // To the collider's object and, when its body sits on another object, to the body's object too.
        private static void Send(Collider2D collider, string message, object arg)
        {
            GameObject go = collider.gameObject;
            Rigidbody2D body = collider.attachedRigidbody;
            Engine.SendMessage(go, message, arg);
            if (body != null && body.gameObject != go)
            {
                Engine.SendMessage(body.gameObject, message, arg);
            }
        }

        // Circle (centre c, radius r) against a box turned about its centre: the normal points from the box to the centre.
        private static bool Overlap(Vector2 c, float r, BoxShape shape, out Vector2 normal, out float depth)
        {
            bool overlaps = OverlapInBox(c - shape.center, r, shape, out normal, out depth);
            normal = new Vector2(normal.x * shape.axis.x - normal.y * shape.axis.y, normal.x * shape.axis.y + normal.y * shape.axis.x);
            return overlaps;
        }

        // The same in the box's own axes, with the centre given from the box's centre.
        private static bool OverlapInBox(Vector2 offset, float r, BoxShape shape, out Vector2 normal, out float depth)
        {
            Vector2 h = shape.half;
            float dx = offset.x * shape.axis.x + offset.y * shape.axis.y;
            float dy = offset.y * shape.axis.x - offset.x * shape.axis.y;
            normal = Vector2.zero;
            depth = 0f;
            if (Mathf.Abs(dx) <= h.x && Mathf.Abs(dy) <= h.y)
            {
                // Centre inside the box: out through the nearest face.
                float px = h.x - Mathf.Abs(dx);
                float py = h.y - Mathf.Abs(dy);
                if (px < py)
                {
                    normal = new Vector2(dx < 0f ? -1f : 1f, 0f);
                    depth = px + r;
                }
                else
                {
                    normal = new Vector2(0f, dy < 0f ? -1f : 1f);
                    depth = py + r;
                }
                return true;
            }
            float nx = dx - Mathf.Clamp(dx, -h.x, h.x);
            float ny = dy - Mathf.Clamp(dy, -h.y, h.y);
            float distSq = nx * nx + ny * ny;
            if (distSq >= r * r)
            {
                return false;
            }
            float dist = Mathf.Sqrt(distSq);
            normal = new Vector2(nx / dist, ny / dist);
            depth = r - dist;
            return true;
        }
    }
}
