/*
 * Fires one stepped shot of a multi-muzzle special. SteppedSkillDef chooses the muzzle through
 * SetStep. Each shot adds heat to the controller's blasticularHeatLevel, and no shot fires while
 * the controller reports an overheat. After half the duration, letting go of the key hands off to
 * BlasticularCooldown.
 */
using EntityStates;
using RoR2;
using RoR2.Skills;
using TanksMod.Modules;
using TanksMod.Modules.Components;
using UnityEngine;

namespace TanksMod.SkillStates.BasicXtraTank._SPECIAL.Blasticular {
    class BlasticularFiring : SkillStates.BasicTank._BASE.Cannon.CannonBase, SteppedSkillDef.IStepSetter {

        public int gunIndex = 0;

        public override GameObject effectPrefab {
            get {
                return Assets.rogueCannonFireEffect;
            }
        }
        public override GameObject projectilePrefab {
            get {
                return Projectiles.blasticularProjectilePrefab;
            }
        }
        public override float damageCoefficient {
            get {
                return 15f;
            }
        }
        public override float baseDuration {
            get {
                return 0.5f;
            }
        }
        public override float bodyKnockbackForce {
            get {
                return 5f;
            }
        }
        public override bool isDamageEffectedByRoundBasedTurrets {
            get {
                return false;
            }
        }

        public void SetStep(int i) {
            gunIndex = i;
        }

        public override void FixedUpdate() {
            base.FixedUpdate();
            // A release is checked only from half the duration on, and the cooldown state receives
            // this state's full duration.
            if (fixedAge >= this.duration / 2f && isAuthority) {
                if (!this.IsKeyDownAuthority())
                {
                    BlasticularCooldown nextState = new BlasticularCooldown();
                    nextState.duration = this.duration;
                    this.outer.SetNextState(nextState);
                }
            }
        }

        public override void FireProjectile() {
            // When overheated, this override fires nothing and adds no heat.
            if (!controller.blasticularOverheated) {
                controller.blasticularBeginCooldown = false;

                FireProjectile(GetSpecialMuzzle(gunIndex), GetSpecialMuzzleForwardDirection(aimRay), true);

                controller.blasticularHeatLevel += NewHeatBuildup();
            }
        }

        private float NewHeatBuildup() {
            float heat = 12f;

            heat += GetItemCount(RoR2Content.Items.AlienHead);

            heat += GetItemCount(DLC1Content.Items.EquipmentMagazineVoid);

            // Each matching item slows heat gain per shot. With no items a shot adds 1/12 ≈ 0.083,
            // while two AlienHead and one EquipmentMagazineVoid give 1/15 ≈ 0.067.
            return 1f / heat;
        }
    }
}
