/*
 * Fires one shock blast centred on the tank as soon as the state starts, then returns to the main
 * state after one second. Only the authority builds and fires the BlastAttack and spawns the
 * explosion effect. FixedUpdate only waits for fixedAge to pass 1.
 */
using RoR2;
using TanksMod.SkillStates.BasicTank._BASE;
using EntityStates;
using UnityEngine;
using TanksMod.Modules;

namespace TanksMod.SkillStates.BasicXtraTank._PRIMARY {
    class PA_EMP : SkillStates.BasicTank._BASE.BasicSkillBase {
        public override void OnEnter() {
            base.OnEnter();

            // The effect call passes true to transmit it, so other instances see it without
            // spawning it themselves.
            if (this.isAuthority) {
                BlastAttack blastAttack = new BlastAttack();

                blastAttack.procCoefficient = 1f;
                blastAttack.attacker = this.gameObject;
                blastAttack.inflictor = this.gameObject;
                blastAttack.teamIndex = base.characterBody.teamComponent.teamIndex;
                // Damage is the damage stat times a fixed coefficient. With FalloffModel.None,
                // every target inside the radius takes that full amount.
                blastAttack.baseDamage = this.damageStat * StaticValues.PA_EMP_Damage_Coefficient;
                blastAttack.damageType = DamageType.Shock5s;
                blastAttack.falloffModel = BlastAttack.FalloffModel.None;
                blastAttack.crit = this.RollCrit();
                blastAttack.radius = StaticValues.PA_EMP_BlastRadius;
                blastAttack.position = base.transform.position;

                blastAttack.Fire();

                EffectManager.SimpleEffect(Assets.PA_EMP_ShockExplosionEffect, this.gameObject.transform.position, Quaternion.identity, true);
            }

        }

        public override void FixedUpdate() {
            base.FixedUpdate();

            // Uses a strict comparison, so the state ends on the first fixed tick after one
            // second. Attack speed does not change this.
            if (this.fixedAge > 1f) {
                this.outer.SetNextStateToMain();
            }
        }

        public override void OnExit() {
            base.OnExit();
        }
    }
}
