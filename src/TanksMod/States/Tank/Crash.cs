/*
 * Holds a crashed tank upside down and still until its crash timer runs out, then hands off to
 * CrashRecover. OnEnter turns the ROOT child to face opposite the model's up and lifts it one
 * unit. FixedUpdate keeps that offset, zeroes movement input, turns off thrusters and counts
 * currentCrashWaitTime down only while speed is at most 1. When the timer expires it primes
 * currentRecoverWaitTime for CrashRecover, but the authority moves on only if the body is alive
 * and not frozen; otherwise the state persists.
 */
using RoR2;
using UnityEngine;
using EntityStates;
using TanksMod.Modules.Components.BasicTank;
using R2API.Networking.Interfaces;
using TanksMod.Modules.Networking;
using R2API.Networking;

namespace TanksMod.States.Tank
{
    internal class Crash : BaseState
    {
        private TankController tank;
        private VisualRuntime visual;
        private SoundRuntime sound;

        private EntityStateMachine tankStateMachine;

        bool crashed;


        public override void OnEnter()
        {
            base.OnEnter();
            tank = base.gameObject.GetComponent<TankController>();
            visual = base.gameObject.GetComponent<VisualRuntime>();
            sound = base.gameObject.GetComponent<SoundRuntime>();

            tankStateMachine = EntityStateMachine.FindByCustomName(this.gameObject, "Tank");

            Transform root = base.FindModelChild("ROOT");
            root.transform.up = -base.modelLocator.modelTransform.up;
            root.transform.localPosition = new Vector3(0f, 1f, 0f);
            if (isAuthority)
            {
                // Only the authority triggers the impact sound, with transmit set so EffectManager
                // sends it over the network.
                EffectManager.SimpleSoundEffect(sound.crashImpactSFX.index, base.transform.position, true);
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            Transform root = base.FindModelChild("ROOT");

            root.transform.localPosition = new Vector3(0f, 1f, 0f);
            visual.ThrusterEffects(false, false, 1f, false);
            sound.PerformThrusterLoopSound(false);
            visual.resetRootRotationToGround = false;
            base.characterMotor.moveDirection = Vector3.zero;
            base.characterDirection.moveVector = Vector3.zero;


            // A tank still moving faster than 1 unit per second does not count down. For example,
            // a wait of 2 with a 0.02 fixed step needs about 100 slow ticks, since Time.deltaTime
            // inside FixedUpdate returns the fixed step.
            if (base.characterMotor.velocity.magnitude <= 1f)
            {
                tank.currentCrashWaitTime -= Time.deltaTime;
                if (isAuthority)
                {
                    new PerformCrashEffectsNetworkRequest(base.characterBody.netId, false).Send(NetworkDestination.Clients);
                }
                if (tank.currentCrashWaitTime <= 0f)
                {
                    tank.currentRecoverWaitTime = tank.baseRecoverWaitTime;
                    if (isAuthority)
                    {
                        if (!base.healthComponent.isInFrozenState && base.healthComponent.alive)
                        {
                            tankStateMachine.SetNextState(new CrashRecover());
                        }
                    }

                }
            }
            // Missile aiming is cleared on every tick, whatever the speed.
            tank.missleLauncherAiming = false;
        }

        public override void OnExit()
        {
            base.OnExit();
            if (isAuthority)
            {
                new PerformCrashEffectsNetworkRequest(base.characterBody.netId, false).Send(NetworkDestination.Clients);
            }
        }
    }
}
