/*
 * Sets up a fast primary cannon shot by overriding CannonBase tuning properties: projectile
 * prefab, a damage coefficient of 5, a 0.4 second base duration, recoil, knockback and sound. The
 * class has no methods of its own, so CannonBase does the firing with these values.
 */
using RoR2;
using UnityEngine;
using TanksMod.SkillStates.BasicTank._PRIMARY;
using EntityStates;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE.Cannon;

namespace TanksMod.SkillStates.BasicXtraTank._PRIMARY {
    public class RapidAutoCannon : SkillStates.BasicTank._BASE.Cannon.CannonBase {
        public override GameObject projectilePrefab {
            get {
                return Projectiles.rapidAutoCannonProjectilePrefab;
            }
        }
        public override float damageCoefficient {
            get {
                return 5f;
            }
        }
        public override float baseDuration {
            get {
                return 0.4f;
            }
        }
        public override float recoilAmplitude {
            get {
                return 0.4f;
            }
        }
        public override float bodyKnockbackForce {
            get {
                return 3f;
            }
        }
        public override RoR2.NetworkSoundEventDef sound {
            get {
                return Sounds.rapidAutoCannonSound;
            }
        }
        /// <summary>
        /// Reports this shot to CannonBase as a primary skill.
        /// </summary>
        public override CannonBase.SkillTypeOverride useSkillTypeOverride {
            get {
                return SkillTypeOverride.Primary;
            }
        }
        public override bool isDamageEffectedByRoundBasedTurrets {
            get {
                return false;
            }
        }
    }
}
