/*
 * Fires a single high-damage hitscan cannon shell after an optional delay, then returns to the
 * main state when the attack-speed-scaled duration ends. The shot's spread grows with how fast the
 * body is moving. Its damage adds a bonus from the body's crit chance on top of damageCoefficient.
 * Only the authority builds the bullet and plays the sound, while every instance applies the
 * visual recoil and muzzle flash. Subclasses can override the aim ray, the firing and the effects.
 */
using EntityStates;
using R2API.Networking.Interfaces;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using UnityEngine.Networking;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.PiercingCannon
{
	class ShootPiercingCannonHitScan : BasicSkillBase
	{
		public GameObject effectPrefab = Assets.tSixtyTwoCannonFireEffect;
		public float damageCoefficient = 35f;
		public float force = 1000f;
		public float spread = 0f;
		public float baseDuration = 0.25f;

		public float recoilAmplitude = 10f;
		public string targetMuzzle = "CannonMuzzle0";
		public float baseDelayBeforeFiringProjectile;

		public float spreadBloom;

		protected float stopwatch;
		protected float duration;
		protected float delayBeforeFiringProjectile;
		protected bool firedProjectile;

		public override void OnEnter()
		{
			base.OnEnter();
			stopwatch = 0f;
			// Both timings shrink with attack speed. At attack speed 2, the 0.25-second duration
			// becomes 0.125.
			duration = baseDuration / attackSpeedStat;
			delayBeforeFiringProjectile = baseDelayBeforeFiringProjectile / attackSpeedStat;
		}

		public override void FixedUpdate()
		{
			base.FixedUpdate();
			this.stopwatch += Time.fixedDeltaTime;

			// The flag ensures exactly one shot per state. With the default delay of 0, it fires
			// on the first tick.
			if (stopwatch >= delayBeforeFiringProjectile && !firedProjectile)
			{
				FireProjectile();
				firedProjectile = true;
			}

			if (stopwatch >= duration && base.isAuthority)
			{
				this.outer.SetNextStateToMain();
			}
		}

		protected virtual void FireProjectile()
		{
			// Spread equals half the current speed, so moving at 10 units per second gives a
			// spread of 5. A standing tank shoots with no spread.
			this.spread = base.characterMotor.velocity.magnitude / 2f;

			Ray aimRay = base.GetAimRay();
			aimRay = ModifyProjectileAimRay(aimRay);

			// The same spread value is applied twice: once to the aim direction here, and again as
			// the bullet's own min and max spread.
			aimRay.direction = Util.ApplySpread(aimRay.direction, spread, spread, 1f, 1f, 0, 0f);

			if (base.isAuthority)
			{
				base.characterBody.AddSpreadBloom(this.spreadBloom);

				Vector3 gunForward = controller.config.currentActiveTurret.mainGun.transform.forward;

				new BulletAttack
				{
					bulletCount = 1U,
					aimVector = gunForward + aimRay.direction * 0.5f,
					origin = aimRay.origin,
					damage = damageStat * (this.damageCoefficient + base.characterBody.crit / 10f),
					damageColorIndex = DamageColorIndex.Default,
					damageType = DamageType.Generic,
					falloffModel = BulletAttack.FalloffModel.None,
					maxDistance = 1000f,
					force = force,
					hitMask = LayerIndex.CommonMasks.bullet,
					minSpread = spread,
					maxSpread = spread,
					isCrit = base.RollCrit(),
					owner = base.gameObject,
					muzzleName = "CannonMuzzle0",
					smartCollision = false,
					procChainMask = default(ProcChainMask),
					procCoefficient = 1f,
					radius = 0.75f,
					sniper = true,
					stopperMask = LayerIndex.CommonMasks.bullet,
					weapon = null,
					tracerEffectPrefab = null,
					spreadPitchScale = 1f,
					spreadYawScale = 1f,
					queryTriggerInteraction = QueryTriggerInteraction.UseGlobal,
					hitEffectPrefab = Modules.Assets.cannonImpactExplosion
				}.Fire();

				EffectManager.SimpleSoundEffect(Sounds.piercingCannonSound.index, base.transform.position, true);
			}

			// Recoil
			controller.visual.AddForceToWeight(-GetMainGunDirection(aimRay) * 10f);

			DoFireEffects();
		}

		protected virtual Ray ModifyProjectileAimRay(Ray aimRay)
		{
			return aimRay;
		}

		protected virtual void DoFireEffects()
		{
			base.AddRecoil(-2f * this.recoilAmplitude, -3f * this.recoilAmplitude, -1f * this.recoilAmplitude, 1f * this.recoilAmplitude);
			EffectManager.SimpleMuzzleFlash(effectPrefab, base.gameObject, targetMuzzle, true);
		}

		public override InterruptPriority GetMinimumInterruptPriority()
		{
			return InterruptPriority.PrioritySkill;
		}
	}
}
