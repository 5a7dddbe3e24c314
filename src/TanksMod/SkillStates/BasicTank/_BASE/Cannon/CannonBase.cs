/*
 * Abstract state that fires one cannon projectile, configured by subclasses overriding the virtual
 * properties. OnEnter scales the duration and firing delay by attack speed and captures the aim
 * ray once with spread applied, so the shot goes in the direction aimed at entry. FixedUpdate
 * tracks the interclip reload value for round-based turrets, fires once after the delay unless a
 * subclass takes over with customFixedUpdate, and returns to main after the duration on the
 * authority. The FireProjectile overloads pass control from a skill-type switch, to a muzzle and
 * direction choice, to the actual spawn with recoil, bloom, knockback, sound and muzzle effect.
 */
using EntityStates;
using RoR2;
using RoR2.Projectile;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules.Components.BasicTank;

namespace TanksMod.SkillStates.BasicTank._BASE.Cannon
{
    public abstract class CannonBase : BasicSkillBase
    {
        #region changeable parameters
        //virtuals
        public virtual GameObject effectPrefab { get; } = null;
        public virtual float effectScaleMultiplier { get; } = 1f;
        /// <summary>
        /// The private setter lets OnEnter restore the default prefab when the value is null.
        /// </summary>
        public virtual GameObject projectilePrefab { get; private set; } = TanksMod.Modules.Projectiles.cannonProjectilePrefab;
        public virtual float damageCoefficient { get; set; } = 10f;
        public virtual DamageType damageType { get; } = DamageType.Generic;
        public virtual bool forceCrit { get; } = false;
        public virtual float force { get; } = 0f;
        public virtual float minSpread { get; } = 0f;
        public virtual float maxSpread { get; } = 2f;
        /// <summary>
        /// For round-based turrets, OnEnter overwrites this with the turret's roundsInterReload.
        /// </summary>
        public virtual float baseDuration { get; private set; } = 0.25f;
        public virtual float recoilAmplitude { get; } = 1f;
        public virtual float projectilePitchBonus { get; } = 0f;
        public virtual float baseDelayBeforeFiringProjectile { get; } = 0f;
        public virtual float spreadBloom { get; } = 1f;
        public virtual float characterKnockbackForce { get; } = 1f;
        public virtual float bodyKnockbackForce { get; } = 10f;
        public virtual bool preventBeingDisabled { get; } = false;
        public virtual bool dontDoFireEffect { get; } = false;
        public virtual bool dontPlaySoundEffect { get; } = false;
        public virtual bool useEffectScaleOnEffectInstance { get; } = false;
        public virtual bool customFixedUpdate { get; } = false;
        public virtual NetworkSoundEventDef sound { get; } = Modules.Sounds.mainCannonSound;
        public enum SkillTypeOverride
        {
            Primary,
            Secondary,
            Utility,
            Special
        }
        /// <summary>
        /// With Utility or Special, the parameterless FireProjectile does nothing, so those
        /// subclasses must call a muzzle overload themselves.
        /// </summary>
        public virtual SkillTypeOverride useSkillTypeOverride { get; } = SkillTypeOverride.Secondary;
        public virtual bool isDamageEffectedByRoundBasedTurrets { get; set; } = true;
        public virtual Transform targetMuzzle { get; set; }
        #endregion

        #region unchangeable parameters
        /// <summary>
        /// Re-rolled every fixed update; the shot uses whatever roll was made in the tick it fires.
        /// </summary>
        private bool crit;
        protected float duration;
        protected float delayBeforeFiringProjectile;
        protected bool firedProjectile;

        public Ray aimRay;
        #endregion

        public override void OnEnter()
        {
            if (projectilePrefab == null) projectilePrefab = Modules.Projectiles.cannonProjectilePrefab;
            
            base.OnEnter();

            // This runs before the duration is computed. For example, roundsInterReload 0.5 at
            // attack speed 2 gives a duration of 0.25.
            if (isDamageEffectedByRoundBasedTurrets && GetMainTurret() && GetMainTurret().hasRounds) baseDuration = GetMainTurret().roundsInterReload;

            // For example, the default 0.25 at attack speed 1.25 gives 0.2 seconds.
            duration = baseDuration / attackSpeedStat;
            delayBeforeFiringProjectile = baseDelayBeforeFiringProjectile / attackSpeedStat;

            aimRay = GetAimRay();
            aimRay = ModifyProjectileAimRay(aimRay);

            // Spread is applied once here, so every later use of aimRay in this state shares the
            // same spread direction.
            aimRay.direction = Util.ApplySpread(aimRay.direction, minSpread, maxSpread, 1f, 1f, 0f, projectilePitchBonus);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (isDamageEffectedByRoundBasedTurrets && GetMainTurret() && GetMainTurret().hasRounds)
            {
                // Scaled time since entry, capped at roundsInterReload, and zeroed when the
                // secondary has no stock. For example, 0.2 s at attack speed 1.5 gives 0.3, which
                // stays below a 0.5 cap.
                controller.currentInterclipReloadTime = base.fixedAge * attackSpeedStat;
                if (controller.currentInterclipReloadTime >= GetMainTurret().roundsInterReload) controller.currentInterclipReloadTime = GetMainTurret().roundsInterReload;
                if (!(skillLocator.secondary.stock > 0)) controller.currentInterclipReloadTime = 0;
            }
            
            if (forceCrit) crit = true;
            else crit = RollCrit();

            if (!customFixedUpdate)
            {
                if (!preventBeingDisabled)
                {
                    // disableOriginalSkills blocks the shot unless preventBeingDisabled is set.
                    // While blocked, firedProjectile stays false and the shot is retried each tick
                    // until the duration ends.
                    if (fixedAge >= delayBeforeFiringProjectile && !firedProjectile && !controller.disableOriginalSkills)
                    {
                        FireProjectile();

                        firedProjectile = true;
                    }
                }
                else
                {
                    if (fixedAge >= delayBeforeFiringProjectile && !firedProjectile)
                    {
                        FireProjectile();

                        firedProjectile = true;
                    }
                }
            }
            
            // Only the authority leaves the state; other instances follow the network state
            // change.
            if (fixedAge >= duration && isAuthority)
            {
                outer.SetNextStateToMain();
            }
        }

        //----------------------FUNCTIONS---------------------------
        #region projectile related
        public virtual void FireProjectile()
        {
            FireProjectile(true);
        }

        public virtual void FireProjectile(bool playSoundEffect)
        {
            switch (useSkillTypeOverride)
            {
                case SkillTypeOverride.Primary:
                    // The primary's muzzle is cached in targetMuzzle the first time. Its direction
                    // always uses muzzle index 0.
                    if (targetMuzzle == null) targetMuzzle = FindModelChild("SmallGunMuzzle0");
                    FireProjectile(targetMuzzle, GetPrimaryMuzzleForwardDirection(aimRay), DamageTypeCombo.GenericPrimary, playSoundEffect);
                    break;
                case SkillTypeOverride.Secondary:
                    // Without an explicit muzzle, this throws if the tank has no main gun.
                    if (targetMuzzle == null) FireProjectile(GetMainGun().transform, GetMainGunDirection(aimRay), playSoundEffect);
                    else FireProjectile(targetMuzzle, GetMainGunDirection(aimRay), playSoundEffect);
                    break;
                case SkillTypeOverride.Utility:
                    break;
                case SkillTypeOverride.Special:
                    break;
            }
        }
        public virtual void FireProjectile(Transform muzzle, Vector3 aimDirection, bool playSoundEffect = true)
        {
            FireProjectile(muzzle, aimDirection, DamageTypeCombo.GenericSecondary, playSoundEffect);   
        }

        public virtual void FireProjectile(Transform muzzle, Vector3 aimDirection, DamageTypeCombo comboType, bool playSoundEffect = true)
        {
            //for some reason damage needs to be divied
            float projectileDamageCoef = damageCoefficient;
            // Turrets with rounds split the damage across the clip. For example, a coefficient of
            // 10 with 4 base rounds gives (10 - 1) / 4 = 2.25 per shot.
            if (isDamageEffectedByRoundBasedTurrets && GetMainTurret() && GetMainTurret().hasRounds) projectileDamageCoef = (damageCoefficient - 1) / GetMainTurret().baseRounds;
            
            if (isAuthority)
            {
                // A null muzzle skips the shot, recoil, bloom and knockback, but the weight force
                // below still applies.
                if (muzzle == null) return;

                // Negative vertical arguments and symmetric horizontal ones, all scaled by
                // recoilAmplitude.
                AddRecoil(-2f * recoilAmplitude, -3f * recoilAmplitude, -1f * recoilAmplitude, 1f * recoilAmplitude);

                FireProjectileInfo fireProjectileInfo = new FireProjectileInfo()
                {
                    projectilePrefab = projectilePrefab,
                    position = muzzle.position,
                    rotation = Util.QuaternionSafeLookRotation(aimDirection, Vector3.up),
                    owner = gameObject,
                    damage = damageStat * projectileDamageCoef,
                    force = force,
                    crit = crit,
                    damageColorIndex = DamageColorIndex.Default,
                    target = null,
                    speedOverride = -1f,
                    fuseOverride = -1f,
                    damageTypeOverride = damageType | comboType,
                };
                
                ProjectileManager.instance.FireProjectile(fireProjectileInfo);
                characterBody.AddSpreadBloom(spreadBloom);
                // Pushes the body opposite to the shot, scaled by characterKnockbackForce.
                characterMotor.velocity -= aimDirection * characterKnockbackForce;
                
                if (!dontPlaySoundEffect & playSoundEffect) EffectManager.SimpleSoundEffect(sound.index, gameObject.transform.position, true);

                if(!dontDoFireEffect)
                {
                    // The effect muzzle follows the skill type, not the firing muzzle. Only
                    // Utility uses the muzzle passed in, and primary and special always use index
                    // 0.
                    switch (useSkillTypeOverride)
                    {
                        case SkillTypeOverride.Primary:
                            if (GetPrimaryMuzzle()) DoFireEffects(GetPrimaryMuzzle());
                            break;
                        case SkillTypeOverride.Secondary:
                            if (GetSecondaryMuzzle()) DoFireEffects(GetSecondaryMuzzle());
                            break;
                        case SkillTypeOverride.Utility:
                            if (muzzle) DoFireEffects(muzzle);
                            break;
                        case SkillTypeOverride.Special:
                            if (GetSpecialMuzzle()) DoFireEffects(GetSpecialMuzzle());
                            break;
                        default:
                            break;
                    }
                }
            }

            // Runs outside the authority check, so every instance applies the visual weight shift.
            controller.visual.AddForceToWeight(-aimDirection * bodyKnockbackForce);//weight application
        }

        protected virtual Ray ModifyProjectileAimRay(Ray aimRay)
        {
            return aimRay;
        }

        public virtual void DoFireEffects()
        {
            DoFireEffects(GetSecondaryMuzzle());
        }

        public virtual void DoFireEffects(Transform targetMuzzle)
        {
            // With no effect prefab, the default cannon effect is used with the scale multiplier.
            // A custom prefab gets the scale only when useEffectScaleOnEffectInstance is set.
            if (!effectPrefab)
            {
                EffectManager.SpawnEffect(Modules.Assets.cannonFireEffect, new EffectData
                {
                    origin = targetMuzzle.position,
                    rotation = targetMuzzle.rotation,
                    scale = effectScaleMultiplier,
                }, true);
            }
            else
            {
                if (useEffectScaleOnEffectInstance)
                {
                    EffectManager.SpawnEffect(effectPrefab, new EffectData
                    {
                        origin = targetMuzzle.position,
                        rotation = targetMuzzle.rotation,
                        scale = effectScaleMultiplier,
                    }, true);
                }
                else EffectManager.SimpleEffect(effectPrefab, targetMuzzle.position, targetMuzzle.rotation, true);
            }
        }
        #endregion

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            // Other skills of lower priority cannot interrupt a shot in progress.
            return InterruptPriority.PrioritySkill;
        }
    }
}
