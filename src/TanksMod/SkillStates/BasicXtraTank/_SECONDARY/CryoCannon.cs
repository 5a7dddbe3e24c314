/*
 * Sets up a freezing cannon shot on the shared cannon base. It supplies its own projectile, a snow
 * muzzle effect, a damage coefficient of 15 and a stronger recoil of 0.4. It also returns true for
 * useEffectScaleOnEffectInstance.
 */
using RoR2;
using TanksMod.SkillStates.BasicTank._PRIMARY;
using UnityEngine;
using EntityStates;
using TanksMod.Modules;

namespace TanksMod.SkillStates.BasicXtraTank._SECONDARY {
    public class CryoCannon : SkillStates.BasicTank._BASE.Cannon.CannonBase {
        public override GameObject projectilePrefab {
            get {
                return Projectiles.cryoCannonProjectilePrefab;
            }
        }
        public override GameObject effectPrefab {
            get {
                return Assets.snowFireEffect;
            }
        }
        public override float damageCoefficient {
            get {
                return 15f;
            }
        }
        public override DamageType damageType {
            get {
                // The flags are OR-combined, so a single hit carries the slow, the two-second
                // freeze and the cripple at once.
                return DamageType.SlowOnHit | DamageType.Freeze2s | DamageType.CrippleOnHit;
            }
        }
        public override float recoilAmplitude {
            get {
                return 0.4f;
            }
        }
        public override bool useEffectScaleOnEffectInstance {
            get {
                return true;
            }
        }
        public override RoR2.NetworkSoundEventDef sound {
            get {
                return Sounds.cryoCannonSound;
            }
        }
    }
}
