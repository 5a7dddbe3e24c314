/*
 * Fires a one-shot volley of grenade projectiles from a fixed muzzle as a primary skill. OnEnter
 * divides the state's length and its firing delay by attack speed. FixedUpdate counts elapsed
 * time, fires the whole volley once the delay has passed, and returns to the main state once the
 * duration has passed. Projectiles, recoil and the muzzle flash happen only on the authority
 * client, while the launcher's fire animation plays on every client, once per pellet.
 */
using EntityStates;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._PRIMARY
{
    internal class GrenadeLauncher : BasicSkillBase
    {
        private GameObject effectPrefab = Assets.grenadeLauncherFireEffect;

        private GameObject projectilePrefab = Projectiles.grenadeLauncherPelletPrefab;

        private float damageCoefficient = 2.5f;

        private float force = 150f;

        private float minSpread = 3f;

        private float maxSpread = 3f;

        private float baseDuration = 0.2f;

        private string attackSoundString;

        private float recoilAmplitude = 0.1f;

        private string targetMuzzle = "SmallGunMuzzle0";

        private float projectilePitchBonus;

        private float baseDelayBeforeFiringProjectile;

        public float bloom = 0f;

        protected float stopwatch;

        protected float duration;

        protected float delayBeforeFiringProjectile;

        protected bool firedProjectile;

        public override void OnEnter()
        {
            base.OnEnter();
            stopwatch = 0f;
            // With baseDuration 0.2 and attack speed 2 the state lasts 0.1 s.
            // baseDelayBeforeFiringProjectile keeps its default of 0, so the volley fires on the
            // first tick.
            duration = baseDuration / attackSpeedStat;
            delayBeforeFiringProjectile = baseDelayBeforeFiringProjectile / attackSpeedStat;
        }

        public override void OnExit()
        {
            base.OnExit();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            stopwatch += Time.fixedDeltaTime;
            if (stopwatch >= delayBeforeFiringProjectile && !firedProjectile)
            {
                // The flag limits the volley to once per state entry, even though the condition
                // stays true on later ticks.
                firedProjectile = true;
                // The pellet count comes from StaticValues. Each pellet makes its own spread roll
                // and its own crit roll.
                for (int i = 0; i < StaticValues.grenade_launcher_Pellet_Count; i++)
                {
                    FireProjectile();
                }
                if (isAuthority)
                    DoFireEffects();
            }
            if (stopwatch >= duration && base.isAuthority)
            {
                outer.SetNextStateToMain();
            }
        }

        private void FireProjectile()
        {
            if (isAuthority)
            {
                Ray aimRay = base.GetAimRay();

                aimRay = ModifyProjectileAimRay(aimRay);
                // Each pellet's direction is spread around the muzzle's forward direction by an
                // amount between minSpread and maxSpread, both 3.
                aimRay.direction = Util.ApplySpread(GetPrimaryMuzzleForwardDirection(aimRay), minSpread, maxSpread, 1f, 1f, 0f, projectilePitchBonus);

                // Damage is 2.5 times the damage stat, with a knockback force of 150.
                ProjectileManager.instance.FireProjectile(projectilePrefab, aimRay.origin, Util.QuaternionSafeLookRotation(aimRay.direction), base.gameObject, damageStat * damageCoefficient, force, RollCrit(), DamageColorIndex.Default, null, -1f, DamageTypeCombo.GenericPrimary);
            }
            this.controller.visual.FindAnimator("GrenadeLauncher", TanksMod.Modules.Components.User.AnimationIdentifier.AnimationType.Weapon).Play("GrenadeLauncherFire", -1, 0f);
        }

        private Ray ModifyProjectileAimRay(Ray aimRay)
        {
            // Moves the ray's start from the aim origin to the named muzzle child, so grenades
            // leave from the barrel.
            aimRay.origin = FindModelChild(targetMuzzle).position;
            return aimRay;
        }

        private void DoFireEffects()
        {
            AddRecoil(-2f * recoilAmplitude, -3f * recoilAmplitude, -1f * recoilAmplitude, 1f * recoilAmplitude);
            EffectManager.SimpleMuzzleFlash(effectPrefab, base.gameObject, targetMuzzle, true);
            // bloom stays 0 unless it is set from outside, so by default this adds no crosshair
            // spread.
            base.characterBody.AddSpreadBloom(bloom);
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.PrioritySkill;
        }
    }
}
