/*
 * Fires a CannonBase shot with the nuke projectile: damage coefficient 90, a forced crit, a 0.25
 * second delay before firing, and its own muzzle effect and sound. After the base setup on entry,
 * it calls DestroyShield. On exit it applies a 0.5 shock to the tank itself and, on the authority,
 * queues a 3 second ShockCooldown.
 */
using RoR2;
using UnityEngine;
using TanksMod.SkillStates.BasicTank._PRIMARY;
using EntityStates;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE.Cannon;
using TanksMod.SkillStates.BasicTank._PRIMARY.Ultrantenna;

namespace TanksMod.SkillStates.BasicXtraTank._SECONDARY {
    class PA_OppensNuke : SkillStates.BasicTank._BASE.Cannon.CannonBase {

        public override GameObject effectPrefab {
            get {
                return Assets.howitzerCannonFireEffect;
            }
        }

        public override GameObject projectilePrefab {
            get {
                return Projectiles.oppensNukeProjectilePrefab;
            }
        }
        public override float damageCoefficient {
            get {
                return 90f;
            }
        }

        public override bool forceCrit {
            get {
                return true;
            }
        }

        public override bool preventBeingDisabled {
            get {
                return true;
            }
        }

        public override RoR2.NetworkSoundEventDef sound {
            get {
                return Sounds.PA_OppensNukeCannonSound;
            }
        }

        public override float baseDelayBeforeFiringProjectile {
            get {
                return 0.25f;
            }
        }

        public override bool isDamageEffectedByRoundBasedTurrets {
            get {
                return false;
            }
        }

        public override void OnEnter() {
            base.OnEnter();

            this.DestroyShield();
        }

        public override void OnExit() {
            base.OnExit();

            this.ShockSelfEffect(0.5f);

            if (isAuthority) {
                ShockCooldown nextState = new ShockCooldown();
                // cooldownTime is set before the state is handed over, so the value is in place
                // when ShockCooldown enters.
                nextState.cooldownTime = 3f;
                this.outer.SetNextState(nextState);
            }
        }
    }
}
