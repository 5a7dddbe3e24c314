/*
 * Runs a charge-and-release cannon across three states. Idle builds charge at attack speed per
 * second while the key is held and drives the pitch of a looping charging sound. It plays stage
 * sounds at charge 1, 4 and 7, and writes eased damage, blast radius, speed and gauge values onto
 * the controller. Releasing the key moves the authority to Fire, a CannonBase shot with the big
 * projectile. Reaching the full charge of 10 moves it to FireHitScan instead, a laser with fixed
 * settings and an area blast on hit.
 */
using RoR2;
using UnityEngine;
using TanksMod.SkillStates.BasicTank._PRIMARY;
using EntityStates;
using TanksMod.Modules;
using TanksMod.Modules.Components;
using TanksMod.SkillStates.BasicTank._BASE.Cannon;

namespace TanksMod.SkillStates.BasicXtraTank._SECONDARY.GigaCannon {
    public class Fire : SkillStates.BasicTank._BASE.Cannon.CannonBase {
        public override GameObject projectilePrefab {
            get {
                return Projectiles.bigBadCannonProjectilePrefab;
            }
        }
        public override GameObject effectPrefab {
            get {
                return Assets.rogueCannonFireEffect;
            }
        }
        public override float damageCoefficient {
            get {
                return 0f;
            }
        }
        public override RoR2.NetworkSoundEventDef sound {
            get {
                return Sounds.bigBadCannon_Zone_1_Shot;
            }
        }
    }

    class FireHitScan : LaserBase {
        public override void OnEnter() {
            // All LaserBase settings are assigned before base.OnEnter, so they are in place when
            // it runs.
            this.damageCoefficient = 110f;

            this.damageType = DamageType.Generic;

            this.falloffModel = BulletAttack.FalloffModel.None;

            this.smartCollision = true;

            this.stopperMask = LayerIndex.world.mask;

            this.hitScanRadius = 2f;

            this.characterKnockbackForce = 10f;

            this.shrinkRate = 5f;

            this.laserScale = 5f;

            this.laserColor = new Color(1f, 0.5f, 0.25f, 1f);

            this.laserImpactPrefab = Assets.bigBadCannonProjectileImpactEffect;

            this.laserImpactSize = 1f;

            this.laserMuzzlePrefab = Assets.rogueCannonFireEffect;

            this.laserMuzzleSize = 3f;

            this.recoilAmplitude = 1f;

            this.sound = Sounds.bigBadCannon_Zone_3_Shot.eventName;

            this.impactSound = Sounds.bigBadCannon_Zone_3_Impact.eventName;

            this.AOEOnHit = true;
            this.blastRadius = 25f;
            this.blastForce = 20000f;

            this.fireOnEnter = true;

            base.OnEnter();
        }
    }

    class Idle : SkillStates.BasicTank._BASE.BasicSkillBase {
        /// <summary>
        /// Charge in attack-speed-scaled seconds. It is clamped to 0..maxCharge only at the end of
        /// each tick, after the controller values are derived from it.
        /// </summary>
        private float currentCharge;
        private int maxCharge = 10;

        private bool firstCharge = false;
        private bool secondCharge = false;
        private bool thirdCharge = false;

        private bool fired = false;

        /// <summary>
        /// Playing ID of the charging sound. While it is 0 the event has not been posted; once
        /// posted, the same ID is used for pitch changes and for stopping.
        /// </summary>
        private uint loop;

        public override void FixedUpdate() {
            base.FixedUpdate();

            currentCharge += Time.deltaTime * attackSpeedStat;

            if (loop == 0) {
                loop = AkSoundEngine.PostEvent(Sounds.bigBadCannon_Charging.eventName, this.gameObject);
            }

            // The RTPC value is charge as a percent of maxCharge; for example, 5 of 10 gives 50.
            AkSoundEngine.SetRTPCValueByPlayingID("BigBadCannon_Charging_Pitch", (currentCharge / maxCharge) * 100f, loop);

            if (isAuthority) {
                if (!IsKeyDownAuthority()) {
                    Fire();
                    fixedAge = 0f;
                    fired = true;
                }

                // Each stage sound plays once, guarded by its flag. The thresholds are charge
                // units, so at attack speed 2 the third sound plays after 3.5 seconds.
                if (currentCharge >= 1f) {
                    if (!firstCharge) {
                        RoR2.EffectManager.SimpleSoundEffect(Sounds.bigBadCannon_Zone_1_Charge.index, gameObject.transform.position, true);
                        firstCharge = true;
                    }
                }

                if (currentCharge >= 4f) {
                    if (!secondCharge) {
                        RoR2.EffectManager.SimpleSoundEffect(Sounds.bigBadCannon_Zone_2_Charge.index, gameObject.transform.position, true);
                        secondCharge = true;
                    }
                }

                if (currentCharge >= 7f) {
                    if (!thirdCharge) {
                        RoR2.EffectManager.SimpleSoundEffect(Sounds.bigBadCannon_Zone_3_Charge.index, gameObject.transform.position, true);
                        thirdCharge = true;
                    }
                }

                // At full charge the authority switches to the hitscan laser instead of the
                // projectile shot.
                if (currentCharge >= maxCharge) {
                    RoR2.EffectManager.SimpleSoundEffect(Sounds.bigBadCannon_Zone_3_Charge.index, gameObject.transform.position, true);
                    outer.SetNextState(new FireHitScan());
                }
            }
            // SmoothStep eases from min to max as charge over maxCharge goes from 0 to 1. At 5 of
            // 10 the result is exactly halfway, and it changes slowly near either end.
            controller.bigBadCannon_newProjectileDamageCoefficient =
                Mathf.SmoothStep(StaticValues.bigBadCannon_Min_Damage_Coefficient, StaticValues.bigBadCannon_Max_Damage_Coefficient,
                    Mathf.Abs(currentCharge / maxCharge)
                );

            controller.bigBadCannon_newProjectileBlastRadius =
                Mathf.SmoothStep(StaticValues.bigBadCannon_Min_BlastRadius, StaticValues.bigBadCannon_Max_BlastRadius,
                    Mathf.Abs(currentCharge / maxCharge)
                );

            controller.bigBadCannon_newProjectileSpeed =
                Mathf.SmoothStep(StaticValues.bigBadCannon_Min_ProjectileSpeed, StaticValues.bigBadCannon_Max_ProjectileSpeed,
                    Mathf.Abs(currentCharge / maxCharge)
                );

            controller.bigBadCannon_chargeGauge = 
                currentCharge / maxCharge;

            currentCharge = Mathf.Clamp(
                currentCharge,
                0,
                maxCharge
            );

            controller.bigBadCannon_currentCharges = currentCharge;
        }

        private void Fire() {
            // The gauge is cleared before the switch. OnExit clears it again and stops the
            // charging loop.
            controller.bigBadCannon_chargeGauge = 0f;
            outer.SetNextState(new Fire());
        }

        public override void OnExit() {
            base.OnExit();

            controller.bigBadCannon_chargeGauge = 0f;
            AkSoundEngine.StopPlayingID(loop);
        }
    }
}
