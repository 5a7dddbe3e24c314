/*
 * Drives the character like a tank. Each frame it sets the kinematic motor's grounding rules by
 * body index, eases a speed toward walkSpeed while there is move input, and aims a target velocity
 * along the model's ROOT forward, slowing it as the move direction turns away. Before each motor
 * update it applies any pending root motion, then moves velocity toward that target and adds
 * gravity. The target velocity is computed only in Update, so each physics step uses the latest
 * frame's value.
 */
using KinematicCharacterController;
using RoR2;
using UnityEngine;

namespace TanksMod.Modules.Components.BasicTank
{
	public class TankMotor : CharacterMotor
	{
        private TankController controller;
        private CharacterBody body;

        private ChildLocator cLocator;

		public float engineAcceleration;

		private float currentSpeed;

        public Vector3 currentVelocity;

        private void Awake()
        {
            cLocator = GetComponent<ModelLocator>().modelTransform.GetComponent<ChildLocator>();

            Motor = GetComponent<KinematicCharacterMotor>();

            base.Awake();

            body = GetComponent<CharacterBody>();
        }

        private void Start()
        {
            controller = base.GetComponent<TankController>();

            cLocator = base.GetComponent<ModelLocator>().modelTransform.GetComponent<ChildLocator>();
            Motor = base.GetComponent<KinematicCharacterMotor>();

            base.Start();
        }

        private void Update()
        {
            Transform root = cLocator.FindChild("ROOT");

            // These settings are rewritten every frame, which undoes the airborne overrides
            // further down once those conditions stop holding.
            if(body.bodyIndex == Helpers.GetBasicTankIndex())
            {
                Motor.AllowSteppingWithoutStableGrounding = false;
                Motor.LedgeAndDenivelationHandling = true;
                Motor.KillRemainingMovementWhenExceedMaxMovementIterations = false;
                Motor.KillVelocityWhenExceedMaxMovementIterations = false;
                Motor.MaxStepHeight = 1f;
                Motor.MaxStableDenivelationAngle = 15f;
                Motor.MaxVelocityForLedgeSnap = 5f;
                Motor.StepHandling = StepHandlingMethod.Extra;
                Motor.localGroundProbingBackstepDistance = 0f;
            }

            if (body.bodyIndex == Helpers.GetBasicXtraTankIndex())
            {
                Motor.AllowSteppingWithoutStableGrounding = false;
                Motor.LedgeAndDenivelationHandling = true;
                Motor.KillRemainingMovementWhenExceedMaxMovementIterations = false;
                Motor.KillVelocityWhenExceedMaxMovementIterations = false;
                Motor.MaxStepHeight = 1.25f;
                Motor.MaxStableDenivelationAngle = 20f;
                Motor.MaxVelocityForLedgeSnap = 10f;
                Motor.StepHandling = StepHandlingMethod.Standard;
                Motor.localGroundProbingBackstepDistance = 1f;
            }

            if (moveDirection.magnitude > 0)
            {
                // Speed closes engineAcceleration × deltaTime of its gap to walkSpeed. With no
                // input it uses t = 100 × deltaTime, which Lerp clamps to 1, so at 100 fps or
                // slower the tank stops in one frame.
                currentSpeed = Mathf.Lerp(currentSpeed, walkSpeed, engineAcceleration * Time.deltaTime);
            }
            else
            {
                currentSpeed = Mathf.Lerp(currentSpeed, 0, 100 * Time.deltaTime);
            }

            Vector3 flatForward = Vector3.ProjectOnPlane(root.forward, Vector3.up);

            // The velocity uses ROOT's full forward, so pitch tilts the target velocity; only the
            // turn angle uses the flattened forward.
            Vector3 velocityAngled = root.forward * currentSpeed;

            float angle = Vector3.Angle(flatForward, moveDirection);

            if (controller.config.currentActiveHull)
            {
                // Lerp clamps its factor to 1, so speed drops from full when aligned to half at or
                // beyond beginMoveWithinTurnAngle. For example, a 90° limit and a 45° angle give a
                // factor of 0.5 and 0.75 × speed. Without an active hull the old value is kept.
                currentVelocity = Vector3.Lerp(velocityAngled, velocityAngled / 2, Mathf.Abs(angle / controller.config.currentActiveHull.beginMoveWithinTurnAngle));
            }

            // When airborne and moving at under 2, grounding is loosened with a steeper stable
            // angle and a longer backstep probe.
            if (!isGrounded && velocity.magnitude < 2)
            {
                Motor.AllowSteppingWithoutStableGrounding = false;
                Motor.LedgeAndDenivelationHandling = false;
                Motor.MaxStableDenivelationAngle = 70f;
                Motor.localGroundProbingBackstepDistance = 2f;
            }
        }

        public override void BeforeCharacterUpdate(float deltaTime)
        {
            if (this.rootMotion != Vector3.zero)
            {
                Vector3 appliedRootMotion = this.rootMotion;
                // Root motion is cleared before moving so it is applied only once.
                this.rootMotion = Vector3.zero;
                this.Motor.MoveCharacter(base.transform.position + appliedRootMotion);
            }
            this.PreMove(deltaTime);
        }

        private void PreMove(float deltaTime)
        {
            if (base.hasEffectiveAuthority)
            {
                float currentAcceleration = this.acceleration;
                if (this.isAirControlForced || !this.isGrounded)
                {
                    // In the air, or when air control is forced, acceleration is scaled by
                    // airControl, or set to zero while disableAirControlUntilCollision is set.
                    currentAcceleration *= (this.disableAirControlUntilCollision ? 0f : this.airControl);
                }

                // Velocity moves toward currentVelocity, including its vertical part, by at most
                // currentAcceleration × deltaTime, and gravity is added afterward.
                this.velocity = Vector3.MoveTowards(this.velocity, currentVelocity, currentAcceleration * deltaTime);
                if (this.useGravity)
                {
                    Vector3 gravity = Physics.gravity;
                    ref float verticalVelocity = ref this.velocity.y;
                    float gravityStep = gravity.y * deltaTime;
                    this.ModifyGravity(ref verticalVelocity, ref gravityStep, deltaTime);
                    verticalVelocity += gravityStep;
                    if (this.isGrounded)
                    {
                        // While grounded, downward speed is cut to 0 so gravity cannot build up.
                        this.velocity.y = Mathf.Max(this.velocity.y, 0f);
                    }
                }
            }
        }
    }
}
