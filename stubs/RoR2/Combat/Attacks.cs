// Stand-in for RoR2's BulletAttack, BlastAttack and OverlapAttack: they hit the hurt boxes of other teams within reach through TakeDamage.
using System.Collections.Generic;
using RoR2.Audio;
using UnityEngine;

namespace RoR2
{
    public enum AttackerFiltering { Default, NeverHitSelf, AlwaysHitSelf }

    static class AttackTargets
    {
        public static TeamIndex TeamOf(HealthComponent hc)
        {
            var tc = hc ? hc.GetComponent<TeamComponent>() : null;
            return tc ? tc.teamIndex : TeamIndex.None;
        }

        // Live hurt boxes of other teams than the given one (all teams when it is None), one list entry per hurt box.
        public static IEnumerable<HurtBox> Enemies(TeamIndex team, GameObject attacker, bool hitSelf = false)
        {
            foreach (var hb in UnityEngine.Object.FindObjectsOfType<HurtBox>())
            {
                var hc = hb ? hb.healthComponent : null;
                if (!hc || !hc.alive) continue;
                if (hc.gameObject == attacker) { if (hitSelf) yield return hb; continue; }
                if (team == TeamIndex.None || TeamOf(hc) != team) yield return hb;
            }
        }

        // The point of a hurt box's shape nearest to p (its centre when it has no collider), as the host's sphere searches measure.
        public static Vector3 Nearest(HurtBox hb, Vector3 p) => hb.collider ? hb.collider.ClosestPoint(p) : hb.transform.position;

        public static void Hit(HealthComponent hc, DamageInfo info)
        {
            hc.TakeDamage(info);
        }
    }

    public class BulletAttack
    {
        public enum FalloffModel { None, DefaultBullet, Buckshot }

        public GameObject owner, weapon, hitEffectPrefab, tracerEffectPrefab;
        public Vector3 origin, aimVector;
        public float damage = 1f, force, maxDistance = 200f, radius, minSpread, maxSpread, procCoefficient = 1f;
        public float spreadPitchScale = 1f, spreadYawScale = 1f;
        public uint bulletCount = 1;
        public bool isCrit, sniper, smartCollision;
        public string muzzleName = "";
        public DamageTypeCombo damageType;
        public DamageColorIndex damageColorIndex;
        public ProcChainMask procChainMask;
        public FalloffModel falloffModel = FalloffModel.DefaultBullet;
        public LayerMask hitMask, stopperMask;
        public QueryTriggerInteraction queryTriggerInteraction;

        public static float FalloffFactor(FalloffModel model, float distance)
        {
            switch (model)
            {
                case FalloffModel.DefaultBullet: return 0.5f + Mathf.Clamp01(Mathf.InverseLerp(60f, 25f, distance)) * 0.5f;
                case FalloffModel.Buckshot: return 0.25f + Mathf.Clamp01(Mathf.InverseLerp(25f, 7f, distance)) * 0.75f;
                default: return 1f;
            }
        }

        public void Fire()
        {
            var team = TeamIndex.None;
            var ownerHc = owner ? owner.GetComponent<HealthComponent>() : null;
            if (owner) { var tc = owner.GetComponent<TeamComponent>(); if (tc) team = tc.teamIndex; }
            for (int i = 0; i < bulletCount; i++)
            {
                var dir = (i == 0 ? Util.ApplySpread(aimVector, minSpread, minSpread, spreadYawScale, spreadPitchScale)
                                  : Util.ApplySpread(aimVector, minSpread, maxSpread, spreadYawScale, spreadPitchScale)).normalized;
                HurtBox best = null; float bestT = float.MaxValue;
                // Targets come from a scan of every live hurt box, and only their distance from
                // the ray is tested. Walls and other colliders never stop or catch a bullet here.
                // hitMask, stopperMask, queryTriggerInteraction, smartCollision,
                // tracerEffectPrefab and hitEffectPrefab go unused in this stub. RoR2's
                // BulletAttack casts physics rays and spheres instead, stops at world geometry and
                // spawns tracer and impact effects.
                foreach (var hb in AttackTargets.Enemies(team, owner))
                {
                    var p = hb.transform.position - origin;
                    if (hb.collider) p = hb.collider.ClosestPoint(origin + dir * Vector3.Dot(p, dir)) - origin;
                    float t = Vector3.Dot(p, dir);
                    if (t < 0f || t > maxDistance || t >= bestT) continue;
                    var q = origin + dir * t; var c = hb.collider ? hb.collider : hb.GetComponent<Collider>(); // the ray's reach counts to the hurt box's shape
                    if ((q - (c ? c.ClosestPoint(q) : hb.transform.position)).magnitude <= radius) { best = hb; bestT = t; }
                }
                if (!best) continue;
                AttackTargets.Hit(best.healthComponent, new DamageInfo
                {
                    damage = damage * FalloffFactor(falloffModel, bestT), crit = isCrit, attacker = owner, inflictor = weapon ? weapon : owner,
                    position = origin + dir * bestT, force = dir * force, procChainMask = procChainMask, procCoefficient = procCoefficient,
                    damageType = damageType, damageColorIndex = damageColorIndex
                });
            }
        }
    }

    public class BlastAttack
    {
        public enum FalloffModel { None, Linear, SweetSpot }
        public struct HitPoint { public HurtBox hurtBox; public Vector3 hitPosition, hitNormal; public float distanceSqr; }
        public struct Result { public int hitCount; public HitPoint[] hitPoints; }

        public GameObject attacker, inflictor;
        public TeamIndex teamIndex;
        public Vector3 position, bonusForce;
        public float radius = 1f, baseDamage, baseForce, procCoefficient = 1f;
        public bool crit;
        public DamageTypeCombo damageType;
        public DamageColorIndex damageColorIndex;
        public ProcChainMask procChainMask;
        public AttackerFiltering attackerFiltering;
        public FalloffModel falloffModel = FalloffModel.Linear;

        public static float FalloffFactor(FalloffModel model, float distance, float radius)
        {
            switch (model)
            {
                case FalloffModel.Linear: return 1f - Mathf.Clamp01(distance / radius);
                case FalloffModel.SweetSpot: return distance > radius * 0.5f ? 0.25f : 1f;
                default: return 1f;
            }
        }

        public Result Fire()
        {
            var nearest = new Dictionary<HealthComponent, HitPoint>();
            foreach (var hb in AttackTargets.Enemies(teamIndex, attacker, attackerFiltering == AttackerFiltering.AlwaysHitSelf))
            {
                var at = AttackTargets.Nearest(hb, position);
                float d2 = (at - position).sqrMagnitude;
                if (d2 > radius * radius) continue;
                if (!nearest.TryGetValue(hb.healthComponent, out var old) || d2 < old.distanceSqr)
                    nearest[hb.healthComponent] = new HitPoint { hurtBox = hb, hitPosition = at, hitNormal = (hb.transform.position - position).normalized, distanceSqr = d2 };
            }
            var hits = new List<HitPoint>(nearest.Values);
            foreach (var hp in hits)
            {
                float d = Mathf.Sqrt(hp.distanceSqr);
                float f = FalloffFactor(falloffModel, d, radius);
                AttackTargets.Hit(hp.hurtBox.healthComponent, new DamageInfo
                {
                    damage = baseDamage * f, crit = crit, attacker = attacker, inflictor = inflictor, position = hp.hitPosition,
                    force = hp.hitNormal * baseForce * f + bonusForce, procChainMask = procChainMask, procCoefficient = procCoefficient,
                    damageType = damageType, damageColorIndex = damageColorIndex
                });
            }
            return new Result { hitCount = hits.Count, hitPoints = hits.ToArray() };
        }
    }

    public class OverlapAttack
    {
        public GameObject attacker, inflictor, hitEffectPrefab;
        public TeamIndex teamIndex;
        public float damage = 1f, procCoefficient = 1f, pushAwayForce;
        public Vector3 forceVector;
        public bool isCrit;
        public HitBoxGroup hitBoxGroup;
        public NetworkSoundEventIndex impactSound = NetworkSoundEventIndex.Invalid;
        public DamageTypeCombo damageType;
        public DamageColorIndex damageColorIndex;
        public ProcChainMask procChainMask;
        readonly List<HealthComponent> ignored = new List<HealthComponent>();

        public void ResetIgnoredHealthComponents() => ignored.Clear();

        public bool Fire(List<HurtBox> hitResults = null)
        {
            if (!hitBoxGroup || hitBoxGroup.hitBoxes == null) return false;
            bool any = false;
            foreach (var hb in AttackTargets.Enemies(teamIndex, attacker))
            {
                var hc = hb.healthComponent;
                if (ignored.Contains(hc)) continue;
                foreach (var box in hitBoxGroup.hitBoxes)
                {
                    if (!box) continue;
                    var p = box.transform.InverseTransformPoint(hb.transform.position);
                    // Only the hurt box's centre point is tested against the hit box's unit cube.
                    // A hurt box whose collider reaches into the box but whose centre lies outside
                    // it is missed. The stub also never plays impactSound. RoR2's OverlapAttack
                    // instead runs a physics box overlap against hurt box colliders.
                    if (Mathf.Abs(p.x) > 0.5f || Mathf.Abs(p.y) > 0.5f || Mathf.Abs(p.z) > 0.5f) continue;
                    ignored.Add(hc);
                    hitResults?.Add(hb);
                    any = true;
                    var push = (hb.transform.position - box.transform.position).normalized * pushAwayForce;
                    AttackTargets.Hit(hc, new DamageInfo
                    {
                        damage = damage, crit = isCrit, attacker = attacker, inflictor = inflictor, position = hb.transform.position,
                        force = forceVector + push, procChainMask = procChainMask, procCoefficient = procCoefficient,
                        damageType = damageType, damageColorIndex = damageColorIndex
                    });
                    if (hitEffectPrefab) EffectManager.SimpleImpactEffect(hitEffectPrefab, hb.transform.position, -push, true);
                    break;
                }
            }
            return any;
        }
    }
}
