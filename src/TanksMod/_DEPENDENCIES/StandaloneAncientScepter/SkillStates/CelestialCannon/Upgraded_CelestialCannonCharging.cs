/*
 * Holds the upgraded celestial cannon in a charge-up phase while the secondary button is down.
 * Each physics tick it builds charge scaled by attack speed, slows the walk, and publishes charge
 * progress to the controller. It moves to Upgraded_CelestialCannonFiring once the charge reaches 2
 * s worth and at least 100 fuel is available. Releasing the button or running short of fuel sends
 * the machine back to main. OnExit undoes the walk slowdown, the charge display and the sound.
 */
using EntityStates;
using RoR2;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;

namespace TanksMod._DEPENDENCIES.StandaloneAncientScepter.SkillStates.CelestialCannon
{
    internal class Upgraded_CelestialCannonCharging : BasicSkillBase
    {
        /// <summary>
        /// Charge units needed to fire. chargeTime grows by deltaTime times attack speed, so at
        /// attack speed 1.5 it takes about 1.33 s, counted after the first 0.2 s.
        /// </summary>
        protected float baseChargeTime = 2f;

        public float chargeTime;

        /// <summary>
        /// A Wwise playing ID. Zero means the charge sound has not been posted yet.
        /// </summary>
        public uint chargeSound;

        private Upgraded_CelestialCannonFiring firing;

        public override void OnEnter()
        {
            base.OnEnter();
            // Created once on entry and reused if the charge completes, so the firing state starts
            // with its defaults.
            firing = new Upgraded_CelestialCannonFiring();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // Runs on every client, not just authority, so everyone hears the charge. The zero
            // check keeps it to a single post per entry.
            if (base.fixedAge > 0.2f && chargeSound == 0U) chargeSound = AkSoundEngine.PostEvent("Play_CelestialCannonCharging", gameObject);
            if (isAuthority)
            {
                if (base.fixedAge > 0.2f)
                {
                    if (!controller.HasSufficientFuel(100f)) outer.SetNextStateToMain();

                    AkSoundEngine.SetRTPCValueByPlayingID("CelestialCannonChargePitch", 0.5f, chargeSound);

                    // Inside FixedUpdate, Unity's Time.deltaTime returns the fixed timestep, so
                    // this adds one physics tick of charge.
                    chargeTime += Time.deltaTime * attackSpeedStat;

                    // Both the charge and the fuel test must pass. When the charge is ready but
                    // fuel is short, the check above has already sent the machine back to main.
                    if (chargeTime >= baseChargeTime && controller.HasSufficientFuel(100f)) outer.SetNextState(firing);
                    else
                        if (isAuthority && !inputBank.skill2.down) outer.SetNextStateToMain();

                    // Worked values: chargeTime 0 gives 1, 0.5 gives 0.75, and 1 or more gives
                    // 0.5. The clamp keeps the slowdown at no more than half speed for the rest of
                    // the charge.
                    var walkSpeedPenalty = 1f - chargeTime / baseChargeTime;
                    walkSpeedPenalty = Mathf.Clamp(walkSpeedPenalty, 0.5f, 1f);

                    characterMotor.walkSpeedPenaltyCoefficient = walkSpeedPenalty;
                }

                if (!inputBank.skill2.down) outer.SetNextStateToMain();
                // Fraction from 0 to 1 of a full charge. Because it is clamped, it stays at 1 if
                // chargeTime overshoots.
                controller.celestialCharge = Mathf.Clamp(chargeTime / baseChargeTime, 0f, 1f);
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            // Restores full walk speed on any exit, whether by firing, releasing the button or
            // running out of fuel.
            characterMotor.walkSpeedPenaltyCoefficient = 1f;
            controller.celestialCharge = 0;
            // If the sound was never posted, chargeSound is still 0.
            AkSoundEngine.StopPlayingID(chargeSound);
        }
    }
}
