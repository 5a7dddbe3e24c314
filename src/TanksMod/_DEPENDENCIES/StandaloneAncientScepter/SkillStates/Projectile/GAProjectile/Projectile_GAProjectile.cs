/*
 * Runs as an entity state on a projectile and turns it into a proximity charge. On the server it
 * enables the projectile's sphere target finder. On each fixed tick, once the
 * ProjectileTargetComponent has a target, the server fires a flat-damage blast using the
 * projectile's own damage, team, crit and owner, plays the explosion effect and sound, and
 * destroys the projectile. Clients neither search for targets nor explode.
 */
using EntityStates;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod._DEPENDENCIES.StandaloneAncientScepter.SkillStates.Projectile.GAProjectile
{
    internal class DetonateNearTarget : BaseState
    {

        private ProjectileSphereTargetFinder targetFinder;
        private ProjectileTargetComponent projectileTargetComponent;

        public override void OnEnter()
        {
            base.OnEnter();
            projectileTargetComponent = GetComponent<ProjectileTargetComponent>();
            targetFinder = GetComponent<ProjectileSphereTargetFinder>();
            // Target searching is turned on only on the server, so only the server ever sees a
            // target assigned.
            if (NetworkServer.active)
            {
                targetFinder.enabled = true;
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (NetworkServer.active && targetFinder)
            {
                // The target is read from ProjectileTargetComponent, which the enabled sphere
                // finder fills in. The projectile explodes on the first tick a target is present.
                if (projectileTargetComponent.target)
                {
                    Explode();
                }
            }
        }

        private void Explode()
        {
            ProjectileDamage projectileDamage = GetComponent<ProjectileDamage>();
            new BlastAttack
            {
                procChainMask = projectileController.procChainMask,
                procCoefficient = projectileController.procCoefficient,
                attacker = projectileController.owner,
                inflictor = gameObject,
                teamIndex = projectileController.teamFilter.teamIndex,
                baseDamage = projectileDamage.damage * StaticValues.aaCannon_Blast_Damage_Multiplier,
                baseForce = projectileDamage.force,
                falloffModel = BlastAttack.FalloffModel.None,
                crit = projectileDamage.crit,
                radius = StaticValues.aaCannon_blastRadius,
                position = transform.position,
                damageColorIndex = projectileDamage.damageColorIndex,
            }.Fire();

            // The effect is scaled to the blast radius and sent to clients, so they see the
            // explosion even though it happens only on the server.
            EffectManager.SpawnEffect(Assets.aaCannonNearTargetExplodeEffect, new EffectData
            {
                origin = transform.position,
                rotation = transform.rotation,
                scale = StaticValues.aaCannon_blastRadius,
            }, true);

            Util.PlaySound("Play_AACannonNearTargetExplodeSound", gameObject);

            // Destroying the projectile ends this state, so no second blast can fire.
            Destroy(gameObject);
        }

        public override void OnExit()
        {
            base.OnExit();
            // Turns the finder back off when the state exits, undoing the server-side enable done
            // in OnEnter.
            if (targetFinder)
            {
                targetFinder.enabled = false;
            }
        }
    }
}
