// Plain stand-in for the Unity engine's 2D physics: axis-aligned boxes that send trigger messages
// as they start, go on and stop overlapping, and bodies that move by their velocity. No gravity,
// no collision response.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal static List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();

        internal virtual Vector2 Extents => Vector2.zero;
        private bool Live => enabled && gameObject.activeInHierarchy;

        public bool IsTouching(Collider2D other)
        {
            return Live && other.Live && Overlaps(other);
        }

        private bool Overlaps(Collider2D other)
        {
            Vector2 distance = transform.position - other.transform.position;
            Vector2 reach = Extents + other.Extents;
            return Mathf.Abs(distance.x) < reach.x && Mathf.Abs(distance.y) < reach.y;
        }

        internal static void Step(float step)
        {
            foreach (Rigidbody2D body in Engine.All<Rigidbody2D>())
                body.position += body.velocity * step;
            List<Collider2D> live = Engine.All<Collider2D>().FindAll(c => c.enabled);
            List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    if (live[i].Overlaps(live[j]))
                        now.Add((live[i], live[j]));
                }
            }
            List<(Collider2D, Collider2D)> before = touching;
            touching = now;
            foreach ((Collider2D a, Collider2D b) in now)
                Send(before.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D", a, b);
            foreach ((Collider2D a, Collider2D b) in before)
            {
                if (!now.Contains((a, b)))
                    Send("OnTriggerExit2D", a, b);
            }
        }

        private static void Send(string message, Collider2D a, Collider2D b)
        {
            Engine.SendAll(a.gameObject, message, b);
            Engine.SendAll(b.gameObject, message, a);
        }
    }

    /// <summary>
    /// A box of its size, scaled by its transform, around the transform's position.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Extents => new Vector2(Mathf.Abs(size.x * transform.localScale.x), Mathf.Abs(size.y * transform.localScale.y)) * 0.5f;
    }

    /// <summary>
    /// Mass 1, no gravity: a force grows the velocity by force times the step.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void MovePosition(Vector2 target)
        {
            position = target;
        }

        public void AddForce(Vector2 force)
        {
            velocity += force * Time.deltaTime;
        }
    }
}
