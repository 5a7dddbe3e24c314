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
            // Layer names are fixed here, while Unity reads them from the project's tag and layer
            // settings.
            var def = new (int, string)[] { (0, "Default"), (1, "TransparentFX"), (2, "Ignore Raycast"), (4, "Water"), (5, "UI"), (8, "CollideWithCharacterHullOnly"), (9, "Ragdoll"), (10, "Debris"), (11, "World"), (12, "NoCollision"), (13, "Pickups"), (14, "Projectile"), (15, "Collectable"), (16, "Entity"), (17, "HurtBox"), (18, "Fakeactor"), (19, "FakeactorNoCollision"), (20, "ProjectileWorldOnly"), (21, "PlayerFootstep"), (22, "Background"), (23, "EntityPrecise") };
            foreach (var (i, n) in def) names[i] = n;
        }
        public int value { get => m; set => m = value; }
        public static implicit operator int(LayerMask mask) => mask.m;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m = intVal };
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        /// <summary>
        /// Unity gives the attached Rigidbody's transform when there is one; this stub always gives
        /// the collider's own transform, or null when there is no collider.
        /// </summary>
        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;

        static GameObject world;
        /// <summary>
        /// Unity's Physics has no such member: this is a hidden endless ground at y = 0, made on
        /// first use on the World layer, which any query whose mask includes that layer can hit.
        /// </summary>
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
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            var l = Cast(origin, radius, direction, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = l.FirstOrDefault();
            return l.Count > 0;
        }
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
            => SphereCast(ray.origin, radius, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
    }
}
