/*
 * Fires one barrel when the secondary is released during the first 0.25 s of DoubleBarrelCannon.
 * It shares the projectile, effect, damage coefficient of 54 and generic damage type with the
 * double shot. Unlike FireDouble, it does not set the controller's reduced charge time or reset
 * timer, and it returns false for customFixedUpdate.
 */
using RoR2;
using UnityEngine;
using TanksMod.SkillStates.BasicTank._PRIMARY;
using EntityStates;
using TanksMod.Modules;
using TanksMod.Modules.Components;
using TanksMod.SkillStates.BasicTank._BASE.Cannon;

namespace TanksMod.SkillStates.BasicXtraTank._SECONDARY.DoubleBarrelCannon {
    public class DoubleBarrelCannonFireOnce : SkillStates.BasicTank._BASE.Cannon.CannonBase {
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
                return Sounds.doubleBarrelCannonSound;
            }
        }

        public override bool customFixedUpdate {
            get {
                return false;
            }
        }
    }
}
