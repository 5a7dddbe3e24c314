/*
 * Runs the hold-to-charge phase of the double-barrel cannon and chooses which firing state
 * follows. Releasing within the first 0.25 s fires a single shot. Holding past chargeTime fires
 * both barrels, and releasing in between cancels. Charge progress is shared through the
 * controller's duoCannon_gaugeValue, which is reset to 0 on exit.
 */
using RoR2;
using UnityEngine;
using TanksMod.SkillStates.BasicTank._PRIMARY;
using EntityStates;
using TanksMod.Modules;
using TanksMod.Modules.Components;
using TanksMod.SkillStates.BasicTank._BASE.Cannon;

namespace TanksMod.SkillStates.BasicXtraTank._SECONDARY.DoubleBarrelCannon {
    public class DoubleBarrelCannon : SkillStates.BasicTank._BASE.BasicSkillBase {
        private uint chargeUpSound;
        private bool playingChargingSound = false;

        private bool canceled = false;

        private float chargeTime = 2.5f;
        private float reducedChargeTime = 0.5f;

        public override void OnEnter() {
            base.OnEnter();

            // DoubleBarrelCannonFireDouble sets this flag, so a charge that follows a full double
            // shot needs 0.5 s instead of 2.5 s.
            if (controller.duoCannon_ReducedChargeTime)
                chargeTime = reducedChargeTime;
        }

        public override void FixedUpdate() {
            base.FixedUpdate();

            // At fixedAge 1.25 with chargeTime 2.5 the gauge is 0.5. It can pass 1 for one tick
            // before the state switches.
            controller.duoCannon_gaugeValue = fixedAge / chargeTime;

            if (fixedAge > 0.25f) {
                if (!playingChargingSound) {
                    chargeUpSound = Util.PlaySound(Sounds.doubleBarrelCannonChargingSound.eventName, gameObject);
                    playingChargingSound = true;
                }

                // The pitch parameter scales from 0 to 100 across the charge, so 1.25 s of 2.5 s
                // gives 50.
                AkSoundEngine.SetRTPCValueByPlayingID("DoubleBarrelCannon_Charging_Pitch", (fixedAge / chargeTime) * 100f, chargeUpSound);

                if (fixedAge > chargeTime) {
                    AkSoundEngine.StopPlayingID(chargeUpSound);
                    if (isAuthority) {
                        outer.SetNextState(new DoubleBarrelCannonFireDouble());
                    }
                } else {
                    if (isAuthority) {
                        if (inputBank.skill2.justReleased) {
                            outer.SetNextStateToMain();
                        }
                    }
                }
            } else {
                // In this tap window no charge sound has started yet, and a release fires a single
                // barrel.
                if (isAuthority && inputBank.skill2.justReleased) {
                    outer.SetNextState(new DoubleBarrelCannonFireOnce());
                }
            }
        }

        public override void OnExit() {
            base.OnExit();
            AkSoundEngine.StopPlayingID(chargeUpSound);

            if (isAuthority) {
                // Any exit between 0.25 s and chargeTime lands here, such as a release mid-charge.
                // A tap leaves at or before 0.25 s and a full charge after chargeTime, so neither
                // does. This branch sets the secondary's recharge stopwatch to the base interval
                // and plays the cooldown sound.
                if (fixedAge > 0.25f && fixedAge < chargeTime) {
                    skillLocator.secondary.rechargeStopwatch = skillLocator.secondary.baseSkill.baseRechargeInterval;
                    RoR2.EffectManager.SimpleSoundEffect(Sounds.doubleBarrelCannonCooldownSound.index, gameObject.transform.position, true);
                }
            }

            controller.duoCannon_gaugeValue = 0f;
        }
    }
}
