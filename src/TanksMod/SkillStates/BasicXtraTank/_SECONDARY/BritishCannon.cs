/*
 * Sets up a heavy cannon shot on the shared cannon base. It overrides only the projectile prefab,
 * the muzzle effect, a damage coefficient of 24 and the firing sound, and inherits every other
 * value and the whole firing flow.
 */
using RoR2;
using UnityEngine;
using TanksMod.SkillStates.BasicTank._PRIMARY;
using EntityStates;
using TanksMod.Modules;

namespace TanksMod.SkillStates.BasicXtraTank._SECONDARY {
    class BritishCannon : SkillStates.BasicTank._BASE.Cannon.CannonBase {
        public override GameObject projectilePrefab {
            get {
                return Projectiles.britCannonProjectilePrefab;
            }
        }
        public override GameObject effectPrefab {
            get {
                return Assets.rogueCannonFireEffect;
            }
        }
        public override float damageCoefficient {
            get {
                return 24f;
            }
        }
        public override RoR2.NetworkSoundEventDef sound {
            get {
                return Sounds.britCannonSound;
            }
        }
    }
}
