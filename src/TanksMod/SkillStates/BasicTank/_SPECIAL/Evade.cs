/*
 * On entry the authority fires a shock blast centred on the tank, gives it 1 s of hidden
 * invincibility and 5 s of cloak, and plays an effect. The state lasts until any primary,
 * secondary or utility key is pressed or 5 s pass. On exit the server removes the oldest timed
 * instance of both buffs, so leaving early also ends the cloak.
 */
using EntityStates;
using RoR2;
using TanksMod.Modules;
using TanksMod.Modules.Survivors;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.SkillStates.BasicTank._SPECIAL
{
    class Evade : BasicSkillBase
    {
        private BlastAttack attack;
        public override void OnEnter()
        {
            base.OnEnter();
            if (isAuthority)
            {
                attack = new BlastAttack();
                attack.attacker = gameObject;
                attack.inflictor = gameObject;
                attack.damageType = DamageType.Shock5s;
                attack.baseDamage = (damageStat * StaticValues.evade_Damage_Coefficient);
                attack.procCoefficient = 1f;
                attack.teamIndex = base.characterBody.teamComponent.teamIndex;
                attack.crit = base.RollCrit();
                // No falloff: every target inside evade_BlastRadius takes the full damageStat ×
                // evade_Damage_Coefficient.
                attack.falloffModel = RoR2.BlastAttack.FalloffModel.None;
                attack.radius = StaticValues.evade_BlastRadius;
                attack.position = base.transform.position;
                attack.damageType.damageSource = DamageSource.Special;
                attack.Fire();

                // The invincibility ends after 1 s while the cloak runs for the full 5 s.
                base.characterBody.AddTimedBuffAuthority(RoR2Content.Buffs.HiddenInvincibility.buffIndex, 1f);
                base.characterBody.AddTimedBuffAuthority(RoR2Content.Buffs.Cloak.buffIndex, 5f);

                EffectManager.SimpleEffect(TanksMod.Modules.Assets.evadeEffect, gameObject.transform.position, FindModelChild("ROOT").transform.rotation, true);
            }
            
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (this.isAuthority)
            {
                //Check for exit input
                if(inputBank.skill1.down == true || inputBank.skill2.down == true || inputBank.skill3.down == true)
                {
                    this.outer.SetNextStateToMain();
                }
                // This 5 s limit matches the cloak's length.
                if (fixedAge > 5f)
                {
                    outer.SetNextStateToMain();
                }

                
            }
        }
        public override void OnExit()
        {
            base.OnExit();
            if (NetworkServer.active)
            {
                // Runs on the server only; it removes the buffs this state added, even if they
                // have not run out yet.
                base.characterBody.RemoveOldestTimedBuff(RoR2Content.Buffs.HiddenInvincibility.buffIndex);
                base.characterBody.RemoveOldestTimedBuff(RoR2Content.Buffs.Cloak.buffIndex);

            }
            
        }
    }
}
