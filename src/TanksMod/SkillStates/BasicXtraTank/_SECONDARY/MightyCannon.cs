/*
 * Sets up the strongest single cannon shot here, with a damage coefficient of 75. It supplies its
 * own projectile, effect and sound.
 */
using RoR2;
using UnityEngine;
using TanksMod.SkillStates.BasicTank._PRIMARY;
using EntityStates;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE.Cannon;

namespace TanksMod.SkillStates.BasicXtraTank._SECONDARY {
    class RogueCannon : SkillStates.BasicTank._BASE.Cannon.CannonBase {
        public override GameObject projectilePrefab {
            get {
                return Projectiles.rogueCannonProjectilePrefab;
            }
        }
        public override GameObject effectPrefab {
            get {
                return Assets.rogueCannonFireEffect;
            }
        }
        public override float damageCoefficient {
            get {
                return 75f;
            }
        }
        /// <summary>
        /// This returns the base value, so knockback stays whatever CannonBase defines.
        /// </summary>
        public override float bodyKnockbackForce {
            get {
                return base.bodyKnockbackForce;
            }
        }
        public override RoR2.NetworkSoundEventDef sound {
            get {
                return Sounds.mightyCannonSound;
            }
        }
    }

    /// <summary>
    /// This subclass inherits every value unchanged and differs from RogueCannon only in its type.
    /// </summary>
    class RogueCannon_Rounds: RogueCannon { }
}
