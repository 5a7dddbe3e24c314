/*
 * Runs the tank while its fuel is empty. Entering switches off the thruster effects and the
 * thruster loop sound. Each physics tick turns the model's ROOT child and waits for ground
 * contact. On landing, the pitch and roll angles are checked against the critical limit to choose
 * between the Crash and Normal states of the "Tank" state machine.
 */
using EntityStates;
using TanksMod.Modules.Components.BasicTank;
using RoR2;
using UnityEngine;
using R2API.Networking.Interfaces;
using R2API.Networking;
using TanksMod.Modules.Networking;

namespace TanksMod.States.Tank
{
    class FuelEmpty : BaseState
    {
        // Scripts
        TankController tank;
        VisualRuntime visual;
        SoundRuntime sound;
        EntityStateMachine tankStateMachine;

        public override void OnEnter()
        {
            tank = GetComponent<TankController>();
            visual = tank.GetComponent<VisualRuntime>();
            sound = tank.GetComponent<SoundRuntime>();
            tankStateMachine = EntityStateMachine.FindByCustomName(gameObject, "Tank");

            base.OnEnter();

            visual.ThrusterEffects(false, false, 1, true);
            sound.PerformThrusterLoopSound(false);
        }

        public override void FixedUpdate()
        {
            Transform Root = FindModelChild("ROOT");

            base.FixedUpdate();

            // The rotation is applied on top of the current one every tick, so ROOT keeps turning
            // for as long as this state lasts.
            Root.Rotate(tank.newRootRotation);

            if (tank.IsNotCrashedEntirely())
            {                
                // One angle above the limit is enough. For example, with a limit of 45, a pitch of
                // 50 leads to Crash even when roll is 0.
                if (tank.currentPitchAngle > tank.criticalLimitAngle || tank.currentRollAngle > tank.criticalLimitAngle)
                {
                    if (characterMotor.isGrounded)
                    {
                        if (isAuthority) new PerformCrashEffectsNetworkRequest(characterBody.netId, true).Send(NetworkDestination.Clients);

                        // Every instance resets the crash wait time, but only the authority sends
                        // the crash effects and changes state.
                        tank.currentCrashWaitTime = tank.baseCrashWaitTime;
                        if (isAuthority) tankStateMachine.SetNextState(new Crash());
                    }
                }
                else
                {                    
                    if (characterMotor.isGrounded)
                    {
                        if (isAuthority) tankStateMachine.SetNextState(new Normal());
                    }
                }
            }
        }
    }
}
