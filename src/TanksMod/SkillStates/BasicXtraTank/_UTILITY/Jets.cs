/*
 * A held thruster skill. It drives the tank along its hull while the key is held and fuel remains,
 * ramping the thrust multiplier and draining fuel on each tick. The looping sound and thruster
 * effects start on entry and stop on exit.
 */
using RoR2;
using UnityEngine;
using TanksMod.Modules;
using TanksMod.SkillStates.BasicTank._BASE;

namespace TanksMod.SkillStates.BasicXtraTank._UTILITY
{
    public class Jets : BasicSkillBase
    {
        public float thrustMultiplier = StaticValues.jets_Min_ThrustPowerMultiplier;

        private uint thrusterLoop;

        public override void OnEnter()
        {
            base.OnEnter();
            Util.PlaySound("Play_ThrusterSound", gameObject);
            thrusterLoop = Util.PlaySound("Play_ThrusterLoopSound", gameObject);
            GetVisualRuntime().GroundThrusterEffects(true, true);
            GetVisualRuntime().JumpThrusterEffects(true, true);
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (!isAuthority) return;

            if (!IsKeyDownAuthority() || controller.CurrentFuel() <= 0f)
            {
                outer.SetNextStateToMain();
                return;
            }

            // The multiplier rises linearly from its minimum and is capped at the maximum; for
            // example, a rate of 2 per second adds 0.04 on each 0.02 s step.
            thrustMultiplier = Mathf.Min(thrustMultiplier + StaticValues.jets_Thrust_BuildupRate * Time.fixedDeltaTime, StaticValues.jets_Max_ThrustPowerMultiplier);

            Transform hull = root ? root : transform;
            // On the ground, horizontal velocity is replaced by the direction perpendicular to the
            // hull's right axis, and vertical speed is kept. For a level hull with right (1,0,0),
            // the cross product is (0,0,1), the forward axis. In the air, thrust only adds 2.5%
            // per tick along the hull's forward axis, so speed builds up.
            if (characterMotor.isGrounded)
                characterMotor.velocity = Vector3.Cross(hull.right, Vector3.up) * moveSpeedStat * thrustMultiplier + new Vector3(0f, characterMotor.velocity.y, 0f);
            else
                characterMotor.velocity += hull.forward * moveSpeedStat * 0.025f * thrustMultiplier;

            // Fuel drops by rate times step and is held at zero at the lowest, which ends the
            // state on the next tick.
            controller.CurrentFuel() = Mathf.Max(controller.CurrentFuel() - StaticValues.jets_Fuel_DrainRate * Time.fixedDeltaTime, 0f);
        }

        public override void OnExit()
        {
            base.OnExit();
            AkSoundEngine.StopPlayingID(thrusterLoop);
            GetVisualRuntime().GroundThrusterEffects(false, false);
            GetVisualRuntime().JumpThrusterEffects(false, false);
        }
    }
}
