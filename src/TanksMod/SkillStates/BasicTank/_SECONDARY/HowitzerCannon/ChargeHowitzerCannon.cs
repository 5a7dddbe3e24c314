/*
 * Charges the howitzer while the secondary key is held, then either hands off to
 * ShootHowitzerCannon or fizzles. Only the authority advances the charge, so remote copies do
 * nothing in FixedUpdate. Charge time grows by attack speed each tick, is clamped at the maximum,
 * and is published to TankController as a 0–1 ratio. Releasing early stops the charge sound, plays
 * a failed-charge flash, fires a zero-damage dummy projectile and changes the secondary's recharge
 * stopwatch before returning to the main state. OnExit always zeroes the published charge.
 */
using EntityStates;
using RoR2;
using RoR2.Audio;
using RoR2.Projectile;
using RoR2.UI;
using TanksMod.Modules;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.HowitzerCannon
{
    class ChargeHowitzerCannon : BasicSkillBase
    {
        /// <summary>
        /// Measured in attack-speed-scaled seconds: at attack speed 2 the 2-second maximum is
        /// reached after 1 real second.
        /// </summary>
        public float maxChargeTime = 2f;
        public float currentChargeTime;
        /// <summary>
        /// Added to the secondary skill's recharge stopwatch when the key is released before full
        /// charge.
        /// </summary>
        public float failedChargePenaltyDeduction = 11f;
        public bool charging;
        public bool charged;
        public bool playReadySound;

        public EntityState shootCannonState = new ShootHowitzerCannon();

        private TanksMod.Modules.Components.BasicTank.TankController controller;

        uint chargingSoundId;

        private CrosshairUtils.OverrideRequest crosshairOverrideRequest;

        public override void OnEnter()
        {
            base.OnEnter();
            controller = characterBody.GetComponent<TankController>();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (isAuthority)
            {
                if (base.inputBank.skill2.down)
                {
                    // Attack speed scales the charge rate; at 0.02 s per tick and attack speed
                    // 1.5, each tick adds 0.03.
                    currentChargeTime += Time.deltaTime * this.attackSpeedStat;

                    // Clamping keeps the ratio published below at most 1.
                    if (currentChargeTime >= maxChargeTime)
                    {
                        charged = true;
                        currentChargeTime = maxChargeTime;
                    }

                    // The playReadySound flag makes the ready cue play once, on the first fully
                    // charged tick.
                    if (charged)
                        if (!playReadySound)
                        {
                            Util.PlaySound("Play_HowitzerCannonReady", gameObject);
                            playReadySound = true;
                        }
                }
                else
                {
                    // A full charge released fires the shot; returning here skips the
                    // failed-release path below.
                    if (charged)
                    {
                        outer.SetNextState(shootCannonState);
                        return;
                    }

                    // Early release: the handle saved when charging began silences the charging
                    // sound.
                    AkSoundEngine.StopPlayingID(chargingSoundId);

                    EffectManager.SimpleMuzzleFlash(Assets.howitzerCannonFailedChargeEffect, base.gameObject, "CannonMuzzle0", true);

                    FireDummyProjectile();

                    // Adds 11 seconds to the secondary's recharge stopwatch.
                    skillLocator.secondary.rechargeStopwatch += failedChargePenaltyDeduction;
                    outer.SetNextStateToMain();
                    return;
                }

                // Runs on the first held tick only; the returned playing ID is kept so an early
                // release can stop this sound.
                if (!charging)
                {
                    chargingSoundId = Util.PlaySound("Play_HowitzerCannonInitialSound", this.gameObject);
                    charging = true;
                }

                // Example: 1 of 2 seconds charged publishes 0.5.
                controller.howitzerCharge = currentChargeTime / maxChargeTime;
            }
        }

        /// <summary>
        /// Fires the dummy prefab from the CannonMuzzle0 child along the aim ray with 0 damage and
        /// 0 force, so a failed charge still shows a shell.
        /// </summary>
        protected virtual void FireDummyProjectile()
        {
            if (isAuthority)
            {
                Ray aimRay = base.GetAimRay();
                aimRay = ModifyProjectileAimRay(aimRay);

                // Both spread angles are 0, so the direction is effectively unchanged.
                aimRay.direction = Util.ApplySpread(aimRay.direction, 0, 0, 1f, 1f, 0, 0f);
                ProjectileManager.instance.FireProjectile(Modules.Projectiles.howitzerCannonDummyPrefab, FindModelChild("CannonMuzzle0").transform.position, Util.QuaternionSafeLookRotation(aimRay.direction), base.gameObject, 0, 0f, RollCrit(), DamageColorIndex.Default, null, -1f, null);
            }
        }

        /// <summary>
        /// Override hook; the base version returns the ray untouched.
        /// </summary>
        protected virtual Ray ModifyProjectileAimRay(Ray aimRay)
        {
            return aimRay;
        }

        public override void OnExit()
        {
            // Resets the shared charge ratio so TankController does not keep a stale value after
            // the state ends.
            controller.howitzerCharge = 0;
            if (crosshairOverrideRequest != null)
                crosshairOverrideRequest.Dispose();
            base.OnExit();
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.Skill;
        }
    }
}
