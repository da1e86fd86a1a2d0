// Stand-in for Unity's 2D physics (UnityEngine): colliders that Physics2D.Linecast finds, and a
// Rigidbody2D that keeps its velocity. No simulation: bodies do not move, and trigger and collision
// messages are sent by the caller. Not Unity's code.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        /// <summary>The first hit from start to end among the enabled colliders of active objects
        /// on the mask's layers; no hit where none is crossed.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var hit = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (GameObject go in Host.Scene())
            {
                if ((layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                {
                    float t = c.enabled ? c.Cross(start, end) : -1;
                    if (t >= 0 && t < best)
                    {
                        best = t;
                        hit = new RaycastHit2D { collider = c, point = start + (end - start) * t };
                    }
                }
            }
            return hit;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }

        /// <summary>
        /// The offset is scaled but not rotated with the object, unlike Unity, where it turns with
        /// the transform.
        /// </summary>
        protected Vector2 Center => transform.position + Vector3.Scale(offset, transform.lossyScale);

        /// <summary>Where along the line (0 to 1) it first meets this collider; -1 where it does not.</summary>
        internal abstract float Cross(Vector2 start, Vector2 end);

        protected static float Segments(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            Vector2 r = b - a, s = d - c;
            float den = r.x * s.y - r.y * s.x;
            if (den == 0) return -1;
            float t = ((c.x - a.x) * s.y - (c.y - a.y) * s.x) / den;
            float u = ((c.x - a.x) * r.y - (c.y - a.y) * r.x) / den;
            return t >= 0 && t <= 1 && u >= 0 && u <= 1 ? t : -1;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        /// <summary>
        /// The box stays aligned with the world axes whatever the object's rotation, whereas in
        /// Unity a box collider turns with its transform.
        /// </summary>
        internal override float Cross(Vector2 start, Vector2 end)
        {
            Vector3 scale = transform.lossyScale;
            Vector2 half = new Vector2(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y)) / 2, c = Center;
            float enter = 0, exit = 1;
            for (int axis = 0; axis < 2; axis++)
            {
                float s = axis == 0 ? start.x : start.y, d = (axis == 0 ? end.x : end.y) - s;
                float lo = (axis == 0 ? c.x - half.x : c.y - half.y), hi = (axis == 0 ? c.x + half.x : c.y + half.y);
                if (d == 0) { if (s < lo || s > hi) return -1; continue; }
                float t1 = (lo - s) / d, t2 = (hi - s) / d;
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit ? enter : -1;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override float Cross(Vector2 start, Vector2 end)
        {
            Vector3 scale = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            Vector2 d = end - start, f = start - Center;
            float a = d.x * d.x + d.y * d.y, b = 2 * (f.x * d.x + f.y * d.y), c = f.x * f.x + f.y * f.y - r * r;
            if (c <= 0) return 0;
            float disc = b * b - 4 * a * c;
            if (a == 0 || disc < 0) return -1;
            float t = (-b - (float)Math.Sqrt(disc)) / (2 * a);
            return t >= 0 && t <= 1 ? t : -1;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        readonly List<Vector2[]> paths = new List<Vector2[]>();

        public void SetPath(int index, Vector2[] points)
        {
            while (paths.Count <= index) paths.Add(new Vector2[0]);
            paths[index] = (Vector2[])points.Clone();
        }

        public Vector2[] GetPath(int index) => paths[index];

        /// <summary>
        /// The offset is not applied to the path points here, unlike Unity.
        /// </summary>
        internal override float Cross(Vector2 start, Vector2 end)
        {
            float best = -1;
            bool inside = false;
            foreach (Vector2[] path in paths)
                for (int i = 0, j = path.Length - 1; i < path.Length; j = i++)
                {
                    Vector2 a = transform.TransformPoint(path[j]), b = transform.TransformPoint(path[i]);
                    float t = Segments(start, end, a, b);
                    if (t >= 0 && (best < 0 || t < best)) best = t;
                    if ((a.y > start.y) != (b.y > start.y) && start.x < (b.x - a.x) * (start.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
                }
            return inside ? 0 : best;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public float mass { get; set; } = 1;
        /// <summary>
        /// Changes velocity at once by force over mass, with no time step; Unity's default force
        /// mode applies the force over the next physics step.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force / mass;
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider) { this.collider = collider; }
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }
}
