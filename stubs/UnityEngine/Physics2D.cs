// Stand-in for Unity's 2D physics: box colliders that overlap (a child's never with its parents') send trigger and collision messages, bodies moved by their velocity.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 Size
        {
            get { return Vector2.zero; }
        }

        internal bool Overlaps(Vector2 min, Vector2 max)
        {
            Vector2 ownMin;
            Vector2 ownMax;
            Bounds(out ownMin, out ownMax);
            // Boxes here stay axis-aligned under rotation, unlike Unity's, and touching edges
            // count as overlapping.
            return ownMin.x <= max.x && ownMax.x >= min.x && ownMin.y <= max.y && ownMax.y >= min.y;
        }

        internal void Bounds(out Vector2 min, out Vector2 max)
        {
            Vector3 scale = LossyScale(transform);
            Vector2 center = transform.TransformPoint(new Vector3(offset.x, offset.y, 0));
            Vector2 half = new Vector2(Mathf.Abs(Size.x * scale.x), Mathf.Abs(Size.y * scale.y)) / 2;
            min = center - half;
            max = center + half;
        }

        static Vector3 LossyScale(Transform t)
        {
            return t == null ? Vector3.one : Vector3.Scale(t.localScale, LossyScale(t.parent));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size
        {
            get { return size; }
        }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; private set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // Mass is ignored here (Force adds force times frame time, Impulse adds the force
            // itself) and Simulate applies no gravity; Unity divides by mass and applies gravity
            // by default.
            velocity += mode == ForceMode2D.Impulse ? force : force * Engine.FrameTime;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The direction is ignored: this returns the colliders whose box lies within the radius of
        /// the origin, whereas Unity sweeps the circle along the direction.
        /// </summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders())
            {
                Vector2 min;
                Vector2 max;
                c.Bounds(out min, out max);
                Vector2 nearest = new Vector2(Mathf.Clamp(origin.x, min.x, max.x), Mathf.Clamp(origin.y, min.y, max.y));
                if (Vector2.Distance(nearest, origin) <= radius)
                {
                    hits.Add(new RaycastHit2D { collider = c });
                }
            }
            return hits.ToArray();
        }

        static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is Collider2D && ((Collider2D)c).enabled && !c.destroyed)
                        {
                            list.Add((Collider2D)c);
                        }
                    }
                }
            }
            return list;
        }

        internal static void Simulate(HashSet<Collider2D[]> contacts)
        {
            List<Collider2D> colliders = Colliders();
            List<Collider2D[]> touching = new List<Collider2D[]>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Vector2 min;
                Vector2 max;
                colliders[i].Bounds(out min, out max);
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Any two overlapping colliders make contact here, with or without a
                    // Rigidbody2D, and nothing is pushed apart; unlike Unity, no exit, trigger
                    // stay or collision enter message is ever sent.
                    if (!Attached(colliders[i].transform, colliders[j].transform) && !Attached(colliders[j].transform, colliders[i].transform) && colliders[j].Overlaps(min, max))
                    {
                        touching.Add(new Collider2D[] { colliders[i], colliders[j] });
                    }
                }
            }
            List<Collider2D[]> previous = new List<Collider2D[]>(contacts);
            contacts.Clear();
            foreach (Collider2D[] pair in touching)
            {
                Collider2D a = pair[0];
                Collider2D b = pair[1];
                if (a.isTrigger || b.isTrigger)
                {
                    contacts.Add(pair);
                    if (!previous.Exists(p => p[0] == a && p[1] == b))
                    {
                        Send(a, "OnTriggerEnter2D", b);
                        Send(b, "OnTriggerEnter2D", a);
                    }
                }
                else
                {
                    Send(a, "OnCollisionStay2D", new Collision2D(b));
                    Send(b, "OnCollisionStay2D", new Collision2D(a));
                }
            }
            foreach (GameObject go in Engine.SceneObjects())
            {
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body != null && go.activeInHierarchy)
                {
                    go.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                }
            }
        }

        static bool Attached(Transform child, Transform body)
        {
            for (Transform t = child; t != null; t = t.parent)
            {
                if (t == body)
                {
                    return true;
                }
            }
            return false;
        }

        static void Send(Collider2D target, string message, object argument)
        {
            if (!target || !target.enabled || !target.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in target.gameObject.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.awakeCalled && !b.destroyed)
                {
                    b.Send(message, argument);
                }
            }
        }
    }
}
