/*
 * Launches micro missiles as a primary skill. On the first tick it picks a muzzle name from the
 * remaining primary stock and fires a central missile. When the body holds at least one
 * MoreMissile item it also fires two spread missiles, then applies recoil and bloom. Because
 * baseDuration is 0, the authority client returns to the main state on that same tick. Missile
 * creation and the launch sound are limited to the authority client.
 */
using EntityStates;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._PRIMARY
{
    internal class MicroMissleLauncher : BasicSkillBase
    {
        private GameObject effectPrefab = Assets.microMissleSmokeInitialEffect;

        private GameObject projectilePrefab = Projectiles.microMisslePrefab;

        private float damageCoefficient = 10f;

        private float force;

        private float baseDuration = 0f;

        private string attackSoundString;

        private float recoilAmplitude = 0.3f;

        private string targetMuzzle = "SmallGunMuzzle0";

        private float projectilePitchBonus;

        private float baseDelayBeforeFiringProjectile;

        private float bloom = 1.5f;

        protected float stopwatch;
        protected float duration;
        protected float delayBeforeFiringProjectile;
        protected bool firedProjectile;

        public override void OnEnter()
        {
            base.OnEnter();
            stopwatch = 0f;
            duration = baseDuration / attackSpeedStat;
            delayBeforeFiringProjectile = baseDelayBeforeFiringProjectile / attackSpeedStat;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            stopwatch += Time.fixedDeltaTime;
            if (stopwatch >= delayBeforeFiringProjectile && !firedProjectile)
            {
                // A stock of 2 or more gives muzzle 0, exactly 1 gives muzzle 1, and 0 keeps the
                // previous name.
                if (base.skillLocator.primary.stock >= 2)
                {
                    targetMuzzle = "SmallGunMuzzle0";
                }
                if (base.skillLocator.primary.stock == 1)
                {
                    targetMuzzle = "SmallGunMuzzle1";
                }
                firedProjectile = true;
                // Any count of at least 1 adds exactly two extra spread missiles. Higher counts
                // raise the damage of those two missiles rather than their number.
                int moreMissleCount = base.characterBody.inventory.GetItemCount(RoR2.DLC1Content.Items.MoreMissile);
                if (moreMissleCount >= 1)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        FireProjectile(1f, 2f, moreMissleCount);
                    }
                }
                // The central missile always fires with no spread and passes a count of 0, so it
                // never gets bonus damage.
                FireProjectile(0f, 0f, 0);
                DoFireEffects();
            }
            if (stopwatch >= duration && base.isAuthority)
            {
                outer.SetNextStateToMain();
            }
        }

        protected virtual void FireProjectile(float minSpread, float maxSpread, int missleCount)
        {
            if (isAuthority)
            {
                Ray aimRay = base.GetAimRay();

                aimRay = ModifyProjectileAimRay(aimRay);
                aimRay.direction = Util.ApplySpread(GetPrimaryMuzzleForwardDirection(aimRay), minSpread, maxSpread, 1f, 1f, 0f, projectilePitchBonus);

                float bonusDamage = 0;
                if (missleCount > 1)
                {
                    // Each stack past the first adds half the damage stat. With damageStat 12 and
                    // 3 stacks the bonus is 6 × 2 = 12, so an extra missile deals 12 × 10 + 12 =
                    // 132, while the central one deals 120.
                    bonusDamage = damageStat / 2 * (missleCount - 1);
                }
                float damage = damageStat * damageCoefficient + bonusDamage;

                // Missiles spawn at the primary muzzle's position rather than the aim ray's
                // origin. Only the direction comes from the spread ray.
                ProjectileManager.instance.FireProjectile(projectilePrefab, GetPrimaryMuzzle().position, Util.QuaternionSafeLookRotation(aimRay.direction), base.gameObject, damage, force, RollCrit(), DamageColorIndex.Default, null, -1f, DamageTypeCombo.GenericPrimary);
            }
        }

        protected virtual Ray ModifyProjectileAimRay(Ray aimRay)
        {
            return aimRay;
        }

        protected virtual void DoFireEffects()
        {
            if (isAuthority)
                EffectManager.SimpleSoundEffect(Sounds.microMissileLauncher.index, transform.position, true);
            // Recoil and bloom run on every client; only the sound is restricted to the authority
            // client.
            AddRecoil(-2f * recoilAmplitude, -3f * recoilAmplitude, -1f * recoilAmplitude, 1f * recoilAmplitude);
            base.characterBody.AddSpreadBloom(bloom);
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.PrioritySkill;
        }
    }
}
