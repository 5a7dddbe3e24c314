/*
 * Fires one area blast around the body on entering, scaled by the damage stat and the current
 * speed. It shows the overclock impact effect, then returns to the main state after a quarter
 * second.
 */
using TanksMod.SkillStates.BasicTank._BASE;
using RoR2;
using TanksMod.Modules;
using UnityEngine;
using R2API.Networking.Interfaces;
using R2API.Networking;
using TanksMod.Modules.Networking;

namespace TanksMod.States.Tank.XTRA
{
    class ExplodeOnImpact : BasicSkillBase
    {        
        public override void OnEnter()
        {
            base.OnEnter();

            // Damage is 60 times the damage stat plus 10 per unit of speed. For example, a damage
            // stat of 12 at speed 30 gives 720 + 300 = 1020. The blast stuns for 1 s and falls off
            // linearly out to the 16 radius edge.
            new BlastAttack
            {
                procCoefficient = 1,
                attacker = gameObject,
                inflictor = gameObject,
                teamIndex = GetTeam(),
                baseDamage = (damageStat * 60f) + (10 * base.characterMotor.velocity.magnitude),
                damageType = DamageType.Stun1s,
                falloffModel = BlastAttack.FalloffModel.Linear,
                crit = RollCrit(),
                baseForce = 1000,
                bonusForce = new Vector3(1000, 1000, 1000),
                radius = 16f,
                position = transform.position
            }.Fire();
            EffectManager.SimpleEffect(Assets.overclockImpactEffect, gameObject.transform.position, Quaternion.Euler(Vector3.up), true);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (fixedAge > 0.25f) outer.SetNextStateToMain();
        }

        public override void OnExit()
        {
            base.OnExit();
        }
    }
}
