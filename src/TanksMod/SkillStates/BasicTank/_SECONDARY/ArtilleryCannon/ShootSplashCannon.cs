/*
 * Fires the artillery shell after the aim state ends. OnEnter scales the duration and firing delay
 * by attack speed. FixedUpdate fires numberOfBullets projectiles once the delay has passed, and
 * the authority returns to the main state when the duration elapses. Because both base values
 * default to 0, the shell fires and the state ends on the first tick. Each shot mixes the turret's
 * main gun forward with the spread aim ray and spawns at the turret's position.
 */
using EntityStates;
using EntityStates.Toolbot;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.ArtilleryCannon
{
    internal class ShootSplashCannon : BasicSkillBase
    {
        // Splash Effect Assets
        public GameObject projectilePrefab = Projectiles.cannonMKIIProjectilePrefab;

        // Attack Variables
        public float damageCoefficient = 22f;
        public GameObject effectPrefab = Assets.tank02CannonFireEffect;
        public float force = 3000f;
        public float minSpread = 0f;
        public float maxSpread = 1.5f;
        public float baseDuration = 0f;
        public float recoilAmplitude = 1f;
        public string targetMuzzle = "CannonMuzzle0";
        public string attackSoundString;
        public float projectilePitchBonus;
        public float baseDelayBeforeFiringProjectile;
        public float bloom = 3f;
        public int numberOfBullets = 1;

        protected float stopwatch;
        protected float duration;
        protected float delayBeforeFiringProjectile;

        protected bool firedProjectile;
        private AimStunDrone goodState;

        public override void OnEnter()
        {
            base.OnEnter();
            this.stopwatch = 0f;
            // Both values are divided by attack speed; with the default bases of 0, they stay 0 at
            // any speed.
            this.duration = this.baseDuration / this.attackSpeedStat;
            this.delayBeforeFiringProjectile = this.baseDelayBeforeFiringProjectile / this.attackSpeedStat;
        }

        public override void OnExit()
        {
            base.OnExit();
        }
        public override void FixedUpdate()
        {
            base.FixedUpdate();
            this.stopwatch += Time.fixedDeltaTime;
            // firedProjectile limits the volley to one per entry into the state; with
            // numberOfBullets at 1, exactly one shell leaves.
            if (this.stopwatch >= this.delayBeforeFiringProjectile && !this.firedProjectile)
            {
                for (int i = 0; i < this.numberOfBullets; i++)
                {
                    this.FireProjectile();
                }
                this.firedProjectile = true;
            }
            if (this.stopwatch >= this.duration && base.isAuthority)
            {
                this.outer.SetNextStateToMain();
            }
        }
        protected void FireProjectile()
        {
            if (base.isAuthority)
            {
                Ray aimRay = base.GetAimRay();

                aimRay = ModifyProjectileAimRay(aimRay);

                // Spread is rolled on the aim ray before it is blended with the gun forward.
                aimRay.direction = Util.ApplySpread(aimRay.direction, this.minSpread, this.maxSpread, 1f, 1f, 0f, this.projectilePitchBonus);

                // Below, the gun forward is added at full weight and the aim direction is scaled
                // by splashCannonDirectionGraceConeFactor, so that factor sets how far the shell
                // may turn away from the barrel toward the crosshair.
                Vector3 armForward = this.controller.config.currentActiveTurret.mainGun.transform.forward;

                // Fire Projectile

                FireProjectileInfo info = new FireProjectileInfo
                {
                    projectilePrefab = this.projectilePrefab,
                    position = this.controller.config.currentActiveTurret.transform.position,
                    rotation = Util.QuaternionSafeLookRotation(armForward + aimRay.direction * StaticValues.splashCannonDirectionGraceConeFactor),
                    owner = base.gameObject,
                    damage = this.damageStat * this.damageCoefficient,
                    force = this.force,
                    crit = base.RollCrit(),
                    damageColorIndex = DamageColorIndex.Default,
                    target = null,
                    speedOverride = -1f,
                    fuseOverride = -1f,
                    damageTypeOverride = DamageTypeCombo.GenericSecondary,

                };

                // Damage is damageStat × 22; at damageStat 12 that is 264.
                ProjectileManager.instance.FireProjectile(info);

                EffectManager.SimpleSoundEffect(Sounds.mkIICannonSound.index, base.transform.position, true);

                // Fire effects

                DoFireEffects();
            }
        }

        // Added for modding purposes

        protected virtual Ray ModifyProjectileAimRay(Ray aimRay)
        {
            return aimRay;
        }

        protected  void DoFireEffects() {

            // At recoilAmplitude 1 the vertical kick falls between -2 and -3 and the horizontal
            // kick between -1 and 1.
            base.AddRecoil(-2f * this.recoilAmplitude, -3f * this.recoilAmplitude, -1f * this.recoilAmplitude, 1f * this.recoilAmplitude);

            EffectManager.SimpleMuzzleFlash(effectPrefab, base.gameObject, targetMuzzle, true);

            // Bloom widens later spread; the default of 3 is added on every shot.
            base.characterBody.AddSpreadBloom(bloom);
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            // PrioritySkill means only interrupts of that priority or higher can cut the shot
            // short.
            return InterruptPriority.PrioritySkill;
        }
    }
}
