/*
 * Drives a tank that has lost control: the model's ROOT child tumbles by a random rotation every
 * frame until the motor is grounded, and then the state machine named "Tank" moves on. Landing
 * past the critical pitch or roll angle primes the crash timer and leads to Crash. Landing within
 * limits leads to Normal, or to Crash when the body is frozen. Thruster visuals and loop sound
 * stay off throughout, and only the authority sends network requests or changes state.
 */
using RoR2;
using UnityEngine;
using EntityStates;
using TanksMod.Modules.Components.BasicTank;
using R2API.Networking.Interfaces;
using R2API.Networking;
using TanksMod.Modules.Networking;

namespace TanksMod.States.Tank
{
    internal class ControlLoss : BaseState
    {
        private TankController tank;
        private VisualRuntime visual;
        private SoundRuntime sound;

        private EntityStateMachine tankStateMachine;


        public override void OnEnter()
        {
            tank = base.gameObject.GetComponent<TankController>();
            visual = base.gameObject.GetComponent<VisualRuntime>();
            sound = base.gameObject.GetComponent<SoundRuntime>();

            tankStateMachine = EntityStateMachine.FindByCustomName(this.gameObject, "Tank");


            base.OnEnter();
            float x = 3f;
            // Each axis gets a value in [-3, 3], applied as Euler degrees on every Update; for
            // example (1.2, -2.5, 0.4) turns ROOT 1.2° around world X each frame.
            tank.flailRotation = new Vector3(Random.Range(-x, x), Random.Range(-x, x), Random.Range(-x, x));
        }
        public override void Update()
        {
            Transform root = base.FindModelChild("ROOT");

            base.Update();
            visual.ThrusterEffects(false, false, 1f, false);
            sound.PerformThrusterLoopSound(false);
            visual.resetRootRotationToGround = false;
            // When the tank counts as entirely crashed, nothing tumbles or transitions here; only
            // the thruster shutdown and the velocity reset below run.
            if (tank.IsNotCrashedEntirely())
            {
                root.Rotate(tank.flailRotation, Space.World);
                if (tank.currentPitchAngle > tank.criticalLimitAngle || tank.currentRollAngle > tank.criticalLimitAngle)
                {
                    if (base.characterMotor.isGrounded)
                    {
                        if (isAuthority) new PerformCrashEffectsNetworkRequest(base.characterBody.netId, true).Send(NetworkDestination.Clients);
                        // This runs on every instance, not just the authority, so Crash starts
                        // counting down from the full base wait.
                        tank.currentCrashWaitTime = tank.baseCrashWaitTime;
                        if (isAuthority) tankStateMachine.SetNextState(new Crash());
                    }
                }
                else
                {
                    if (base.characterMotor.isGrounded)
                    {
                        if (isAuthority)
                        {
                            if (base.healthComponent.isInFrozenState)
                            {
                                tankStateMachine.SetNextState(new Crash());
                            }
                            else
                            {
                                tankStateMachine.SetNextState(new Normal());
                            }
                        }
                    }
                }
            }
            tank.previousVelocity = Vector3.zero;
        }
        public override void OnExit()
        {
            base.OnExit();
            visual.resetRootRotationToGround = false;
        }
    }
}
