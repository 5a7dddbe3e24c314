// Stand-in for RoR2.Projectile: ProjectileManager instantiates a projectile with owner and damage set; ProjectileSimple flies it and ProjectileImpactExplosion blasts on impact or fuse.
using System.Collections.Generic;
using UnityEngine;

namespace RoR2
{
    public class TeamFilter : MonoBehaviour
    {
        public TeamIndex defaultTeam = TeamIndex.None;
        TeamIndex? team;
        public TeamIndex teamIndex { get => team ?? defaultTeam; set => team = value; }
    }
}

namespace RoR2.Projectile
{
    public struct FireProjectileInfo
    {
        public GameObject projectilePrefab, owner, target;
        public Vector3 position;
        public Quaternion rotation;
        public float damage, force;
        public bool crit;
        public DamageColorIndex damageColorIndex;
        public ProcChainMask procChainMask;
        public DamageTypeCombo? damageTypeOverride;
        float? _speedOverride, _fuseOverride;
        public float speedOverride { get => _speedOverride ?? -1f; set => _speedOverride = value; }
        public float fuseOverride { get => _fuseOverride ?? -1f; set => _fuseOverride = value; }
    }

    public class ProjectileManager
    {
        public static ProjectileManager instance { get; } = new ProjectileManager();
        public static readonly List<GameObject> fired = new List<GameObject>();

        public void FireProjectile(GameObject prefab, Vector3 position, Quaternion rotation, GameObject owner, float damage, float force, bool crit,
            DamageColorIndex damageColorIndex = DamageColorIndex.Default, GameObject target = null, float speedOverride = -1f, DamageTypeCombo? damageType = null)
        {
            FireProjectile(new FireProjectileInfo
            {
                projectilePrefab = prefab, position = position, rotation = rotation, owner = owner, damage = damage, force = force, crit = crit,
                damageColorIndex = damageColorIndex, target = target, speedOverride = speedOverride, damageTypeOverride = damageType
            });
        }

        /// <summary>
        /// The prefab is instantiated at once and configured in place, with no network spawn;
        /// RoR2's manager spawns projectiles on the server, where clients ask the server to fire
        /// them.
        /// </summary>
        public void FireProjectile(FireProjectileInfo info)
        {
            if (!info.projectilePrefab) return;
            var go = Object.Instantiate(info.projectilePrefab, info.position, info.rotation);
            var pc = go.GetComponent<ProjectileController>();
            if (pc) { pc.owner = info.owner; pc.procChainMask = info.procChainMask; }
            var pd = go.GetComponent<ProjectileDamage>();
            if (pd)
            {
                pd.damage = info.damage; pd.crit = info.crit; pd.force = info.force; pd.damageColorIndex = info.damageColorIndex;
                if (info.damageTypeOverride.HasValue) pd.damageType = info.damageTypeOverride.Value;
            }
            var tf = go.GetComponent<TeamFilter>();
            var otc = info.owner ? info.owner.GetComponent<TeamComponent>() : null;
            if (tf && otc) tf.teamIndex = otc.teamIndex;
            var ps = go.GetComponent<ProjectileSimple>();
            if (ps && info.speedOverride >= 0f) ps.desiredForwardSpeed = info.speedOverride;
            var pie = go.GetComponent<ProjectileImpactExplosion>();
            if (pie && info.fuseOverride >= 0f) pie.lifetime = info.fuseOverride;
            var ptc = go.GetComponent<ProjectileTargetComponent>();
            if (ptc && info.target) ptc.target = info.target.transform;
            fired.Add(go);
        }
    }

    public class ProjectileController : MonoBehaviour
    {
        public GameObject owner, ghostPrefab;
        public float procCoefficient = 1f;
        public ProcChainMask procChainMask;
        public ProjectileGhostController ghost;
        public GameObject Networkowner { get => owner; set => owner = value; }
        public TeamFilter teamFilter => GetComponent<TeamFilter>();
    }

    public class ProjectileDamage : MonoBehaviour
    {
        public float damage, force;
        public bool crit;
        public DamageColorIndex damageColorIndex;
        public DamageTypeCombo damageType;
    }

    public class ProjectileSimple : MonoBehaviour
    {
        public float desiredForwardSpeed, lifetime = 5f;
        float age;
        Rigidbody rb;

        void Start()
        {
            rb = GetComponent<Rigidbody>();
            if (rb) rb.velocity = transform.forward * desiredForwardSpeed;
        }

        void FixedUpdate()
        {
            if (!rb) transform.position += transform.forward * (desiredForwardSpeed * Time.fixedDeltaTime);
            age += Time.fixedDeltaTime;
            if (lifetime > 0f && age >= lifetime) Destroy(gameObject);
        }
    }

    public class ProjectileExplosion : MonoBehaviour
    {
        public float blastRadius, blastDamageCoefficient = 1f, blastProcCoefficient = 1f, childrenDamageCoefficient;
        public int childrenCount;
        public GameObject explosionEffect, childrenProjectilePrefab;
        public Vector3 bonusBlastForce;
        public BlastAttack.FalloffModel falloffModel = BlastAttack.FalloffModel.Linear;
    }

    public class ProjectileImpactExplosion : ProjectileExplosion
    {
        public GameObject impactEffect;
        public float lifetime;
        float age;
        Vector3? last;

        // Impact: the ground, or an enemy hurt box's collider within the projectile's collider radius along the path flown since the last step (continuous, as fast projectiles are); else the fuse.
        void FixedUpdate()
        {
            age += Time.fixedDeltaTime;
            var pc = GetComponent<ProjectileController>();
            var tf = GetComponent<TeamFilter>();
            var sc = GetComponent<SphereCollider>();
            float reach = sc ? sc.radius : 0.5f;
            Vector3 from = last ?? transform.position, path = transform.position - from;
            last = transform.position;
            // Here impact is tested by geometry, with the ground taken as the plane y ≤ 0.01,
            // while RoR2 learns of impacts from the physics collisions its ProjectileController
            // reports.
            bool hit = transform.position.y <= 0.01f || (lifetime > 0f && age >= lifetime);
            foreach (var hb in AttackTargets.Enemies(tf ? tf.teamIndex : TeamIndex.None, pc ? pc.owner : null))
            {
                if (hit) break;
                float k = path.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(hb.transform.position - from, path) / path.sqrMagnitude) : 0f;
                var q = from + path * k;
                if (((hb.collider ? hb.collider.ClosestPoint(q) : hb.transform.position) - q).sqrMagnitude <= reach * reach) { hit = true; transform.position = q; }
            }
            if (hit) Detonate();
        }

        public void Detonate()
        {
            var pc = GetComponent<ProjectileController>();
            var pd = GetComponent<ProjectileDamage>();
            var tf = GetComponent<TeamFilter>();
            if (blastRadius > 0f && pd)
                new BlastAttack
                {
                    attacker = pc ? pc.owner : null, inflictor = gameObject, teamIndex = tf ? tf.teamIndex : TeamIndex.None, position = transform.position,
                    radius = blastRadius, baseDamage = pd.damage * blastDamageCoefficient, baseForce = pd.force, bonusForce = bonusBlastForce, crit = pd.crit,
                    damageType = pd.damageType, damageColorIndex = pd.damageColorIndex, procChainMask = pc ? pc.procChainMask : default, procCoefficient = blastProcCoefficient, falloffModel = falloffModel
                }.Fire();
            if (impactEffect || explosionEffect) EffectManager.SpawnEffect(impactEffect ? impactEffect : explosionEffect, new EffectData { origin = transform.position, scale = blastRadius }, true);
            // Every child is fired straight up from the blast point with no spread, while RoR2
            // aims children in random directions within set angle limits.
            for (int i = 0; childrenProjectilePrefab && pd && i < childrenCount; i++)
                ProjectileManager.instance.FireProjectile(childrenProjectilePrefab, transform.position, Quaternion.LookRotation(Vector3.up), pc ? pc.owner : null, pd.damage * childrenDamageCoefficient, pd.force, pd.crit);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Holds settings only and never damages anything, unlike RoR2's zone, which repeatedly hits
    /// whatever is inside it during its lifetime.
    /// </summary>
    public class ProjectileDotZone : MonoBehaviour
    {
        public GameObject impactEffect;
        public AttackerFiltering attackerFiltering;
        public float lifetime, resetFrequency, damageCoefficient;
    }

    public class ProjectileGhostController : MonoBehaviour
    {
        public Transform authorityTransform;
    }

    public class ProjectileTargetComponent : MonoBehaviour
    {
        public Transform target;
    }

    // Sticks where it lands: a flying projectile (with a Rigidbody) stops on reaching the ground; one placed without a Rigidbody is stuck at once.
    public class ProjectileStickOnImpact : MonoBehaviour
    {
        bool landed;
        public bool stuck => enabled && (landed || !GetComponent<Rigidbody>());

        void FixedUpdate()
        {
            var rb = GetComponent<Rigidbody>();
            if (landed || !rb || transform.position.y > 0.01f) return;
            landed = true; rb.velocity = Vector3.zero; rb.isKinematic = true;
        }
    }

    public class ProjectileSphereTargetFinder : MonoBehaviour
    {
        public float lookRange, targetSearchInterval, flierAltitudeTolerance;

        /// <summary>
        /// Searches on every physics step, so targetSearchInterval and flierAltitudeTolerance are
        /// ignored, while RoR2 searches only once per interval. The target is set to null when no
        /// enemy is in range.
        /// </summary>
        protected virtual void FixedUpdate()
        {
            var ptc = GetComponent<ProjectileTargetComponent>();
            if (!ptc) return;
            var tf = GetComponent<TeamFilter>();
            var pc = GetComponent<ProjectileController>();
            Transform best = null; float bestD = lookRange * lookRange;
            foreach (var hb in AttackTargets.Enemies(tf ? tf.teamIndex : TeamIndex.None, pc ? pc.owner : null))
            {
                float d = (AttackTargets.Nearest(hb, transform.position) - transform.position).sqrMagnitude;
                if (d <= bestD) { bestD = d; best = hb.transform; }
            }
            ptc.target = best;
        }
    }
}
