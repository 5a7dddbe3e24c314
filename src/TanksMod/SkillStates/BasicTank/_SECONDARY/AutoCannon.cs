/*
 * A secondary cannon built on CannonBase. It overrides the tuning values and sets
 * customFixedUpdate, then fires on its own in FixedUpdate. On the authority's first tick it checks
 * the secondary stock: with stock left it fires the normal shot, and at zero stock it fires a
 * stronger last shell. The last shell uses its own prefab, double damage, a charged sound and the
 * secondary muzzle, and it pushes the body and the tank's visual model backward.
 */
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE;
using TanksMod.SkillStates.BasicTank._BASE.Cannon;
using TanksMod.States.Tank;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY
{
    class AutoCannon : CannonBase
    {
        public override float bodyKnockbackForce => 2.5f;
        public override GameObject effectPrefab => Assets.cromwellCannonFireEffect;
        public override GameObject projectilePrefab => Projectiles.autoCannonProjectilePrefab;
        public override float damageCoefficient => 20;
        public override float baseDuration => 0.5f;
        public override float effectScaleMultiplier => 0.8f;
        public override RoR2.NetworkSoundEventDef sound => Sounds.autoCannonFireSound;

        public override bool customFixedUpdate => true;

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (base.isAuthority)
            {
                if (!firedProjectile)
                {
                    // A stock of exactly zero picks the power shot; any other value fires the
                    // normal projectile.
                    if (base.skillLocator.secondary.stock == 0)
                        FirePowerProjectile();
                    else
                        FireProjectile();
                    firedProjectile = true;
                }
            }
        }

        public virtual void FirePowerProjectile()
        {
            Ray aimRay = base.GetAimRay();

            aimRay = ModifyProjectileAimRay(aimRay);

            aimRay.direction = Util.ApplySpread(aimRay.direction, minSpread, maxSpread, 1f, 1f, 0f, projectilePitchBonus);

            base.AddRecoil(-2f * recoilAmplitude, -3f * recoilAmplitude, -1f * recoilAmplitude, 1f * recoilAmplitude);

            // Damage doubles the coefficient: at damageStat 12, the shot deals 12 × 20 × 2 = 480.
            FireProjectileInfo info = new FireProjectileInfo
            {
                projectilePrefab = Projectiles.autoCannonLastProjectilePrefab,
                position = this.GetMainGun().transform.position,
                rotation = Util.QuaternionSafeLookRotation(GetMainGunDirection(aimRay)),
                owner = base.gameObject,
                damage = damageStat * damageCoefficient * 2,
                force = force,
                crit = base.characterBody.RollCrit(),
                damageColorIndex = DamageColorIndex.Default,
                target = null,
                speedOverride = -1f,
                fuseOverride = -1f,
                damageTypeOverride = damageType,
            };

            ProjectileManager.instance.FireProjectile(info);

            base.characterBody.AddSpreadBloom(spreadBloom);

            // Removes one unit of velocity along the aim direction, which nudges the body opposite
            // the shot.
            base.characterMotor.velocity -= aimRay.direction * 1f;


            EffectManager.SimpleSoundEffect(Sounds.autoCannonChargeFireSound.index, base.gameObject.transform.position, true);

            DoFireEffects(GetSecondaryMuzzle());

            // Pushes the model's visual weight opposite the gun direction at ten times unit
            // strength.
            controller.visual.AddForceToWeight(-GetMainGunDirection(aimRay) * 10f);
        }
    }
}
