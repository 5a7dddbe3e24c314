/*
 * Special skill state that first spends fuel, then either fires a barrel projectile from a muzzle
 * or, when the controller reports a successful stunt, sets off a freezing blast at the tank's own
 * position and throws the tank upward into a control-loss state. If no fuel can be spent, it gives
 * back a special charge and fires nothing. All the work happens in OnEnter, and every branch asks
 * the state machine for the main state on that same entry.
 */
using EntityStates;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;
using TanksMod.Modules.Survivors;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SPECIAL
{
    class BarrelLauncher : BasicSkillBase
    {
        GameObject effectPrefab = Assets.barrelingLauncherFireEffect;
        GameObject projectilePrefab = Projectiles.fireBarrelPrefab;
        float damageCoefficient = 65f;
        float force = 1f;
        float recoilAmplitude = 3f;
        string targetMuzzle = "SpecialMuzzle0";
        float minSpread = 0f;
        float maxSpread = 0f;
        float projectilePitchBonus;

        float bloom;

        protected float stopwatch;
        protected float duration;
        protected float delayBeforeFiringProjectile;
        protected bool firedProjectile;
        public int previousStock;
        private BlastAttack attack;
        public override void OnEnter()
        {
            // Read before base.OnEnter so the refund branch can work from the count as it stood on
            // entry, e.g. 0 on entry is restored to 1.
            previousStock = skillLocator.special.stock;
            base.OnEnter();
            // ReduceFuel decides the branch: false means too little fuel, so nothing is fired.
            if (controller.ReduceFuel(StaticValues.barrel_Fuel_Consumption))
            {
                if (!controller.IsStuntSuccess())
                {
                    if (!firedProjectile)
                    {

                        FireProjectile();
                        firedProjectile = true;
                    }
                    outer.SetNextStateToMain();
                }
                else
                {
                    if (!firedProjectile)
                    {
                        ExplodeAtPlayerLocation();
                        firedProjectile = true;
                    }
                    outer.SetNextStateToMain();
                }
                
            }
            else
            {
                // Zeroing the stopwatch and setting stock one above the entry count gives back the
                // use that failed for lack of fuel.
                skillLocator.special.rechargeStopwatch = 0;
                skillLocator.special.stock = previousStock +1;
                outer.SetNextStateToMain();
            }
            
        }
        /// <summary>
        /// Authority-only stunt blast: linear falloff, damage is the stunt coefficient times
        /// damageStat, Freeze2s, with a 1000-unit upward bonus force on anything hit.
        /// </summary>
        private void ExplodeAtPlayerLocation()
        {
            if (isAuthority)
            {
                attack = new BlastAttack();
                attack.attacker = gameObject;
                attack.inflictor = gameObject;
                attack.teamIndex = this.GetTeam();
                attack.position = transform.position;
                attack.radius = StaticValues.barrel_Blast_Radius;
                attack.falloffModel = RoR2.BlastAttack.FalloffModel.Linear;
                attack.baseDamage = StaticValues.barrel_Stunt_Damage_Coefficient * damageStat;
                attack.crit = RollCrit();
                attack.damageType = DamageType.Freeze2s;
                attack.procCoefficient = 1f;
                attack.baseForce = 1f;
                attack.bonusForce = new Vector3(0f, 1000f, 0f);
                attack.damageType.damageSource = DamageSource.Special;
                attack.Fire();

                // Ungrounding first keeps the grounded motor from snapping the tank back to the
                // floor and cancelling the 50-unit upward velocity added next.
                this.characterMotor.Motor.ForceUnground();
                this.characterMotor.velocity += new Vector3(0f, 50f, 0f);

                // Queues ControlLoss on stateMachine, while outer is separately sent to main by
                // OnEnter.
                this.stateMachine.SetNextState(new TanksMod.States.Tank.ControlLoss());
                EffectManager.SimpleMuzzleFlash(Assets.barrelFireExplosionEffect, base.gameObject, targetMuzzle, true);
            }

        }
        /// <summary>
        /// Authority only: aims from the muzzle and fires the barrel prefab at damageStat × 65,
        /// e.g. 780 at damageStat 12.
        /// </summary>
        protected virtual void FireProjectile()
        {
            if (isAuthority)
            {
                Ray aimRay = base.GetAimRay();
                aimRay = ModifyProjectileAimRay(aimRay);
                // With minSpread and maxSpread both 0 the direction is left unspread, only shifted
                // by projectilePitchBonus.
                aimRay.direction = Util.ApplySpread(aimRay.direction, this.minSpread, this.maxSpread, 1f, 1f, 0f, this.projectilePitchBonus);
                ProjectileManager.instance.FireProjectile(this.projectilePrefab, aimRay.origin, Util.QuaternionSafeLookRotation(aimRay.direction), base.gameObject, damageStat * this.damageCoefficient, this.force, base.RollCrit(), DamageColorIndex.Default, null, -1f, DamageTypeCombo.GenericSpecial);
                DoFireEffects();
            }
        }
        /// <summary>
        /// Keeps the aim direction but moves the origin to the "SpecialMuzzle0" model child so the
        /// barrel leaves from the launcher.
        /// </summary>
        protected virtual Ray ModifyProjectileAimRay(Ray aimRay)
        {
            aimRay.origin = base.FindModelChild(targetMuzzle).position;
            return aimRay;
        }

        protected virtual void DoFireEffects()
        {
            // With recoilAmplitude 3 the recoil arguments come out as -6, -9, -3 and 3.
            base.AddRecoil(-2f * this.recoilAmplitude, -3f * this.recoilAmplitude, -1f * this.recoilAmplitude, 1f * this.recoilAmplitude);

            EffectManager.SimpleMuzzleFlash(this.effectPrefab, base.gameObject, this.targetMuzzle, true);

            base.characterBody.AddSpreadBloom(this.bloom);
        }
        /// <summary>
        /// PrioritySkill means only interrupts of at least that priority can end this state.
        /// </summary>
        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.PrioritySkill;
        }


        public override void OnExit()
        {
            base.OnExit();
        }
    }
}
