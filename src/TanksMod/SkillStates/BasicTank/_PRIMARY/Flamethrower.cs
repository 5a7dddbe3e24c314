/*
 * Runs a fuel-fed flamethrower as a held primary skill. While the key is held and fuel remains,
 * the authority client launches a flame pellet projectile on a fixed interval and drains fuel each
 * tick; it returns to the main state once the key is released or the fuel runs out. OnEnter starts
 * the flame particle and a looping sound, and keeps the sound's playing ID in loop so OnExit can
 * stop it. Every client also turns the particle toward the muzzle aim each tick and matches its
 * speed to the pellets' speed.
 */
using EntityStates;
using EntityStates.Barrel;
using RoR2;
using RoR2.Projectile;
using TanksMod.Modules;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.Modules.Components.User;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using static RoR2.Run;

namespace TanksMod.SkillStates.BasicTank._PRIMARY
{
    public class Flamethrower : BasicSkillBase
    {
        public static float damageCoefficient = 0.25f;
        public static float procCoefficient = 0.25f;
        public static float baseDuration = 2f;
        public static float force = 10f;
        public static float radius = 1f;
        public static float range = 15f;

        public static GameObject tracerEffectPrefab = LegacyResourcesAPI.Load<GameObject>("Prefabs/Effects/Tracers/TracerGoldGat");

        private VisualRuntime visual;

        private string muzzleString;

        public static float baseRateOfFire = 0.075f;

        private ParticleSystem flameParticle;

        public float waitTime = 0f;

        private float rateOfFire;

        private float flameSpeed = 30f;

        private float flameBonusSpeed = 30f;

        public uint loop = 0;

        public override void OnEnter()
        {
            // The visual component is fetched before base.OnEnter. With zero fuel on entry no
            // particle or sound starts and flameParticle stays null, which the later null checks
            // handle.
            visual = base.gameObject.GetComponent<VisualRuntime>();
            base.OnEnter();
            if (controller.CurrentFuel() > 0)
            {
                muzzleString = "SmallGunMuzzle0";
                flameParticle = visual.GetParticle("FireEffect", TanksMod.Modules.Components.User.ParticleIdentifier.ParticleType.Weapon, TanksMod.Modules.Components.User.ParticleIdentifier.SkillType.Primary);
                if (flameParticle)
                    flameParticle.Play();
                Util.PlaySound(Sounds.flamethrowerStart.eventName, base.gameObject);
                loop = Util.PlaySound(Sounds.flamethrowerLoop.eventName, base.gameObject);
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (base.isAuthority)
            {
                if (controller.CurrentFuel() > 0f)
                {
                    rateOfFire = baseRateOfFire;
                    // waitTime starts at 0, so the first pellet fires on the first authority tick.
                    // After that one pellet fires per baseRateOfFire of 0.075 s, about 13 per
                    // second.
                    waitTime -= Time.deltaTime;
                    if (waitTime <= 0f)
                    {
                        Fire();

                        waitTime = rateOfFire;
                    }
                    // CurrentFuel returns a reference, so this subtracts from the controller's
                    // fuel in place. The drain rate is per second, scaled by the tick length.
                    controller.CurrentFuel() -= Time.deltaTime * StaticValues.flamethrower_Fuel_Consumption;
                    if (!base.IsKeyDownAuthority())
                    {
                        outer.SetNextStateToMain();
                        return;
                    }
                }
                else
                {
                    // Empty fuel also ends the state, including when the fuel was already empty on
                    // entry.
                    outer.SetNextStateToMain();
                    return;
                }
            }
            Ray aimRay = base.GetAimRay();

            if (flameParticle)
            {
                flameParticle.transform.forward = GetPrimaryMuzzleForwardDirection(aimRay);
                // Speed grows with attack speed above 1: at 1.5 it is 30 + 30 × 0.5 = 45, and at 1
                // it is the base 30. Fire uses the same formula for speedOverride, so the
                // particles and the pellets travel at the same rate.
                flameParticle.startSpeed = flameSpeed + (flameBonusSpeed * (attackSpeedStat - 1f));
            }
        }

        private void Fire()
        {
            if (isAuthority)
            {
                Ray aimRay = base.GetAimRay();
                // Spread values of zero leave the muzzle direction unchanged. The pellet starts at
                // the named muzzle child rather than at the aim origin.
                aimRay.direction = Util.ApplySpread(GetPrimaryMuzzleForwardDirection(aimRay), 0.0f, 0.0f, 1f, 1f, 0.0f, 0f);

                aimRay.origin = base.FindModelChild(muzzleString).position;
                // Each pellet deals a quarter of the damage stat; with damageStat 20 that is 5 per
                // pellet.
                FireProjectileInfo info = new FireProjectileInfo()
                {
                    projectilePrefab = Projectiles.flameThrowerPelletPrefab,
                    position = aimRay.origin,
                    rotation = Util.QuaternionSafeLookRotation(Util.ApplySpread(GetPrimaryMuzzleForwardDirection(aimRay), 0.0f, 0.0f, 1f, 1f, 0.0f, 0f)),
                    owner = gameObject,
                    damage = damageStat * damageCoefficient,
                    damageColorIndex = DamageColorIndex.Default,
                    target = null,
                    speedOverride = flameSpeed + (flameBonusSpeed * (attackSpeedStat - 1f)),
                    damageTypeOverride = DamageTypeCombo.GenericPrimary,
                };

                ProjectileManager.instance.FireProjectile(info);
            }
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.Skill;
        }

        public override void OnExit()
        {
            base.OnExit();
            // Stops only the loop started in OnEnter, by its stored ID.
            AkSoundEngine.StopPlayingID(loop);
            if (flameParticle)
                flameParticle.Stop();
        }
    }
}
