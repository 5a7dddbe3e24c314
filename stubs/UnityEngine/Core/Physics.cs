// Stand-in for UnityEngine's Physics and LayerMask: casts and overlaps against an endless flat ground at y = 0 and the colliders of live objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    [Serializable]
    public struct LayerMask
    {
        int m;
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            var def = new (int, string)[] { (0, "Default"), (1, "TransparentFX"), (2, "Ignore Raycast"), (4, "Water"), (5, "UI"), (8, "CollideWithCharacterHullOnly"), (9, "Ragdoll"), (10, "Debris"), (11, "World"), (12, "NoCollision"), (13, "Pickups"), (14, "Projectile"), (15, "Collectable"), (16, "Entity"), (17, "HurtBox"), (18, "Fakeactor"), (19, "FakeactorNoCollision"), (20, "ProjectileWorldOnly"), (21, "PlayerFootstep"), (22, "Background"), (23, "EntityPrecise") };
            foreach (var (i, n) in def) names[i] = n;
        }
        public int value { get => m; set => m = value; }
        public static implicit operator int(LayerMask mask) => mask.m;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m = intVal };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
        public static int GetMask(params string[] layerNames) { int r = 0; foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) r |= 1 << l; } return r; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider ? collider.transform : null;
        public Rigidbody rigidbody => collider ? collider.attachedRigidbody : null;
        public int triangleIndex => -1;
        public Vector2 textureCoord => Vector2.zero;
        public Vector3 barycentricCoordinate { get; set; }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = ~IgnoreRaycastLayer, AllLayers = ~0;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool queriesHitBackfaces { get; set; }
        public static float defaultContactOffset { get; set; } = 0.01f;
        public static bool autoSyncTransforms { get; set; }
        public static void SyncTransforms() { }
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { if (ignore) ignored.Add((a, b)); else { ignored.Remove((a, b)); ignored.Remove((b, a)); } }
        public static bool GetIgnoreCollision(Collider a, Collider b) => ignored.Contains((a, b)) || ignored.Contains((b, a));
        public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { if (ignore) ignoredLayers.Add((a, b)); else ignoredLayers.Remove((a, b)); }
        public static bool GetIgnoreLayerCollision(int a, int b) => ignoredLayers.Contains((a, b)) || ignoredLayers.Contains((b, a));

        static GameObject world;
        public static Collider ground
        {
            get
            {
                if (world == null) { world = new GameObject("World") { prefab = true }; world.layer = LayerMask.NameToLayer("World"); world.AddComponent<GroundCollider>(); }
                return world.GetComponent<GroundCollider>();
            }
        }

        static IEnumerable<Collider> Colliders(int mask, QueryTriggerInteraction q)
        {
            bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            if ((mask & (1 << ground.gameObject.layer)) != 0) yield return ground;
            foreach (var go in GameObject.all.ToArray())
            {
                if ((mask & (1 << go.layer)) == 0 || !go.IsLive || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                    if (c is Collider col && !IsNull(col) && col.enabled && (triggers || !col.isTrigger)) yield return col;
            }
        }
        static bool IsNull(Object o) => Object.IsNull(o);

        static List<RaycastHit> Cast(Vector3 origin, float radius, Vector3 dir, float maxDistance, int mask, QueryTriggerInteraction q)
        {
            var ray = new Ray(origin, dir);
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders(mask, q))
                if (c.Cast(ray, radius, maxDistance, out var h)) { h.collider = c; hits.Add(h); }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Cast(origin, 0f, direction, maxDistance, layerMask, queryTriggerInteraction).Count > 0;
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var l = Cast(origin, 0f, direction, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = l.FirstOrDefault();
            return l.Count > 0;
        }
        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Raycast(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Raycast(start, end - start, (end - start).magnitude, layerMask, queryTriggerInteraction);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask, queryTriggerInteraction);
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Cast(origin, 0f, direction, maxDistance, layerMask, queryTriggerInteraction).ToArray();
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => RaycastAll(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction);
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Fill(RaycastAll(ray, maxDistance, layerMask, queryTriggerInteraction), results);
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var l = Cast(origin, radius, direction, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = l.FirstOrDefault();
            return l.Count > 0;
        }
        public static bool SphereCast(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => SphereCast(ray.origin, radius, ray.direction, out _, maxDistance, layerMask, queryTriggerInteraction);
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => SphereCast(ray.origin, radius, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Cast(origin, radius, direction, maxDistance, layerMask, queryTriggerInteraction).ToArray();
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => SphereCastAll(ray.origin, radius, ray.direction, maxDistance, layerMask, queryTriggerInteraction);
        public static int SphereCastNonAlloc(Vector3 origin, float radius, Vector3 direction, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Fill(SphereCastAll(origin, radius, direction, maxDistance, layerMask, queryTriggerInteraction), results);
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var a = Cast(point1, radius, direction, maxDistance, layerMask, queryTriggerInteraction).Concat(Cast(point2, radius, direction, maxDistance, layerMask, queryTriggerInteraction)).OrderBy(h => h.distance).ToList();
            hitInfo = a.FirstOrDefault();
            return a.Count > 0;
        }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Colliders(layerMask, queryTriggerInteraction).Where(c => (c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => Fill(OverlapSphere(position, radius, layerMask, queryTriggerInteraction), results);
        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => OverlapSphere(position, radius, layerMask, queryTriggerInteraction).Length > 0;
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var inv = Quaternion.Inverse(orientation.w == 0f && orientation.x == 0f && orientation.y == 0f && orientation.z == 0f ? Quaternion.identity : orientation);
            return Colliders(layerMask, queryTriggerInteraction).Where(c =>
            {
                var l = inv * (c.ClosestPoint(center) - center);
                return Math.Abs(l.x) <= halfExtents.x && Math.Abs(l.y) <= halfExtents.y && Math.Abs(l.z) <= halfExtents.z;
            }).ToArray();
        }
        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => OverlapBox(center, halfExtents, orientation, layerMask, queryTriggerInteraction).Length > 0;
        public static bool ComputePenetration(Collider colliderA, Vector3 positionA, Quaternion rotationA, Collider colliderB, Vector3 positionB, Quaternion rotationB, out Vector3 direction, out float distance)
        { direction = Vector3.zero; distance = 0f; return false; }

        static int Fill<T>(T[] found, T[] results) { int n = Math.Min(found.Length, results.Length); Array.Copy(found, results, n); return n; }
    }
}
