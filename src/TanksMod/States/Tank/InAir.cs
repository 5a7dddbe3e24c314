/*
 * Handles a tank that is airborne without thrust. While in the air it keeps tumbling the model
 * child ROOT in the direction it was moving on the ground. Each tick it watches for a jump to
 * start Flight, or for landing, which goes to Crash past the critical pitch or roll and to Normal
 * otherwise. Only the authority requests transitions, and only while the tank is not fully
 * crashed.
 */
using EntityStates;
using RoR2;
using TanksMod.Modules.Components.BasicTank;
using UnityEngine;
using System;
using R2API.Networking.Interfaces;
using R2API.Networking;
using TanksMod.Modules.Networking;
using TanksMod.SkillStates.BasicTank._UTILITY.Trencher;

namespace TanksMod.States.Tank
{
    class InAir : BaseState
    {
        // Scripts
        TankController tank;
        EntityStateMachine tankStateMachine;

        float groundVelocity;
        Vector3 groundVector;

        public override void OnEnter()
        {
            tank = gameObject.GetComponent<TankController>();
            tankStateMachine = EntityStateMachine.FindByCustomName(gameObject, "Tank");

            base.OnEnter();

            groundVector = tank.groundMoveVector;
            Vector3 horizontalDir = new Vector3(tank.generatedVelocity.x, 0, tank.generatedVelocity.z);
            // SmoothStep maps horizontal speed relative to move speed onto a tumble rate from 100
            // down to 50, clamped: standing still gives 100, half speed gives 75, and full speed
            // or more gives 50.
            groundVelocity = Mathf.SmoothStep(100, 50, horizontalDir.magnitude / moveSpeedStat);
        }

        public override void FixedUpdate()
        {
            Transform Root = FindModelChild("ROOT");
            base.FixedUpdate();
            if (groundVector != Vector3.zero)
            {
                // The axis perpendicular to the ground move vector is converted into root-local
                // space and scaled by rate and frame time. It is accumulated into the controller's
                // groundRotation, which then replaces the root rotation outright.
                tank.groundRotation *= Quaternion.Euler(Root.InverseTransformDirection(-(new Vector3(-groundVector.z, 0, groundVector.x) * groundVelocity * Time.deltaTime)));
                Root.rotation = tank.groundRotation;
            }

            if (tank.IsNotCrashedEntirely())
            {
                // Check for fuel states first seeing as its more likely that you'll be in flight than just roll around in normal mode
                if (tank.IsNotInFlight() && !tank.IsFuelEmpty())
                {
                    if (inputBank.jump.down)
                    {
                        tank.previousMoveDirection = characterDirection.moveVector;
                // Flight is not started while the utility skill's current state is Burrow.
                Type utilSkill = GetGenericSkillStateType(skillLocator.utility);
                        // NetSynced
                        if (isAuthority && utilSkill != typeof(Burrow)) tankStateMachine.SetNextState(new Flight());
                    }
                }

                if (tank.currentPitchAngle > tank.criticalLimitAngle || tank.currentRollAngle > tank.criticalLimitAngle)
                {
                    if (characterMotor.isGrounded)
                    {
                        if (isAuthority) new PerformCrashEffectsNetworkRequest(characterBody.netId, true).Send(NetworkDestination.Clients);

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

        private Type GetGenericSkillStateType(GenericSkill skill)
        {
            Type skillState = null;
            // Returns null when the skill has no state machine or no current state.
            if (skill.stateMachine != null && skill.stateMachine.state != null && skill.stateMachine.state.GetType() != null)
            {
                skillState = skill.stateMachine.state.GetType();
            }
            return skillState;
        }
    }
}
