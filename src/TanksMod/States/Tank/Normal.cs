/*
 * Drives the tank on the ground. Update steers the model's ROOT child toward the move direction
 * and, once per entry, turns it to face its velocity. FixedUpdate stores the ground rotation and
 * move vector on the TankController. It then moves the "Tank" state machine to Flight on a jump,
 * or to InAir when the motor leaves the ground. OnExit clears the alignment flag so that the next
 * entry aligns again.
 */
using EntityStates;
using System;
using RoR2;
using TanksMod.Modules.Components.BasicTank;
using UnityEngine;
using TanksMod.SkillStates.BasicTank._UTILITY.Trencher;
using R2API.Networking.Interfaces;
using R2API.Networking;
using TanksMod.Modules.Networking;

namespace TanksMod.States.Tank
{
    class Normal : BaseState
    {        
        // Scripts
        TankController tank;
        TankBonuses bonuses;
        VisualRuntime visual;
        SoundRuntime sound;
        EntityStateMachine tankStateMachine;

        public bool forceState = false;

        Transform root;

        public override void OnEnter()
        {
            tank = gameObject.GetComponent<TankController>();
            bonuses = gameObject.GetComponent<TankBonuses>();
            visual = gameObject.GetComponent<VisualRuntime>();
            sound = gameObject.GetComponent<SoundRuntime>();
            tankStateMachine = EntityStateMachine.FindByCustomName(gameObject, "Tank");

            root = FindModelChild("ROOT");

            base.OnEnter();
        }

        public override void Update()
        {
            var hull = tank.config.currentActiveHull.GetComponent<TankStabilizer>();
            // Without a ROOT child nothing below runs, including the base update.
            if (root == null) return;
            // ROOT is pinned to the body's origin every frame, which removes any local offset.
            root.transform.localPosition = Vector3.zero;
            base.Update();

            visual.ThrusterEffects(false, false, 1);
            sound.PerformThrusterLoopSound(false);

            if (characterBody && characterBody.master && visual && root && inputBank && characterDirection && characterMotor)
            {
                float maxSpeed = tank.config.currentActiveHull.maxTurnSpeed;
                // Steering speed adds the tank and item bonuses to the hull's turn speed. For
                // example, a hull maximum of 90 with bonuses of 10 and 5 steers at 105.
                float steeringSpeed = maxSpeed + tank.traverseSpeedBonus + bonuses.TraverseSpeedBonusFromItems();

                // A walk speed penalty coefficient of zero blocks steering entirely.
                if (characterMotor.walkSpeedPenaltyCoefficient != 0f)
                {
                    // AI-controlled masters steer by the input bank's move vector, and players
                    // steer by the character direction's move vector.
                    if (characterBody.master.GetComponent<RoR2.CharacterAI.BaseAI>())
                    {
                        if (inputBank.moveVector != Vector3.zero)
                        {
                            visual.RotateTowardVectorDirection(root.transform.position + inputBank.moveVector, transform.gameObject, root.gameObject, new Vector3(1, 0, 1), Vector3.zero, "Up", steeringSpeed, false, hull != null);
                        }
                    }
                    else
                    {
                        if (characterDirection.moveVector != Vector3.zero)
                        {
                            visual.RotateTowardVectorDirection(root.transform.position + characterDirection.moveVector, transform.gameObject, root.gameObject, new Vector3(1
                            , 0, 1), Vector3.zero, "Up", steeringSpeed, false, hull != null);
                        }
                    }
                }

                // Tank rotates to look at movement direction before resetting
                if (!visual.resetRootRotationToGround)
                {
                    // Normalizing a near-zero velocity gives a zero vector in Unity, so a resting
                    // tank gets a random level heading instead.
                    if (characterMotor.velocity.normalized == Vector3.zero)
                    {
                        Vector3 randomDir = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f)).normalized;

                        visual.RotateTowardVectorDirection(root.transform.position + randomDir, transform.gameObject, root.gameObject, new Vector3(1, 0, 1), Vector3.zero, "Up", 20, false, hull != null);
                    }
                    else
                    {
                        // The vertical part of the velocity is dropped so that the heading stays
                        // level.
                        Vector3 flattenedVelocity = new Vector3(characterMotor.velocity.x, 0, characterMotor.velocity.z).normalized;

                        visual.RotateTowardVectorDirection(root.transform.position + flattenedVelocity, transform.gameObject, root.gameObject, new Vector3(1, 0, 1), Vector3.zero, "Up", 20, false, hull != null);
                    }       

                    // Setting the flag limits this alignment to one pass per entry.
                    visual.resetRootRotationToGround = true;
                }
            }
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();
            if (root == null) return;
            // These values are written every tick on the TankController, so other code can read
            // the last grounded heading and input.
            tank.groundRotation = root.rotation;
            tank.groundMoveVector = characterDirection.moveVector;                            

            if (tank.IsNotInFlight() && !tank.IsFuelEmpty())
            {
                if (inputBank.jump.down)
                {
                    tank.previousMoveDirection = characterDirection.moveVector;

                    if (isAuthority)
                    {                        
                        bool transition = true;
                        // If the utility skill is running Burrow, a jump does not leave this
                        // state, but the hover thrusters jump below still fires.
                        Type utilSkill = GetGenericSkillStateType(skillLocator.utility);
                        if (utilSkill == typeof(Burrow)) transition = false;
                        if (skillLocator.FindSkillByDef(Modules.Survivors.BasicTank.hoverThrustersDef)) characterMotor.Jump(1, 1);
                        if (transition) tankStateMachine.SetNextState(new Flight());
                    }
                }
            }

            // Leaving the ground without a jump switches to InAir, but only when IsNotInAir holds.
            if (tank.IsNotInAir())
            {
                if (!characterMotor.isGrounded)
                {
                    if (isAuthority) tankStateMachine.SetNextState(new InAir());
                }
            }
        }

        public override void OnExit()
        {
            base.OnExit();

            visual.resetRootRotationToGround = false;
        }

        /// <summary>
        /// Returns the type of the state the skill's state machine is running, or null when there
        /// is no machine or no current state.
        /// </summary>
        private Type GetGenericSkillStateType(GenericSkill skill)
        {
            Type skillState = null;
            if (skill.stateMachine != null && skill.stateMachine.state != null && skill.stateMachine.state.GetType() != null)
            {
                skillState = skill.stateMachine.state.GetType();
            }
            return skillState;
        }
    }
}
