/*
 * Edge collider that keeps a simulation Ball from moving purely sideways: when the colliding
 * body's vertical speed after contact is within 0.001 of zero, that speed is nudged by 0.05.
 * Bodies without a Ball, and balls that are not in simulation, are left alone.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class VertexEdge : MonoBehaviour
    {
        void OnCollisionEnter2D(Collision2D collision)
        {
            Rigidbody2D r2d = collision.rigidbody;
            if (r2d == null)
            {
                return;
            }

            //限制水平速度，防止出现完全水平的运动
            Vector2 velocity = r2d.velocity;
            if (velocity.y <= 0.001f && velocity.y >= -0.001f)
            {
                Ball ball = r2d.GetComponent<Ball>();
                if (ball == null)
                {
                    return;
                }

                if (!ball.isSimulation)
                {
                    return;
                }

                // Inside this band the branch is taken for every value below 0.001, so 0.0005
                // becomes -0.0495; only exactly 0.001 is pushed upward.
                if (velocity.y < 0.001f)
                {
                     velocity.y -= 0.05f;
                }
                else
                {
                    velocity.y += 0.05f;
                }

                r2d.velocity = velocity;
            }
        }
    }
}
