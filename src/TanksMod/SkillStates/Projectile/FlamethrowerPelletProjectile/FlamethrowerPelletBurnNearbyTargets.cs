/*
 * Entity state for a flamethrower pellet projectile that acts only on the server. It waits for its
 * sphere target finder to pick a target, then fires one ignite blast sized to the finder's look
 * range and destroys itself. OnEnter switches the finder on and OnExit switches it off, so it
 * searches only while this state runs. If no target appears, the pellet is destroyed once its
 * impact-explosion lifetime has passed.
 */
using EntityStates;
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.SkillStates.Projectile.FlamethrowerPelletProjectile
{
    internal class BurnNearbyTargets : BaseState
    {
        private ProjectileSphereTargetFinder targetFinder;
        private ProjectileTargetComponent projectileTargetComponent;
        private ProjectileImpactExplosion impactExplosion;

        public override void OnEnter()
        {
            base.OnEnter();
            projectileTargetComponent = GetComponent<ProjectileTargetComponent>();
            targetFinder = GetComponent<ProjectileSphereTargetFinder>();
            impactExplosion = GetComponent<ProjectileImpactExplosion>();
            if (NetworkServer.active && targetFinder)
            {
                targetFinder.enabled = true;
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // Clients run only the base state; the blast and the destruction happen on the server.
            if (!NetworkServer.active) return;
            if (targetFinder && projectileTargetComponent && projectileTargetComponent.target)
            {
                Burn();
            }
            else if (impactExplosion && impactExplosion.lifetime > 0f && fixedAge >= impactExplosion.lifetime)
            {
                Destroy(gameObject);
            }
        }

        private void Burn()
        {
            ProjectileDamage projectileDamage = GetComponent<ProjectileDamage>();
            // The blast radius equals the finder's look range, and falloff is None. For example, a
            // look range of 5 gives a 5-unit blast at full damage throughout.
            float range = targetFinder.lookRange;
            new BlastAttack
            {
                procChainMask = projectileController.procChainMask,
                procCoefficient = projectileController.procCoefficient,
                attacker = projectileController.owner,
                inflictor = gameObject,
                teamIndex = projectileController.teamFilter.teamIndex,
                baseDamage = projectileDamage.damage,
                baseForce = projectileDamage.force,
                falloffModel = BlastAttack.FalloffModel.None,
                crit = projectileDamage.crit,
                radius = range,
                position = transform.position,
                damageColorIndex = projectileDamage.damageColorIndex,
                damageType = DamageType.IgniteOnHit,
            }.Fire();

            if (impactExplosion && impactExplosion.impactEffect)
            {
                EffectManager.SpawnEffect(impactExplosion.impactEffect, new EffectData
                {
                    origin = transform.position,
                    scale = range,
                }, true);
            }

            // Destroying the pellet right after firing limits it to a single blast.
            Destroy(gameObject);
        }

        public override void OnExit()
        {
            base.OnExit();
            if (targetFinder)
            {
                targetFinder.enabled = false;
            }
        }
    }
}
