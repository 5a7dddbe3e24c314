/*
 * Runs the charge-up phase of a chargeable shot and hands off to one of three firing states
 * depending on how long the secondary button was held. Each tick the authoritative instance adds
 * attack-speed-scaled time to chargeTime once the first 0.2 seconds have passed. Releasing the
 * button fires a small or full shot, and both spend fuel through the controller. Holding it far
 * past full charge switches to a super-charge state instead. The charge fraction and the walk
 * slowdown are pushed to the shared controller and motor, and OnExit resets them.
 */
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;
using RoR2;
using UnityEngine.Networking;
using EntityStates;
using RoR2.Audio;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.CelestialCannon
{
    class CelestialCannonCharge : BasicSkillBase
    {
        protected float baseChargeTime = 2.0f;
        public float chargeTime;
        public uint chargeSound = 0;

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            if (fixedAge > 0.2f)
            {
                // A playing ID of 0 means no sound has been posted yet, so the charging sound
                // starts once, on the first tick after 0.2 seconds.
                if (chargeSound == 0)
                {
                    chargeSound = AkSoundEngine.PostEvent("Play_CelestialCannonCharging", gameObject);
                }
            }

            if (isAuthority)
            {
                if (fixedAge > 0.2f)
                {
                    if (!controller.HasSufficientFuel(100))
                    {
                        outer.SetNextStateToMain();
                    }

                    AkSoundEngine.SetRTPCValueByPlayingID("CelestialCannonChargePitch", 0.5f, chargeSound);

                    // Charge only accumulates after the 0.2-second grace period. At attack speed
                    // 2, full charge (2.0) takes one second of charging.
                    chargeTime += Time.deltaTime * attackSpeedStat;

                    if (chargeTime >= baseChargeTime)
                    {
                        if (isAuthority && !inputBank.skill2.down)
                        {
                            FireFullChargeShot();
                        }
                    }
                    else
                    {
                        if (isAuthority && !inputBank.skill2.down)
                        {
                            FireNonChargeShot();
                        }
                    }

                    // Walking slows as charge builds but never drops below half speed. At
                    // chargeTime 0.5 the coefficient is 0.75, and from chargeTime 1.0 onward it is
                    // clamped to 0.5.
                    float walkSpeedPenalty = 1.0f - (chargeTime / baseChargeTime);
                    walkSpeedPenalty = Mathf.Clamp(walkSpeedPenalty, 0.5f, 1f);
                    
                    characterMotor.walkSpeedPenaltyCoefficient = walkSpeedPenalty;
                }
                else
                {
                    // Releasing within the first 0.2 seconds always gives the uncharged shot,
                    // since no charge has been counted yet.
                    if (!inputBank.skill2.down)
                    {
                        FireNonChargeShot();
                    }

                }

                controller.celestialCharge = Mathf.Clamp(chargeTime / baseChargeTime, 0f, 1f);
                
                // The ratio must pass 1.5, so with baseChargeTime 2 the super state begins once
                // chargeTime exceeds 3. Only a held button gets here, because a release at full
                // charge would already have fired.
                if (chargeTime / baseChargeTime > 1.5f)
                {
                    outer.SetNextState(new CelestialCannonChargeSuper());
                }
            }
        }

        void FireNonChargeShot()
        {
            // ReduceFuel reports whether enough fuel was available. If it was not, the shot is
            // dropped and the machine returns to its main state.
            bool sufficientFuel = controller.ReduceFuel(Modules.StaticValues.celestialCannon_Fuel_Min_Consumption);

            if (sufficientFuel)
            {
                outer.SetNextState(new CelestialCannon());
            }
            else
            {
                outer.SetNextStateToMain();
            }
        }

        void FireFullChargeShot()
        {
            bool sufficientFuel = controller.ReduceFuel(Modules.StaticValues.celestialCannon_Fuel_Max_Consumption);

            if (sufficientFuel)
            {
                outer.SetNextState(new CelestialCannonFull());
            }
            else
            {
                outer.SetNextStateToMain();
            }
        }

        public override void OnExit()
        {
            base.OnExit();

            // These resets matter because the state can be left by any transition, including a
            // fuel failure or an interrupt, and the slowdown and charge display would otherwise
            // persist.
            characterMotor.walkSpeedPenaltyCoefficient = 1f;
            controller.celestialCharge = 0f;

            AkSoundEngine.StopPlayingID(chargeSound);
        }
    }
}
