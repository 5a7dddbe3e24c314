/*
 * Charges the Celestial Cannon while the secondary key is held, draining fuel each tick. Charge
 * time grows with attack speed. It drives the lightning particle's emission and color, the walk
 * slowdown, and the charge values published on the controller. On the authority client, releasing
 * the key fires CelestialCannonFull, reaching baseChargeTime fires CelestialCannonFullSuper, and
 * lacking the 145 fuel requirement ends the charge. OnExit restores movement and resets the
 * effect, the sound and the controller values.
 */
using EntityStates;
using TanksMod.Modules.Components.BasicTank;
using TanksMod.SkillStates.BasicTank._BASE;
using UnityEngine;

namespace TanksMod.SkillStates.BasicTank._SECONDARY.CelestialCannon
{
    internal class CelestialCannonChargeSuper : BasicSkillBase
    {
        private VisualRuntime visual;

        protected float maximumFuelRequirement = 145f;

        protected float baseChargeTime = 3f;
        public float chargeTime;

        private ParticleSystem electricEffect;

        public uint chargeSound = 0;

        public override void OnEnter()
        {
            base.OnEnter();
            visual = GetComponent<VisualRuntime>();
            // Too little fuel queues the main state, but the rest of OnEnter still runs, so
            // OnExit's usual cleanup applies.
            if (!controller.HasSufficientFuel(maximumFuelRequirement))
            {
                outer.SetNextStateToMain();
            }
            base.characterMotor.walkSpeedPenaltyCoefficient = 0.5f;
            electricEffect = visual.GetParticle("Lightning", TanksMod.Modules.Components.User.ParticleIdentifier.ParticleType.Weapon, TanksMod.Modules.Components.User.ParticleIdentifier.SkillType.Secondary);
            if (electricEffect)
                electricEffect.Play();
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            // With attack speed 1.5, the 3 s charge completes after 2 s of holding.
            chargeTime += Time.deltaTime * attackSpeedStat;
            float chargeFraction = chargeTime / baseChargeTime;
            // Halfway through, a fraction of 0.5 gives 50 particles per second and a color midway
            // from red to green.
            SetEmissionRate(electricEffect, chargeFraction * 100f);
            SetEmissionTrailColor(electricEffect, Color.Lerp(Color.red, Color.green, chargeFraction));

            // A chargeSound of 0 means the sound has not started yet. It is posted once, and its
            // ID is kept for OnExit.
            if (chargeSound == 0)
            {
                chargeSound = AkSoundEngine.PostEvent("Play_CelestialCannonOverCharging", base.gameObject);
            }

            if (base.isAuthority)
            {
                if (!controller.HasSufficientFuel(maximumFuelRequirement))
                {
                    outer.SetNextStateToMain();
                }
                // A completed charge takes priority over a release. The cool-off branch is reached
                // only while the key is still held.
                if (chargeTime >= baseChargeTime)
                {
                    FireFullChargeSuperShot();
                }
                else if (base.isAuthority && !base.inputBank.skill2.down)
                {
                    FireFullChargeShot();
                }
                else if (chargeTime >= 0.1f && !controller.HasSufficientFuel(maximumFuelRequirement))
                {
                    outer.SetNextState(new CelestialCannonCoolOff());
                }
                float walkSpeedPenalty = 1f - chargeTime / baseChargeTime;
                // Movement slows as the charge grows. A fraction of 0.2 gives 0.8, clamped to 0.5;
                // 0.7 gives 0.3; 0.95 gives 0.05, clamped to 0.1.
                walkSpeedPenalty = Mathf.Clamp(walkSpeedPenalty, 0.1f, 0.5f);
                base.characterMotor.walkSpeedPenaltyCoefficient = walkSpeedPenalty;
                // Fuel drains per second, scaled by the tick length. CurrentFuel returns a
                // reference, so this writes the controller's fuel directly.
                controller.CurrentFuel() -= Time.deltaTime * Modules.StaticValues.celestialCannon_Fuel_DrainRate;
                controller.celestialOverCharge = chargeTime / baseChargeTime;
                // celestialOverCharge is the charge fraction itself, while celestialCharge is 1
                // plus that fraction.
                controller.celestialCharge = 1f + controller.celestialOverCharge;
            }
        }

        private void FireFullChargeShot()
        {
            // When ReduceFuel returns false, the released charge ends without a shot.
            if (controller.ReduceFuel(Modules.StaticValues.celestialCannon_Fuel_Max_Consumption))
            {
                outer.SetNextState(new CelestialCannonFull());
            }
            else
            {
                outer.SetNextStateToMain();
            }
        }

        private void FireFullChargeSuperShot()
        {
            // The super shot costs the full 145 requirement instead of the normal shot's maximum
            // consumption.
            if (controller.ReduceFuel(maximumFuelRequirement))
            {
                outer.SetNextState(new CelestialCannonFullSuper());
            }
            else
            {
                outer.SetNextStateToMain();
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            base.characterMotor.walkSpeedPenaltyCoefficient = 1f;
            controller.celestialCharge = 0f;
            controller.celestialOverCharge = 0f;

            // Stops the charge loop by the ID saved when it was posted.
            AkSoundEngine.StopPlayingID(chargeSound);
            if (electricEffect)
                electricEffect.Stop();
            // Emission and trail color are reset, so the next charge starts from zero emission and
            // white.
            SetEmissionRate(electricEffect, 0f);
            SetEmissionTrailColor(electricEffect, Color.white);
        }

        private void SetEmissionRate(ParticleSystem system, float rate)
        {
            // Both helpers skip a missing particle system.
            if (system != null)
            {
                ParticleSystem.EmissionModule emission = system.emission;
                emission.rateOverTime = rate;
            }
        }

        private void SetEmissionTrailColor(ParticleSystem system, Color color)
        {
            if (system != null)
            {
                ParticleSystem.TrailModule trails = system.trails;
                trails.colorOverLifetime = color;
                trails.colorOverTrail = color;
            }
        }
    }
}
