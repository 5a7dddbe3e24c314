/*
 * Fires one projectile each time this stepped secondary skill is activated, and picks which of
 * four cannon muzzles to use from the step index the skill definition hands in. OnEnter derives
 * the state's duration from attack speed and maps that step to a muzzle name. The first
 * FixedUpdate fires through FireProjectile, which blends the turret's main gun forward with the
 * aim ray, applies spread, launches the projectile and plays effects. Walk speed stays reduced
 * while the state runs, and OnExit restores it to 1.
 */
using EntityStates;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE;
using TanksMod.States.Tank;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY
{
    public class AACannon : BasicSkillBase, RoR2.Skills.SteppedSkillDef.IStepSetter
    {
        // Splash Effect Assets
        public GameObject effectPrefab = Assets.cannonFireEffect;
        public GameObject projectilePrefab = Projectiles.aaGunProjectilePrefab;

        // Attack Variables
        public float damageCoefficient = 3f;
        public float force = 0f;
        public float minSpread = 0.1f;
        public float maxSpread = 0.8f;

        public float baseDuration = 0.3f;
        public float recoilAmplitude = 0.25f;

        private float duration;

        public string attackSoundString;
        public float projectilePitchBonus;
        public float baseDelayBeforeFiringProjectile;

        public string muzzleString;
        public int gunIndex = 0;

        /// <summary>
        /// Set after the first FixedUpdate fires, so only one projectile leaves per entry into the
        /// state.
        /// </summary>
        public bool fired = false;

        /// <summary>
        /// The stepped skill definition passes the current step here, and OnEnter reads gunIndex:
        /// steps 0 to 3 select CannonMuzzle0 to CannonMuzzle3.
        /// </summary>
        void RoR2.Skills.SteppedSkillDef.IStepSetter.SetStep(int i)
        {
            gunIndex = i;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            // Attack speed is scaled by 0.75 before dividing: at attack speed 1 the duration is
            // 0.3 / 0.75 = 0.4 s, and at 2 it is 0.3 / 1.5 = 0.2 s.
            duration = baseDuration / (attackSpeedStat*0.75f);

            if (gunIndex == 0) {

                muzzleString = "CannonMuzzle0";
            }
            if (gunIndex == 1)
            {

                muzzleString = "CannonMuzzle1";
            }
            if (gunIndex == 2)
            {

                muzzleString = "CannonMuzzle2";
            }
            if (gunIndex == 3)
            {

                muzzleString = "CannonMuzzle3";
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            // Reapplied every tick so the penalty holds for the whole state; OnExit puts the
            // coefficient back to 1.
            base.characterMotor.walkSpeedPenaltyCoefficient = StaticValues.aaCannon_walkSpeedPenalty_Coefficient;

            if (!fired)
            {

                FireProjectile();
                fired = true;
            }

            // Only the authority ends the state once the scaled duration has passed.
            if (base.fixedAge >= duration && base.isAuthority)
            {
                outer.SetNextStateToMain();
            }
        }

        protected virtual void FireProjectile()
        {
            if (base.isAuthority)
            {
                Ray aimRay = base.GetAimRay();
                aimRay = ModifyProjectileAimRay(aimRay);
                Vector3 armForward = this.controller.config.currentActiveTurret.mainGun.transform.forward;
                // The gun forward has full weight and the aim direction half weight, so the shot
                // leans toward where the barrel points; for example, forward (0,0,1) and aim
                // (1,0,0) give (0.5,0,1) before spread.
                Vector3 combinedRay = armForward + aimRay.direction * 0.5f;
                Vector3 spreadRay = Util.ApplySpread(combinedRay, this.minSpread, this.maxSpread, 1f, 1f, 0f, this.projectilePitchBonus);

                aimRay.direction = spreadRay;

                aimRay.origin = base.FindModelChild(muzzleString).position;

                // Fire Projectile
                ProjectileManager.instance.FireProjectile(this.projectilePrefab, this.controller.config.currentActiveTurret.transform.position, Util.QuaternionSafeLookRotation(aimRay.direction), base.gameObject, this.damageStat * this.damageCoefficient, this.force, base.RollCrit(), DamageColorIndex.Default, null, -1f, DamageTypeCombo.GenericSecondary);

                // Fire effects

                base.characterBody.AddSpreadBloom(0.1f);

                DoFireEffects();
            }
        }

        // Added for modding purposes

        protected virtual Ray ModifyProjectileAimRay(Ray aimRay)
        {
            return aimRay;
        }

        protected virtual void DoFireEffects() {

            EffectManager.SimpleMuzzleFlash(Assets.aaGunFireEffect, base.gameObject, muzzleString, true);

            EffectManager.SimpleSoundEffect(Sounds.aaCannonSound.index, base.transform.position, true);

            // Kick grows with recoilAmplitude; at 0.25 the vertical kick is -0.25 and the
            // horizontal kick falls between -0.125 and 0.125.
            base.AddRecoil(-1f * this.recoilAmplitude, -1f * this.recoilAmplitude, -0.5f * this.recoilAmplitude, 0.5f * this.recoilAmplitude);

        }

        public override void OnExit()
        {
            base.OnExit();
            base.characterMotor.walkSpeedPenaltyCoefficient = 1f;
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.Skill;
        }
    }
}
