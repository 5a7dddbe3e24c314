// Stand-in for UnityEngine's colliders: simple shapes that answer casts, bounds and closest points.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public virtual Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            bool hit = Cast(ray, 0f, maxDistance, out hitInfo);
            if (hit) hitInfo.collider = this;
            return hit;
        }
        internal virtual bool Cast(Ray ray, float radius, float maxDistance, out RaycastHit hit) => CastBox(ray, radius, maxDistance, Vector3.zero, Vector3.zero, out hit);

        internal bool CastBox(Ray ray, float radius, float maxDistance, Vector3 center, Vector3 size, out RaycastHit hit)
        {
            hit = default;
            var t = transform; var s = t.lossyScale; var rot = t.rotation;
            var half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f + Vector3.one * radius;
            var c = t.TransformPoint(center);
            var inv = Quaternion.Inverse(rot);
            var lr = new Ray(inv * (ray.origin - c), inv * ray.direction);
            if (Math.Abs(lr.origin.x) < half.x && Math.Abs(lr.origin.y) < half.y && Math.Abs(lr.origin.z) < half.z) return false;
            if (!new Bounds(Vector3.zero, half * 2f).IntersectRay(lr, out float d) || d > maxDistance) return false;
            var lp = lr.GetPoint(d);
            Vector3 n = Vector3.zero; float best = -1f;
            for (int i = 0; i < 3; i++) { float f = half[i] > 0f ? Math.Abs(lp[i]) / half[i] : 1f; if (f > best) { best = f; n = Vector3.zero; n[i] = Math.Sign(lp[i]) == 0 ? 1 : Math.Sign(lp[i]); } }
            hit.distance = d; hit.normal = rot * n; hit.point = ray.GetPoint(d) - hit.normal * radius;
            return true;
        }
        internal Bounds BoxBounds(Vector3 center, Vector3 size)
        {
            var t = transform; var s = t.lossyScale; var b = new Bounds(t.TransformPoint(center), Vector3.zero);
            var r = t.rotation; var h = Vector3.Scale(size, s) * 0.5f;
            for (int i = 0; i < 8; i++) b.Encapsulate(t.TransformPoint(center) + r * new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
            return b;
        }
        internal Vector3 BoxClosest(Vector3 p, Vector3 center, Vector3 size)
        {
            var t = transform; var s = t.lossyScale; var c = t.TransformPoint(center); var r = t.rotation;
            var h = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
            var l = Quaternion.Inverse(r) * (p - c);
            l = Vector3.Max(Vector3.Min(l, h), -h);
            return c + r * l;
        }
    }

    sealed class GroundCollider : Collider
    {
        public override Bounds bounds => new Bounds(new Vector3(0f, -0.5f, 0f), new Vector3(1e9f, 1f, 1e9f));
        public override Vector3 ClosestPoint(Vector3 p) => new Vector3(p.x, Math.Min(p.y, 0f), p.z);
        internal override bool Cast(Ray ray, float radius, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            float h = ray.origin.y - radius;
            if (ray.origin.y < -1f) return false;
            float d = h <= 0f ? 0f : ray.direction.y < -1e-9f ? h / -ray.direction.y : float.PositiveInfinity;
            if (d > maxDistance) return false;
            var c = ray.GetPoint(d);
            hit.distance = d; hit.normal = Vector3.up; hit.point = new Vector3(c.x, 0f, c.z);
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds => BoxBounds(center, size);
        public override Vector3 ClosestPoint(Vector3 p) => BoxClosest(p, center, size);
        internal override bool Cast(Ray ray, float radius, float maxDistance, out RaycastHit hit) => CastBox(ray, radius, maxDistance, center, size, out hit);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * (2f * WorldRadius));
        public override Vector3 ClosestPoint(Vector3 p)
        {
            var c = transform.TransformPoint(center); var d = p - c;
            return d.magnitude <= WorldRadius ? p : c + d.normalized * WorldRadius;
        }
        internal override bool Cast(Ray ray, float r, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            var c = transform.TransformPoint(center); float R = WorldRadius + r;
            var oc = ray.origin - c; float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - R * R;
            float disc = b * b - q;
            if (disc < 0f) return false;
            if (q <= 0f) return false;
            float d = -b - (float)Math.Sqrt(disc);
            if (d < 0f || d > maxDistance) return false;
            var p = ray.GetPoint(d);
            hit.distance = d; hit.normal = (p - c).normalized; hit.point = p - hit.normal * r;
            return true;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
        /// <summary>
        /// Casts, bounds and closest points treat the capsule as the box around it, so near its
        /// rounded ends they differ from Unity's capsule; for example, radius 0.5, height 2 and
        /// direction 1 give a 1 by 2 by 1 box, and its corners count as inside.
        /// </summary>
        Vector3 Size { get { var s = Vector3.one * (2f * radius); s[direction] = Math.Max(height, 2f * radius); return s; } }
        public override Bounds bounds => BoxBounds(center, Size);
        public override Vector3 ClosestPoint(Vector3 p) => BoxClosest(p, center, Size);
        internal override bool Cast(Ray ray, float r, float maxDistance, out RaycastHit hit) => CastBox(ray, r, maxDistance, center, Size, out hit);
    }
}
