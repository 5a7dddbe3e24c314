/*
 * Sets up a rapid missile attack on the shared cannon base. Every override returns a constant: the
 * missile prefab, the launcher sound, a 0.2 s base duration, a spread of 2 to 5, a knockback of 1
 * and a recoil of 0.1. It also reports itself as a primary skill and returns false for
 * isDamageEffectedByRoundBasedTurrets. Only OnEnter adds logic, and it picks the muzzle.
 */
using RoR2;
using UnityEngine;
using TanksMod.SkillStates.BasicTank._PRIMARY;
using EntityStates;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE.Cannon;

namespace TanksMod.SkillStates.BasicXtraTank._PRIMARY {
    class Calliope : SkillStates.BasicTank._BASE.Cannon.CannonBase {
        public override GameObject projectilePrefab {
            get {
                return Projectiles.calliopeMissilePrefab;
            }
        }
        public override RoR2.NetworkSoundEventDef sound {
            get {
                return Modules.Sounds.missleLauncherFireSound;
            }
        }
        public override float baseDuration {
            get {
                return 0.2f;
            }
        }
        public override float minSpread {
            get {
                return 2f;
            }
        }
        public override float maxSpread {
            get {
                return 5f;
            }
        }
        public override float bodyKnockbackForce {
            get {
                return 1f;
            }
        }
        public override float recoilAmplitude {
            get {
                return 0.1f;
            }
        }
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

        public override void OnEnter() {
            // The muzzle follows the primary's current stock, so stock 3 gives "SmallGunMuzzle3";
            // Abs keeps the index non-negative. It is assigned before base.OnEnter, so the base's
            // OnEnter sees this muzzle if it uses targetMuzzle.
            targetMuzzle = FindModelChild($"SmallGunMuzzle{Mathf.Abs(skillLocator.primary.stock)}");

            base.OnEnter();
        }
    }
}
