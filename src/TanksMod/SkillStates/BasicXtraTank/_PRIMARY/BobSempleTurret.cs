using RoR2;
using EntityStates;
using UnityEngine;
using TanksMod.SkillStates.BasicTank._PRIMARY;
using TanksMod.SkillStates.BasicTank._BASE;
using static UnityEngine.UI.GridLayoutGroup;

namespace TanksMod.SkillStates.BasicXtraTank._PRIMARY {
	public class BobSempleTurret : SkillStates.BasicTank._BASE.BasicSkillBase {
		public string attackSoundString;
		public float projectilePitchBonus;
		public float baseDelayBeforeFiringProjectile;
		public float spreadBloom;

		public GameObject effectPrefab = Modules.Assets.frenchGunFireEffect;
		public float damageCoefficient = 2f;
		public float force = 1000f;
		public float minSpread = 0f;
		public float maxSpread = 2f;
		public float baseDuration = 0.3f;
		public float recoilAmplitude = 0.1f;
		public string targetMuzzle = "SmallGunMuzzle0";
		public int numberOfBullets = 1;

		protected float duration;
		protected float delayBeforeFiringProjectile;

		// This checks whether our skill has successfully fired its projectile yet or not.
		// Without this check, every skill would continuously fire projectiles while active.
		protected bool firedProjectile;

		// Called when the player first presses down the input, similar to other override methods
		// This basically just defines a bunch of variables ahead of time so we can change/tweak them easily.
		public override void OnEnter() {
			base.OnEnter();
			this.duration = baseDuration / this.attackSpeedStat;
			this.delayBeforeFiringProjectile = this.baseDelayBeforeFiringProjectile / this.attackSpeedStat;
		}

		// Called every fixed update. Fires the projectile once we pass the specified point in the animation of the skill.
		public override void FixedUpdate() {
			base.FixedUpdate();

			// Check if we've fired before and are currently past the point in the animation where the projectile should come out.
			if (base.fixedAge >= this.delayBeforeFiringProjectile && !this.firedProjectile && !controller.disableOriginalSkills) {
				// run our actual projectile code, which is in this same class below
				this.FireProjectile();
				this.firedProjectile = true;
			}

			// Is the skill finished?
			if (base.fixedAge >= this.duration && base.isAuthority) {
				this.outer.SetNextStateToMain();
			}
		}

		// The actual meat of the skill, where we define what happens when it fires a projectile.
		protected virtual void FireProjectile() {
			if (base.isAuthority) {
				Ray aimRay = base.GetAimRay();
				aimRay = ModifyProjectileAimRay(aimRay);
				aimRay.direction = Util.ApplySpread(aimRay.direction, this.minSpread, this.maxSpread, 1f, 1f, 0f, this.projectilePitchBonus);
				base.characterBody.AddSpreadBloom(this.spreadBloom);

				Vector3 gunDirection = GetPrimaryMuzzleForwardDirection(aimRay);

				new BulletAttack {
					bulletCount = (uint) this.numberOfBullets,
					aimVector = gunDirection + (aimRay.direction * 0.5f),
					origin = aimRay.origin,
					damage = this.damageCoefficient * base.characterBody.damage,
					damageColorIndex = DamageColorIndex.Default,
					damageType = DamageType.Generic,
					falloffModel = BulletAttack.FalloffModel.DefaultBullet,
					maxDistance = 1000f,
					force = this.force,
					hitMask = LayerIndex.CommonMasks.bullet,
					minSpread = this.minSpread,
					maxSpread = this.maxSpread,
					isCrit = base.RollCrit(),
					owner = base.gameObject,
					muzzleName = targetMuzzle,
					smartCollision = false,
					procChainMask = default,
					procCoefficient = 1f,
					radius = 0.75f,
					sniper = false,
					stopperMask = LayerIndex.CommonMasks.bullet,
					weapon = null,
					tracerEffectPrefab = MachineGun.tracerEffectPrefab,
					spreadPitchScale = 0.25f,
					spreadYawScale = 0.25f,
					queryTriggerInteraction = QueryTriggerInteraction.UseGlobal,
					hitEffectPrefab = EntityStates.Commando.CommandoWeapon.FirePistol2.hitEffectPrefab,
				}.Fire();

				this.DoFireEffects();
			}
		}

		protected virtual Ray ModifyProjectileAimRay(Ray aimRay) {
			return aimRay;
		}

		// Clientside effects, do that here
		protected virtual void DoFireEffects() {
			EffectManager.SimpleSoundEffect(Modules.Sounds.frenchGunSound.index, base.transform.position, true);
			base.AddRecoil(-2f * this.recoilAmplitude, -3f * this.recoilAmplitude, -1f * this.recoilAmplitude, 1f * this.recoilAmplitude);
			EffectManager.SimpleMuzzleFlash(this.effectPrefab, base.gameObject, this.targetMuzzle, true);
		}

		// Most of the time you can probably leave this be
		public override InterruptPriority GetMinimumInterruptPriority() {
			return InterruptPriority.PrioritySkill;
		}
	}
}
