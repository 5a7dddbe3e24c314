/*
 * Fires a pair of laser projectiles, one from each primary muzzle, on the first physics tick of
 * the state, then hands the machine back to its main state once a duration scaled by attack speed
 * has passed. Projectile spawning, recoil and spread bloom run only on the authority, while the
 * sound and a single muzzle flash run on every peer that runs the state. The flash is kept in a
 * field so OnExit can destroy it one second after the state ends.
 */
using EntityStates;
using UnityEngine;
using UnityEngine.Networking;
using TanksMod.Modules;
using RoR2;
using TanksMod.SkillStates.BasicTank._BASE;
using RoR2.Projectile;
using TanksMod.Modules.Components.FX;
using HG;

namespace TanksMod.SkillStates.BasicNemesisTank._PRIMARY
{
    class Blaster : BasicSkillBase
    {
        /// <summary>
        /// Multiplied by the body's damage stat for each projectile, and two projectiles fire per
        /// shot, so one shot deals up to twice this coefficient in total.
        /// </summary>
        public float damageCoefficient = 0.75f;

        public GameObject projectilePrefab = Modules.Projectiles.laserProjectilePrefab;

        public float bodyKnockbackForce = 0f;
        public float recoilAmplitude = 0.1f;
        public float baseDuration = 0.25f;

        public DamageType damageType = DamageType.Freeze2s;

        public GameObject laserMuzzlePrefab = Modules.Assets.laserMuzzleEffect;

        // Durations
        private float duration;
        private float minSpread;

        private float maxSpread;

        public bool firedProjectile;

        GameObject newMuzzlePrefab;

        public override void OnEnter()
        {
            base.OnEnter();
            // Example: a 0.25 s base at attack speed 2 gives 0.125 s before the state may leave.
            duration = baseDuration / attackSpeedStat; ;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            // The flag makes both shots fire exactly once per entry; ids 0 and 1 pick the two
            // primary muzzles.
            if (!this.firedProjectile)
            {
                FireProjectile(0);
                FireProjectile(1);

                this.firedProjectile = true;
            }

            // Only the authority asks for the transition back to the main state.
            if (base.fixedAge >= duration && base.isAuthority)
            {
                outer.SetNextStateToMain();
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            if (newMuzzlePrefab)
            {
                Destroy(newMuzzlePrefab.gameObject, 1f);
            }
        }

        private void FireProjectile(int id)
        {
            Ray aimRay = base.GetAimRay();

            aimRay = ModifyProjectileAimRay(aimRay);

            aimRay.direction = Util.ApplySpread(aimRay.direction, minSpread, maxSpread, 1f, 1f, 0f, 0f);

            Util.PlaySound("Play_Blaster", base.gameObject);

            if (base.isAuthority)
            {
                AddRecoil(-2f * recoilAmplitude, -3f * recoilAmplitude, -1f * recoilAmplitude, 1f * recoilAmplitude);

                // The rotation comes from the direction that GetPrimaryMuzzleForwardDirection
                // derives for this muzzle from the aim ray, not from the aim ray itself.
                FireProjectileInfo fireProjectileInfo = new FireProjectileInfo
                {
                    projectilePrefab = projectilePrefab,
                    position = GetPrimaryMuzzle(id).position,
                    rotation = Util.QuaternionSafeLookRotation(GetPrimaryMuzzleForwardDirection(aimRay, id)),
                    owner = base.gameObject,
                    damage = damageStat * damageCoefficient,
                    force = 0,
                    crit = base.RollCrit(),
                    damageColorIndex = DamageColorIndex.Default,
                    target = null,
                    speedOverride = -1,
                    fuseOverride = -1,
                    damageTypeOverride = damageType
                };
                ProjectileManager.instance.FireProjectile(fireProjectileInfo);

                base.characterBody.AddSpreadBloom(0f);
            }

            DoFireEffects();
        }

        /// <summary>
        /// Hook for subclasses to change the aim ray before spread is applied; the base returns it
        /// unchanged.
        /// </summary>
        protected virtual Ray ModifyProjectileAimRay(Ray aimRay)
        {
            return aimRay;
        }

        void DoFireEffects()
        {
            if (laserMuzzlePrefab)
            {
                // FireProjectile calls this twice per shot, but the flash is made only once per
                // state, at the primary muzzle chosen without an id.
                if (!newMuzzlePrefab)
                {
                    newMuzzlePrefab = GameObject.Instantiate(laserMuzzlePrefab, GetPrimaryMuzzle().position, GetPrimaryMuzzle().rotation);
                    // Adding Color.black * 10 raises only the alpha channel by 10 and leaves the
                    // RGB of the glow colour as it is.
                    newMuzzlePrefab.GetComponent<Recolor>().newColor = controller.color.currentGlowColor + (Color.black * 10);
                    newMuzzlePrefab.transform.localScale = newMuzzlePrefab.transform.localScale * 1f;
                }
            }
        }
    }
}
