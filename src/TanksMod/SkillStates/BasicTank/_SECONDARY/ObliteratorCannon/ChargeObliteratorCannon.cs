/*
 * Charges a cannon while the secondary button is held, and fires it through a pre-built shoot
 * state once the charge completes. Charge time grows with attack speed until it reaches
 * maxChargeTime. At that point the authority switches to shootCannonState. Releasing the button
 * early clears the charging flag, and on the next tick the state adds failedChargePenaltyDeduction
 * to the secondary slot's recharge stopwatch and returns to main. Every tick writes the charge
 * fraction to the controller and slows walking by up to half, and OnExit resets both.
 */
using EntityStates;
using RoR2;
using RoR2.Audio;
using TanksMod.Modules;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Networking;
using static TanksMod.Modules.Components.BasicTank.TankController;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.ObliteratorCannon
{
    class ChargeObliteratorCannon : BasicSkillBase
    {
        public float maxChargeTime = 2f;
        public float currentChargeTime;
        public float failedChargePenaltyDeduction = 18f;
        public bool charging;

        /// <summary>
        /// A new shoot state is created along with each charge state, so each charge hands off its
        /// own instance.
        /// </summary>
        public EntityState shootCannonState = new ShootObliteratorCannon();

        /// <summary>
        /// Fetched from the character body in OnEnter. FixedUpdate and OnExit depend on it being
        /// set there first.
        /// </summary>
        private TanksMod.Modules.Components.BasicTank.TankController controller;

        uint chargingSoundId;

        private GameObject fvChargeLightOn0;
        private GameObject fvChargeLightOn1;
        private GameObject fvChargeLightOn2;
        private GameObject fvChargeLightOn3;
        private GameObject fvChargeLightOn4;

        public override void OnEnter()
        {
            base.OnEnter();
            controller = characterBody.GetComponent<TankController>();
            charging = true;
            chargingSoundId = Util.PlaySound("Play_ObliteratorCharging", this.gameObject);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (charging)
            {
                currentChargeTime += Time.deltaTime * this.attackSpeedStat;

				// Reaching full charge triggers the shot only on the authority. The clamp keeps
				// the charge fraction written below at exactly 1 for any remaining tick.
				if (currentChargeTime >= maxChargeTime)
                {

                    if (isAuthority) outer.SetNextState(shootCannonState);

                    currentChargeTime = maxChargeTime;
                }

				if (isAuthority)
				{
                    if (!inputBank.skill2.down)
                    {
                        // A release only clears the flag here. The penalty and exit happen on the
                        // following tick, in the else branch.
                        charging = false;
                    }
				}
            }
            else
            {
                skillLocator.secondary.rechargeStopwatch += failedChargePenaltyDeduction;
                outer.SetNextStateToMain();
            }

            // The fraction runs from 0 to 1. One second into a two-second charge gives 0.5, and
            // the walk coefficient becomes 1 − 0.25 = 0.75, reaching 0.5 at full charge.
            controller.obliteratorCannon.currentCharge = currentChargeTime / maxChargeTime;
            characterMotor.walkSpeedPenaltyCoefficient = 1f - (0.5f * (currentChargeTime / maxChargeTime));
        }

        /// <summary>
        /// Returns the ray unchanged. It is a hook that subclasses can override to alter aiming.
        /// </summary>
        protected virtual Ray ModifyProjectileAimRay(Ray aimRay)
        {
            return aimRay;
        }

        public override void OnExit()
        {
            controller.obliteratorCannon.currentCharge = 0;
            AkSoundEngine.StopPlayingID(chargingSoundId);
            characterMotor.walkSpeedPenaltyCoefficient = 1f;
            base.OnExit();
        }

        /// <summary>
        /// Switches all five light objects off first, so a light lit by an earlier call never stays
        /// on. It then re-enables each one whose threshold comparison passes.
        /// </summary>
        private void ChargeLights(int chargeAmount)
        {
            fvChargeLightOn0.SetActive(false);
            fvChargeLightOn1.SetActive(false);
            fvChargeLightOn2.SetActive(false);
            fvChargeLightOn3.SetActive(false);
            fvChargeLightOn4.SetActive(false);

            int lightCount = 5;

            if (Mathf.Abs(chargeAmount - 1) > 1 / lightCount)
            {
                fvChargeLightOn0.SetActive(true);
            }
            if (Mathf.Abs(chargeAmount - 1) > 2 / lightCount)
            {
                fvChargeLightOn1.SetActive(true);
            }
            if (Mathf.Abs(chargeAmount - 1) > 3 / lightCount)
            {
                fvChargeLightOn2.SetActive(true);
            }
            if (Mathf.Abs(chargeAmount - 1) > 4 / lightCount)
            {
                fvChargeLightOn3.SetActive(true);
            }
            if (Mathf.Abs(chargeAmount - 1) > 5 / lightCount)
            {
                fvChargeLightOn4.SetActive(true);
            }
        }

        public override InterruptPriority GetMinimumInterruptPriority()
        {
            return InterruptPriority.Skill;
        }
    }
}
