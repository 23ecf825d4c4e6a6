// Stand-in for the Unity engine, not Unity's code: 2D physics queries over axis-aligned boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
    }

    // An axis-aligned box centred on its object; rotation is ignored.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Holds(Vector2 p)
        {
            Vector3 c = transform.position;
            return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;

        public Transform transform
        {
            get { return collider.transform; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        static IEnumerable<BoxCollider2D> Boxes()
        {
            foreach (Component component in Engine.components.ToArray())
            {
                // Every layer is searched, while a Unity query with no mask given skips the Ignore
                // Raycast layer.
                if (component is BoxCollider2D box && !box.destroyed && box.enabled && box.gameObject.activeInHierarchy)
                    yield return box;
            }
        }

        // The nearest box along the ray; a box that holds the origin is skipped.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 d = direction.normalized;
            if (d.x == 0 && d.y == 0)
                return best;
            float nearest = float.MaxValue;
            foreach (BoxCollider2D box in Boxes())
            {
                // Unity, whose Physics2D.queriesStartInColliders defaults to true, instead reports
                // such a box as hit at the origin.
                if (box.Holds(origin))
                    continue;
                Vector3 c = box.transform.position;
                float enter = 0, exit = float.MaxValue;
                if (!Slab(origin.x, d.x, c.x, box.size.x / 2, ref enter, ref exit)
                    || !Slab(origin.y, d.y, c.y, box.size.y / 2, ref enter, ref exit))
                    continue;
                if (enter < nearest)
                {
                    nearest = enter;
                    best = new RaycastHit2D { collider = box, point = origin + d * enter };
                }
            }
            return best;
        }

        static bool Slab(float o, float d, float centre, float half, ref float enter, ref float exit)
        {
            if (d == 0)
                return Math.Abs(o - centre) <= half;
            float t1 = (centre - half - o) / d;
            float t2 = (centre + half - o) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (BoxCollider2D box in Boxes())
            {
                if (box.Holds(point))
                    return box;
            }
            return null;
        }

        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (BoxCollider2D box in Boxes())
            {
                Vector3 c = box.transform.position;
                if (Math.Abs(c.x - (pointA.x + pointB.x) / 2) < (box.size.x + Math.Abs(pointA.x - pointB.x)) / 2
                    && Math.Abs(c.y - (pointA.y + pointB.y) / 2) < (box.size.y + Math.Abs(pointA.y - pointB.y)) / 2)
                    found.Add(box);
            }
            return found.ToArray();
        }
    }
}
