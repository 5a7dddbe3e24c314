/*
 * Drives the tank while it is airborne under thrust. Each physics tick it picks a thruster
 * behaviour from the equipped skill definitions, or always the full flight behaviour for the XTRA
 * body. That behaviour spends fuel, steers the model child ROOT and pushes the character motor.
 * The tank controller holds the shared state these steps read and write, including fuel, the
 * smoothed root rotation and the velocities carried in from the previous state. Transitions go to
 * the "Tank" state machine: to Crash when landing past the critical pitch or roll, to Normal when
 * landing upright after a quarter second, and to FuelEmpty when fuel runs out. Freezing or death
 * goes through this state's own machine instead.
 */
using RoR2;
using TanksMod.Modules.Components.BasicTank;
using EntityStates;
using UnityEngine;
using RoR2.Audio;
using R2API.Networking.Interfaces;
using R2API.Networking;
using TanksMod.Modules.Networking;
using TanksMod.Modules.Survivors;

namespace TanksMod.States.Tank
{
    class Flight : BaseState
    {
        // Scripts
        TankController tank;
        VisualRuntime visual;
        SoundRuntime sound;
        EntityStateMachine tankStateMachine;

        /// <summary>
        /// Set once the jump input starts a burst or hover. It lives only as long as this state
        /// instance, so each new Flight entry starts with it false.
        /// </summary>
        private bool jumped;
        /// <summary>
        /// Latches after the first frozen-or-dead transition request so later ticks do not queue it
        /// again.
        /// </summary>
        private bool frozedOrDead;       

        public override void OnEnter()
        {
            // These lookups run before base.OnEnter, and every later step assumes the components
            // exist on the tank object.
            tank = gameObject.GetComponent<TankController>();
            visual = gameObject.GetComponent<VisualRuntime>();
            sound = gameObject.GetComponent<SoundRuntime>();
            tankStateMachine = EntityStateMachine.FindByCustomName(gameObject, "Tank");

            base.OnEnter();

            // The loop started here is stopped on landing and in OnExit; the RTPC pitch calls
            // below address it through its playing id.
            sound.PerformThrusterLoopSound(true);
            Util.PlaySound("Play_ThrusterSound", gameObject);

            visual.ThrusterEffects(true, true, 1, true);

            // ForceUnground detaches the motor from the ground so the first ticks are not treated
            // as grounded; the landing check also waits for 0.25 s of fixedAge.
            characterMotor.Motor.ForceUnground();
            // The current heading scaled to full move speed is saved before the next line
            // overwrites the velocity; the full-thrust branch uses it for the take-off catapult.
            // Swapping the two lines would save the overwritten velocity instead.
            tank.previousVelocity = characterMotor.velocity.normalized * moveSpeedStat;
            characterMotor.velocity = tank.groundVelocity;
        }

        public override void FixedUpdate()
        {
            base.FixedUpdate();

            // Just to be 100% sure we actually have a skill locator
            if (skillLocator)
            {
                // Each body check is separate. For the basic tank, every thruster def found in the
                // skill locator runs, so the behaviour follows the equipped thruster skill.
                if (characterBody.bodyIndex == Modules.Helpers.TankBodyIndex())
                {
                    if (skillLocator.FindSkillByDef(Modules.Survivors.BasicTank.flightThrustersDef)) FlightThrusters();
                    if (skillLocator.FindSkillByDef(Modules.Survivors.BasicTank.burstThrustersDef)) JumpThrusters();
                    if (skillLocator.FindSkillByDef(Modules.Survivors.BasicTank.hoverThrustersDef)) HoverThrusters();
                }
                // The XTRA body has no thruster choice and always uses the full flight behaviour.
                if (characterBody.bodyIndex == Modules.Helpers.XtraTankBodyIndex())
                {
                    FlightThrusters();
                }
            }

            // Counts the stumble recovery timer down by frame time and clamps it at zero so it
            // never stays negative.
            if (tank.stumbleRecoveryTime > 0)
            {
                tank.stumbleRecoveryTime -= Time.deltaTime;
                if (tank.stumbleRecoveryTime <= 0)
                {
                    tank.stumbleRecoveryTime = 0f;
                }
            }

            // Pitch or roll beyond the critical angle only matters once the motor reports ground
            // contact; a tilted tank in the air keeps flying.
            if (tank.currentPitchAngle > tank.criticalLimitAngle || tank.currentRollAngle > tank.criticalLimitAngle)
            {
                if (characterMotor.isGrounded)
                {
                    // Only the authority sends the crash-effects request to clients and picks the
                    // next state, while every instance switches its thruster visuals off locally.
                    if (isAuthority) new PerformCrashEffectsNetworkRequest(characterBody.netId, true).Send(NetworkDestination.Clients);

                    visual.ThrusterEffects(false, false, 1);

                    // The crash timer is loaded from its base value before Crash starts, so that
                    // state begins with a full wait.
                    tank.currentCrashWaitTime = tank.baseCrashWaitTime;
                    if (isAuthority) tankStateMachine.SetNextState(new Crash());
                }
            }
            else
            {
                // The 0.25 s grace stops the take-off ticks, when the motor may still report
                // ground, from dropping straight back to Normal.
                if (characterMotor.isGrounded && fixedAge > 0.25f)
                {
                    visual.ThrusterEffects(false, false, 1);
                    sound.PerformThrusterLoopSound(false);

                    if (isAuthority) tankStateMachine.SetNextState(new Normal());
                }
            }

            // NetSynced go in their respective states because EntityStates can read them wrongly if put here.

            // Check for frozen states
            if (isAuthority)
            {
                if (!frozedOrDead)
                {
                    // Frozen or dead on the ground returns the outer machine to its main state; in
                    // the air it goes to ControlLoss instead.
                    if (characterBody.healthComponent.isInFrozenState || !characterBody.healthComponent.alive)
                    {
                        if (characterMotor.isGrounded)
                        {
                            outer.SetNextStateToMain();
                        }
                        else
                        {
                            outer.SetNextState(new ControlLoss());
                        }

                        frozedOrDead = true;
                    }
                }
            }
        }

        /// <summary>
        /// Steers the root every tick while fuel remains, then thrusts while jump is held or hovers
        /// when it is released.
        /// </summary>
        private void FlightThrusters()
        {
            Transform Root = FindModelChild("ROOT");
            #region Flight Mode

            if (!tank.IsFuelEmpty())
            {
                // The aim direction and the root's forward are both flattened onto the horizontal
                // plane and measured as signed yaw from world forward, in degrees from -180 to
                // 180.
                Vector3 AimDirProj = Vector3.ProjectOnPlane(inputBank.aimDirection, Vector3.up);
                float AimDirAngle = Vector3.SignedAngle(Vector3.forward, AimDirProj, Vector3.up);

                Vector3 RootProj = Vector3.ProjectOnPlane(Root.forward, Vector3.up);
                float CurrAngle = Vector3.SignedAngle(Vector3.forward, RootProj, Vector3.up);

                // LerpAngle with t = 1 returns the yaw difference wrapped the short way round: aim
                // at 170 and root at -170 give 340, which becomes -20. The upright factor, root up
                // dotted with world up and clamped to 0..1, shrinks yaw as the tank tips and
                // zeroes it when the tank lies on its side or is inverted.
                float angle = Mathf.LerpAngle(0, (AimDirAngle - CurrAngle), 1f) * 10 * Mathf.Abs(Mathf.Clamp(Vector3.Dot(Root.up, Vector3.up), 0f, 1f)) * Time.deltaTime;

                float maxTurnSpeed = tank.maxRotateSpeed * tank.powerToWeightRatio * Time.deltaTime;
                // Crossing the reversed move input with world up gives a horizontal axis
                // perpendicular to the input, so the root pitches and rolls toward the steering
                // direction.
                Vector3 rotateVector = Vector3.Cross(-characterDirection.moveVector * tank.inputRotationMultiplier, Vector3.up) * maxTurnSpeed;
                // The x and z parts are multiplied by maxTurnSpeed twice, here and in
                // rotateVector, but yaw only once, so lean scales more strongly with
                // power-to-weight than yaw does.
                Vector3 vecAngleToRotate = new Vector3(rotateVector.x, angle / 2, rotateVector.z) * maxTurnSpeed;

                // The rotation step is eased toward the new target at 5 per second and stored on
                // the controller, so the easing carries over from tick to tick.
                tank.newRootRotation = Vector3.Lerp(tank.newRootRotation, vecAngleToRotate, 5f * Time.deltaTime);

                // Rotate with a Vector3 applies Euler degrees in the root's local space.
                Root.Rotate(tank.newRootRotation);

                // Flight Mode
                if (!tank.IsNotInFlight() && inputBank.jump.down)
                {
                    // CurrentFuel returns a writable reference, so this drains the controller's
                    // fuel directly at the full jump consumption rate per second.
                    tank.CurrentFuel() -= Time.deltaTime * tank.GetNewJumpFuelConsumption();

                    visual.ThrusterEffects(true, true, 1.5f, true);

                    // Thruster Sound
                    AkSoundEngine.SetRTPCValueByPlayingID("ThrusterLoopPitch", 100, sound.thrusterLoop);

                    // Catapult Effect when taking off, somewhat time dependent?
                    Vector3 negateVelocity = tank.previousVelocity - characterMotor.velocity;
                    // Only the horizontal difference is kept so the catapult does not fight the
                    // upward thrust.
                    negateVelocity.y = 0;
                    // Thrust acts along the root's up, so a tilted tank flies in the direction it
                    // leans.
                    characterMotor.velocity += negateVelocity * Time.fixedDeltaTime + Root.up * (tank.newJumpThrustMultiplier * tank.powerToWeightRatio * Time.deltaTime);
                    // With the saved velocity zeroed, later thrust ticks use the same line to
                    // subtract the horizontal velocity times the fixed step, acting as light
                    // horizontal drag.
                    tank.previousVelocity = Vector3.zero;
                }
                // Hover Mode
                else if (!tank.IsNotInFlight())
                {
                    // Hover burns the jump rate scaled by baseJumpHoverMultiplier percent. With a
                    // multiplier of 50, hovering drains half as fast as full thrust.
                    tank.CurrentFuel() -= (Time.deltaTime * tank.GetNewJumpFuelConsumption()) * (tank.baseJumpHoverMultiplier * 0.01f);

                    visual.ThrusterEffects(true, true, 0.5f, true);

                    // Thruster Sound
                    AkSoundEngine.SetRTPCValueByPlayingID("ThrusterLoopPitch", 0, sound.thrusterLoop);

                    // The same multiplier sets the upward push, so a stronger hover also costs
                    // proportionally more fuel.
                    characterMotor.velocity += Root.up * (tank.baseJumpHoverMultiplier * tank.powerToWeightRatio * Time.deltaTime);
                }
            }
            // Fuel is empty
            else
            {
                // NetSynced
                if (isAuthority)
                {
                    // Only the authority switches to FuelEmpty; on other instances this branch
                    // does nothing.
                    tankStateMachine.SetNextState(new FuelEmpty());
                }
            }
            #endregion
        }

        /// <summary>
        /// Nothing happens until jump is pressed during this state and the motor has used at least
        /// one jump. There is only a hover branch, and yaw turns at a tenth of the flight variant's
        /// rate because the factor of 10 is absent.
        /// </summary>
        private void JumpThrusters()
        {
            Transform Root = FindModelChild("ROOT");

            #region Jump Mode
            // jumped latches on the first press and is never cleared in this state, so later ticks
            // keep hovering without the button held.
            if (inputBank.jump.justPressed) jumped = true;
            if (characterMotor.jumpCount > 0 && jumped)
            {
                if (!tank.IsFuelEmpty())
                {
                    Vector3 AimDirProj = Vector3.ProjectOnPlane(inputBank.aimDirection, Vector3.up);
                    float AimDirAngle = Vector3.SignedAngle(Vector3.forward, AimDirProj, Vector3.up);

                    Vector3 RootProj = Vector3.ProjectOnPlane(Root.forward, Vector3.up);
                    float CurrAngle = Vector3.SignedAngle(Vector3.forward, RootProj, Vector3.up);

                    float angle = Mathf.LerpAngle(0, (AimDirAngle - CurrAngle), 1f) * Mathf.Abs(Mathf.Clamp(Vector3.Dot(Root.up, Vector3.up), 0f, 1f)) * Time.deltaTime;

                    float maxTurnSpeed = tank.maxRotateSpeed * tank.powerToWeightRatio * Time.deltaTime;
                    Vector3 rotateVector = Vector3.Cross(-characterDirection.moveVector * tank.inputRotationMultiplier, Vector3.up) * maxTurnSpeed;
                    Vector3 vecAngleToRotate = new Vector3(rotateVector.x, angle / 2, rotateVector.z) * maxTurnSpeed;

                    tank.newRootRotation = Vector3.Lerp(tank.newRootRotation, vecAngleToRotate, 5f * Time.deltaTime);

                    Root.Rotate(tank.newRootRotation);

                    // Hover Mode
                    if (!tank.IsNotInFlight())
                    {
                        tank.CurrentFuel() -= (Time.deltaTime * tank.GetNewJumpFuelConsumption()) * (tank.baseJumpHoverMultiplier * 0.01f);

                        visual.ThrusterEffects(true, true, 0.5f, true);

                        // Thruster Sound
                        AkSoundEngine.SetRTPCValueByPlayingID("ThrusterLoopPitch", 0, sound.thrusterLoop);

                        characterMotor.velocity += Root.up * (tank.baseJumpHoverMultiplier * tank.powerToWeightRatio * Time.deltaTime);
                    }
                }
                // Fuel is empty
                else
                {
                    // NetSynced
                    if (isAuthority)
                    {
                        tankStateMachine.SetNextState(new FuelEmpty());
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// The first tick with jump held resets the velocity to the controller's ground velocity
        /// and arms hovering. After that the tank holds altitude by default and climbs or descends
        /// on input.
        /// </summary>
        private void HoverThrusters()
        {
            Transform Root = FindModelChild("ROOT");

            if (!jumped)
            {
                if (inputBank.jump.down)
                {
                    characterMotor.velocity = tank.groundVelocity;
                    jumped = true;
                }
            }
            else
            {
                if (!tank.IsFuelEmpty())
                {
                    Vector3 AimDirProj = Vector3.ProjectOnPlane(inputBank.aimDirection, Vector3.up);
                    float AimDirAngle = Vector3.SignedAngle(Vector3.forward, AimDirProj, Vector3.up);

                    Vector3 RootProj = Vector3.ProjectOnPlane(Root.forward, Vector3.up);
                    float CurrAngle = Vector3.SignedAngle(Vector3.forward, RootProj, Vector3.up);

                    float angle = Mathf.LerpAngle(0, (AimDirAngle - CurrAngle), 1f) * 10 * Mathf.Abs(Mathf.Clamp(Vector3.Dot(Root.up, Vector3.up), 0f, 1f)) * Time.deltaTime;

                    float maxTurnSpeed = tank.maxRotateSpeed * tank.powerToWeightRatio * Time.deltaTime;

                    // Horizontal input at 30% of base move speed drives the lean. With no input,
                    // the lean instead opposes 10% of the current velocity, so the tank tilts
                    // against its drift and brakes.
                    Vector3 moveSpeed = characterDirection.moveVector * (characterBody.baseMoveSpeed * 0.3f);
                    if (characterDirection.moveVector.magnitude <= 0) moveSpeed = -characterMotor.velocity * 0.10f;

                    // Crossing root up with world up gives an axis that rights the tank, and
                    // subtracting a quarter of the move vector adds lean toward the input.
                    Vector3 rotateVector = Vector3.Cross(Root.up + -moveSpeed * 0.25f, Vector3.up) * maxTurnSpeed;
                    Vector3 vecAngleToRotate = new Vector3(rotateVector.x, angle / 3, rotateVector.z) * maxTurnSpeed;

                    // Hover eases twice as fast as flight (10 per second) and divides yaw by 3
                    // instead of 2.
                    tank.newRootRotation = Vector3.Lerp(tank.newRootRotation, vecAngleToRotate, 10f * Time.deltaTime);

                    Root.Rotate(tank.newRootRotation);

                    if (!tank.IsNotInFlight())
                    {
                        // Fuel per second: 10 to hold height, 25 while climbing and 5 while
                        // descending.
                        float hoverFuelConsumption = 10;

                        float hoverSpeedMultiplier = 25;
                        float descentHoverSpeedMultiplier = 5;
                        float speedMultiplier = 0;

                        if (inputBank.jump.down)
                        {
                            speedMultiplier = 0.75f * tank.powerToWeightRatio;
                            hoverFuelConsumption = hoverSpeedMultiplier;
                        }
                        // This check runs after the jump check, so holding both keys descends and
                        // burns 5 per second.
                        if (Modules.Config.GetKeyHoldInput(Modules.Config.hoverMode_DescendKey))
                        {
                            speedMultiplier = -1f;
                            hoverFuelConsumption = descentHoverSpeedMultiplier;
                        }

                        // Horizontal push comes from how far the root's up leans off vertical,
                        // scaled by power-to-weight.
                        Vector3 newHoverDirectionMovement = Vector3.ProjectOnPlane(Root.up, Vector3.up) * tank.powerToWeightRatio;
                        Vector3 targetMoveVector = newHoverDirectionMovement + new Vector3(0, characterBody.moveSpeed * speedMultiplier, 0);
                        // The target is eased in through the controller's lerpedMoveVector at 2 ×
                        // power-to-weight per second.
                        tank.lerpedMoveVector = Vector3.Lerp(tank.lerpedMoveVector, targetMoveVector, 2f * tank.powerToWeightRatio * Time.deltaTime);
                        // Subtracting half the vertical speed each tick damps vertical motion: a
                        // fall of -8 drops to -4 before the eased push is added.
                        characterMotor.velocity += tank.lerpedMoveVector - new Vector3(0, characterMotor.velocity.y / 2, 0);

                        // Speed caps here
                        if (characterMotor.velocity.magnitude > characterBody.moveSpeed) characterMotor.velocity -= characterMotor.velocity * 0.05f;

                        tank.CurrentFuel() -= Time.deltaTime * hoverFuelConsumption;

                        visual.ThrusterEffects(true, true, 1, true);

                        // Thruster Sound
                        AkSoundEngine.SetRTPCValueByPlayingID("ThrusterLoopPitch", 0, sound.thrusterLoop);
                    }
                }
                // Fuel is empty
                else
                {
                    // NetSynced
                    if (isAuthority)
                    {
                        tankStateMachine.SetNextState(new FuelEmpty());
                    }
                }
            }
        }

        /// <summary>
        /// Effects and the loop sound are switched off whichever state follows, including Crash and
        /// FuelEmpty.
        /// </summary>
        public override void OnExit()
        {
            base.OnExit();

            visual.ThrusterEffects(false, false, 1);
            sound.PerformThrusterLoopSound(false);
        }
    }
}
