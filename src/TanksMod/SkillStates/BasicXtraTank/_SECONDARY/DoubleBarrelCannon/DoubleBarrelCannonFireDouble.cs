/*
 * Fires both barrels at once after a full charge in DoubleBarrelCannon. It uses the same
 * projectile, effect and 54 damage coefficient as the single shot, with a charged sound. On entry
 * it also marks the controller so that the next charge uses the reduced charge time, and it zeroes
 * the controller's reset timer.
 */
using RoR2;
using UnityEngine;
using TanksMod.SkillStates.BasicTank._PRIMARY;
using EntityStates;
using TanksMod.Modules.Components;
using TanksMod.Modules;

namespace TanksMod.SkillStates.BasicXtraTank._SECONDARY.DoubleBarrelCannon {
    public class DoubleBarrelCannonFireDouble : SkillStates.BasicTank._BASE.Cannon.CannonBase {
        public override GameObject projectilePrefab {
            get {
                return Projectiles.doubleBarrelCannonProjectilePrefab;
            }
        }
        public override GameObject effectPrefab {
            get {
                return Assets.rogueCannonFireEffect;
            }
        }
        public override float damageCoefficient {
            get {
                return 54f;
            }
        }

        public override DamageType damageType {
            get {
                return DamageType.Generic;
            }
        }

        public override RoR2.NetworkSoundEventDef sound {
            get {
                return Sounds.doubleBarrelCannonChargedSound;
            }
        }

        public override bool customFixedUpdate {
            get {
                return true;
            }
        }

        public override void OnEnter() {
            base.OnEnter();

            // This runs after base.OnEnter, so aimRay is read only once the base's own entry has
            // run.
            FireDouble();

            controller.duoCannon_ReducedChargeTime = true;

            controller.duoCannon_currentResetTimer = 0f;
        }

        private void FireDouble() {
            // Both shots use the main gun's direction, so the two projectiles differ only in their
            // muzzle and in the final argument.
            FireProjectile(FindModelChild("CannonMuzzle0"),GetMainGunDirection(aimRay), true);
            FireProjectile(FindModelChild("CannonMuzzle1"), GetMainGunDirection(aimRay), false);
        }

        public override void OnExit() {
            base.OnExit();
        }
    }
}
