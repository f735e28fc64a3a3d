// Stand-in for the Unity engine's 2D physics: box and edge colliders, raycasts sorted by distance
// (the Ignore Raycast layer left out) and trigger enter/exit after each frame's movement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center
        {
            get { return (Vector2)transform.position + offset; }
        }

        internal abstract bool Overlaps(Collider2D other);
        internal abstract bool Contains(Vector2 point);
        internal abstract float RayEntry(Vector2 origin, Vector2 dir, float max);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        /// <summary>
        /// Boxes stay aligned to the axes whatever the transform's rotation; in Unity a box
        /// collider turns with its transform.
        /// </summary>
        internal Vector2 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }

        internal override bool Overlaps(Collider2D other)
        {
            if (other is BoxCollider2D b)
            {
                Vector2 d = Center - b.Center;
                return Math.Abs(d.x) < Half.x + b.Half.x && Math.Abs(d.y) < Half.y + b.Half.y;
            }
            return other.Overlaps(this);
        }

        internal override bool Contains(Vector2 point)
        {
            Vector2 d = point - Center;
            return Math.Abs(d.x) <= Half.x && Math.Abs(d.y) <= Half.y;
        }

        internal bool ContainsStrict(Vector2 point)
        {
            Vector2 d = point - Center;
            return Math.Abs(d.x) < Half.x && Math.Abs(d.y) < Half.y;
        }

        internal override float RayEntry(Vector2 origin, Vector2 dir, float max)
        {
            Vector2 min = Center - Half, maxCorner = Center + Half;
            float enter = 0, exit = max;
            for (int axis = 0; axis < 2; axis++)
            {
                float o = axis == 0 ? origin.x : origin.y, d = axis == 0 ? dir.x : dir.y;
                float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? maxCorner.x : maxCorner.y;
                if (Math.Abs(d) < 1e-9f)
                {
                    if (o <= lo || o >= hi) return -1;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter < exit ? enter : -1;
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        internal override bool Overlaps(Collider2D other)
        {
            if (!(other is BoxCollider2D box)) return false;
            for (int i = 0; i + 1 < points.Length; i++)
            {
                // Points are moved by the center but not scaled or rotated by the transform,
                // whereas Unity transforms an edge collider's points.
                Vector2 a = Center + points[i], b = Center + points[i + 1];
                float length = Vector2.Distance(a, b);
                if (length <= 0) continue;
                float t = box.RayEntry(a, (b - a) / length, length);
                if (t >= 0 || box.ContainsStrict(a)) return true;
            }
            return false;
        }

        internal override bool Contains(Vector2 point)
        {
            return false;
        }

        internal override float RayEntry(Vector2 origin, Vector2 dir, float max)
        {
            // Rays never hit an edge collider here; Unity's raycasts do.
            return -1;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public float distance { get; internal set; }
        public Vector2 point { get; internal set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics2D
    {
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        private static List<Collider2D> Live()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Engine.objects)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is Collider2D col && col.enabled && !col.destroyed) list.Add(col);
            }
            return list;
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            Vector2 dir = direction.normalized;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            int ignore = LayerMask.NameToLayer("Ignore Raycast");
            foreach (Collider2D c in Live())
            {
                if (c.gameObject.layer == ignore) continue;
                float t = c.RayEntry(origin, dir, distance);
                if (t >= 0 && t <= distance) hits.Add(new RaycastHit2D { collider = c, distance = t, point = origin + dir * t });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            if (direction.sqrMagnitude > 0)
            {
                RaycastHit2D[] all = RaycastAll(origin, direction, distance);
                return all.Length > 0 ? all[0] : new RaycastHit2D();
            }
            int ignore = LayerMask.NameToLayer("Ignore Raycast");
            foreach (Collider2D c in Live())
                if (c.gameObject.layer != ignore && c.Contains(origin)) return new RaycastHit2D { collider = c, point = origin };
            return new RaycastHit2D();
        }

        internal static void TriggerPass()
        {
            List<Collider2D> live = Live();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            // Any overlapping pair with a trigger gets messages here; Unity also needs a
            // Rigidbody2D on one of the two.
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if ((live[i].isTrigger || live[j].isTrigger) && live[i].gameObject != live[j].gameObject && live[i].Overlaps(live[j]))
                        now.Add((live[i], live[j]));
            foreach ((Collider2D a, Collider2D b) in now)
                if (!touching.Contains((a, b))) Notify(a, b, "OnTriggerEnter2D");
            foreach ((Collider2D a, Collider2D b) in touching)
                if (!now.Contains((a, b)) && live.Contains(a) && live.Contains(b)) Notify(a, b, "OnTriggerExit2D");
            touching.Clear();
            touching.UnionWith(now);
        }

        private static void Notify(Collider2D a, Collider2D b, string message)
        {
            foreach (Component c in a.gameObject.components.ToArray()) Engine.Send(c, message, b);
            foreach (Component c in b.gameObject.components.ToArray()) Engine.Send(c, message, a);
        }
    }
}
