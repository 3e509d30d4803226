// Stand-in for the Unity engine's 2D physics: bodies fall and move on flat ground at y = 0, and
// rays meet 1 x 1 boxes. Contacts are not detected; the host delivers them through Engine.
namespace UnityEngine
{
    /// <summary>
    /// Mass 1: a force adds force x 0.02 to the velocity.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;

        public Vector2 position => transform.position;

        public void AddForce(Vector2 force)
        {
            velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
        }

        public void MovePosition(Vector2 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }
    }

    /// <summary>
    /// A 1 x 1 box around its object.
    /// </summary>
    public class Collider2D : Component
    {
    }

    public struct RaycastHit2D
    {
        /// <summary>
        /// Null when the ray met nothing.
        /// </summary>
        public Transform transform;
    }

    public static class Physics2D
    {
        /// <summary>
        /// One step of 0.02 s for every body of the running scene: gravity, then the move, then
        /// the ground.
        /// </summary>
        internal static void Step()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.velocity = new Vector2(body.velocity.x, body.velocity.y - 9.81f * body.gravityScale * 0.02f);
                Vector3 at = body.transform.position + new Vector3(body.velocity.x * 0.02f, body.velocity.y * 0.02f, 0f);
                if (at.y < 0f)
                {
                    at.y = 0f;
                    body.velocity = new Vector2(body.velocity.x, 0f);
                }
                body.transform.position = at;
            }
        }

        /// <summary>
        /// The nearest active collider that the ray meets within distance.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var hit = new RaycastHit2D();
            float nearest = distance;
            foreach (Collider2D collider in Object.FindObjectsOfType<Collider2D>())
            {
                Vector3 centre = collider.transform.position;
                float enter = 0f, exit = nearest;
                if (Slab(origin.x, direction.x, centre.x, ref enter, ref exit) && Slab(origin.y, direction.y, centre.y, ref enter, ref exit))
                {
                    nearest = enter;
                    hit.transform = collider.transform;
                }
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float centre, ref float enter, ref float exit)
        {
            if (direction == 0f)
                return origin >= centre - 0.5f && origin <= centre + 0.5f;
            float a = (centre - 0.5f - origin) / direction, b = (centre + 0.5f - origin) / direction;
            enter = System.Math.Max(enter, System.Math.Min(a, b));
            exit = System.Math.Min(exit, System.Math.Max(a, b));
            return enter <= exit;
        }
    }
}
