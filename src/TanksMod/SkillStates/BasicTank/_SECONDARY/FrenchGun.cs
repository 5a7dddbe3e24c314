/*
 * Fires a hitscan bullet as a secondary skill. OnEnter scales the duration and firing delay by
 * attack speed. FixedUpdate fires numberOfBullets bullets once the delay has passed, and the
 * authority returns to the main state after the duration. Each shot builds a fresh BulletAttack
 * aimed along the turret's main gun forward plus half the spread aim ray, fires it, then plays the
 * sound, recoil and muzzle flash.
 */
using EntityStates;
using RoR2;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE;
using TanksMod.SkillStates.BasicTank._PRIMARY;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY
{
    public class FrenchGun : BasicSkillBase
    {
        // Gun Effect Assets
        public GameObject effectPrefab = Assets.frenchGunFireEffect;

        // Attack Variables
        public float damageCoefficient = 5.5f;
        public float force = 1000f;
        public float minSpread = 0.1f;
        public float maxSpread = 3f;
        public string attackSoundString;
        public float projectilePitchBonus;
        public float baseDelayBeforeFiringProjectile;
        /// <summary>
        /// This is never assigned here, so it defaults to 0 and each shot adds that much spread
        /// bloom.
        /// </summary>
        public float spreadBloom;

        public float baseDuration = 0.25f;
        public float recoilAmplitude = 0.1f;

        public string targetMuzzle = "CannonMuzzle0";
        public int numberOfBullets = 1;

        protected float stopwatch;
        protected float duration;
        protected float delayBeforeFiringProjectile;

        protected bool firedProjectile;

        private BulletAttack attack;

        public override void OnEnter()
        {

            base.OnEnter();
            this.stopwatch = 0f;
            // At attack speed 2 the duration is 0.25 / 2 = 0.125 s; the delay base defaults to 0,
            // so the bullet fires on the first tick.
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
            // firedProjectile limits firing to once per entry into the state.
            if (this.stopwatch >= this.delayBeforeFiringProjectile && !this.firedProjectile)
            {
                for (int j = 0; j < this.numberOfBullets; j++)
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

        protected virtual void FireProjectile()
        {
            if (base.isAuthority)
            {
                Ray aimRay = base.GetAimRay();

                aimRay = ModifyProjectileAimRay(aimRay);

                // The aim ray gets its own spread here; the BulletAttack below receives the same
                // spread range again, scaled by its pitch and yaw scales of 0.25.
                aimRay.direction = Util.ApplySpread(aimRay.direction, this.minSpread, this.maxSpread, 1f, 1f, 0f, this.projectilePitchBonus);

                base.characterBody.AddSpreadBloom(spreadBloom);

                Vector3 armForward = this.controller.config.currentActiveTurret.mainGun.transform.forward;
                this.attack = new BulletAttack();
                attack.bulletCount = 1u;
                // The gun forward has full weight and the aim direction half weight; for example,
                // forward (0,0,1) and aim (1,0,0) give (0.5,0,1).
                attack.aimVector = armForward + aimRay.direction * 0.5f;
                attack.origin = aimRay.origin;
                // Damage uses the body's damage directly: a 5.5 coefficient at 20 damage gives
                // 110.
                attack.damage = this.damageCoefficient * base.characterBody.damage;
                attack.damageColorIndex = DamageColorIndex.Default;
                attack.damageType = DamageType.Generic;
                attack.falloffModel = BulletAttack.FalloffModel.DefaultBullet;
                attack.maxDistance = 1000f;
                attack.force = this.force;
                attack.hitMask = LayerIndex.CommonMasks.bullet;
                attack.minSpread = this.minSpread;
                attack.maxSpread = this.maxSpread;
                attack.isCrit = base.RollCrit();
                attack.owner = base.gameObject;
                attack.muzzleName = "FrenchGunMuzzle";
                // Each hit uses a proc coefficient of 10 and a 0.75 bullet radius. The stopper
                // mask matches the hit mask, so the bullet stops at the first thing it strikes on
                // that mask.
                attack.smartCollision = false;
                attack.procChainMask = default;
                attack.procCoefficient = 10f;
                attack.radius = 0.75f;
                attack.sniper = false;
                attack.stopperMask = LayerIndex.CommonMasks.bullet;

                attack.weapon = null;
                attack.tracerEffectPrefab = MachineGun.tracerEffectPrefab;
                attack.spreadPitchScale = 0.25f;
                attack.spreadYawScale = 0.25f;
                attack.queryTriggerInteraction = QueryTriggerInteraction.UseGlobal;
                attack.hitEffectPrefab = EntityStates.Commando.CommandoWeapon.FirePistol2.hitEffectPrefab;

                // damageType was set to Generic above, and here its damage source is tagged as
                // Secondary.
                attack.damageType.damageSource = DamageSource.Secondary;

                attack.Fire();

                DoFireEffects();
            }
        }

        // Added for modding purposes

        protected virtual Ray ModifyProjectileAimRay(Ray aimRay)
        {
            return aimRay;
        }

        protected virtual void DoFireEffects()
        {
            EffectManager.SimpleSoundEffect(Sounds.frenchGunSound.index, base.transform.position, true);

            // At recoilAmplitude 0.1 the vertical kick falls between -0.2 and -0.3 and the
            // horizontal kick between -0.1 and 0.1.
            base.AddRecoil(-2f * this.recoilAmplitude, -3f * this.recoilAmplitude, -1f * this.recoilAmplitude, 1f * this.recoilAmplitude);

            EffectManager.SimpleMuzzleFlash(this.effectPrefab, base.gameObject, targetMuzzle, true);
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.PrioritySkill;
        }
    }
}
